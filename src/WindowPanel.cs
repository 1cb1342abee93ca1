/*
 * Walks through a sequence of window objects over a background one at a time. Show starts at the
 * first window, each OnNextClick hides the current one and shows the next, and passing the last
 * calls onEndHandler instead.
 */
using UnityEngine;
using System;

public class WindowPanel : MonoBehaviour {

	public bool isActive { get; internal set; }
	public GameObject background;
	public GameObject[] windows;

	private int currentIndex = 0;
	public Action onEndHandler;

	void ShowScene()
	{			
		windows[currentIndex].SetActive(true);
	}

	void HideScene()
	{
		windows[currentIndex].SetActive(false);
	}

	public void Show()
	{
		background.SetActive(true);
		currentIndex = 0;
		isActive = true;
		windows[currentIndex].SetActive(true);
	}
	
	
	public void Hide ()
	{
		background.SetActive(false);
		isActive = false;
		foreach (var window in windows) {
			window.SetActive(false);
		}
	}

	public void OnNextClick()
	{
		HideScene();

		currentIndex ++;

		if(currentIndex >= windows.Length)
		{
			OnEnd();
			return;
		}

		ShowScene();
	}

	/// <summary>
	/// onEndHandler must be set before the last window is passed, since Invoke on a null handler
	/// throws.
	/// </summary>
	public void OnEnd()
	{
		onEndHandler.Invoke();
	}

}
