/*
 * Starts a new game at one of three difficulties. Each button stores a playing time in seconds and
 * plays the click. After the clip length, GameManager's countdown starts and the Settlement scene
 * loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Fanguard.Managers;

public class StartButtonHandler : MonoBehaviour {

    public AudioSource clickSound;

    public Button startEasyButton;
    public Button startNormalButton;
    public Button startSlayerButton;

    /// <summary>
    /// Read only when LoadInitialScene fires, so the last button pressed before then decides the
    /// time.
    /// </summary>
    float mAllowedPlayTime;


    void Awake () {
        // Adding the start methods as events.
        startEasyButton.onClick.AddListener(StartNewGameEasy);
        startNormalButton.onClick.AddListener(StartNewGameNormal);
        startSlayerButton.onClick.AddListener(StartNewGameSlayer);
    }


    void LoadInitialScene() {
        // The countdown gets the stored seconds, for example 660 on normal, before the scene
        // switch.
        GameManager.StartCountdown(mAllowedPlayTime);
        SceneManager.LoadScene("Settlement");
    }


    void StartNewGameEasy() {
        mAllowedPlayTime = 1500; // 25x60 seconds.
        clickSound.Play();
        // Delaying by the clip length lets the click finish before the scene changes.
        Invoke("LoadInitialScene", clickSound.clip.length);
    }


    void StartNewGameNormal() {
        mAllowedPlayTime = 660; // 11x60 seconds.
        clickSound.Play();
        Invoke("LoadInitialScene", clickSound.clip.length);
    }


    void StartNewGameSlayer() {
        mAllowedPlayTime = 390; // 6.5x60 seconds.
        clickSound.Play();
        Invoke("LoadInitialScene", clickSound.clip.length);
    }
	
}
