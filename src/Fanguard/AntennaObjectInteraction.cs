/*
 * Handles clicks on a scene object that the player can look at, pick up, or use a tool on, and
 * then checks whether the game has been won. Each click within range is routed by
 * CursorManager.activeCursor to one branch. That branch may set bits in the shared
 * InventoryManager.collectedItems flags, and it shows its reply through the DialogBoxHandler
 * fetched from dialogWindow in Start. After the branch, the Win bit is checked and, if set, the
 * win scene is loaded six seconds later.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Fanguard.Enums;
using Fanguard.Managers;
using Fanguard.UI;

namespace Fanguard
{
    public class AntennaObjectInteraction : MonoBehaviour
    {
        /// <summary>
        /// Maximum distance in world units between the player and this object for a click to act;
        /// beyond it only the too-far message appears.
        /// </summary>
        public float distanceToInteract = 10f;
        public string lookText = "It's an object";
        public string interactionSuccessful = "You've got something";
        public string interactionUnsuccessful = "Nothing happened.";

        public GameObject player;
        public GameObject dialogWindow;

        /// <summary>
        /// Flags added on a successful pickup; a zero value makes every pickup click show
        /// interactionUnsuccessful.
        /// </summary>
        public Items pickupSuccessItem;
        /// <summary>
        /// HasFlag needs every bit of this value, so with Wrench | Screwdriver set the player must
        /// hold both before toolSuccessItem is added.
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

            // Returning here also skips CheckWinCondition, so a click from too far away can never
            // start the ending.
            if (Vector3.Distance(player.transform.position, transform.position) > distanceToInteract) // too far
            {
                dialogBoxHandler.ShowDialog(_tooFarText);
                return;
            }
            else
            {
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
                            // Unlike the pickup branch, the success item is not checked first, so
                            // repeating the action shows interactionSuccessful again while the OR
                            // leaves the flags unchanged.
                            InventoryManager.collectedItems |= toolSuccessItem;
                            dialogBoxHandler.ShowDialog(interactionSuccessful);
                        }
                        else
                        {
                            dialogBoxHandler.ShowDialog(_interactionWithWrongItemText);
                        }
                        break;

                    default:
                        // Any cursor value other than the three above ends the click with an
                        // exception before the win check runs.
                        throw new Exception("Unexpected Value");
                }
            }

            // Runs after every click within range, including look clicks, so the ending can start
            // from any branch once Win is held.
            CheckWinCondition();
        }


        void OnMouseExit()
        {
            CursorManager.newUseHighlight = false;
        }


        /// <summary>
        /// Clears the global running flag before switching to the win scene.
        /// </summary>
        void EndTheGamePositive()
        {
            GameManager.gameRunning = false;
            SceneManager.LoadScene("EndGameWin");
        }


        /// <summary>
        /// Uses a bitwise AND, so the test passes when any bit of Items.Win is present in
        /// collectedItems.
        /// </summary>
        void CheckWinCondition()
        {
            // Player has repaired Fanguard & can play Win.
            if ((InventoryManager.collectedItems & Items.Win) != 0)
            {
                // Invoke finds the method by its name string, so renaming EndTheGamePositive
                // requires changing this string too. Each click within range while Win is held
                // schedules one more call.
                Invoke("EndTheGamePositive", 6f);
            }
        }

    }
}
