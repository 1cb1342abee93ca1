/*
 * Shows or hides the in-game HUD as one unit: info text, score, timer and pause button. Awake
 * hides it so the HUD starts hidden.
 */
using UnityEngine;

public class GameMenuPanel : MonoBehaviour {
    public InfoLabel infoLabel;
    public ScoreLabel scoreLabel;
    public UIButton pauseButton;
    public GameTimerLabel gameTimerLabel;

	// Use this for initialization
	void Awake () {
        Hide();
	}

    public void Show() {
        infoLabel.Show();
        scoreLabel.Show();
        gameTimerLabel.Show();
        pauseButton.gameObject.SetActive(true);
    }

    public void Hide() {
        infoLabel.Hide();
        scoreLabel.Hide();
        gameTimerLabel.Hide();
        pauseButton.gameObject.SetActive(false);
    }
}
