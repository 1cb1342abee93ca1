/*
 * Covers the core run: turning the player, boxes standing in a ring and closing in, tapping them,
 * collecting coins, side warnings, death and its payout, pause, and the HUD timer. Each test
 * builds a Game, reaches play with Play(), and drives it with wait, tap, slide and key commands or
 * by writing GameManager fields directly. It then inspects scene objects found by name or type.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
	[Fact]
	public void SlidingTurnsThePlayerOnlyDuringPlay()
	{
		var game = new Game().Menu();
		var player = Camera.main.transform;
		// The same slide does nothing in the menu or on the SlidingNext pages. It turns the player
		// 90 degrees only after both pages are passed.
		game.Run("slide 600 150 320");
		Assert.Equal(0, player.eulerAngles.y, 1);
		game.Run("send StartButton OnClick", "slide 600 150 320");
		Assert.Equal(0, player.eulerAngles.y, 1);
		game.Run("send SlidingNext OnClick", "send SlidingNext OnClick", "slide 600 150 320");
		Assert.Equal(90, player.eulerAngles.y, 1);
	}

	[Fact]
	public void BoxesStandAroundAndSpeedUp()
	{
		var game = new Game(false, "LevelPlusOne=2").Play();
		var boxes = Game.All<BoxEnemy>();
		// Money level 2 in PlusOne gives 22 boxes, all standing 10 units from the centre.
		Assert.Equal(22, boxes.Length);
		Assert.All(boxes, b => Assert.Equal(10, b.transform.position.magnitude, 3));
		// The first box activates between 0.26 and 0.32 seconds, and alone. One second later it
		// has moved more than 0.9 units in.
		game.Run("wait 0.26");
		Assert.False(boxes[0].isActive);
		game.Run("wait 0.06");
		Assert.True(boxes[0].isActive);
		Assert.Equal(1, boxes.Count(b => b.isActive));
		game.Run("wait 1");
		float none = boxes[0].transform.position.magnitude;
		Assert.True(none < 9.1f);

		// With a one-second interval, two seconds of ramping bring speed from 4.1 to 4 and
		// activation time from 0.72 to 0.7. Both are held at those values, while the interval
		// stays 1.
		GameManager.EnemySpeedIncreaseTime = 1;
		GameManager.EnemySpeed = 4.1f;
		GameManager.ActivationTime = 0.72f;
		game.Run("wait 2");
		Assert.Equal(4, GameManager.EnemySpeed);
		Assert.Equal(0.7f, GameManager.ActivationTime);
		Assert.Equal(1, GameManager.EnemySpeedIncreaseTime);

		// The same time with Snail bought brings the first box less far.
		new Game(false, "LevelSnail=1").Play().Run("wait 1.32");
		Assert.True(Game.All<BoxEnemy>()[0].transform.position.magnitude > none);
	}

	[Fact]
	public void TappingABoxKnocksItBackAndDropsByTheRoll()
	{
		var game = new Game().Play();
		var box = Game.All<BoxEnemy>()[0];
		game.Run("wait 6");
		float distance = box.transform.position.magnitude;
		Assert.True(distance < 5);
		// A tap deactivates the box and logs a punch, but makes no EnemyText. Within half a second
		// the box is pushed more than 2 units outward.
		game.Tap(box.transform.position);
		Assert.False(box.isActive);
		Assert.Equal(1, game.Count("sound punch"));
		Assert.Empty(Game.All<EnemyText>());
		game.Run("wait 0.5");
		Assert.True(box.transform.position.magnitude > distance + 2);

		// Nothing bought: every bonus weighs nothing, so only the empty slot comes up.
		for (int i = 0; i < 20; i++) {
			box.Activate();
			game.Tap(box.transform.position);
		}
		Assert.Empty(Game.All<Bonus>());
		// The empty slot still leaves EnemyText objects behind.
		Assert.NotEmpty(Game.All<EnemyText>());
	}

	[Fact]
	public void ABoughtMoneyLevelDropsCoins()
	{
		var game = new Game(false, "LevelMoney=1").Play();
		var box = Game.All<BoxEnemy>()[0];
		// Up to 30 taps are tried until the first drop. With money level 1 that drop is a Coin1
		// clone.
		for (int i = 0; i < 30 && Game.All<Bonus>().Length == 0; i++) {
			box.Activate();
			game.Tap(box.transform.position);
		}
		Assert.Equal("Coin1(Clone)", Game.All<Bonus>()[0].name);
	}

	[Fact]
	public void ATappedCoinFliesToTheScore()
	{
		var game = new Game(false, "Coins=2").Play().Calm();
		var coin = Game.Drop(2, new Vector3(0, 1, 3));
		game.Run("wait 0.1");
		// A tap 0.1 seconds after the drop is ignored, since no coin sound follows. The tap after
		// landing logs the sound, but Coins stays 2 until the coin has flown in.
		game.Tap(coin.transform.position);
		game.Run("wait 2");
		Assert.Equal(0, game.Count("sound coin"));
		game.Tap(coin.transform.position);
		Assert.Equal(1, game.Count("sound coin"));
		Assert.Equal(2, GameManager.Coins);
		game.Run("wait 1");
		Assert.True(coin == null);
		// After one second the coin is gone: 2 + 5 = 7 coins, 5 earned this game, shown padded to
		// four digits.
		Assert.Equal(7, GameManager.Coins);
		Assert.Equal(5, GameManager.GameCoins);
		Assert.Equal("x 0007", Game.Text("ScoreLabel"));

		// An untouched coin still lies there after 4 seconds and is gone by 5, with no coins
		// added.
		var left = game.Landed(0);
		game.Run("wait 4");
		Assert.True(left != null);
		game.Run("wait 1");
		Assert.True(left == null);
		Assert.Equal(7, GameManager.Coins);
	}

	[Fact]
	public void ANearBoxLightsTheWarningOnItsSide()
	{
		// Box 0 comes at 0.3 s, and no box after it.
		var game = new Game().Play();
		game.Run("wait 0.5");
		// The warning is off at 5 seconds and on at 6, on the right side with the default heading.
		game.Calm().Run("wait 4.5");
		Assert.False(Game.Visible("RightWarning"));
		game.Run("wait 1");
		Assert.True(Game.Visible("RightWarning"));
		Assert.False(Game.Visible("LeftWarning"));
		// Turning the player to 180 degrees moves the warning to the left side.
		Camera.main.transform.eulerAngles = new Vector3(0, 180, 0);
		game.Run("wait 0.1");
		Assert.True(Game.Visible("LeftWarning"));
		Assert.False(Game.Visible("RightWarning"));
		// A later box in range ahead leaves the side's warning on.
		Game.All<BoxEnemy>().Last(b => b.transform.position.z < -9.9f).transform.position = new Vector3(0, 0, -3);
		game.Run("wait 0.1");
		Assert.True(Game.Visible("LeftWarning"));
	}

	[Fact]
	public void ANearerBoxEndsTheRun()
	{
		var game = new Game(true, "Coins=4").Play();
		// The loop steps frames until the run ends, with a cap of 1000. Death requires a box
		// inside DEATH_DISTANCE.
		for (int i = 0; i < 1000 && !GameManager.Death; i++) Host.Step();
		Assert.Contains(Game.All<BoxEnemy>(), b => b.transform.position.magnitude < SceneControl.DEATH_DISTANCE);
		int seconds = (int)GameManager.GameTime;
		// The web build submits the whole elapsed seconds as BestTime through a page call.
		Assert.Contains("page call kongregate.stats.submit(BestTime, " + seconds + ")", game.Printed.ToString());
		Assert.NotEqual(string.Empty, Game.Text("DeathLabel"));
		Assert.False(Game.Visible("DeathScore"));
		Assert.False(Game.Visible("PauseButton"));
		game.Run("wait 0.5");
		// The score stays hidden until half a second after death. The payout is one coin per whole
		// second plus game coins, here 0, and is added to both the memory and PlayerPrefs totals.
		Assert.Equal("Time: " + seconds + "s\nCoins: 0$", Game.Text("DeathScore"));
		Assert.Equal("SUM: 0$+" + seconds + "$ = " + seconds + "$", Game.Text("DeathSum"));
		Assert.Equal(4 + seconds, GameManager.Coins);
		Assert.Equal(4 + seconds, PlayerPrefs.GetInt("Coins"));

		// A tap on the death screen opens the menu with Play instead of Resume and no MenuButton.
		// After the two NextPageNext pages, Resume returns to the start menu with time reset.
		game.Run("tap 480 320");
		Assert.Equal("Play", Game.Text("ResumeLabel"));
		Assert.False(Game.Visible("MenuButton"));
		Assert.True(Game.Visible("BallButton"));
		game.Run("send NextPageNext OnClick", "send NextPageNext OnClick", "send ResumeButton OnClick");
		Assert.True(Game.Visible("StartButton"));
		Assert.False(GameManager.Death);
		Assert.Equal(0, GameManager.GameTime);
	}

	[Fact]
	public void PauseStopsPlayUntilResume()
	{
		var game = new Game().Play();
		game.Run("wait 1", "send PauseButton OnClick", "send NextPageNext OnClick", "send NextPageNext OnClick");
		Assert.Equal(GameStates.Pause, GameManager.CurrentGameState);
		Assert.Equal("Resume", Game.Text("ResumeLabel"));
		Assert.True(Game.Visible("MenuButton"));
		Assert.True(Game.Visible("BallButton"));
		float time = GameManager.GameTime;
		var box = Game.All<BoxEnemy>()[0].transform.position;
		// While paused, a second of waiting changes neither the game time nor the box position.
		game.Run("wait 1");
		Assert.Equal(time, GameManager.GameTime);
		Assert.Equal(box, Game.All<BoxEnemy>()[0].transform.position);

		game.Run("send ResumeButton OnClick");
		Assert.Equal(GameStates.GamePlay, GameManager.CurrentGameState);
		Assert.False(Game.Visible("ResumeButton"));
		Assert.True(Game.Visible("PauseButton"));

		// Escape pauses play, and a second Escape from pause goes to the main menu.
		game.Run("key Escape");
		Assert.Equal(GameStates.Pause, GameManager.CurrentGameState);
		game.Run("key Escape");
		Assert.True(Game.Visible("StartButton"));
		game.Run("send StartButton OnClick", "send PauseButton OnClick", "send MenuButton OnClick");
		Assert.Equal(GameStates.MainMenu, GameManager.CurrentGameState);
	}

	[Fact]
	public void TimerReadsMinutesAndSecondsAndInfoLinesClear()
	{
		var game = new Game().Play();
		GameManager.GameTime = 74.5f;
		InfoLabel.ShowText("Hello", 1);
		game.Run("wait 0.6");
		// 74.5 + 0.6 = 75.1 seconds, which reads as 01:15.
		Assert.Equal("01:15", Game.Text("GameTimerLabel"));
		Assert.Equal("Hello", Game.Text("InfoLabel"));
		// The one-second message, shown at 0.6 seconds, is cleared by 1.1.
		game.Run("wait 0.5");
		Assert.Equal(string.Empty, Game.Text("InfoLabel"));
	}
}
