using System;

/// <summary>
/// The bought level of every item, with its prices and shop text.
/// </summary>
public static class LevelManager
{
	private const int GAMBLE_PRICE = 50;

	private static int[] levels = new int[Enum.GetValues(typeof(BonusType)).Length];

	/// <summary>
	/// The ticket price last asked for; GamblePanel's draws centre on it.
	/// </summary>
	public static int LastGamblePrice = GAMBLE_PRICE;

	public static int GetLevel(BonusType type)
	{
		return levels[(int)type];
	}

	public static void SetLevel(BonusType type, int level)
	{
		levels[(int)type] = level;
	}

	public static int GetMaxLevel(BonusType type)
	{
		switch(type)
		{
			case BonusType.Money: return 7;
			case BonusType.Gamble:
			case BonusType.EndBag: return 1;
			default: return 5;
		}
	}

	/// <summary>
	/// The price of the next level: its first level's price, doubled for every level bought.
	/// </summary>
	public static int GetPrice(BonusType type)
	{
		int price;
		switch(type)
		{
			case BonusType.Money: price = 20; break;
			case BonusType.Snail: price = 40; break;
			case BonusType.BananaTime: price = 50; break;
			case BonusType.PlusOne: price = 60; break;
			case BonusType.Gamble: price = 100; break;
			case BonusType.EndBag: price = 5000; break;
			default: price = 25; break;
		}
		return price << GetLevel(type);
	}

	public static string GetShopInfo(BonusType type)
	{
		switch(type)
		{
			case BonusType.Speed: return "Slows the boxes down for a while.[LEVEL]";
			case BonusType.Snow: return "Freezes every box that is not coming at you.[LEVEL]";
			case BonusType.Gift: return "Cupcakes fall instead of coins.[LEVEL]";
			case BonusType.Magnet: return "Every coin flies to you by itself.[LEVEL]";
			case BonusType.Arrows: return "Coins turn into diamonds worth 20.[LEVEL]";
			case BonusType.Fist: return "One punch sets a box spinning.[LEVEL]";
			case BonusType.Snail: return "Every box moves slower.";
			case BonusType.BananaTime: return "Free coins every 30 seconds.";
			case BonusType.Money: return "Richer coins start to drop.";
			case BonusType.PlusOne: return "One more box. More boxes, more coins!";
			case BonusType.Gamble: return "Try your luck in the lottery!";
			case BonusType.EndBag: return "What is in the bag?";
			default: return string.Empty;
		}
	}

	/// <summary>
	/// Level 0 gives no slow-down (BoxEnemy clamps the factor to 1); level 2 gives 4, a factor of
	/// 1.8.
	/// </summary>
	public static int GetSnailLevel()
	{
		int level = GetLevel(BonusType.Snail);
		return level == 0 ? 0 : level + 2;
	}

	public static int GetGamblePrice()
	{
		return LastGamblePrice;
	}
}
