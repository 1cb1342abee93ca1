using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes as its commands do, from clean saved progress.
/// </summary>
public class Game
{
	public readonly StringWriter Printed = new StringWriter();

	/// <summary>
	/// saved: "Key=value" entries put in PlayerPrefs, which the game then loads as its saved progress.
	/// </summary>
	public Game(bool web = false, params string[] saved)
	{
		Host.Reset();
		Host.Out = Printed;
		KongregateManager.Enable = web;
		PlayerPrefs.DeleteAll();
		foreach (var entry in saved) {
			var pair = entry.Split('=');
			PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
		}
		GameManager.LoadGame();
		Scenes.Register();
	}

	public Game Menu()
	{
		Host.LoadScene(1);
		Host.Step();
		return this;
	}

	/// <summary>
	/// The menu, Start, and the control tutorial paged through.
	/// </summary>
	public Game Play()
	{
		Menu();
		Run("send StartButton OnClick", "send SlidingNext OnClick", "send SlidingNext OnClick");
		Assert.Equal(GameStates.GamePlay, GameManager.CurrentGameState);
		return this;
	}

	/// <summary>
	/// No box activates from now on, so a test of something else is not cut short by a death.
	/// </summary>
	public Game Calm()
	{
		GameManager.ActivationTime = 1000;
		return this;
	}

	public void Run(params string[] lines)
	{
		foreach (var line in lines) Program.Run(line);
	}

	public static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static bool Visible(string name)
	{
		return GameObject.Find(name) != null;
	}

	public static string Text(string name)
	{
		return Find<UILabel>(name).text;
	}

	public static T[] All<T>() where T : Component
	{
		return Host.SceneObjects.Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();
	}

	/// <summary>
	/// Turns the player toward the point and taps it on the screen.
	/// </summary>
	public void Tap(Vector3 point)
	{
		Face(point);
		var p = Camera.main.WorldToScreenPoint(point);
		Run(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", p.x, p.y));
	}

	public static void Face(Vector3 point)
	{
		Camera.main.transform.eulerAngles = new Vector3(0, (float)(Math.Atan2(point.x, point.z) * 180 / Math.PI), 0);
	}

	/// <summary>
	/// Drops BonusManager's prefab of that ID at the point, as a hit box does.
	/// </summary>
	public static Bonus Drop(int id, Vector3 at)
	{
		var prefab = Find<BonusManager>("BonusManager").Prefabs[id];
		return ((GameObject)UnityEngine.Object.Instantiate(prefab, at, Quaternion.identity)).GetComponent<Bonus>();
	}

	/// <summary>
	/// Drops a bonus in front of the player and waits for it to land.
	/// </summary>
	public Bonus Landed(int id)
	{
		var bonus = Drop(id, new Vector3(0, 1, 3));
		Run("wait 1");
		return bonus;
	}

	/// <summary>
	/// Drops a power-up in front of the player, lets it land and taps it.
	/// </summary>
	public Bonus PickUp(int id)
	{
		var bonus = Landed(id);
		Tap(bonus.transform.position);
		return bonus;
	}

	public int Count(string line)
	{
		return Printed.ToString().Split('\n').Count(l => l.TrimEnd() == line);
	}
}
