public static class PseudoRandom
{
	private static System.Random random = new System.Random();

	/// <summary>
	/// A float in [0, 1).
	/// </summary>
	public static float value
	{
		get
		{
			return (float)random.NextDouble();
		}
	}
}
