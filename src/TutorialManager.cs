using UnityEngine;

/// <summary>
/// Shows each tutorial once per player. Play and the shop wait while its window is up.
/// </summary>
public class TutorialManager : MonoBehaviour
{
	private static TutorialManager instance;

	/// <summary>
	/// One window per TutorialType, in its order.
	/// </summary>
	public WindowPanel[] windows;

	void Awake()
	{
		instance = this;
	}

	public static void ShowTutorial(TutorialType type)
	{
		string key = "Tutorial" + type;
		if(PlayerPrefs.GetInt(key, 0) == 1) return;
		PlayerPrefs.SetInt(key, 1);

		var window = instance.windows[(int)type];
		var previousGameState = GameManager.CurrentGameState;
		GameManager.CurrentGameState = GameStates.Window;

		window.onEndHandler = () =>
		{
			window.Hide();
			GameManager.CurrentGameState = previousGameState;
		};
		window.Show();
	}
}
