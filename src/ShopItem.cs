/*
 * One shop entry with label, icon, buy button and coin. Show varies the layout for items at max
 * level, and the button background switches between full and 70% opacity.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour {
    public BonusType Type;
    public GameObject button;
    public UILabel label;
    public GameObject sprite;
    public GameObject coin;
    public UILabel buttonLabel;
    public UISprite buttonBackground;
    public GameObject[] Additional;

    static Color NORMAL_COLOR = new Color(1, 1, 1, 1f);
    static Color ACTIVE_COLOR = new Color(1, 1, 1, 0.7f);

    public void Show(bool maxLevel = false) {
        label.gameObject.SetActive(true);
        sprite.SetActive(true);
        button.gameObject.SetActive(true);
        // At max level the coin is hidden, except for Gamble, which always shows its price coin.
        if (!maxLevel || Type == BonusType.Gamble) {
            coin.SetActive(true);
        }

        if (maxLevel) {
            // Additional objects only appear at max level, and Hide always turns them off.
            foreach (var a in Additional) {
                a.SetActive(true);
            }
        }

        // Each Show resets the button to the normal color.
        buttonBackground.color = NORMAL_COLOR;
    }

    public void Hide() {
        label.gameObject.SetActive(false);
        button.gameObject.SetActive(false);
        sprite.SetActive(false);
        coin.SetActive(false);
        foreach (var a in Additional) {
            a.SetActive(false);
        }
    }

    public void SetNormalBackground() {
        buttonBackground.color = NORMAL_COLOR;
    }

    public void SetActiveBackground() {
        buttonBackground.color = ACTIVE_COLOR;
    }
}
