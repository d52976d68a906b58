// Camera viewport that follows two positional markers.
// How:
// This class (UIViewport.cs) has two 
// position controller objects (simple stubs
// really that mainly exist to store transform
// locations), topLeft and bottomRight, that
// specifically encode the desired viewport.
// Each frame their screen positions in the source
// camera become this camera's rect, and the
// orthographic size scales with the rect height.
using UnityEngine;



[AddComponentMenu("NGUI/UI/Viewport Camera"), ExecuteInEditMode, RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1.0f;
	
	private Camera mCam;

	void Start ()
	{
		mCam = camera;
		
		if (sourceCamera == null)
		{
			sourceCamera = Camera.main;
		}
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 sourceTopLeft = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 sourceBottomRight = sourceCamera.WorldToScreenPoint(bottomRight.position);
	
			// Marker screen positions become a 0..1 viewport; y comes from bottomRight because
			// screen y grows upward. On a 1000x1000 screen, topLeft at (100,900) and bottomRight
			// at (500,300) give rect (0.1, 0.3, 0.4, 0.6).
			Rect rect = new Rect(
				sourceTopLeft.x / Screen.width,
				sourceBottomRight.y / Screen.height,
				(sourceBottomRight.x - sourceTopLeft.x) / Screen.width,
				(sourceTopLeft.y - sourceBottomRight.y) / Screen.height
			);
			
			// Size follows rect height so content keeps its on-screen scale; fullSize 1 and height
			// 0.6 give 0.6.
			float size = fullSize * rect.height;
	
			if (rect != mCam.rect)
			{
				mCam.rect = rect;
			}
			
			if (mCam.orthographicSize != size)
			{
				mCam.orthographicSize = size;
			}
		}
	}
}
