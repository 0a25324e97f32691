/*
 * Pans the menu camera with a one-finger drag, moving it opposite to the finger. A touch beginning
 * sets the shared GameVar.DRAGGING flag and the drag speed. Each move translates the camera and
 * then clamps it to a fixed box, and the touch ending clears the flag. Moves are ignored while
 * GameVar.TAPPING is set.
 */
using UnityEngine;

public class MenuTouchDrag : MonoBehaviour {
	public Vector2 nowPos;
	public Vector2 prePos;
	public Vector3 movePos;
	public Vector3 temp;
	public GameObject MainCamera;
	float Speed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// The body acts only when exactly one finger is down, so multi-touch gestures never pan
		// the camera.
		for(int i = 0; i < Input.touchCount; i++)
		{
			if(Input.touchCount == 1)
			{
				Touch touch = Input.GetTouch(0);

				
				if(touch.phase == TouchPhase.Began)
				{
					prePos = touch.position - touch.deltaPosition;
					GameVar.DRAGGING = true;
					Speed = 0.007f;
				}
				
				else if(touch.phase == TouchPhase.Moved)
				{
					if(GameVar.DRAGGING&&!GameVar.TAPPING)
					{
						nowPos = touch.position - touch.deltaPosition;
						// Tracing x: a finger going from 100 to 200 gives (100-200)*0.007 = -0.7,
						// so the camera shifts 0.7 units left.
						movePos = (prePos - nowPos)*Speed;
						MainCamera.camera.transform.Translate(movePos);
						// Clamp after translating: y to 0.1..2.1 and x to -0.651..4.7, with z
						// pinned at -9.974 by every correction.
						if(MainCamera.camera.transform.position.y <0.1f)
						{
							temp = new Vector3(MainCamera.camera.transform.position.x, 0.1f, -9.974f);
							MainCamera.camera.transform.position = temp;
						}
						if(MainCamera.camera.transform.position.y >2.1f)
						{
							temp = new Vector3(MainCamera.camera.transform.position.x, 2.1f, -9.974f);
							MainCamera.camera.transform.position = temp;
						}

						if(MainCamera.camera.transform.position.x < -0.651f)
						{
							temp = new Vector3(-0.651f, MainCamera.camera.transform.position.y, -9.974f);
							MainCamera.camera.transform.position = temp;					
						}
						if(MainCamera.camera.transform.position.x > 4.7f)
							{
								temp = new Vector3(4.7f, MainCamera.camera.transform.position.y, -9.974f);
								MainCamera.camera.transform.position = temp;					
						
					            }
						if(MainCamera.camera.transform.position.z != -9.974f)
						{
							temp = new Vector3( MainCamera.camera.transform.position.x, MainCamera.camera.transform.position.y, -9.974f);
		                                	MainCamera.camera.transform.position = temp;			
					        }
						prePos = touch.position - touch.deltaPosition;
					}
				}
				else if(touch.phase == TouchPhase.Ended)
				{
					GameVar.DRAGGING = false;
				}
					
			}
		}
	
	}


}
