/*
 * Pause menu and Escape key handler. During gameplay Escape pauses, while paused it reloads scene
 * 1, and in the main menu it quits. After a death the same panel offers "Play", which reloads
 * scene 1 instead of resuming.
 */
using UnityEngine;

public class PauseMenuPanel : MonoBehaviour {
    public GameObject background;
    public GameObject resumeButton;
    public GameObject menuButton;
    public UILabel resumeLabel;

	// Use this for initialization
	void Awake () {
        // Hidden in Awake so it starts off before any Show.
        Hide();
	}

    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (GameManager.CurrentGameState == GameStates.GamePlay) {
                OnPauseClick();
            } else if (GameManager.CurrentGameState == GameStates.Pause) {
                Application.LoadLevel(1);
            } else if (GameManager.CurrentGameState == GameStates.MainMenu) {
                Application.Quit();
            }
        }
    }
	
    public void Show() {
        // After a death the menu button is left inactive, since Hide switched it off and only the
        // non-death branch turns it on.
        if (GameManager.Death) {
            resumeLabel.text = "Play";
        } else {
            resumeLabel.text = "Resume";
            menuButton.SetActive(true);
        }

        background.SetActive(true);
        resumeButton.SetActive(true);
    }

    public void Hide() {
        background.SetActive(false);
        resumeButton.SetActive(false);
        menuButton.SetActive(false);
    }

    public void OnPauseClick() {
        // The state guard stops a second pause, and stops pausing from other states.
        if (GameManager.CurrentGameState != GameStates.GamePlay) {
            return;
        }
        GameManager.CurrentGameState = GameStates.Pause;
        GUIManager.HideGameMenuPanel();
        GUIManager.ShowPauseMenuPanel();
    }

    public void OnResumeClick() {
        if (GameManager.CurrentGameState != GameStates.Pause) {
            return;
        }

        if (GameManager.Death) {
            // A finished run cannot be resumed, so the scene is reloaded to start over.
            Application.LoadLevel(1);
        } else {
            GameManager.CurrentGameState = GameStates.GamePlay;
            GUIManager.HidePauseMenuPanel();
            GUIManager.ShowGameMenuPanel();
        }
    }

    public void OnMenuClick() {
        if (GameManager.CurrentGameState != GameStates.Pause) {
            return;
        }
        Application.LoadLevel(1);
    }

    public void OnResetClick() {
    }
}
