/*
 * Runs a single countdown of play time and loads the EndGameLost scene once it runs out. It
 * switches player interactions on or off by toggling the sphere colliders on objects tagged
 * Interactable, together with a flag other code reads. All state is static, so any script can
 * start the countdown or query the time left.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Fanguard.Enums;

namespace Fanguard.Managers
{
    public class GameManager : MonoBehaviour 
    {
        public static bool gameRunning = false;

        private static float _mStartTime;
        private static float mAllowedPlayTime;

        public static bool inventoryExpanded = false;

        public static Location lastLocation;

        private static bool _interactionsEnabled = true;

        void Awake() 
        {
            DontDestroyOnLoad(this);
        }

        void Update() 
        {
            // Before StartCountdown runs, both times are zero, so this check passes at once, but
            // TriggerGameLost only loads a scene while gameRunning is true.
            if(Time.time - _mStartTime > mAllowedPlayTime) 
            {
                TriggerGameLost();
                return;
            }
        }

        public static void StartCountdown(float allowedPlayTime)
        {
            gameRunning = true;
            _mStartTime = Time.time;
            mAllowedPlayTime = allowedPlayTime;
        }

        public static int GetRemainingHoursTillSunDown()
        {
            var elapsedTime = Time.time - _mStartTime;
            // Example: 600 s allowed and 150 s elapsed gives 75 percent, so 7 hours; the value
            // starts at 10 and falls to 0.
            var remainingPercent = 100f - elapsedTime * 100f / mAllowedPlayTime;

            return (int)(remainingPercent / 10f);
        }

        public static void DisableInteractions()
        {
            CursorManager.newUseHighlight = false;

            foreach(GameObject interactable in GameObject.FindGameObjectsWithTag("Interactable"))
            {
                interactable.GetComponent<SphereCollider>().enabled = false;
            }

            _interactionsEnabled = false;
        }

        public static void EnableInteractions()
        {
            foreach(GameObject interactable in GameObject.FindGameObjectsWithTag("Interactable"))
            {
                interactable.GetComponent<SphereCollider>().enabled = true;
            }

            _interactionsEnabled = true;
        }

        public static bool AreInteractionsEnabled()
        {
            return _interactionsEnabled;
        }

        private void TriggerGameLost() 
        {            
            if (gameRunning)
            {
                SceneManager.LoadScene("EndGameLost");
            }
            
            gameRunning = false;
        }
    }
}
