/// <summary>
/// Returns a random line from one of four fixed message lists. GetRandom multiplies
/// PseudoRandom.value by the list length and truncates toward zero. With four texts, 0.6 gives 2.4
/// and so index 2.
/// </summary>
public static class TextUtils
{
	private static string[] deathTexts = { "Boxed !", "Ouch ! That was a box.", "Flat as a pancake !", "The boxes win this time." };
	private static string[] highScoreTexts = { "Not bad at all !", "You can do better !", "Boxes fear you now.", "What a run !" };
	private static string[] enemyTexts = { "Pow !", "Bam !", "Take that !", "Go away box !", "Boom !" };
	private static string[] freeCoinsTexts = { "Free coins ! Yay !", "Banana time ! Coins !", "It is raining coins !" };

	public static string GetRandomDeathText()
	{
		return GetRandom(deathTexts);
	}

	public static string GetRandomHighScoreText()
	{
		return GetRandom(highScoreTexts);
	}

	public static string GetRandomEnemyText()
	{
		return GetRandom(enemyTexts);
	}

	public static string GetRandomFreeCoinsText()
	{
		return GetRandom(freeCoinsTexts);
	}

	private static string GetRandom(string[] texts)
	{
		return texts[(int)(PseudoRandom.value * texts.Length)];
	}
}
