/*
 * Moves the player between city scenes when the player object enters this trigger collider.
 * GameManager.lastLocation records the location being left before the scene named for newLocation
 * is loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Fanguard.Enums;
using Fanguard.Managers;

namespace Fanguard
{
    public class LocationChange : MonoBehaviour
    {
        public Location currentLocation;
        public Location newLocation;
        GameObject _player;


        void Awake()
        {
            // Cached once, so the trigger compares against this one tagged instance.
            _player = GameObject.FindGameObjectWithTag("Player");
        }


        void OnTriggerEnter(Collider other)
        {

            // Compares the exact GameObject, so a collider on a child of the player does not cause
            // the change.
            if (other.gameObject == _player)
            {
                // Set before loading so that the next scene can read where the player came from.
                GameManager.lastLocation = currentLocation;

                // Player is going to go to a new location in the city.
                switch (newLocation)
                {
                    case Location.ShoppingCenter:
                        SceneManager.LoadScene("ShoppingCenter");
                        break;
                    case Location.AirplaneGrave:
                        SceneManager.LoadScene("AirplaneGrave");
                        break;
                    case Location.Shipwreck:
                        SceneManager.LoadScene("Shipwreck");
                        break;
                    case Location.Crossroads:
                        // The scene name here is singular, unlike the enum member.
                        SceneManager.LoadScene("Crossroad");
                        break;
                    case Location.Settlement:
                        SceneManager.LoadScene("Settlement");
                        break;
                    default:
                        // Any location without a case throws instead of loading a scene.
                        throw new System.Exception("Unknown location");
                }
            }
        }
    }
}
