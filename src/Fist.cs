/*
 * One-use power-up that sets GameManager.IsFist when started and clears it in OnEnd.
 */
using UnityEngine;

public class Fist : Bonus
{
	// Use this for initialization
	void Start ()
	{
		base.Start();
		// With OneUse set, the shared OnBonus update returns at once, so BonusLifeTime never
		// counts down and this class never ends the effect itself.
		OneUse = true;
		ID = 6;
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
		base.StartBonus ();
		GameManager.IsFist = true;
		
		InfoLabel.ShowText("OMG ! I fill so strong?", 4);

	}

	public override void OnEnd ()
	{
		if(!StartedBonus) return;
		GameManager.IsFist = false;
		InfoLabel.ShowText("Boom ! U dead !", 4);
	} 
}
