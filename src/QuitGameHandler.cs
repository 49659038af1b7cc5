/*
 * Quits the application from the button on this object, once the click sound has had time to play.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class QuitGameHandler : MonoBehaviour {

    public AudioSource clickSound;


    void Awake () {
        // Adding QuitGame() method as an event.
        GetComponent<Button>().onClick.AddListener(QuitGame);
    }


    void QuitApplication() {
        Application.Quit();
        Debug.Log("Quit application!");
    }


    void QuitGame() {
        clickSound.Play();
        // The delay equals the clip length in seconds, so quitting waits until the click has
        // finished.
        Invoke("QuitApplication", clickSound.clip.length);
    }
	
}
