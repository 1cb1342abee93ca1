// Stand-in for the AdMob ad plugin: no ads are fetched; the banner going up or down is printed.
using UnityEngine;

public class AdMobPlugin : MonoBehaviour
{
	public bool IsShown { get; private set; }

	public void Show()
	{
		IsShown = true;
		Host.Print("ad banner shown");
	}

	public void Hide()
	{
		IsShown = false;
		Host.Print("ad banner hidden");
	}
}
