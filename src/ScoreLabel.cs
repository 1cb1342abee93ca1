/*
 * Coin counter that redraws its zero-padded text only when GameManager.Coins changes.
 */
using UnityEngine;

public class ScoreLabel : MonoBehaviour {

    public UILabel textLabel;
    public GameObject coinSprite;

    private int lastScore;

    void Start() {
        UpdateScore();
    }

    void Update() {
        if (lastScore != GameManager.Coins) {
            UpdateScore();
        }
        lastScore = GameManager.Coins;
    }

    void UpdateScore() {
        string score = GameManager.Coins.ToString();
        // Pads to four digits: 7 becomes "0007" and 42 becomes "0042"; 1234 and above are shown as
        // they are.
        if (GameManager.Coins < 1000) {
            score = "0" + score;
        }
        if (GameManager.Coins < 100) {
            score = "0" + score;
        }
        if (GameManager.Coins < 10)
            score = "0" + score;

        textLabel.text = "x " + score;
    }

    public void Show() {
        textLabel.gameObject.SetActive(true);
        coinSprite.SetActive(true);
    }

    public void Hide() {
        textLabel.gameObject.SetActive(false);
        coinSprite.SetActive(false);
    }

}
