/*
 * Shows and hides the shared message box, and disables interactions while it is open. Interaction
 * scripts call ShowDialog. An invisible button laid over the box calls HideDialog with a click
 * sound, which enables interactions again.
 */
using UnityEngine;
using UnityEngine.UI;
using Fanguard.Managers;

namespace Fanguard.UI
{
    public class DialogBoxHandler : MonoBehaviour
    {
        public AudioSource openDialogSound;
        public AudioSource clickSound;

        public GameObject player;
        public GameObject dialogText;       // Text box.
        public GameObject dialogBackground; // Text box background.
        public GameObject dialogButton;     // Invisible button over text box / background.

        private Animator _anim;


        void Start()
        {

            // Adding DialogButtonClicked() method as an event.
            dialogButton.GetComponent<Button>().onClick.AddListener(this.DialogButtonClicked);

            _anim = player.GetComponent<Animator>();

            // Starts hidden and silent; this also calls GameManager.EnableInteractions when the
            // scene begins.
            HideDialog(false);
        }


        public void ShowDialog(string pDialogText)
        {
            openDialogSound.Play();

            // Stops the walking animation so the player is not shown moving while the box blocks
            // interactions.
            _anim.SetBool("isMovingLeft", false);
            _anim.SetBool("isMovingRight", false);

            GameManager.DisableInteractions();
            dialogText.SetActive(true);
            dialogBackground.SetActive(true);
            dialogButton.SetActive(true);
            // Calling again while the box is open simply overwrites the shown text.
            dialogText.GetComponent<Text>().text = pDialogText;

        }


        void HideDialog(bool playSound)
        {
            if (playSound)
            {
                clickSound.Play();
            }

            dialogText.SetActive(false);
            dialogBackground.SetActive(false);
            dialogButton.SetActive(false);
            // Every close enables interactions again, whatever disabled them.
            GameManager.EnableInteractions();
        }


        void DialogButtonClicked()
        {
            HideDialog(true);
        }

    }
}
