/*
 * On/off toggle for either music or sound, picked by type. It flips the matching GameManager flag,
 * saves, and shows one of two backgrounds.
 */
using UnityEngine;

public class MusicSoundPanel : MonoBehaviour {
    public SoundType type;    
    public GameObject back1, back2;
    public UIButton button;

    // Use this for initialization
    void Start () {
        UpdateButtons();
    }
	
    void OnButtonClick() {
        if (type == SoundType.Music) {
            GameManager.MusicOn = !GameManager.MusicOn;
        }

        if (type == SoundType.Sound) {
            GameManager.SoundOn = !GameManager.SoundOn;
        }

        UpdateButtons();
        GameManager.SaveGame();
    }

    public void UpdateButtons() {
        bool isOn = false;
        if (type == SoundType.Music) {
            isOn = GameManager.MusicOn;
        } else if (type == SoundType.Sound) {
            isOn = GameManager.SoundOn;
        }

        back1.SetActive(isOn);
        back2.SetActive(!isOn);
        // The button's hover and press tween follows whichever background is currently visible.
        button.tweenTarget = isOn ? back1 : back2;
    }
}
