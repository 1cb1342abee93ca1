/*
 * Plays the ending as a timed slideshow: each entry in Timers is how long the current window page
 * stays before WindowPanel advances. The countdown only runs while the window is active. Once the
 * index passes the end of Timers, the panel asks GUIManager to close it.
 */
using UnityEngine;

public class EndScenePanel : MonoBehaviour {
    public WindowPanel windowPanel;
    public float[] Timers;

    private int currentIndex = 0;
    private float timer;

    void Start() {
        windowPanel.Hide();
        // Timers must hold at least one entry, or this index throws.
        timer = Timers[currentIndex];
    }

    void Update() {
        if (!windowPanel.isActive) {
            return;
        }

        timer -= Time.deltaTime;

        if (timer <= 0) {
            // The timer is reloaded to the full next duration, so any overshoot from this frame is
            // dropped.
            OnTimer();
        }
    }


    void OnTimer() {
        currentIndex++;

        // On the seventh advance the "end" track is replaced by "background".
        if (currentIndex == 7) {
            SoundsManager.StopAll();
            SoundsManager.Play("background");
        }

        if (currentIndex >= Timers.Length) {
            OnEnd();
        } else {
            timer = Timers[currentIndex];
            windowPanel.OnNextClick();
        }
    }

    void OnEnd() {
        GUIManager.HideEndGamePanel();
    }

    public void Show() {
        currentIndex = 0;
        SoundsManager.StopAll();
        SoundsManager.Play("end");
        timer = Timers[currentIndex];
        windowPanel.Show();
        // Ads are hidden during the ending and shown again by Hide.
        AdsControl.Hide();
    }

    public void Hide() {
        windowPanel.Hide();
        AdsControl.Show();
    }
}
