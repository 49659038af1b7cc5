/*
 * Wires fifteen inventory buttons to items. When the player clicks one they have collected, it
 * switches to the tool cursor, marks that item as in use, plays a click and hides the inventory
 * once the click sound ends. Hiding also clears the expanded flag and re-enables interactions.
 */
using UnityEngine;
using UnityEngine.UI;
using Fanguard.Enums;
using Fanguard.Managers;

namespace Fanguard.UI
{
    public class InventorySelector : MonoBehaviour
    {
        private Button[] inventoryButtons;
        public AudioSource clickSound;

        // Start is called before the first frame update
        void Start()
        {
            // Buttons are found by the names Item1Button to Item15Button; GameObject.Find only
            // sees active objects, and a missing one throws here.
            inventoryButtons = new Button[15];

            for (int i = 0; i < 15; i++)
            {
                var buttonName = "Item";
                buttonName += (i + 1).ToString();
                buttonName += "Button";

                inventoryButtons[i] = GameObject.Find(buttonName).GetComponent<Button>();
            }

            // Each index maps to a fixed item: 0 to 11 follow the flag order from
            // SativumDispersionPort to Whiskey, then 12 to 14 are Branch, FireExtinguisher and
            // SchrodingersCat, so PhoneCharger has no button.
            inventoryButtons[0].onClick.AddListener(Button0Clicked);
            inventoryButtons[1].onClick.AddListener(Button1Clicked);
            inventoryButtons[2].onClick.AddListener(Button2Clicked);
            inventoryButtons[3].onClick.AddListener(Button3Clicked);
            inventoryButtons[4].onClick.AddListener(Button4Clicked);
            inventoryButtons[5].onClick.AddListener(Button5Clicked);
            inventoryButtons[6].onClick.AddListener(Button6Clicked);
            inventoryButtons[7].onClick.AddListener(Button7Clicked);
            inventoryButtons[8].onClick.AddListener(Button8Clicked);
            inventoryButtons[9].onClick.AddListener(Button9Clicked);
            inventoryButtons[10].onClick.AddListener(Button10Clicked);
            inventoryButtons[11].onClick.AddListener(Button11Clicked);
            inventoryButtons[12].onClick.AddListener(Button12Clicked);
            inventoryButtons[13].onClick.AddListener(Button13Clicked);
            inventoryButtons[14].onClick.AddListener(Button14Clicked);
        }

        private void Button0Clicked()
        {
            CheckAndUseItem(Items.SativumDispersionPort);
        }

        private void Button1Clicked()
        {
            CheckAndUseItem(Items.Resistors);
        }

        private void Button2Clicked()
        {
            CheckAndUseItem(Items.VaporiserCoupling);
        }

        private void Button3Clicked()
        {
            CheckAndUseItem(Items.Friend);
        }

        private void Button4Clicked()
        {
            CheckAndUseItem(Items.Antenna);
        }

        private void Button5Clicked()
        {
            CheckAndUseItem(Items.Crowbar);
        }

        private void Button6Clicked()
        {
            CheckAndUseItem(Items.Wrench);
        }

        private void Button7Clicked()
        {
            CheckAndUseItem(Items.CannedApricots);
        }

        private void Button8Clicked()
        {
            CheckAndUseItem(Items.Screwdriver);
        }

        private void Button9Clicked()
        {
            CheckAndUseItem(Items.Key);
        }

        private void Button10Clicked()
        {
            CheckAndUseItem(Items.Rock);
        }

        private void Button11Clicked()
        {
            CheckAndUseItem(Items.Whiskey);
        }

        private void Button12Clicked()
        {
            CheckAndUseItem(Items.Branch);
        }

        private void Button13Clicked()
        {
            CheckAndUseItem(Items.FireExtinguisher);
        }

        private void Button14Clicked()
        {
            CheckAndUseItem(Items.SchrodingersCat);
        }

        private void HideInventory()
        {
            gameObject.SetActive(false);
            GameManager.inventoryExpanded = false;

            // Restores the colliders and the flag that PlayerMovement checks before moving.
            GameManager.EnableInteractions();
        }

        private void CheckAndUseItem(Items item)
        {
            // Clicks on items not yet collected do nothing, so the inventory stays open.
            if(InventoryManager.collectedItems.HasFlag(item))
            {
                // CursorManager applies the tool cursor on its next Update, and because the tool
                // case leaves usingItem alone, the item chosen here survives.
                CursorManager.newActiveCursor = ActiveCursor.Tool;
                InventoryManager.usingItem = item;
                clickSound.Play();
                // Waiting for the clip's length lets the click play out before the panel hides.
                Invoke("HideInventory", clickSound.clip.length);
            }
        }
    }
}
