/*
 * Power-up that raises the priorities of the bonus IDs set in the inspector and stops money
 * through BonusManager while its effect runs. OnEnd sets every listed ID's priority to zero and
 * resumes money.
 */
using UnityEngine;

public class Gift : Bonus
{
	/// <summary>
	/// Read in pairs with BonusesPriority by index; StartBonus reads indices 0 to 6 of both arrays,
	/// so each needs at least seven entries.
	/// </summary>
	public int[] BonusesId;
	public float[] BonusesPriority;
	// Use this for initialization
	void Start ()
	{
		base.Start();
		ID = 3;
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
		// Entry i gets BonusesPriority[i] × max(1 + level × 0.5 − i, 0), capped at 10. At level 4
		// the factors are 3, 2, 1, then 0, so only the first three IDs get a priority above zero.
		BonusManager.ChangePriority(BonusesId[0], Mathf.Min(BonusesPriority[0] * Mathf.Max(1f + LevelManager.GetLevel(BonusType.Gift) * 0.5f, 0), 10));
		BonusManager.ChangePriority(BonusesId[1], Mathf.Min(BonusesPriority[1] * Mathf.Max(1f + LevelManager.GetLevel(BonusType.Gift) * 0.5f - 1, 0), 10));
		BonusManager.ChangePriority(BonusesId[2], Mathf.Min(BonusesPriority[2] * Mathf.Max(1f + LevelManager.GetLevel(BonusType.Gift) * 0.5f - 2, 0), 10));
		BonusManager.ChangePriority(BonusesId[3], Mathf.Min(BonusesPriority[3] * Mathf.Max(1f + LevelManager.GetLevel(BonusType.Gift) * 0.5f - 3, 0), 10));
		BonusManager.ChangePriority(BonusesId[4], Mathf.Min(BonusesPriority[4] * Mathf.Max(1f + LevelManager.GetLevel(BonusType.Gift) * 0.5f - 4, 0), 10));
		BonusManager.ChangePriority(BonusesId[5], Mathf.Min(BonusesPriority[5] * Mathf.Max(1f + LevelManager.GetLevel(BonusType.Gift) * 0.5f - 5, 0), 10));
		BonusManager.ChangePriority(BonusesId[6], Mathf.Min(BonusesPriority[6] * Mathf.Max(1f + LevelManager.GetLevel(BonusType.Gift) * 0.5f - 6, 0), 10));
		BonusManager.StopMoney();
		InfoLabel.ShowText("Cupcakes ! Cupcakes !", 4);
	}

	public override void OnEnd ()
	{
		if(!StartedBonus) return;
		// Each ID returns to 0, not to the priority it had before the bonus.
		foreach(int id in BonusesId)
		{
			BonusManager.ChangePriority(id, 0);
		}
		BonusManager.ResumeMoney();
		InfoLabel.ShowText("Cupcakes are gone !", 4);
	}
}
