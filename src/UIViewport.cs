/*
 * Each LateUpdate projects topLeft and bottomRight through sourceCamera and fits this camera's
 * normalized viewport rect and orthographic size to the box between them. While either transform
 * is unset, the camera is left alone.
 */
using UnityEngine;

/// <summary>
/// Simple script that adjusts the specified camera's viewport so that it encompasses the specified rectangle.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen y grows upward, so br.y is the bottom edge; on a 1000 px tall screen, corners
			// at y 800 and 300 give y 0.3 and height 0.5.
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
				(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			// The size scales with the height fraction, so fullSize applies to a full-height
			// viewport.
			float size = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
