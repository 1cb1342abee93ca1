/*
 * Toggles between the two control modes, saves the choice and relabels the button for the current
 * platform.
 */
using UnityEngine;

public class InputPanel : MonoBehaviour {

    public UILabel label;
    public UILabel infoLabel;

	// Use this for initialization
	void Start () {
        UpdateButtons();
    }
	
    void OnButtonClick() {
        GameManager.AccelerometrOn = !GameManager.AccelerometrOn;
        UpdateButtons();
        GameManager.SaveGame();
    }

    public void UpdateButtons() {
        // The wording depends on KongregateManager.Enable: without it the modes are accelerometer
        // or sliding, with it keyboard plus mouse or mouse only.
        if (!KongregateManager.Enable) {
            label.text = GameManager.AccelerometrOn ? "Fun Mode" : "Meh Mode";
            infoLabel.text = GameManager.AccelerometrOn ? "(Accelerometer)" : "(Sliding)";
        } else {
            label.text = GameManager.AccelerometrOn ? "Fun Mode" : "Wut Mode";
            infoLabel.text = GameManager.AccelerometrOn ? "(keyboard + mouse)" : "(mouse only)";
        }
    }
}
