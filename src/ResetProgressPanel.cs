/*
 * Reset button that needs six clicks, counting down on its label, before it wipes and saves
 * progress and reloads scene 1.
 */
using UnityEngine;

public class ResetProgressPanel : MonoBehaviour {

    public UILabel label;

    public int step = 0;

    private int MAX_STEPS = 6;

    // Use this for initialization
    void Start () {
        step = 0;
    }

    /// <summary>
    /// The increment runs first, so the first click shows "Are you sure?", clicks 2 to 4 show the
    /// 3-2-1 countdown, click 5 shows "RESET" and click 6 resets.
    /// </summary>
    public void OnResetProgressClick() {
        step++;

        if (step == 0) {
            label.text = "Reset progress?";   
        } 
        if (step == 1) {
            label.text = "Are you sure?";
        }
        if (step == 2) {
            label.text = "3...";
        }
        if (step == 3) {
            label.text = "2...";
        }
        if (step == 4) {
            label.text = "1...";
        }
        if (step == 5) {
            label.text = "RESET";
        } 

        if (step >= MAX_STEPS) {
            GameManager.ResetGame();
            GameManager.SaveGame();
            Application.LoadLevel(1);
        }
    }
}
