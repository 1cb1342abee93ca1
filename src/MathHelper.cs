using UnityEngine;

public static class MathHelper
{
	/// <summary>
	/// Distance between two colours' r, g, b; alpha is left out.
	/// </summary>
	public static float ColorDistance(Color a, Color b)
	{
		return new Vector3(a.r - b.r, a.g - b.g, a.b - b.b).magnitude;
	}

	/// <summary>
	/// Signed angle in degrees from a to b, brought into -180..180.
	/// </summary>
	public static float AngularDistance(float a, float b)
	{
		float angle = Mathf.Repeat(b - a, 360);
		return angle > 180 ? angle - 360 : angle;
	}
}
