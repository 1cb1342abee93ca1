/*
 * Drives the menu through the Game harness with scripted commands (send a widget event, slide,
 * tilt, wait, tap) and checks labels, visibility, stored PlayerPrefs and logged output. Each test
 * builds a fresh Game, calls Menu() to reach the main menu, then passes commands to Run, which
 * carries them out in order. The extra string arguments preset values in Key=Value form, as the
 * reset test shows by reading back 300 coins. The last test instead starts the built program twice
 * as a child dotnet process in one temporary folder, feeding commands on standard input, to show
 * that saved choices carry over.
 */
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void ControlModeIsSavedAndSteersTheNextRun()
	{
		var game = new Game().Menu();
		Assert.Equal("Meh Mode", Game.Text("InputLabel"));
		Assert.Equal("(Sliding)", Game.Text("InputInfo"));
		game.Run("send InputButton OnClick");
		Assert.Equal("Fun Mode", Game.Text("InputLabel"));
		Assert.Equal("(Accelerometer)", Game.Text("InputInfo"));
		Assert.Equal(1, PlayerPrefs.GetInt("AccelerometrOn"));

		// After the start click, two AccelerometrNext clicks are needed before the run takes
		// input. In accelerometer mode a slide then leaves the heading at 0, while a 0.5 tilt held
		// for one second turns it to 60 degrees, compared to whole degrees.
		game.Run("send StartButton OnClick", "send AccelerometrNext OnClick", "send AccelerometrNext OnClick");
		var player = Camera.main.transform;
		game.Run("slide 600 150 320");
		Assert.Equal(0, player.eulerAngles.y, 1);
		game.Run("tilt 0.5", "wait 1");
		Assert.Equal(60, player.eulerAngles.y, 0);
	}

	[Fact]
	public void WebBuildNamesTheModesForKeysAndMouse()
	{
		var game = new Game(true).Menu();
		Assert.Equal("Wut Mode", Game.Text("InputLabel"));
		Assert.Equal("(mouse only)", Game.Text("InputInfo"));
		game.Run("send InputButton OnClick");
		Assert.Equal("(keyboard + mouse)", Game.Text("InputInfo"));
		game.Run("send StartButton OnClick", "send AccelerometrNext OnClick", "send AccelerometrNext OnClick", "tilt -0.5", "wait 1");
		// A -0.5 tilt turns the other way, and -60 degrees reads as 300 because eulerAngles wraps
		// into 0..360.
		Assert.Equal(300, Camera.main.transform.eulerAngles.y, 0);
	}

	[Fact]
	public void MusicAndSoundTogglesSilenceTheirSounds()
	{
		var game = new Game().Menu();
		var music = Game.Find<MusicSoundPanel>("MusicButton");
		Assert.True(Game.Visible("MusicOn"));
		game.Run("send MusicButton OnClick", "send SoundButton OnClick");
		Assert.False(Game.Visible("MusicOn"));
		Assert.True(Game.Visible("MusicOff"));
		// The button's tween target follows the newly shown MusicOff sprite, not the hidden
		// MusicOn one.
		Assert.Same(GameObject.Find("MusicOff"), music.button.tweenTarget);
		Assert.Equal(0, PlayerPrefs.GetInt("MusicOn"));
		Assert.Equal(0, PlayerPrefs.GetInt("SoundOn"));
		// The background track is muted rather than removed, and the mute is logged exactly once;
		// turning music back on logs it as on.
		Assert.Equal(1, game.Count("sound background muted"));
		Assert.True(Game.Find<AudioSource>("background").mute);
		game.Run("send MusicButton OnClick");
		Assert.Equal(1, game.Count("sound background on"));

		// With sound off, tapping a box still knocks it back, since backTimer is set, but no punch
		// sound is logged.
		game.Run("send StartButton OnClick", "send SlidingNext OnClick", "send SlidingNext OnClick");
		var box = Game.All<BoxEnemy>()[0];
		game.Tap(box.transform.position);
		Assert.True(box.backTimer > 0);
		Assert.Equal(0, game.Count("sound punch"));
	}

	[Fact]
	public void SixthResetPressZeroesTheProgress()
	{
		var game = new Game(false, "Coins=300", "LevelMoney=2").Menu();
		string[] steps = { "Are you sure?", "3...", "2...", "1...", "RESET" };
		// Each of the first five presses only moves the label one step through the countdown, and
		// the 300 coins stay.
		foreach (var step in steps) {
			game.Run("send ResetButton OnClick");
			Assert.Equal(step, Game.Text("ResetLabel"));
		}
		Assert.Equal(300, GameManager.Coins);
		// Only the sixth press wipes coins and bought levels, both in memory and in PlayerPrefs,
		// and puts the label back to its first text.
		game.Run("send ResetButton OnClick");
		Assert.Equal("Reset progress?", Game.Text("ResetLabel"));
		Assert.Equal(0, GameManager.Coins);
		Assert.Equal(0, LevelManager.GetLevel(BonusType.Money));
		Assert.Equal(0, PlayerPrefs.GetInt("LevelMoney"));
	}

	[Fact]
	public void StoreButtonShowsOnlyInTheWebBuild()
	{
		var game = new Game().Menu();
		Assert.False(Game.Visible("AndroidButton"));
		game = new Game(true).Menu();
		game.Run("send AndroidButton OnClick");
		// Only the start of the printed page call is checked, so the store id after the equals
		// sign may be anything.
		Assert.Contains("page eval window.open('https://play.google.com/store/apps/details?id=", game.Printed.ToString());
	}

	[Fact]
	public void ProgressSurvivesARestartOfTheExample()
	{
		string folder = Directory.CreateTempSubdirectory().FullName;
		// Every run waits 2.5 seconds before reading further commands. The first run turns on fun
		// mode, turns music and sound off, then plays 30 seconds without input. The second run
		// only prints its scene with show, and that output must reflect the saved choices.
		string menu = "wait 2.5\n";
		Example(folder, menu + "send InputButton OnClick\nsend MusicButton OnClick\nsend SoundButton OnClick\nsend StartButton OnClick\nsend AccelerometrNext OnClick\nsend AccelerometrNext OnClick\nwait 30\n");
		string second = Example(folder, menu + "show\n");
		Assert.Contains("label InputLabel: Fun Mode", second);
		Assert.Contains("sprite MusicOff", second);
		Assert.Contains("sprite SoundOff", second);
		Assert.Contains("sound background (muted)", second);
		// The pattern requires a coin count whose first digit is 1 to 9, that is, more than zero
		// coins saved.
		Assert.Matches("Coins=[1-9]", File.ReadAllText(Path.Combine(folder, "PlayerPrefs.txt")));
		Directory.Delete(folder, true);
	}

	/// <summary>
	/// Runs the test assembly's Program under dotnet with folder as working directory, so its
	/// PlayerPrefs.txt is written there. Closing standard input ends the command stream. Standard
	/// output is read to the end before WaitForExit, so a full pipe cannot block the child.
	/// </summary>
	static string Example(string folder, string input)
	{
		var start = new ProcessStartInfo("dotnet", typeof(Program).Assembly.Location) {
			WorkingDirectory = folder, RedirectStandardInput = true, RedirectStandardOutput = true
		};
		using (var process = Process.Start(start)) {
			process.StandardInput.Write(input);
			process.StandardInput.Close();
			string output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			return output;
		}
	}
}
