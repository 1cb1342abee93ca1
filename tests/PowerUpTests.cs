/*
 * Checks the power-up bonuses: picking one up, how later ones queue, what each changes while
 * active and when it ends. Tests start play with the matching Level prefs preset, usually call
 * Calm(), pick up or drop a bonus by the ids below, then advance time with wait commands. They
 * read timers, labels, materials and the GameManager and BonusManager flags. Presetting
 * TutorialRemoveBonus=1 lets a pickup start at once, without the RemoveBonusNext clicks that the
 * first test needs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PowerUpTests
{
	const int Ball = 9, Magnet = 10, Gift = 11, Snow = 12, Arrows = 14, Fist = 19;

	[Fact]
	public void PowerUpsQueueAndRunOneAtATime()
	{
		// The first pickup plays the powerup sound, removes the ball's Model child and opens a
		// window state. Two RemoveBonusNext clicks close the window and start the bonus, which
		// runs 5 seconds at speed level 1.
		var game = new Game(false, "LevelSpeed=1", "LevelMagnet=1").Play().Calm();
		var ball = game.PickUp(Ball);
		Assert.Equal(1, game.Count("sound powerup"));
		Assert.Null(ball.transform.FindChild("Model"));
		Assert.Equal(GameStates.Window, GameManager.CurrentGameState);
		game.Run("send RemoveBonusNext OnClick", "send RemoveBonusNext OnClick");
		Assert.True(ball.StartedBonus);
		Assert.Equal("00:05", Game.Text("BonusTimerLabel"));

		// A second pickup waits behind the running one and only shows its sprite. Clicking the
		// running bonus's SpeedSprite hides it and starts the magnet, which runs 7 seconds at
		// level 1.
		var magnet = game.PickUp(Magnet);
		Assert.False(magnet.StartedBonus);
		Assert.True(Game.Visible("MagnetSprite(Clone)"));
		game.Run("send SpeedSprite(Clone) OnClick");
		Assert.False(Game.Visible("SpeedSprite(Clone)"));
		Assert.True(magnet.StartedBonus);
		Assert.True(BonusManager.MagnetOn);
		Assert.Equal("00:07", Game.Text("BonusTimerLabel"));
		// 7.4 seconds in, the magnet still holds. By 7.6 seconds it has ended, posted its message,
		// hidden the timer and removed every BonusSprite.
		game.Run("wait 7.4");
		Assert.True(BonusManager.MagnetOn);
		game.Run("wait 0.2");
		Assert.False(BonusManager.MagnetOn);
		Assert.Equal("Magnet power is over now !", Game.Text("InfoLabel"));
		Assert.False(Game.Visible("BonusTimerLabel"));
		Assert.Empty(Game.All<BonusSprite>());
	}

	[Fact]
	public void SpeedSlowsTheBoxesForFiveSecondsALevel()
	{
		var game = new Game(false, "LevelSpeed=2", "TutorialRemoveBonus=1").Play().Calm();
		// A huge increase interval keeps the box speed from ramping, so only the bonus changes it.
		GameManager.EnemySpeedIncreaseTime = 1000;
		var box = Game.All<BoxEnemy>()[0];
		game.PickUp(Ball);
		// At speed level 2 the slow lasts 10 seconds. The first distance is measured from 8.70 to
		// 9.70 seconds, inside the slow, and the second from 10.10 to 11.10, after it. A ratio of
		// 0.7 means boxes move at 70 percent of their speed while slowed.
		game.Run("wait 8.68");
		box.Activate();
		game.Run("wait 0.02");
		float from = box.transform.position.magnitude;
		game.Run("wait 1");
		float slowed = from - box.transform.position.magnitude;
		game.Run("wait 0.4");
		from = box.transform.position.magnitude;
		game.Run("wait 1");
		Assert.Equal(0.7f, slowed / (from - box.transform.position.magnitude), 2);
	}

	[Fact]
	public void MagnetPullsLandingCoinsToTheScore()
	{
		var game = new Game(false, "LevelMagnet=1", "TutorialRemoveBonus=1").Play().Calm();
		game.PickUp(Magnet);
		// Landed(2) gives the coin kind that RunTests shows is worth 5. The magnet draws it in
		// within a second, so the coin is destroyed and Coins reaches 5.
		var coin = game.Landed(2);
		game.Run("wait 1");
		Assert.True(coin == null);
		Assert.Equal(5, GameManager.Coins);
	}

	[Fact]
	public void GiftDropsCupcakesInsteadOfMoney()
	{
		var game = new Game(false, "LevelGift=1", "LevelMoney=1", "TutorialRemoveBonus=1").Play().Calm();
		var gift = game.PickUp(Gift);
		game.Run("wait 0.1");
		// Priority 0 (money) drops to zero and priority 3 (cupcakes) rises while the gift runs.
		// Eight seconds later both are back.
		Assert.Equal(0, BonusManager.GetPriority(0));
		Assert.True(BonusManager.GetPriority(3) > 0);
		var box = Game.All<BoxEnemy>()[0];
		// Drops are random, so the box is reactivated and tapped up to 30 times until a cupcake
		// appears.
		for (int i = 0; i < 30 && !Game.All<Bonus>().Any(b => b.name.StartsWith("Cupcake")); i++) {
			box.Activate();
			game.Tap(box.transform.position);
		}
		Assert.Contains(Game.All<Bonus>(), b => b.name.StartsWith("Cupcake"));
		Assert.DoesNotContain(Game.All<Bonus>(), b => b.name.StartsWith("Coin"));
		game.Run("wait 8");
		Assert.True(BonusManager.GetPriority(0) > 0);
		Assert.Equal(0, BonusManager.GetPriority(3));
	}

	[Fact]
	public void SnowFreezesTheWaitingBoxesUntilItEnds()
	{
		var game = new Game(false, "LevelSnow=1", "TutorialRemoveBonus=1").Play();
		// Box 0 is active by 0.4 seconds, so it is the one moving box when snow lands.
		game.Run("wait 0.4");
		game.Calm();
		var boxes = Game.All<BoxEnemy>();
		Assert.True(boxes[0].isActive);
		game.PickUp(Snow);
		game.Run("wait 0.1");
		// Only boxes still waiting get the Frozen material, and a frozen box refuses Activate.
		Assert.Equal("Frozen", boxes[1].renderer.material.name);
		Assert.Equal("Normal", boxes[0].renderer.material.name);
		boxes[1].Activate();
		Assert.False(boxes[1].isActive);
		// Box 0 is knocked back so that it cannot end the run during the 7.5-second wait.
		game.Tap(boxes[0].transform.position);
		game.Run("wait 7.5");
		Assert.Equal("Normal", boxes[1].renderer.material.name);
		boxes[1].Activate();
		Assert.True(boxes[1].isActive);
	}

	[Fact]
	public void ArrowsTurnNewCoinsIntoDiamonds()
	{
		var game = new Game(false, "LevelArrows=1", "TutorialRemoveBonus=1").Play().Calm();
		var before = Game.Drop(0, new Vector3(3, 1, 0));
		game.PickUp(Arrows);
		game.Run("wait 0.1");
		// A coin dropped after the pickup is worth 20 and wears the diamond material. The one
		// dropped before keeps its value of 1.
		var coin = Game.Drop(0, new Vector3(0, 1, 3));
		game.Run("wait 0.1");
		Assert.Equal(20, coin.CoinValue);
		Assert.Same(ResourcesManager.DiamondMaterial, coin.transform.FindChild("Model").renderer.sharedMaterial);
		Assert.Equal(1, before.CoinValue);
	}

	[Fact]
	public void FistSpinsTheNextBoxAndEveryBoxSpinningBringsPantiesTime()
	{
		var game = new Game(false, "LevelFist=1", "TutorialRemoveBonus=1").Play().Calm();
		var boxes = Game.All<BoxEnemy>();
		var colour = boxes[5].renderer.material.color;
		// Box 5 is hit before the fist is picked up, so its colour is taken back by the check at
		// the end.
		game.Tap(boxes[5].transform.position);
		game.PickUp(Fist);
		game.Run("wait 0.1");
		Assert.Equal("1 x", Game.Text("BonusTimerLabel"));
		// Setting the spinning count one short of all boxes makes the fist tap on box 3 complete
		// the set. This ends the fist, sets enemy speed to 2, activates every box and drops 1 + 2
		// * N Pants bonuses.
		GameManager.SpiningCount = boxes.Length - 1;
		game.Tap(boxes[3].transform.position);
		Assert.False(GameManager.IsFist);
		Assert.Empty(Game.All<BonusSprite>());
		Assert.Equal("PANTIES TIME!", Game.Text("InfoLabel"));
		Assert.Equal(2, GameManager.EnemySpeed);
		Assert.All(boxes, b => Assert.True(b.isActive));
		Assert.Equal(1 + 2 * boxes.Length, Game.All<Bonus>().Count(b => b.name.StartsWith("Pants")));
		// Only the fist's box turns grey: a box hit before it gets its own colour back.
		game.Calm().Run("wait 0.4");
		Assert.Equal(colour, boxes[5].renderer.material.color);
	}

	[Fact]
	public void BananaTimePaysFreeCoinsEveryThirtySeconds()
	{
		foreach (int level in new[] { 0, 2 }) {
			var game = new Game(false, "LevelBananaTime=" + level).Play().Calm();
			// Moving from 29.9 to 30.1 seconds crosses the 30-second mark. At level 0 nothing
			// drops. At level 2, two bonuses drop with a single drop sound.
			GameManager.GameTime = 29.9f;
			game.Run("wait 0.2");
			Assert.Equal(level, Game.All<Bonus>().Length);
			Assert.Equal(level > 0 ? 1 : 0, game.Count("sound drop"));
		}
	}
}
