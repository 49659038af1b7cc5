/*
 * Switches the player's interaction mode between look, pickup and use, through buttons or keys,
 * and opens or closes the inventory panel. Mode changes go into CursorManager.newActiveCursor. The
 * inventory toggle shares GameManager.inventoryExpanded with InventoryButtonHandler, so either can
 * close a panel the other opened. Opening stops the walking animation, disables interactions and
 * shows slot images for the items held.
 */
using UnityEngine;
using UnityEngine.UI;
using Fanguard.Enums;
using Fanguard.Managers;

namespace Fanguard.UI
{
    public class ChangeInteraction : MonoBehaviour
    {
        public Button refLookButton;
        public Button refPickupButton;
        public Button refUseButton;

        public GameObject player;
        public GameObject inventoryView;

        public AudioSource clickSound;

        /// <summary>
        /// The player's Animator; its walking flags are cleared when the inventory opens so the
        /// character does not keep walking while interactions are disabled.
        /// </summary>
        private Animator _anim;


        void Awake()
        {
            // Adding the button click methods as events.
            refLookButton.onClick.AddListener(this.LookButtonClicked);
            refPickupButton.onClick.AddListener(this.PickupButtonClicked);
            refUseButton.onClick.AddListener(this.UseButtonClicked);

            // Requires an Animator on the player object; it is fetched once here.
            _anim = player.GetComponent<Animator>();
        }


        void Update()
        {
            // Keys only change the mode; unlike the buttons, they leave InventoryManager.usingItem
            // as it was and never open the inventory.
            if (Input.GetKeyDown(KeyCode.P))
            {
                CursorManager.newActiveCursor = ActiveCursor.Pickup;
                clickSound.Play();
            }

            if (Input.GetKeyDown(KeyCode.U))
            {
                CursorManager.newActiveCursor = ActiveCursor.Tool;
                clickSound.Play();
            }

            if (Input.GetKeyDown(KeyCode.L))
            {
                CursorManager.newActiveCursor = ActiveCursor.Eye;
                clickSound.Play();
            }
        }


        void LookButtonClicked()
        {
            // Clearing the selected item means a later tool use in ObjectInteraction needs the
            // item to be selected again.
            InventoryManager.usingItem = Items.Nothing;
            CursorManager.newActiveCursor = ActiveCursor.Eye;
            clickSound.Play();
        }


        void PickupButtonClicked()
        {
            InventoryManager.usingItem = Items.Nothing;
            CursorManager.newActiveCursor = ActiveCursor.Pickup;
            clickSound.Play();
        }


        void UseButtonClicked()
        {
            // The shared flag decides the direction, so one click opens the panel and the next
            // closes it.
            if (!GameManager.inventoryExpanded)
            {
                _anim.SetBool("isMovingLeft", false);
                _anim.SetBool("isMovingRight", false);

                GameManager.DisableInteractions();
                // Activating the view before GetPlayerInventory matters, because GameObject.Find
                // returns only active objects and the slot buttons are looked up by name.
                inventoryView.SetActive(true);
                GameManager.inventoryExpanded = true;
                clickSound.Play();

                GetPlayerInventory();
            }
            else
            {
                GameManager.EnableInteractions();
                inventoryView.SetActive(false);
                clickSound.Play();
                GameManager.inventoryExpanded = false;
            }

            // Both opening and closing leave the cursor in tool mode.
            CursorManager.newActiveCursor = ActiveCursor.Tool;
        }


        /// <summary>
        /// HasFlag, so a combined value is true only when every one of its bits has been collected.
        /// </summary>
        bool PlayerHasItem(Items item)
        {
            return InventoryManager.collectedItems.HasFlag(item);
        }


        /// <summary>
        /// Rebuilds the slot lookup on every opening; slot i is named Item{i+1}Button, so index 0
        /// is Item1Button and index 14 is Item15Button. A name that is not found gives null, and
        /// the GetComponent call on it then fails.
        /// </summary>
        void GetPlayerInventory()
        {
            // Look for the appropriate game objects & fill an array.
            Button[] inventoryButtons = new Button[15];
            for (int i = 0; i < 15; i++)
            {
                string buttonName = "Item";
                buttonName += (i + 1).ToString();
                buttonName += "Button";
                inventoryButtons[i] = GameObject.Find(buttonName).GetComponent<Button>();
            }

            // Look through the list of collected items (in the correct order) & enable the gameobject images, if they exist.
            if (PlayerHasItem(Items.SativumDispersionPort))
            {
                // These checks fix the slot order, from SativumDispersionPort at index 0 to
                // SchrodingersCat at index 14. Images are only switched on here, never off.
                inventoryButtons[0].GetComponent<Image>().enabled = true;
            }

            if (PlayerHasItem(Items.Resistors))
            {
                inventoryButtons[1].GetComponent<Image>().enabled = true;
            }

            if (PlayerHasItem(Items.VaporiserCoupling))
            {
                inventoryButtons[2].GetComponent<Image>().enabled = true;
            }

            if (PlayerHasItem(Items.Friend))
            {
                inventoryButtons[3].GetComponent<Image>().enabled = true;
            }

            if (PlayerHasItem(Items.Antenna))
            {
                inventoryButtons[4].GetComponent<Image>().enabled = true;
            }

            if (PlayerHasItem(Items.Crowbar))
            {
                inventoryButtons[5].GetComponent<Image>().enabled = true;
            }

            if (PlayerHasItem(Items.Wrench))
            {
                inventoryButtons[6].GetComponent<Image>().enabled = true;
            }

            if (PlayerHasItem(Items.CannedApricots))
            {
                inventoryButtons[7].GetComponent<Image>().enabled = true;
            }

            if (PlayerHasItem(Items.Screwdriver))
            {
                inventoryButtons[8].GetComponent<Image>().enabled = true;
            }

            if (PlayerHasItem(Items.Key))
            {
                inventoryButtons[9].GetComponent<Image>().enabled = true;
            }

            if (PlayerHasItem(Items.Rock))
            {
                inventoryButtons[10].GetComponent<Image>().enabled = true;
            }

            if (PlayerHasItem(Items.Whiskey))
            {
                inventoryButtons[11].GetComponent<Image>().enabled = true;
            }

            if (PlayerHasItem(Items.Branch))
            {
                inventoryButtons[12].GetComponent<Image>().enabled = true;
            }

            if (PlayerHasItem(Items.FireExtinguisher))
            {
                inventoryButtons[13].GetComponent<Image>().enabled = true;
            }

            if (PlayerHasItem(Items.SchrodingersCat))
            {
                inventoryButtons[14].GetComponent<Image>().enabled = true;
            }

        }
    }
}
