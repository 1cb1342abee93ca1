/*
 * Static front for showing and hiding the game's UI panels through the instance set in Awake,
 * pairing panels that belong together, such as pause with shop, or death with hiding the game menu
 * and bonus panel. Awake also puts the game in the MainMenu state. The end-game panel saves the
 * game state it interrupts and restores it on hide.
 */
using UnityEngine;

public class GUIManager : MonoBehaviour
{
	private static GUIManager instance;
	
	public GameMenuPanel gameMenuPanel;
	public PauseMenuPanel pauseMenuPanel;
	public ShopPanel shopPanel;
	public MainMenuPanel mainMenuPanel;
	public DeathPanel deathPanel;
	public BonusPanel bonusPanel;
	public GamblePanel gamblePanel;
	public EndScenePanel endScenePanel;
	
	/// <summary>
	/// Written by ShowEndGamePanel; calling it twice before hiding would save Window, and
	/// HideEndGamePanel would then restore Window.
	/// </summary>
	private static GameStates previousGameState;

	void Awake()
	{
		instance = this;
		GameManager.CurrentGameState = GameStates.MainMenu;
		previousGameState = GameStates.StartGame;
	}
	
	void Start ()
	{	
		
	}

	public static void ShowEndGamePanel()
	{
		previousGameState = GameManager.CurrentGameState;
		GameManager.CurrentGameState = GameStates.Window;
		instance.endScenePanel.Show();
	}

	public static void HideEndGamePanel()
	{
		GameManager.CurrentGameState = previousGameState;
		instance.endScenePanel.Hide();
	}

	public static void ShowGameMenuPanel()
	{
		instance.gameMenuPanel.Show();
	}
	
	public static void HideGameMenuPanel()
	{
		instance.gameMenuPanel.Hide();
	}
	
	public static void ShowPauseMenuPanel()
	{
		instance.pauseMenuPanel.Show();
		instance.shopPanel.Show();
	}
	
	public static void HidePauseMenuPanel()
	{
		instance.pauseMenuPanel.Hide();
		instance.shopPanel.Hide();
	}
	
	public static void HideMainMenuPanel()
	{
		instance.mainMenuPanel.Hide();
		instance.gameMenuPanel.Show();
	}
	
	public static void ShowDeathPanel()
	{
		instance.deathPanel.Show();
		HideGameMenuPanel();
		HidesBonusPanel();
	}
	
	public static void HideDeathPanel()
	{
		instance.deathPanel.Hide(true);
	}

	public static void HidesBonusPanel()
	{	
		instance.bonusPanel.HideAll();
	}

	/// <summary>
	/// The shop side switches the game state to Gamble and HideGamblePanel switches it back to
	/// Pause, which is how shop clicks are blocked while the lottery is open.
	/// </summary>
	public static void ShowGamblePanel()
	{
		instance.shopPanel.ShowGamblePanel();
		instance.gamblePanel.Show();
	}

	public static void HideGamblePanel()
	{
		instance.shopPanel.HideGamblePanel();
		instance.gamblePanel.Hide();
	}
}
