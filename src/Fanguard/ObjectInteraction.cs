/*
 * Handles clicks on an ordinary scene object: look at it, pick it up, or use a selected item on
 * it. It uses the same distance gate and cursor dispatch as the other interaction scripts, and its
 * replies go through the DialogBoxHandler fetched in Start. Its tool branch is the strictest. The
 * player must hold the required item and have it selected in InventoryManager.usingItem, and the
 * success item can be granted only once.
 */
using System;
using UnityEngine;
using Fanguard.Enums;
using Fanguard.Managers;
using Fanguard.UI;

namespace Fanguard
{
    public class ObjectInteraction : MonoBehaviour
    {
        public float distanceToInteract = 10f;
        public string lookText = "It's an object";
        public string interactionSuccessful = "You've got something";
        public string interactionUnsuccessful = "Nothing happened.";

        /// <summary>
        /// Optional; it is played only when assigned.
        /// </summary>
        public AudioSource onSuccessSound;

        public GameObject player;
        public GameObject dialogWindow;

        public Items pickupSuccessItem;
        /// <summary>
        /// HasFlag needs every bit of this value, both in collectedItems and in usingItem.
        /// </summary>
        public Items toolRequiredItem1;
        public Items toolSuccessItem1;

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
            // Too-far clicks return before the cursor is read, so the inventory cannot change from
            // range.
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

                    // The interaction is successful IF they have selected the correct item & haven't already added the success item.
                    if ((toolRequiredItem1 > 0) && (toolSuccessItem1 > 0) && (InventoryManager.collectedItems.HasFlag(toolRequiredItem1)) && !(InventoryManager.collectedItems.HasFlag(toolSuccessItem1)) && (InventoryManager.usingItem.HasFlag(toolRequiredItem1)))
                    {
                        // Reached at most once per success item, because the condition above
                        // refuses the branch once the item is held.
                        InventoryManager.collectedItems |= toolSuccessItem1;
                        dialogBoxHandler.ShowDialog(interactionSuccessful);
                        // The null check lets the success sound stay unassigned.
                        if (onSuccessSound != null)
                        {
                            onSuccessSound.Play();
                        }
                    }
                    else
                    {
                        // Covers every failed condition, including already holding the success
                        // item, so a repeat use also reads as the wrong item.
                        dialogBoxHandler.ShowDialog(_interactionWithWrongItemText);
                    }

                    break;

                default:
                    // Any cursor value other than Eye, Pickup and Tool throws.
                    throw new Exception("Unexpected Value");
            }
        }


        void OnMouseExit()
        {
            CursorManager.newUseHighlight = false;
        }

    }
}
