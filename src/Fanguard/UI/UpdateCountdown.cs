/*
 * Shows the hours left each frame as text such as 7h and turns it red from 5 hours down; nothing
 * here turns it back.
 */
using UnityEngine;
using UnityEngine.UI;
using Fanguard.Managers;

namespace Fanguard.UI
{
    public class UpdateCountdown : MonoBehaviour
    {
        void Start()
        {
            
        }

        void Update()
        {
            var remaining = GameManager.GetRemainingHoursTillSunDown();
            if(remaining <= 5)
            {
                GetComponent<Text>().color = Color.red;
            }
            GetComponent<Text>().text = remaining + "h";
        }   
    }
}
