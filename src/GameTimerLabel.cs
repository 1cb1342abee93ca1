/*
 * Shows elapsed game time as mm:ss, rebuilding the text only when the whole-second count goes up
 * during gameplay.
 */
using UnityEngine;

public class GameTimerLabel : MonoBehaviour {
    public UILabel textLabel;

    float lastTimer;

	// Update is called once per frame
	void Update () {
        if (GameManager.CurrentGameState != GameStates.GamePlay) {
            return;
        }
	    // Comparing truncated seconds rebuilds the string at most once per second instead of every
	    // frame.
	    if ((int)lastTimer < (int)GameManager.GameTime) {
            UpdateTimer();
        }
        lastTimer = GameManager.GameTime;
	}

    void UpdateTimer() {
        // Example: 125.4s gives mins 2 and secs 5, shown as "02:05"; from 100 minutes on the
        // minutes field is three digits.
        int secs = (int) (GameManager.GameTime % 60);
        int mins = (int) (GameManager.GameTime / 60);

        string time = string.Empty;
        if (mins < 10)
            time += "0";
        time += mins;
        time += ":";
        if (secs < 10) {
            time += "0";
        }
        time += secs;

        textLabel.text = time;
    }

    public void Show() {
        textLabel.gameObject.SetActive(true);
    }

    public void Hide() {
        textLabel.gameObject.SetActive(false);
    }
}
