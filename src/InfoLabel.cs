/*
 * Single on-screen message line set through static calls; each message clears itself after its
 * timer runs out, counting only gameplay time.
 */
using UnityEngine;

public class InfoLabel : MonoBehaviour {

    private static InfoLabel instance;

    public UILabel infoLabel;
    private float timer;

    public Color normalColor;
    public Color badColor;
	
	void Awake () {
        // Static ShowText and ShowBadText go through this instance, so they need Awake to have
        // run.
        instance = this;
        infoLabel.text = string.Empty;
	}
	
	// Update is called once per frame
	void Update () {
        if (GameManager.CurrentGameState != GameStates.GamePlay) {
            return;
        }
        // A new message resets the timer, so the latest message always gets its full duration.
        if (timer > 0f) {
            timer -= Time.deltaTime;
            if (timer <= 0) {
                infoLabel.text = string.Empty;
            }
        }
	}

    /// <summary>
    /// Same as ShowText, but uses badColor instead of normalColor.
    /// </summary>
    public static void ShowBadText(string text, float timer = 4) {
        instance.infoLabel.color = instance.badColor;
        instance.timer = timer;
        instance.infoLabel.text = text;
    }

    public static void ShowText(string text, float timer = 4) {
        instance.infoLabel.color = instance.normalColor;
        instance.timer = timer;
        instance.infoLabel.text = text;
    }

    public void Show() {
        infoLabel.gameObject.SetActive(true);
    }

    public void Hide() {
        infoLabel.gameObject.SetActive(false);
    }
}
