using UnityEngine;

/// <summary>
/// Kongregate's API in the hosting web page; Enable is true only in the web build.
/// </summary>
public static class KongregateManager
{
	public static bool Enable;

	public static void SubmitData(string statName, int value)
	{
		if(!Enable) return;
		Application.ExternalCall("kongregate.stats.submit", statName, value);
	}
}
