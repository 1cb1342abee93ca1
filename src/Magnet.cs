/*
 * Power-up that sets BonusManager.MagnetOn while active; the shared ground update then sends each
 * ID 0 bonus lying on the ground toward the score corner.
 */
using UnityEngine;

public class Magnet : Bonus
{
	
	// Use this for initialization
	void Start ()
	{
		base.Start();
		ID = 2;
		// At level 1 a 5 s base lasts 7.5 s.
		BonusLifeTime *= (1 + LevelManager.GetLevel(BonusType) * 0.5f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		base.Update();
	}

	public override void OnGet ()
	{
		if(currentState != BonusStates.OnGround) return;
		SoundsManager.Play("powerup");
		BonusManager.ActivateBonus(this);
	}

	public override void StartBonus ()
	{
		base.StartBonus();
		BonusManager.MagnetOn = true;

		InfoLabel.ShowText("Magnet power is on !", 4);
	}

	public override void OnEnd ()
	{
		if(!StartedBonus) return;
		BonusManager.MagnetOn = false;

		InfoLabel.ShowText("Magnet power is over now !", 4);
	}
}
