/*
 * Toggles the inventory panel from the button on this object and shows images for the items
 * collected. Awake looks up fifteen slot buttons by name and then hides the panel. Each opening
 * stops the walking animation, disables interactions and fills the images from collectedItems.
 * GameManager.inventoryExpanded is shared with ChangeInteraction's use button, so the panel state
 * stays the same whichever script opened it.
 */
using UnityEngine;
using UnityEngine.UI;
using Fanguard.Managers;

namespace Fanguard.UI
{
    public class InventoryButtonHandler : MonoBehaviour
    {
        public GameObject inventoryView;
        public AudioSource clickSound;

        public GameObject player;

        /// <summary>
        /// Indexed 0 to 14 for Item1Button to Item15Button; GetPlayerInventory gives each index a
        /// fixed item.
        /// </summary>
        private Button[] _inventoryButtons;
        private Animator _anim;


        void Awake()
        {
            // Adding ChangeInventoryViewState() method as an event.
            GetComponent<Button>().onClick.AddListener(this.ChangeInventoryViewState);

            // Look for the appropriate game objects & fill an array.
            _inventoryButtons = new Button[15];
            // These lookups run before the panel is deactivated below, because GameObject.Find
            // finds only active objects; moving that line above them would make them fail.
            _inventoryButtons[0] = GameObject.Find("Item1Button").GetComponent<Button>();
            _inventoryButtons[1] = GameObject.Find("Item2Button").GetComponent<Button>();
            _inventoryButtons[2] = GameObject.Find("Item3Button").GetComponent<Button>();
            _inventoryButtons[3] = GameObject.Find("Item4Button").GetComponent<Button>();
            _inventoryButtons[4] = GameObject.Find("Item5Button").GetComponent<Button>();
            _inventoryButtons[5] = GameObject.Find("Item6Button").GetComponent<Button>();
            _inventoryButtons[6] = GameObject.Find("Item7Button").GetComponent<Button>();
            _inventoryButtons[7] = GameObject.Find("Item8Button").GetComponent<Button>();
            _inventoryButtons[8] = GameObject.Find("Item9Button").GetComponent<Button>();
            _inventoryButtons[9] = GameObject.Find("Item10Button").GetComponent<Button>();
            _inventoryButtons[10] = GameObject.Find("Item11Button").GetComponent<Button>();
            _inventoryButtons[11] = GameObject.Find("Item12Button").GetComponent<Button>();
            _inventoryButtons[12] = GameObject.Find("Item13Button").GetComponent<Button>();
            _inventoryButtons[13] = GameObject.Find("Item14Button").GetComponent<Button>();
            _inventoryButtons[14] = GameObject.Find("Item15Button").GetComponent<Button>();

            // Starts the scene with the panel closed, matching inventoryExpanded being false.
            inventoryView.SetActive(false);

            _anim = player.GetComponent<Animator>();
        }


        void ChangeInventoryViewState()
        {
            // The shared flag decides the direction, so alternate clicks open and close the panel.
            if (!GameManager.inventoryExpanded)
            {
                _anim.SetBool("isMovingLeft", false);
                _anim.SetBool("isMovingRight", false);

                // Open inventory view.
                GameManager.DisableInteractions();
                inventoryView.SetActive(true);
                // Filled after activation, on every opening, so items collected since the last
                // opening appear.
                GetPlayerInventory();
                GameManager.inventoryExpanded = true;
                // Unlike ChangeInteraction, this toggle leaves the cursor mode unchanged.
                clickSound.Play();
            }
            else
            {
                // Close inventory view.
                GameManager.EnableInteractions();
                inventoryView.SetActive(false);
                // Cleared so that the next click, from this button or the use button, opens the
                // panel again.
                GameManager.inventoryExpanded = false;
                clickSound.Play();
            }
        }


        /// <summary>
        /// HasFlag, so a combined value counts only when every bit is collected.
        /// </summary>
        bool PlayerHasItem(Enums.Items item)
        {
            return InventoryManager.collectedItems.HasFlag(item);
        }


        /// <summary>
        /// Images are only switched on here, so an image never turns off while this object exists.
        /// </summary>
        void GetPlayerInventory()
        {
            // Look through the list of collected items (in the correct order) & enable the gameobject images, if they exist.
            if (PlayerHasItem(Enums.Items.SativumDispersionPort))
            {
                // Index 0 holds SativumDispersionPort; the following checks go in slot order up to
                // SchrodingersCat at index 14.
                _inventoryButtons[0].GetComponent<Image>().enabled = true;
            }

            if (PlayerHasItem(Enums.Items.Resistors))
            {
                _inventoryButtons[1].GetComponent<Image>().enabled = true;
            }

            if (PlayerHasItem(Enums.Items.VaporiserCoupling))
            {
                _inventoryButtons[2].GetComponent<Image>().enabled = true;
            }

            if (PlayerHasItem(Enums.Items.Friend))
            {
                _inventoryButtons[3].GetComponent<Image>().enabled = true;
            }

            if (PlayerHasItem(Enums.Items.Antenna))
            {
                _inventoryButtons[4].GetComponent<Image>().enabled = true;
            }

            if (PlayerHasItem(Enums.Items.Crowbar))
            {
                _inventoryButtons[5].GetComponent<Image>().enabled = true;
            }

            if (PlayerHasItem(Enums.Items.Wrench))
            {
                _inventoryButtons[6].GetComponent<Image>().enabled = true;
            }

            if (PlayerHasItem(Enums.Items.CannedApricots))
            {
                _inventoryButtons[7].GetComponent<Image>().enabled = true;
            }

            if (PlayerHasItem(Enums.Items.Screwdriver))
            {
                _inventoryButtons[8].GetComponent<Image>().enabled = true;
            }

            if (PlayerHasItem(Enums.Items.Key))
            {
                _inventoryButtons[9].GetComponent<Image>().enabled = true;
            }

            if (PlayerHasItem(Enums.Items.Rock))
            {
                _inventoryButtons[10].GetComponent<Image>().enabled = true;
            }

            if (PlayerHasItem(Enums.Items.Whiskey))
            {
                _inventoryButtons[11].GetComponent<Image>().enabled = true;
            }

            if (PlayerHasItem(Enums.Items.Branch))
            {
                _inventoryButtons[12].GetComponent<Image>().enabled = true;
            }

            if (PlayerHasItem(Enums.Items.FireExtinguisher))
            {
                _inventoryButtons[13].GetComponent<Image>().enabled = true;
            }

            if (PlayerHasItem(Enums.Items.SchrodingersCat))
            {
                _inventoryButtons[14].GetComponent<Image>().enabled = true;
            }
        }


    }
}
