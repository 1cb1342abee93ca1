// Stand-in for the NGUI user interface library: widgets that hold the text and colour the game's
// scripts set, and the button parts a scene uses. Nothing is drawn; a press on a button is the
// OnClick message NGUI sends to the pressed object.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISprite : UIWidget
{
}

public class UIPanel : MonoBehaviour
{
}

public class UIButton : MonoBehaviour
{
	public GameObject tweenTarget;
}

/// <summary>
/// Sends functionName to the target object (this one when none is set) when the button is clicked.
/// </summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		(target != null ? target : gameObject).SendMessage(functionName);
	}
}
