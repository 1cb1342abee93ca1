/*
 * Sends static Show and Hide calls to the plugin of the last AdsControl whose Awake ran, and does
 * nothing while KongregateManager.Enable is set.
 */
using UnityEngine;

public class AdsControl : MonoBehaviour {
	public AdMobPlugin plugin;
	private bool isShown;
	private bool isShownBig;
	private static AdsControl instance;
	void Awake()
	{
		if (KongregateManager.Enable) {
			plugin.enabled = false;
		}
		instance = this;
	}
	public static void Show()
	{
		if (KongregateManager.Enable) {
			return;	
		}
		instance.isShown = true;
		instance.plugin.Show();
	}
	public static void Hide()
	{
		if (KongregateManager.Enable) {
			return;
		}
		// The flag means the plugin is only asked to hide after a Show.
		if (instance.isShown) {
			instance.isShown = false;
			instance.plugin.Hide();	
		}
	
	}
}
