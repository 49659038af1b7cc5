/*
 * Keeps the mouse cursor in step with static requests from other code. Callers write
 * newActiveCursor and newUseHighlight, and each frame Update compares them with the applied
 * values. On a change, it sets the matching texture and hot spot through Unity's Cursor API.
 * Choosing the eye or pickup cursor also clears the item in use, while the tool cursor keeps it.
 * The object survives scene loads.
 */
using UnityEngine;
using Fanguard.Enums;

namespace Fanguard.Managers
{
    public class CursorManager : MonoBehaviour
    {
        public Texture2D EyeCursor;
        public Texture2D HighlightedEyeCursor;
        public Texture2D PickupCursor;
        public Texture2D HighlightedPickupCursor;
        public Texture2D ToolCursor;
        public Texture2D HighlightedToolCursor;

        /// <summary>
        /// The requested state is written by other code; the active pair below records what was
        /// last applied.
        /// </summary>
        public static ActiveCursor newActiveCursor;
        public static ActiveCursor activeCursor;

        public static bool useHighlight = false;
        public static bool newUseHighlight = false;

        void Awake()
        {
            DontDestroyOnLoad(this);

            // Both start at Eye, so Update sees no change until someone asks for another cursor;
            // the highlight flags keep whatever values they already hold.
            activeCursor = ActiveCursor.Eye;
            newActiveCursor = ActiveCursor.Eye;

            SetCursor();
        }

        void Update()
        {
            if(newActiveCursor != activeCursor || newUseHighlight != useHighlight)
            {
                // SetCursor reads the new values, so it must run before they are copied into the
                // active ones.
                SetCursor();

                activeCursor = newActiveCursor;
                useHighlight = newUseHighlight;
            }
        }

        private void SetCursor()
        {
            Texture2D cursorTexture;
            Vector2 hotSpot;

            switch(newActiveCursor)
            {
                case ActiveCursor.Eye:
                    InventoryManager.usingItem = Items.Nothing;

                    // The hot spot is the pixel within the texture that marks the click point.
                    hotSpot = new Vector2(30f, 40f);
                    if(newUseHighlight)
                    {
                        cursorTexture = HighlightedEyeCursor;
                    }
                    else
                    {
                        cursorTexture = EyeCursor;
                    }
                    break;

                case ActiveCursor.Pickup:
                    InventoryManager.usingItem = Items.Nothing;

                    hotSpot = new Vector2(30f, 10f);
                    if(newUseHighlight)
                    {
                        cursorTexture = HighlightedPickupCursor;
                    }
                    else
                    {
                        cursorTexture = PickupCursor;
                    }
                    break;

                case ActiveCursor.Tool:
                    hotSpot = new Vector2(30f, 40f);
                    if(newUseHighlight)
                    {
                        cursorTexture = HighlightedToolCursor;
                    }
                    else
                    {
                        cursorTexture = ToolCursor;
                    }
                    break;
                
                default:
                    hotSpot = new Vector2(-30f, -40f);
                    cursorTexture = EyeCursor;
                    break;
            }

            Cursor.SetCursor(cursorTexture, hotSpot, CursorMode.Auto);
        }
    }
}
