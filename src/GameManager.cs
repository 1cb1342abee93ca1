using System;
using UnityEngine;

/// <summary>
/// The game's shared state. Awake starts a new run; the saved progress is loaded at the first
/// load of the game scene and kept in the static fields from then on.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameStates CurrentGameState;

	public static float GameTime;
	public static int GameCoins;
	public static int Coins;
	public static bool Death;

	public static bool IsArrows;
	public static bool IsFist;
	public static bool IsFreezing;
	public static int SpiningCount;

	/// <summary>
	/// Seconds a box takes over its path; lowering it speeds the boxes up.
	/// </summary>
	public static float EnemySpeed;
	public static float EnemySpeedMin;
	public static float EnemySpeedIncreaseStep;
	public static float EnemySpeedIncreaseTime;
	public static float EnemySpeedIncreaseTimeMin;
	public static float EnemySpeedIncreaseTimeStep;
	public static float ActivationTime;
	public static float ActivationTimeMin;
	public static float ActivationTimeStep;
	public static float EnemySpeedModifier;
	public static float HitPower;
	public static float HitTimer;
	public static float BonusScale;

	public static bool AccelerometrOn;
	public static bool MusicOn;
	public static bool SoundOn;

	private static bool isLoaded;

	void Awake()
	{
		GameTime = 0;
		Death = false;
		IsArrows = false;
		IsFist = false;
		IsFreezing = false;
		SpiningCount = 0;
		EnemySpeedModifier = 1;

		// Every step speeds the boxes up; the pace reaches its minimums after about two and a
		// half minutes.
		EnemySpeed = 10;
		EnemySpeedMin = 4;
		EnemySpeedIncreaseStep = 0.25f;
		EnemySpeedIncreaseTime = 10;
		EnemySpeedIncreaseTimeMin = 5;
		EnemySpeedIncreaseTimeStep = 0.5f;
		ActivationTime = 2;
		ActivationTimeMin = 0.7f;
		ActivationTimeStep = 0.05f;
		HitPower = 2;
		HitTimer = 0.5f;
		BonusScale = 0.5f;

		if(!isLoaded)
		{
			LoadGame();
		}
	}

	public static void LoadGame()
	{
		isLoaded = true;
		Coins = PlayerPrefs.GetInt("Coins", 0);
		foreach(BonusType type in Enum.GetValues(typeof(BonusType)))
		{
			LevelManager.SetLevel(type, PlayerPrefs.GetInt("Level" + type, 0));
		}
		AccelerometrOn = PlayerPrefs.GetInt("AccelerometrOn", 0) == 1;
		MusicOn = PlayerPrefs.GetInt("MusicOn", 1) == 1;
		SoundOn = PlayerPrefs.GetInt("SoundOn", 1) == 1;
	}

	public static void SaveGame()
	{
		PlayerPrefs.SetInt("Coins", Coins);
		foreach(BonusType type in Enum.GetValues(typeof(BonusType)))
		{
			PlayerPrefs.SetInt("Level" + type, LevelManager.GetLevel(type));
		}
		PlayerPrefs.SetInt("AccelerometrOn", AccelerometrOn ? 1 : 0);
		PlayerPrefs.SetInt("MusicOn", MusicOn ? 1 : 0);
		PlayerPrefs.SetInt("SoundOn", SoundOn ? 1 : 0);
		PlayerPrefs.Save();
	}

	public static void ResetGame()
	{
		Coins = 0;
		foreach(BonusType type in Enum.GetValues(typeof(BonusType)))
		{
			LevelManager.SetLevel(type, 0);
		}
	}
}
