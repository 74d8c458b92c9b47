using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// Optional source camera whose viewport settings will be mimicked.
	/// If the source camera is specified, all other properties are ignored.
	/// </summary>

	public Camera sourceCamera;

	/// <summary>
	/// Optional top-left anchor to retrieve viewport rectangle.
	/// </summary>

	public Transform topLeft;

	/// <summary>
	/// Optional bottom-right anchor to retrieve viewport rectangle.
	/// </summary>

	public Transform bottomRight;

	/// <summary>
	/// Full-size constant orthographic size of the camera. It will be used if source camera, top left
	/// and bottom right are all not specified. Furthermore, if any of the three are specified, this
	/// value will be inferred automatically by looking at the viewport stretch.
	/// </summary>

	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = camera;
		// Falls back to the main camera, which LateUpdate uses to project the anchors to screen
		// space.
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		// Both anchors are needed; with either missing, the camera keeps its current rect and
		// size.
		if (topLeft != null && bottomRight != null)
		{
			Vector3 v0 = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 v1 = sourceCamera.WorldToScreenPoint(bottomRight.position);
			// Normalized viewport rect, e.g. a 1000x500 screen with v0 (100,400) and v1 (600,150)
			// gives x 0.1, y 0.3, width 0.5, height 0.5.
			Rect rect = new Rect(v0.x / Screen.width, v1.y / Screen.height, (v1.x - v0.x) / Screen.width, (v0.y - v1.y) / Screen.height);
			// Scales with the share of screen height, e.g. fullSize 1 at height 0.5 gives 0.5.
			float size = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
