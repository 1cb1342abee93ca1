/// <summary>
/// Game states; StartGame is zero, so it is the default.
/// </summary>
public enum GameStates
{
	StartGame,
	MainMenu,
	GamePlay,
	Pause,
	Gamble,
	Window
}
