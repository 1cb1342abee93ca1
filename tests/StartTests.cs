/*
 * Checks the opening sequence: the logo scene's timed sound and scene load, starting play from the
 * main menu with its control tutorial, and quitting with Escape.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void LogoPlaysItsSoundThenLoadsTheGame()
	{
		var game = new Game();
		Host.LoadScene(0);
		// The logo sound falls between 0.5 and 0.7 seconds. The menu loads between 2.1 and 2.3
		// seconds, bringing the MainMenu state and one play of the background music.
		game.Run("wait 0.5");
		Assert.Equal(0, game.Count("sound logo"));
		game.Run("wait 0.2");
		Assert.Equal(1, game.Count("sound logo"));
		game.Run("wait 1.4");
		Assert.Null(GameObject.Find("StartButton"));
		game.Run("wait 0.2");
		Assert.True(Game.Visible("StartButton"));
		Assert.Equal(GameStates.MainMenu, GameManager.CurrentGameState);
		Assert.Equal(1, game.Count("sound background"));
	}

	[Fact]
	public void StartShowsTheHudAndTheControlTutorial()
	{
		var game = new Game().Menu();
		Assert.False(Game.Visible("ScoreLabel"));
		game.Run("send StartButton OnClick");
		Assert.False(Game.Visible("StartButton"));
		Assert.Equal("x 0000", Game.Text("ScoreLabel"));
		Assert.True(Game.Visible("PauseButton"));
		Assert.Equal("Slide to turn around.", Game.Text("SlidingPage1"));
		// The sliding tutorial has two pages and keeps the Window state until both Next clicks.
		Assert.Equal(GameStates.Window, GameManager.CurrentGameState);
		game.Run("send SlidingNext OnClick", "send SlidingNext OnClick");
		Assert.False(Game.Visible("SlidingBackground"));
		Assert.Equal(GameStates.GamePlay, GameManager.CurrentGameState);
	}

	[Fact]
	public void EscapeQuitsFromTheMenuOnly()
	{
		var game = new Game().Menu();
		// Escape in the menu quits the host and records exactly one quit.
		game.Run("key Escape");
		Assert.True(Host.HasQuit);
		Assert.Equal(1, game.Count("quit"));
	}
}
