using UnityEngine;

/// <summary>
/// Two-finger pinch zoom for the camera this component sits on; it only acts when exactly two
/// touches are down.
/// </summary>
public class PinchZoom : MonoBehaviour
{
	public float perspectiveZoomSpeed = 0.5f;        // The rate of change of the field of view in perspective mode.
	public float orthoZoomSpeed = 0.5f;        // The rate of change of the orthographic size in orthographic mode.

	void Update() 
	{ 
		// If there are two touches on the device... 
		if (Input.touchCount == 2) 
		{ 
			// Store both touches. 
			Touch touchZero = Input.GetTouch(0); 
			Touch touchOne = Input.GetTouch(1); 
			
			// Find the position in the previous frame of each touch. 
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition; 
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition; 
			
			// Find the magnitude of the vector (the distance) between the touches in each frame. 
			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude; 
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude; 
			
			// Find the difference in the distances between each frame. 
			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag; 
			
			// If the camera is orthographic... 
			if (camera.isOrthoGraphic) 
			{ 
				// ... change the orthographic size based on the change in distance between the touches. 
				camera.orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed; 
				
				// Make sure the orthographic size never drops below zero. 
				camera.orthographicSize = Mathf.Max(camera.orthographicSize, 0.1f); 
			} 
			else 
			{ 
				// Otherwise change the field of view based on the change in distance between the touches. 
				camera.fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed; 
				
				// The perspective field of view is held within 15 to 50 degrees, so the wider 0.1
				// to 179.9 clamp below never changes it.
				if (camera.fieldOfView < 15)
				{
					camera.fieldOfView = 15;
				}
				
				if (camera.fieldOfView > 50)
				{
					camera.fieldOfView = 50;
				}
				
				// TouchDrag reads this value to pick its pan speed, so it must be stored after the
				// 15 to 50 clamp.
				GameVar.ZoomValue = camera.fieldOfView;
				camera.fieldOfView = Mathf.Clamp(camera.fieldOfView, 0.1F, 179.9F);
					
				// Ends any pan so that a one-finger drag left over from the pinch does not move
				// the camera when a finger lifts.
				GameVar.DRAGGING = false; 
			} 
		} 
	}

	void OnGUI() 
	{ 
		
	}
}
