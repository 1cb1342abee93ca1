using UnityEngine;

public class Snowflakes : Bonus
{
	//Freezes alll the enemies

	// Use this for initialization
	void Start ()
	{
		base.Start();
		ID = 4;
		// Lifetime grows by half its base per level: level 2 turns 5 s into 10 s.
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
		// Freezing is set before base.StartBonus marks the bonus started.
		GameManager.IsFreezing = true;
		InfoLabel.ShowText("Brrr... why is it so cold ?", 4);
		base.StartBonus ();
	}

	public override void OnEnd ()
	{
		if(!StartedBonus) return;
		GameManager.IsFreezing = false;
		InfoLabel.ShowText("Uf... it is warm again !", 4);
	} 
}
