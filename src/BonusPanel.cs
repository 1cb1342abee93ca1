/*
 * Keeps collected bonuses in a vertical stack of sprites under a UI panel, with bonusList and
 * bonusSpriteList holding matching entries. AddBonus instantiates the sprite template that Start
 * mapped to the bonus type. Update moves every sprite to its slot each frame and starts the bonus
 * at the head of the list, binding it to the timer label. RemoveBonus and HideAll destroy both the
 * bonus and its sprite.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BonusPanel : MonoBehaviour 
{
    private const float MarginX = -92.0f;
    private const float MarginY = 95.0f;
    private const float Offset = 120.0f;
    
    public BonusTimerLabel timerLabel;
    public UIPanel panel;
    
    public BonusSprite ballSpriteBonus;
    public BonusSprite snowSpriteBonus;
    public BonusSprite giftSpriteBonus;
    public BonusSprite magnetSpriteBonus;
    public BonusSprite arrowsSpriteBonus;
    public BonusSprite fistSpriteBonus;
    
    public List<Bonus> bonusList = new List<Bonus>();
    public List<BonusSprite> bonusSpriteList = new List<BonusSprite>();
    
    /// <summary>
    /// Filled once in Start; AddBonus throws KeyNotFoundException for any bonus type not mapped
    /// here.
    /// </summary>
    private Dictionary<BonusType, BonusSprite> bonuses = new Dictionary<BonusType, BonusSprite>();

	void Start () 
	{
	    timerLabel.Hide();
	    bonuses.Add(BonusType.Speed, ballSpriteBonus);
        bonuses.Add(BonusType.Snow, snowSpriteBonus);
        bonuses.Add(BonusType.Gift, giftSpriteBonus);
        bonuses.Add(BonusType.Magnet, magnetSpriteBonus);
        bonuses.Add(BonusType.Arrows, arrowsSpriteBonus);
        bonuses.Add(BonusType.Fist, fistSpriteBonus);
	}
	
	void Update () 
	{
	    for(var i = 0; i < bonusSpriteList.Count; i++)
	    {
	        // Slot i sits Offset above slot i-1; for example, slot 2 is at y = 95 + 240 = 335.
	        // Sprites slide down when a lower entry is removed.
	        Vector3 position = new Vector3(MarginX, MarginY + i * Offset, 1.0f);
	        bonusSpriteList[i].SetTargetPosition(position);
	        
	        // Only the first bonus runs at a time; once it is removed, the next one moves to index
	        // 0 and starts on the following frame.
	        if(i == 0 && !bonusList[i].StartedBonus) 
	        { 
	            bonusList[i].StartBonus();
	            timerLabel.bonus = bonusList[i];
	            timerLabel.Show();
	        }
	    }
	}
	
	public void HideAll()
	{
	    // Walks from the end because RemoveBonus shrinks both lists; the second loop then clears
	    // any sprites still left.
	    for(var i = bonusList.Count - 1; i >= 0; i--) 
	    { 
	        var bonus = bonusList[i];
	        RemoveBonus(bonus);
	        Destroy(bonus.gameObject); 
	    }
	    
	    for(var i = bonusSpriteList.Count - 1; i >= 0; i--) 
	    { 
	        var removeSpriteBonus = bonusSpriteList[i];
	        var index = bonusSpriteList.IndexOf(removeSpriteBonus);
	        Destroy(bonusSpriteList[index].gameObject);
	        bonusSpriteList.RemoveAt(index);
	        timerLabel.Hide();
	    }
	}
	
	public void AddBonus(Bonus bonus)
	{
	    TutorialManager.ShowTutorial(TutorialType.RemoveBonus);
	    
	    bonusList.Add(bonus);
	  
	    // Count already includes the new bonus, so the sprite appears one slot above its final
	    // place and Update moves it down.
	    Vector3 position = new Vector3(MarginX, MarginY + bonusList.Count * Offset, 1.0f);
	    var spriteBonus = (BonusSprite)Instantiate(bonuses[bonus.BonusType], position, Quaternion.identity);
	    
	    bonusSpriteList.Add(spriteBonus);
	    
	    spriteBonus.SetBonusPanel(this);
	    spriteBonus.SetBonus(bonus);
	    spriteBonus.transform.parent = panel.transform;
	    spriteBonus.Initialize();
	}
	
	public void RemoveBonus(Bonus bonus)
	{
	    // Hides the timer only when the removed bonus is the one currently running.
	    if(bonusList.IndexOf(bonus) == 0) { timerLabel.Hide(); }
	    var removeSpriteBonus = bonusSpriteList.Find(o => o.bonus == bonus);
	    bonusSpriteList.Remove(removeSpriteBonus);
	    Destroy(removeSpriteBonus.gameObject);
	   
	    bonusList.Remove(bonus);
	    Destroy(bonus.gameObject); 
	}
}
