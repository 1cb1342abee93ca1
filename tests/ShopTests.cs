/*
 * Drives the pause-menu shop through scripted games. Each test builds a Game from saved preference
 * entries, then sends clicks, key presses and waits as text commands. It checks visibility, label
 * text, coin totals, game state and counts of recorded events such as sounds and opened links. The
 * Shop helper and the Seen entry decide which tutorials count as already done, so a test that
 * leaves Seen out has the next-page tutorial block the shop first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
	/// <summary>
	/// Saved entry marking the next-page tutorial as seen; without it, pausing opens that tutorial
	/// and puts the game in the Window state.
	/// </summary>
	const string Seen = "TutorialNextPage=1";

	/// <summary>
	/// The pause menu's shop, with the tutorial for coins already seen.
	/// </summary>
	static Game Shop(bool web, params string[] saved)
	{
		// TutorialShop=1 is always appended so the shop tutorial never interrupts; web selects the
		// web build, which opens links through page script and disables ads.
		var game = new Game(web, saved.Append("TutorialShop=1").ToArray()).Play().Calm();
		game.Run("send PauseButton OnClick");
		return game;
	}

	[Fact]
	public void BuyingTakesThePriceAndRaisesTheLevel()
	{
		// Starts with 40 coins and the magnet at level 5, which this shop shows as MAX.
		var game = Shop(false, "Coins=40", "LevelMagnet=5", Seen);
		Assert.True(Game.Visible("BallButton"));
		Assert.False(Game.Visible("SnailButton"));
		Assert.False(Game.Visible("BuyButton"));
		game.Run("send BallButton OnClick");
		Assert.Equal("Lvl. 0/5", Game.Text("BallLevel"));
		Assert.Equal("Slows the boxes down for a while.\nNext level will increase drop rate to 150%!", Game.Text("ShopInfo"));
		Assert.Equal("BUY", Game.Text("Label"));
		Assert.Equal(0, BonusManager.GetPriority(9));

		// The purchase leaves 15 of the 40 coins, so this level costs 25. A second click finds too
		// few coins, so the label reads NOPE! and the total stays at 15.
		game.Run("send BuyButton OnClick");
		Assert.Equal(1, game.Count("sound buying"));
		Assert.Equal(15, GameManager.Coins);
		Assert.Equal("Lvl. 1/5", Game.Text("BallLevel"));
		Assert.EndsWith("drop rate to 200%!", Game.Text("ShopInfo"));
		Assert.True(BonusManager.GetPriority(9) > 0);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelSpeed"));
		Assert.Equal("NOPE!", Game.Text("Label"));
		game.Run("send BuyButton OnClick");
		Assert.Equal(15, GameManager.Coins);

		game.Run("send MagnetButton OnClick");
		Assert.Equal("MAX", Game.Text("Label"));
		Assert.Equal("Every coin flies to you by itself.", Game.Text("ShopInfo"));
		// Clicking the empty background clears the selection and hides the buy button.
		game.Run("send ItemsBackground OnClick");
		Assert.False(Game.Visible("BuyButton"));

		// Page two holds the end bag and has no further page, so its next button is hidden.
		game.Run("send NextPageButton OnClick");
		Assert.False(Game.Visible("BallButton"));
		Assert.True(Game.Visible("EndBagButton"));
		Assert.False(Game.Visible("NextPageButton"));
		game.Run("send PrevPageButton OnClick");
		Assert.True(Game.Visible("BallButton"));
	}

	[Fact]
	public void ShopClicksWaitForThePause()
	{
		var game = Shop(false, "Coins=40");
		Assert.Equal(GameStates.Window, GameManager.CurrentGameState);
		// Without Seen the next-page tutorial is open, so shop and social clicks are ignored until
		// both of its pages are dismissed.
		game.Run("send BallButton OnClick", "send FacebookButton OnClick");
		Assert.False(Game.Visible("BuyButton"));
		Assert.Equal(0, game.Count("open url https://www.facebook.com/example.studio.page"));
		game.Run("send NextPageNext OnClick", "send NextPageNext OnClick", "send FacebookButton OnClick", "send TwitterButton OnClick");
		Assert.Equal(1, game.Count("open url https://www.facebook.com/example.studio.page"));
		Assert.Equal(1, game.Count("open url https://twitter.com/example_studio"));

		// The web build opens links by running script in the page, targeting the top window.
		game = Shop(true, Seen);
		game.Run("send TwitterButton OnClick");
		Assert.Equal(1, game.Count("page eval window.open('https://twitter.com/example_studio','_top')"));
	}

	[Fact]
	public void TheLotteryPaysWhatItShows()
	{
		var game = Shop(false, "Coins=60", "LevelGamble=1", Seen);
		game.Run("send NextPageButton OnClick", "send GambleButton OnClick");
		Assert.Equal("PLAY", Game.Text("Label"));
		// Playing costs 50 of the 60 coins and switches to the Gamble state.
		game.Run("send BuyButton OnClick");
		Assert.Equal(10, GameManager.Coins);
		Assert.Equal(GameStates.Gamble, GameManager.CurrentGameState);
		Assert.Equal("LOTTERY!", Game.Text("ShopInfo"));
		// Other shop items ignore clicks while the lottery runs.
		game.Run("send SnailButton OnClick");
		Assert.Equal("LOTTERY!", Game.Text("ShopInfo"));
		game.Run("wait 6.6");
		// After 6.6 seconds the drawn amount, shown with a trailing dollar sign, is added to the
		// 10 remaining coins. The panel closes 2.6 seconds later and the pause menu returns.
		Assert.Equal("Wow you win: " + Game.Text("GambleLabel") + "!", Game.Text("ShopInfo"));
		Assert.Equal(10 + int.Parse(Game.Text("GambleLabel").TrimEnd('$')), GameManager.Coins);
		game.Run("wait 2.6");
		Assert.False(Game.Visible("GamblePanel"));
		Assert.Equal(GameStates.Pause, GameManager.CurrentGameState);
		Assert.True(Game.Visible("GambleButton"));
		string score = Game.Text("ScoreLabel");
		// Going back to the menu and starting again keeps the same score text.
		game.Run("send MenuButton OnClick", "wait 0.1", "send StartButton OnClick");
		Assert.Equal(score, Game.Text("ScoreLabel"));
	}

	[Fact]
	public void TheBagPlaysTheEndingAndTheAdsStepAside()
	{
		var game = new Game(false, "LevelEndBag=1", Seen).Play().Calm();
		var ads = Game.Find<AdMobPlugin>("Ads");
		// Ads stay hidden during play and appear only once the game is paused.
		Assert.False(ads.IsShown);
		game.Run("send PauseButton OnClick");
		Assert.True(ads.IsShown);
		game.Run("send NextPageButton OnClick", "send EndBagButton OnClick");
		Assert.Equal("WATCH", Game.Text("Label"));
		game.Run("send BuyButton OnClick");
		Assert.False(ads.IsShown);
		Assert.Equal(1, game.Count("sound end"));
		Assert.Equal("You open the bag...", Game.Text("EndPage1"));
		// Each end page stays about 3 seconds. Around 21 seconds in, the background music plays a
		// second time. By 27.5 seconds the ending has closed back to a paused game with ads shown
		// again.
		game.Run("wait 3");
		Assert.False(Game.Visible("EndPage1"));
		Assert.True(Game.Visible("EndPage2"));
		game.Run("wait 17.5");
		Assert.Equal(1, game.Count("sound background"));
		game.Run("wait 1");
		Assert.Equal(2, game.Count("sound background"));
		game.Run("wait 3");
		Assert.True(Game.Visible("EndPage9"));
		game.Run("wait 3");
		Assert.False(Game.Visible("EndBackground"));
		Assert.Equal(GameStates.Pause, GameManager.CurrentGameState);
		Assert.True(ads.IsShown);
		game.Run("send ResumeButton OnClick");
		Assert.False(ads.IsShown);
	}

	[Fact]
	public void TheWebBuildShowsNoAds()
	{
		var game = Shop(true, Seen);
		Assert.False(Game.Find<AdMobPlugin>("Ads").enabled);
		Assert.Equal(0, game.Count("ad banner shown"));
	}

	[Fact]
	public void EachTutorialShowsOncePerPlayer()
	{
		var game = new Game(false, "Coins=20").Play();
		game.Run("send PauseButton OnClick");
		// A first pause with no tutorial entries saved opens the next-page tutorial; once it is
		// dismissed, a later pause goes straight to the Pause state.
		Assert.True(Game.Visible("NextPagePage1"));
		game.Run("send NextPageNext OnClick", "send NextPageNext OnClick", "send MenuButton OnClick", "send StartButton OnClick");
		Assert.Equal(GameStates.GamePlay, GameManager.CurrentGameState);
		game.Run("send PauseButton OnClick");
		Assert.Equal(GameStates.Pause, GameManager.CurrentGameState);

		game.Run("send ResumeButton OnClick");
		// Reaching 26 coins during play opens the shop tutorial within 0.1 seconds. It holds the
		// Window state until its single Next click.
		GameManager.Coins = 26;
		game.Run("wait 0.1");
		Assert.True(Game.Visible("ShopPage1"));
		Assert.Equal(GameStates.Window, GameManager.CurrentGameState);
		game.Run("send ShopNext OnClick", "wait 0.1");
		Assert.Equal(GameStates.GamePlay, GameManager.CurrentGameState);
		Assert.False(Game.Visible("ShopPage1"));
	}

	[Fact]
	public void TheStartLabelCyclesItsHueAndTheViewportFitsItsCorners()
	{
		var game = new Game().Menu();
		var label = Game.Find<UILabel>("StartLabel");
		var start = label.color;
		game.Run("wait 0.02");
		// The hue shifts within 0.02 seconds and returns to the starting colour, to two decimals,
		// after one second.
		Assert.NotEqual(start, label.color);
		game.Run("wait 0.98");
		Assert.Equal(start.r, label.color.r, 2);
		Assert.Equal(start.g, label.color.g, 2);
		Assert.Equal(start.b, label.color.b, 2);

		// The viewport camera's rectangle must match these fractions to three decimals.
		var rect = Game.Find<Camera>("ViewportCamera").rect;
		Assert.Equal(0.269f, rect.x, 3);
		Assert.Equal(0.240f, rect.y, 3);
		Assert.Equal(0.462f, rect.width, 3);
		Assert.Equal(0.520f, rect.height, 3);
	}
}
