using UnityEngine;

/// <summary>
/// Turns the player during play: by tilt in accelerometer mode (the Horizontal axis on the web
/// build), else by sliding the mouse. A press and release with little movement is a tap.
/// </summary>
public class CameraControl : MonoBehaviour
{
	const float TAP_DISTANCE = 10f;

	public InputControl inputControl;
	public float TiltSpeed = 120f;
	public float SlideSpeed = 0.2f;

	Vector3 pressPosition;
	Vector3 lastPosition;
	bool pressed;

	void Update()
	{
		if(GameManager.CurrentGameState != GameStates.GamePlay)
		{
			pressed = false;
			return;
		}

		float yaw = transform.eulerAngles.y;

		if(GameManager.AccelerometrOn)
		{
			float tilt = KongregateManager.Enable ? Input.GetAxis("Horizontal") : Input.acceleration.x;
			yaw += tilt * TiltSpeed * Time.deltaTime;
		}

		if(Input.GetMouseButtonDown(0))
		{
			pressed = true;
			pressPosition = Input.mousePosition;
		}
		else if(pressed && Input.GetMouseButton(0) && !GameManager.AccelerometrOn)
		{
			// Sliding drags the view: moving right turns the player left.
			yaw -= (Input.mousePosition.x - lastPosition.x) * SlideSpeed;
		}
		lastPosition = Input.mousePosition;

		if(pressed && Input.GetMouseButtonUp(0))
		{
			pressed = false;
			if(Vector3.Distance(pressPosition, Input.mousePosition) < TAP_DISTANCE)
			{
				inputControl.Click();
			}
		}

		transform.eulerAngles = new Vector3(0, yaw, 0);
	}
}
