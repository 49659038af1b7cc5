/*
 * Handles clicks on the repair target: look, pick up, or use tools, with a fixed reply once the
 * repair is done. Clicks pass the same distance gate and cursor dispatch as the other interaction
 * scripts. The tool branch adds toolSuccessItem to the shared collectedItems once the player holds
 * every required item, and plays an optional sound. After that it only reports the repaired state.
 * Progress is kept in InventoryManager alone, and this class loads no scene.
 */
using UnityEngine;
using Fanguard.Enums;
using Fanguard.Managers;
using Fanguard.UI;

namespace Fanguard
{
    public class FanguardObjectInteraction : MonoBehaviour
    {
        public float distanceToInteract = 10f;
        public string lookText = "It's an object";
        public string interactionSuccessful = "You've got something";
        public string interactionUnsuccessful = "Nothing happened.";

        /// <summary>
        /// Optional: the tool branch plays it only when it is assigned, so leaving it empty is
        /// allowed.
        /// </summary>
        public AudioSource onSuccessSound;

        public GameObject player;
        public GameObject dialogWindow;

        public Items pickupSuccessItem;
        /// <summary>
        /// HasFlag needs every bit here, so a combined value of three parts requires all three in
        /// collectedItems.
        /// </summary>
        public Items toolRequiredItems;
        public Items toolSuccessItem;

        private DialogBoxHandler dialogBoxHandler;
        private string _interactionWithWrongItemText = "Now's not the time to use that.";
        private string _tooFarText = "It's too far. Maybe you could walk up to it.";


        void Start()
        {
            dialogBoxHandler = dialogWindow.GetComponent<DialogBoxHandler>();
        }


        void OnMouseEnter()
        {
            CursorManager.newUseHighlight = true;
        }


        void OnMouseDown()
        {
            // Too-far clicks return before the cursor is read, so no branch can change the
            // inventory.
            if (Vector3.Distance(player.transform.position, transform.position) > distanceToInteract) // too far
            {
                dialogBoxHandler.ShowDialog(_tooFarText);
                return;
            }

            switch (CursorManager.activeCursor)
            {
                case ActiveCursor.Eye:
                    dialogBoxHandler.ShowDialog(lookText);
                    break;

                case ActiveCursor.Pickup:

                    // If the player doesn't have the item already.
                    if ((pickupSuccessItem > 0) && !(InventoryManager.collectedItems.HasFlag(pickupSuccessItem)))
                    {
                        // Add item to inventory.
                        InventoryManager.collectedItems |= pickupSuccessItem;
                        dialogBoxHandler.ShowDialog(interactionSuccessful);
                    }
                    else
                    {
                        dialogBoxHandler.ShowDialog(interactionUnsuccessful);
                    }

                    break;

                case ActiveCursor.Tool:

                    // The interaction is successful IF they have the required items.
                    if ((toolRequiredItems > 0) && (toolSuccessItem > 0) && (InventoryManager.collectedItems.HasFlag(toolRequiredItems)))
                    {
                        // Once the success item is held, later tool clicks only report the
                        // repaired state; the flag is not re-added and the sound is not replayed.
                        if (InventoryManager.collectedItems.HasFlag(toolSuccessItem))
                        {
                            dialogBoxHandler.ShowDialog("Fanguard is fixed.");
                        }
                        else
                        {
                            InventoryManager.collectedItems |= toolSuccessItem;
                            dialogBoxHandler.ShowDialog(interactionSuccessful);
                            // The null check lets the scene leave the success sound unassigned.
                            if (onSuccessSound != null)
                            {
                                onSuccessSound.Play();
                            }
                        }
                    }
                    else
                    {
                        // Also shown when either configured field is zero, because the condition
                        // above then fails whatever the inventory holds.
                        dialogBoxHandler.ShowDialog("You're still missing some stuff to repair Fanguard.");
                    }
                    break;

                default:
                    // Any cursor value outside Eye, Pickup and Tool throws.
                    throw new System.Exception("Unexpected Value");
            }
        }


        void OnMouseExit()
        {
            CursorManager.newUseHighlight = false;
        }


        /// <summary>
        /// HasFlag needs every bit of Items.Win, and the only result is a log line; no scene is
        /// loaded.
        /// </summary>
        void CheckWinCondition()
        {

            // Player has repaired Fanguard & can play Win.
            if (InventoryManager.collectedItems.HasFlag(Items.Win))
            {
                Debug.Log("You win the game!");
            }
        }
    }
}
