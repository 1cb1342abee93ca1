/*
 * Shows the remaining time of the bonus assigned by the panel as mm:ss, or "1 x" for single-use
 * bonuses, and hides itself once that bonus is gone.
 */
using UnityEngine;

public class BonusTimerLabel : MonoBehaviour {

    public UILabel textLabel;
    public Bonus bonus;
    public float lastTimer;
	
	void Update () 
	{
	    if(bonus == null) { Hide(); return; }
	    
	    if(GameManager.CurrentGameState != GameStates.GamePlay) { return; }
	        
        if(bonus.OneUse) { textLabel.text = "1 x"; }
        else
        {
            // Redraws only when the whole-second part drops; for example, going from 61.9 to 60.99
            // compares 61 > 60.
            if((int)lastTimer > (int)bonus.BonusLifeTime) 
            {
                UpdateTimer();
            }
            lastTimer = bonus.BonusLifeTime;
        }
	}
	
	private void UpdateTimer()
	{
	    // Example: 125.7 seconds gives min 2 and seconds 5, shown as "02:05".
	    var seconds = (int)(bonus.BonusLifeTime % 60.0f);
        var min = (int)(bonus.BonusLifeTime / 60.0f);
            
	    var text = string.Empty;
	    if(min < 10) { text += "0"; }
	    text += min;
        text += ":";
        if(seconds < 10) { text += "0"; } 
        text += seconds;
        
        textLabel.text = text;
	}
	
	public void Show()
	{
	    lastTimer = bonus.BonusLifeTime;
	    UpdateTimer();
	    textLabel.gameObject.SetActive(true);
	}
	
	public void Hide()
	{
	    textLabel.text = string.Empty;
	    textLabel.gameObject.SetActive(false);
	}
}
