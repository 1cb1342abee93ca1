/*
 * Shows and hides the main menu buttons, starts a game and opens an external store page.
 * AndroidButton is only ever shown when KongregateManager.Enable is set; Start hides it otherwise.
 */
using UnityEngine;

public class MainMenuPanel : MonoBehaviour {
    public GameObject TitleSprite;
    public GameObject StartButton;
    public GameObject InputButton;
    public GameObject MusicButton;
    public GameObject SoundButton;
    public GameObject ResetProcessButton;
    public GameObject AndroidButton;

    public MusicSoundPanel musicPanel, soundPanel;

	// Use this for initialization
	void Start () {
        if (!KongregateManager.Enable) {
            AndroidButton.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Show() {
        StartButton.SetActive(true);
        InputButton.SetActive(true);
        MusicButton.SetActive(true);
        SoundButton.SetActive(true);
        TitleSprite.SetActive(true);
        if (KongregateManager.Enable) {
            AndroidButton.SetActive(true);
        }
        ResetProcessButton.SetActive(true);

        // Refreshes both toggles so their backgrounds match the saved flags each time the menu
        // opens.
        musicPanel.UpdateButtons();
        soundPanel.UpdateButtons();
    }

    public void Hide() {
        StartButton.SetActive(false);
        InputButton.SetActive(false);
        MusicButton.SetActive(false);
        SoundButton.SetActive(false);
        TitleSprite.SetActive(false);
        AndroidButton.SetActive(false);
        ResetProcessButton.SetActive(false);
    }

    public void OnStartGameButton() {
        // The state is set to GamePlay before the tutorial for the current input mode is shown.
        GameManager.CurrentGameState = GameStates.GamePlay;
        GUIManager.HideMainMenuPanel();

        if (GameManager.AccelerometrOn) {
            TutorialManager.ShowTutorial(TutorialType.Accelerometr);
        } else {
            TutorialManager.ShowTutorial(TutorialType.Sliding);
        }
    }

    public void OnGooglePlay() {
        // Runs JavaScript in the hosting web page to open the store page in the top-level window.
        Application.ExternalEval("window.open('https://play.google.com/store/apps/details?id=selreria.bitboxes','_top')");
    }
}
