/*
 * Runs the death screen: Show starts it, and Update then fades in a dark overlay, shows a tilted
 * death message, writes a one-time score summary and waits for a click to hand over to the pause
 * menu. Two clocks drive it. deathTimer controls the overlay fade, and labelTimer, capped at
 * LabelMax, gates the labels and the click. The shown flag is the only switch: Show sets it, and
 * Hide clears it and also re-arms the summary by emptying scoreLabel.
 */
using UnityEngine;

public class DeathPanel : MonoBehaviour {
    const float DeathMax = 0.3f;
    const float LabelMax = 3f;
    const float MaxAlpha = 0.5f;

    /// <summary>
    /// Incremented on every Show and never reset in this class, so it counts deaths for as long as
    /// the static lives.
    /// </summary>
    public static int DeathCount = 0;
    public GameObject deathObject;
    private UISprite deathSprite;
    public GameObject deathLabelObject;
    private UILabel deathLabel;
    public GameObject scoreLabelObject;
    private UILabel scoreLabel;
    public GameObject sumLabelObject;
    private UILabel sumLabel;
    public GameObject randomLabelObject;
    private UILabel randomLabel;

    private float deathTimer;
    private float labelTimer;
    private float signRotation;

    private bool shown = false;

	// Use this for initialization
	void Start () {
        deathSprite = deathObject.GetComponent<UISprite>();
        deathLabel = deathLabelObject.GetComponent<UILabel>();
        scoreLabel = scoreLabelObject.GetComponent<UILabel>();
        randomLabel = randomLabelObject.GetComponent<UILabel>();
        sumLabel = sumLabelObject.GetComponent<UILabel>();

        // Hide needs the cached components, so it must come after the GetComponent lookups; it
        // starts the panel fully hidden.
        Hide();
	}

    // Update is called once per frame
    void Update() {
        if (shown) {
            deathTimer += Time.deltaTime;
            // Clamped so labelTimer stops at LabelMax; once it reaches 3, the 0.15 to LabelMax
            // window below no longer matches.
            labelTimer = Mathf.Min(labelTimer + Time.deltaTime, LabelMax);

            // The ramp reaches MaxAlpha at DeathMax seconds and stays there. Example: at 0.1s,
            // 0.1 * 0.5 / 0.3 = 0.167.
            float alpha = Mathf.Min(deathTimer * MaxAlpha / DeathMax, MaxAlpha);
            deathSprite.color = new Color(deathSprite.color.r, deathSprite.color.g, deathSprite.color.b, alpha);

            // The empty-text test makes this block run once per Show, because Hide is what clears
            // scoreLabel.text. Example: 25.7s and 40 coins give timeScore 25 and "SUM: 40$+25$ =
            // 65$"; the trailing $ comes from the template.
            if (labelTimer > 0.48f && scoreLabel.text == string.Empty) {
                int timeScore = (int)GameManager.GameTime;
                int moneysScore = GameManager.GameCoins;

                string text = "Time: [TIME]s\nCoins: [MONEY]$";
                text = text.Replace("[TIME]", timeScore.ToString());
                text = text.Replace("[MONEY]", moneysScore.ToString());
                sumLabel.text = "SUM: [SUM]$".Replace("[SUM]", 
                    (moneysScore).ToString() 
                    + "$+" 
                    + timeScore.ToString() + "$ = " + (moneysScore + timeScore).ToString());

                scoreLabel.text = text;
                randomLabel.text = TextUtils.GetRandomHighScoreText();

                // Only the time part is added to Coins here, and the result is saved right away.
                GameManager.Coins += timeScore;

                scoreLabelObject.SetActive(true);
                randomLabelObject.SetActive(true);
                sumLabelObject.SetActive(true);

                GameManager.SaveGame();
            }

            // Sets the message alpha to 1 from 0.15s on; nothing lowers it again until Hide.
            if (labelTimer > 0.15f && labelTimer < LabelMax) {
                deathLabel.color = new Color(deathLabel.color.r, deathLabel.color.g, deathLabel.color.b, 1);
            }

            if (labelTimer > 0.48f && Input.GetMouseButtonDown(0)) {
                // Passing false keeps the dark overlay visible behind the pause menu and stops
                // further updates.
                Hide(false);
                GUIManager.ShowPauseMenuPanel();
            }
        }
    }

    /// <summary>
    /// The background argument chooses whether the overlay alpha is cleared too; the message and
    /// every label object are always hidden.
    /// </summary>
    public void Hide(bool background = true) {
        if (background) {
            deathSprite.color = new Color(deathSprite.color.r, deathSprite.color.g, deathSprite.color.b, 0);
        }
        deathLabel.color = new Color(deathLabel.color.r, deathLabel.color.g, deathLabel.color.b, 0);
        
        deathLabelObject.SetActive(false);
        scoreLabelObject.SetActive(false);
        randomLabelObject.SetActive(false);
        sumLabelObject.SetActive(false);
        
        scoreLabel.text = string.Empty;

        shown = false;
    }
    
    public void Show() {
        DeathCount++;
        KongregateManager.SubmitData("BestTime", (int) GameManager.GameTime);
        deathLabel.text = TextUtils.GetRandomDeathText();

        deathObject.SetActive(true);
        deathLabelObject.SetActive(true);
        shown = true;
        deathTimer = 0f;
        labelTimer = 0f;
        SoundsManager.Play("punch");

        // Tilts the death message by 5 to 10 degrees in a random direction. Example: values 0.7
        // then 0.4 give a sign of +1 and an angle of (0.4 * 5 + 5) = 7 degrees.
        signRotation = PseudoRandom.value > 0.5f ? 1 : -1;
        float angle = (PseudoRandom.value * 5 + 5) * signRotation;
        var euler = deathLabel.gameObject.transform.localEulerAngles;
        deathLabel.gameObject.transform.localEulerAngles = new Vector3(euler.x, euler.y, angle);
    }
}
