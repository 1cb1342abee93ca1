/*
 * Power-up that sets GameManager.EnemySpeedModifier to 0.7 when started and back to 1 in OnEnd.
 */
using UnityEngine;

public class ChangeSpeed : Bonus
{
	float speedChange;
	// Use this for initialization
	void Start ()
	{
		base.Start();
		ID = 1;
		// The lifetime is multiplied by the raw level, so level 3 turns a 5 s base into 15 s,
		// while level 0 leaves 0, which the shared OnBonus update removes on its first frame.
		BonusLifeTime *= LevelManager.GetLevel(BonusType);
	}
	
	// Update is called once per frame
	void Update ()
	{
		base.Update();
	}
	
	public override void OnGet ()
	{
		if(currentState != BonusStates.OnGround) return;
		BonusManager.ActivateBonus(this);
		SoundsManager.Play("powerup");
	}

	public override void StartBonus ()
	{
		GameManager.EnemySpeedModifier = 0.7f;
		InfoLabel.ShowText("Uf... Enemies speed went down !", 4);
		base.StartBonus ();
	}

	public override void OnEnd ()
	{
		// Ending a bonus that never started leaves the modifier untouched.
		if(!StartedBonus) return;
		InfoLabel.ShowText("Enemies speed went back to normal !", 4);
		GameManager.EnemySpeedModifier = 1f;
	} 
}
