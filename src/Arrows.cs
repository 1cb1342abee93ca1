/*
 * Power-up that sets GameManager.IsArrows while its effect runs; the shared Bonus start code then
 * turns coins that start afterwards into diamonds worth 20.
 */
using UnityEngine;

public class Arrows : Bonus
{
	// Use this for initialization
	void Start ()
	{
		base.Start();
		ID = 5;
		// Lifetime grows 50% per level: a 5 s base at level 2 becomes 5 × (1 + 2 × 0.5) = 10 s.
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
		base.StartBonus ();
		GameManager.IsArrows = true;

		InfoLabel.ShowText("So confuse ! What should I do?", 4);
	}

	public override void OnEnd ()
	{
		if(!StartedBonus) return;
		GameManager.IsArrows = false;
		InfoLabel.ShowText("Alright now ! Uf !", 4);
	}
}
