/*
 * Decides which bonus pickup, if any, drops from an object, using a weighted roulette over the
 * prefabs plus a "nothing" entry, and tracks the bonuses the player currently holds. Awake builds
 * one wrapper per prefab in Prefabs order and appends the nothing entry last, so an ID indexes
 * both Priority and bonusList. UpdateBonusLevels turns LevelManager upgrade levels into weights
 * through ChangePriority. UpdateBonusList then normalizes the weights into consecutive ranges over
 * 0..1, and SpawnBonus tests a PseudoRandom draw against those ranges. Every static member goes
 * through the instance set in Awake, so Awake must run before any of them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BonusManager : MonoBehaviour
{
	private static BonusManager instance;
	
	public BonusPanel bonusPanel;
	/// <summary>
	/// Read in step with Priority: entry i uses Priority[i], so Priority must be at least as long
	/// as Prefabs or Awake throws.
	/// </summary>
	public GameObject[] Prefabs;
	public float[] Priority;
	/// <summary>
	/// Weight of the entry with no prefab, which is the share of draws that spawn nothing.
	/// </summary>
	public float NothingPriorty;
	
	private float BallBasePriority = 1.5f;
	private float MagnetBasePriority = 1.5f;
	private float GiftBasePriority = 1.5f;
	private float SnowBasePriority = 1.5f;
	private float ArrowsBasePriority = 1.5f;
	private float FistBasePriority = 1.5f;
	public float Money1BasePriority = 10f;
	public float Money2BasePriority = 5f;
	public float Money3BasePriority = 2.4f;
	public float Money4BasePriority = 1.6f;
	public float Money5BasePriority = 1f;
	public float Money6BasePriority = 0.7f;
	public float Money7BasePriority = 0.3f;

	/// <summary>
	/// LowBound and TopBound are written only by UpdateBonusList; until it runs both are 0, so
	/// SpawnBonus matches no entry.
	/// </summary>
	private class BonusWrapper
	{
		public GameObject Prefab { get; set; }			
		public float LowBound { get; set; }
		public float TopBound { get; set; }
		public float Priority { get; set; }

		public BonusWrapper(GameObject prefab, float priority)
		{
			this.Prefab = prefab;
			this.Priority = priority;
		}
	}
	
	/// <summary>
	/// Each ID is an index into Priority and bonusList, not a BonusType; Money1ID defaults to 0,
	/// the first prefab.
	/// </summary>
	public int Money1ID;
	public int BallID = 9;
	public int MagnetID = 10;
	public int GiftID = 11;
	public int SnowID = 12;
	public int ArrowsID = 14;
	public int FistID = 19;
	public int Money2ID = 1;
	public int Money3ID = 2;
	public int Money4ID = 15;
	public int Money5ID = 16;
	public int Money6ID = 17;
	public int Money7ID = 18;
	
	/// <summary>
	/// Indices into Prefabs from which SpawnPants picks uniformly.
	/// </summary>
	public List<int> PantsIDs = new List<int> ();
	
	private List<BonusWrapper> bonusList = new List<BonusWrapper>();
	private List<Bonus> activeBonuses = new List<Bonus>();
	private bool magnetOn = false;

	public static bool MagnetOn
	{
		get
		{
			return instance.magnetOn;
		}
		set
		{
			instance.magnetOn = value;
		}
	}
	
	void Awake()
	{
		instance = this;
		for(int i = 0; i < Prefabs.Length; i++)
		{
			bonusList.Add(new BonusWrapper(Prefabs[i], Priority[i]));
		}
		
		bonusList.Add(new BonusWrapper(null, NothingPriorty));
	}
	
	void Start()
	{
		UpdateBonusLevels();
	}

	/// <summary>
	/// Each entry gets a half-open range as wide as its share of the total weight. Example: weights
	/// 1 and 3 plus nothing 4 sum to 8, giving a scale of 0.125 and ranges [0,0.125), [0.125,0.5)
	/// and [0.5,1). If every weight is zero the scale is infinite and the bounds become NaN, so no
	/// draw matches.
	/// </summary>
	private void UpdateBonusList()
	{		
		float priority = 0f;
		
		for(int i = 0; i < bonusList.Count; i ++)
		{
			priority += bonusList[i].Priority;
		}
		
		var priorityScale = 1f / priority;

		float low = 0f;
		
		for(int i = 0; i < bonusList.Count; i ++)
		{
			bonusList[i].LowBound = low;
			bonusList[i].TopBound = low + bonusList[i].Priority * priorityScale;
			low = bonusList[i].TopBound;
		}
	}

	public static void SpawnPants(GameObject targetObject)
	{
		// Random.value can return exactly 1, which gives an index equal to Count; the next check
		// wraps that case to 0. An empty PantsIDs makes the lookup throw.
		var pantsIndex = (int)(instance.PantsIDs.Count * UnityEngine.Random.value);
		if(pantsIndex == instance.PantsIDs.Count)
		{
			pantsIndex = 0;
		}
		Instantiate(instance.Prefabs[instance.PantsIDs[pantsIndex]], targetObject.transform.position + new Vector3(0f, 1f, 0f), Quaternion.identity);
	}
	
	public static void SpawnBonus(GameObject targetObject)
	{
		// Each range starts where the previous one ends, so a draw falls in at most one entry;
		// landing in the nothing entry spawns nothing because its Prefab is null.
		float value = PseudoRandom.value;
		
		foreach(var item in instance.bonusList)
		{
			if (value >= item.LowBound &&
			    value < item.TopBound && 
			    item.Prefab != null &&
			    item.TopBound - item.LowBound > 0.0f)
			{
				Instantiate(item.Prefab, targetObject.transform.position + new Vector3(0f, 1f, 0f), Quaternion.identity);
			}
		}
	}
	
	/// <summary>
	/// Keeps the inspector array and the wrapper in step and recomputes all ranges after each
	/// single change.
	/// </summary>
	public static void ChangePriority(int id, float priority)
	{
		instance.Priority[id] = priority;
		instance.bonusList[id].Priority = priority;
		instance.UpdateBonusList();
	}
	
	public static float GetPriority(int id)
	{
		return instance.Priority[id];
	}
	
	/// <summary>
	/// A disabled collider marks a bonus that was already collected, so repeated hits are ignored.
	/// Bonuses with an ID above 0 are activated, listed and shown on the panel, and lose their
	/// "Model" child but stay alive with the collider off. Others only get OnGet.
	/// </summary>
	public static void ActivateBonus(Bonus bonus)
	{
		if(!bonus.collider.enabled) return;
		
		if(bonus.ID > 0)
		{
			bonus.ActivateBonus();
			
			instance.activeBonuses.Add(bonus);
			instance.bonusPanel.AddBonus(bonus);
			
			Destroy(bonus.transform.FindChild("Model").gameObject);
			
			bonus.collider.enabled = false;
		}
		
		bonus.OnGet();
	}

	/// <summary>
	/// OnEnd is skipped when the first remaining active bonus has the same ID, so an effect still
	/// held by another copy keeps running; only index 0 is compared.
	/// </summary>
	public static void RemoveBonus(Bonus bonus)
	{
		instance.activeBonuses.Remove(bonus);
		instance.bonusPanel.RemoveBonus(bonus);

		Bonus nextBonus = null;
		if(instance.activeBonuses.Count > 0 && instance.activeBonuses[0].ID == bonus.ID)
		{
			nextBonus = bonus;
		}

		if(nextBonus == null)
		{
			bonus.OnEnd();
		}
	}
	
	/// <summary>
	/// A level of 0 gives weight 0, so unbought bonuses never drop. Money tier N uses the money
	/// level minus N-1, floored at 0, so it starts dropping at money level N, capped at weight 10.
	/// Tiers 1 to 3 are also divided by level times a factor. Example: with non-negative
	/// BonusScale, Money1 at level 1 is 10/0.6 ≈ 16.7 and at level 2 is 10/1.2 ≈ 8.3.
	/// </summary>
	public static void UpdateBonusLevels()
	{
		// Gift grows at 0.375 per level with a floor of 1 once bought, e.g. level 1 gives 1, level
		// 4 gives 1.5.
		float level = LevelManager.GetLevel(BonusType.Gift) * 0.375f;
		level = level > 0 ? Mathf.Max(level, 1) : level;

		ChangePriority(instance.BallID, 
		               GetBonusPriority(instance.BallBasePriority, LevelManager.GetLevel(BonusType.Speed)));
		ChangePriority(instance.MagnetID, 
		               GetBonusPriority(instance.MagnetBasePriority, LevelManager.GetLevel(BonusType.Magnet)));
		ChangePriority(instance.GiftID, 
		               GetBonusPriority(instance.GiftBasePriority, level));
		ChangePriority(instance.SnowID, 
		               GetBonusPriority(instance.SnowBasePriority, LevelManager.GetLevel(BonusType.Snow)));
		ChangePriority(instance.ArrowsID, 
		               GetBonusPriority(instance.ArrowsBasePriority, LevelManager.GetLevel(BonusType.Arrows)));
	
		ChangePriority(instance.Money1ID, 
		               Mathf.Min(GetBonusPriority(instance.Money1BasePriority, LevelManager.GetLevel(BonusType.Money)), 10f) / 
		               (Mathf.Max(LevelManager.GetLevel(BonusType.Money), 1) * 0.6f));
		
		ChangePriority(instance.Money2ID,
		               Mathf.Min(GetBonusPriority(instance.Money2BasePriority, Mathf.Max(LevelManager.GetLevel(BonusType.Money) - 1, 0)), 10f) /
		               (Mathf.Max(LevelManager.GetLevel(BonusType.Money), 1) * 0.4f));
		
		ChangePriority(instance.Money3ID,
		               Mathf.Min(GetBonusPriority(instance.Money3BasePriority, Mathf.Max(LevelManager.GetLevel(BonusType.Money) - 2, 0)), 10f) /
		               (Mathf.Max(LevelManager.GetLevel(BonusType.Money), 1) * 0.15f));
		
		ChangePriority(instance.Money4ID,
		               Mathf.Min(GetBonusPriority(instance.Money4BasePriority, Mathf.Max(LevelManager.GetLevel(BonusType.Money) - 3, 0)), 10f));
		
		ChangePriority(instance.Money5ID,
		               Mathf.Min(GetBonusPriority(instance.Money5BasePriority, Mathf.Max(LevelManager.GetLevel(BonusType.Money) - 4, 0)), 10f));
		
		ChangePriority(instance.Money6ID,
		               Mathf.Min(GetBonusPriority(instance.Money6BasePriority, Mathf.Max(LevelManager.GetLevel(BonusType.Money) - 5, 0)), 10f));
		
		ChangePriority(instance.Money7ID,
		               Mathf.Min(GetBonusPriority(instance.Money7BasePriority, Mathf.Max(LevelManager.GetLevel(BonusType.Money) - 6, 0)), 10f));
	
		ChangePriority(instance.FistID, 
		               GetBonusPriority(instance.FistBasePriority, LevelManager.GetLevel(BonusType.Fist)));

		instance.UpdateBonusList();
	}

	/// <summary>
	/// Zeroing the seven money weights hands their share of the roulette to the remaining entries
	/// until ResumeMoney recomputes them from the upgrade levels.
	/// </summary>
	public static void StopMoney()
	{
		ChangePriority(instance.Money1ID, 0f); 		
		ChangePriority(instance.Money2ID, 0f); 		
		ChangePriority(instance.Money3ID, 0f); 		
		ChangePriority(instance.Money4ID, 0f); 		
		ChangePriority(instance.Money5ID, 0f); 		
		ChangePriority(instance.Money6ID, 0f); 		
		ChangePriority(instance.Money7ID, 0f);
		instance.UpdateBonusList();
	}

	public static void ResumeMoney()
	{
		UpdateBonusLevels();
		instance.UpdateBonusList();
	}

	public static void RemoveFist()
	{
		// The GameManager flag is cleared even when no Fist bonus is held; a held one is ended
		// through RemoveBonus.
		GameManager.IsFist = false;
		
		var fist = instance.activeBonuses.Find(o => o is Fist);
		if(fist != null)
		{
			RemoveBonus(fist);
		}
	}
	
	/// <summary>
	/// Example: base 1.5, level 2 and BonusScale 0.25 give (1 + 0.5) × 1.5 = 2.25. Level 0 returns
	/// 0 whatever the base.
	/// </summary>
	private static float GetBonusPriority(float basePriority, float level)
	{
		if(level == 0f) return 0f;
		return (1f + level * GameManager.BonusScale) * basePriority;
	}
}
