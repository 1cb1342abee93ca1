/*
 * Runs a prize wheel as a state machine going None, Start, Selecting, Result, End. Show rolls a
 * first price, Selecting re-rolls every CHANGE_SPEED seconds, and after the last roll the shown
 * price is paid into Coins. The result stays up for MAX_RESULT_TIMER seconds before GUIManager
 * hides the panel. currentPrice, set by GetPrice, is the amount paid, so the payout always equals
 * the last label shown.
 */
using System;
using UnityEngine;

public class GamblePanel : MonoBehaviour {
    public GambleState currentState = GambleState.None;

    public GameObject panel;
    public UILabel label;
    public UILabel infoLabel;
    public UISprite back;
    private float endTimer;

    public float changeTimer = 0f;
    public int steps = 0;
    private int currentPrice = 0;

    public Color[] Colors;

    const float MAX_STEPS = 20;
    const float MAX_SPEED = 6;
    const float CHANGE_SPEED = 0.3f;
    const float MAX_RESULT_TIMER = 2.5f;
    const int COUNT = 10;

	// Use this for initialization
	void Start () {
        Hide();	
	}
	
	// Update is called once per frame
	void Update () {
        if (currentState == GambleState.None) 
            return;

        // The checks are separate ifs, so Start becomes Selecting and selection begins in the same
        // frame.
        if (currentState == GambleState.Start) {
            currentState = GambleState.Selecting;
        }

        if (currentState == GambleState.Selecting) {
            SelectingResult();
        }

        if (currentState == GambleState.Result) {
            OnResult();
        }

        if (currentState == GambleState.End) {
            GUIManager.HideGamblePanel();
        }
    }

    void SelectingResult() {
        // Show starts steps at 1 and each roll adds one, so the payout comes after 20 re-rolls,
        // about 6 seconds at 0.3s each.
        if (steps > MAX_STEPS) {
            currentState = GambleState.Result;
            infoLabel.text = "Wow you win: " + label.text + "!";
            GameManager.Coins += currentPrice;
            SoundsManager.Play("coin");
            return;
        }

        changeTimer -= Time.deltaTime;
        if (changeTimer < 0) {
            steps ++;

            changeTimer = CHANGE_SPEED;

            GetNew();
        }
    }

    void OnResult() {
        endTimer -= Time.deltaTime;

        if (endTimer < 0f) {
            currentState = GambleState.End;
        }
    }

    public void Show() {
        steps = 1;
        changeTimer = CHANGE_SPEED;
        endTimer = MAX_RESULT_TIMER;
        currentState = GambleState.Start;
        panel.gameObject.SetActive(true);
        GetNew();
    }

    public void Hide() {
        currentState = GambleState.None;
        panel.gameObject.SetActive(false);
    }

    private void GetNew() {
        // Colors needs at least COUNT entries for this index.
        var value = (int)(UnityEngine.Random.value * COUNT);
        back.color = Colors[value];
        label.text = GetPrice(LevelManager.LastGamblePrice) + "$";
    }


    /// <summary>
    /// Maps a random coef in [-1.9, 2.1) to initial ± (1 - e^(-coef²)) × plus, where plus grows for
    /// high coef, then rounds large prices down. Example: initial 50 and coef 1.0 give 50 + 0.632 ×
    /// 50 = 81. With coef 2.0, plus becomes 1000, so the price is 1031.7, which the rounding turns
    /// into 1030 and then 1000.
    /// </summary>
    int GetPrice(int initial) {
        var coef = UnityEngine.Random.value;
        coef = coef * 4 - 1.90f;

        float plus = initial;
        if (coef > 1.95f) {
            plus *= 20;
        } else if (coef > 1.85f) {
            plus *= 10;
        } else if (coef > 1.75f) {
            plus *= 5;
        } else if (coef > 1.5f) {
            plus *= 2;
        }

        // Mathf.Sign returns 1 for zero, but coef 0 makes the factor 0, so the price stays at
        // initial.
        float sign = Mathf.Sign(coef);

        float price = Mathf.Max(initial + sign * (1 - Mathf.Exp(-coef * coef)) * plus, 0);

        // Over 100, the price is floored to tens; over 1000, it is then floored to hundreds.
        if (price > 100) {
            price -= price % 10;
        }

        if (price > 1000) {
            price -= price % 100;
        }

        currentPrice = (int)price;
        return currentPrice;
    }

}
