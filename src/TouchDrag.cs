/*
 * Pans the main camera with a one-finger drag and keeps it inside a fixed box. A starting touch
 * sets GameVar.DRAGGING and picks a speed from the zoom; each move translates the camera and
 * clamps it; lifting clears the flag, as does a perspective pinch zoom.
 */
using UnityEngine;

public class TouchDrag : MonoBehaviour
{
	public Vector2  nowPos;             
	public Vector2  prePos;              
	public Vector3  movePos;             
	public Vector3 temp;
	GameObject MainCamera;
	float Speed;
	//--------------------------------------------------
	void Start()
	{
		MainCamera = GameObject.Find("Main Camera");
	}
	
	void Update()
	{
		for (int I=0; I < Input.touchCount; I++)
		{
			// Only a single touch pans; with exactly one touch the loop runs once.
			if (Input.touchCount ==1)
			{
				Touch touch = Input.GetTouch(0);
				switch(touch.phase)                                 
				{
				case TouchPhase.Began:                
					prePos =touch.position - touch.deltaPosition;
					GameVar.DRAGGING = true;
					
					// A smaller field of view means zoomed in, so panning is slower: 0.06 from 15
					// up to 25, 0.1 otherwise.
					if (GameVar.ZoomValue < 25 && GameVar.ZoomValue >= 15)
					{
						Speed = 0.060f;
					}
					else
					{
						Speed = 0.100f;
					}
					
					break;     
				case TouchPhase.Moved:                
					if(GameVar.DRAGGING)
					{
						nowPos = touch.position - touch.deltaPosition;
						
						// Example: prePos (100,200) and nowPos (150,200) give (-50,0) times 0.1 =
						// (-5,0,0) along the camera's own axes, against the finger.
						movePos = (prePos - nowPos)*Speed;
			
						MainCamera.camera.transform.Translate(movePos);
						
						//Camera Boundary
						if ( MainCamera.camera.transform.position.y != 79.18663f)
						{
							temp = new Vector3 (MainCamera.camera.transform.position.x, 79.18663f, MainCamera.camera.transform.position.z);
							MainCamera.camera.transform.position = temp;
						}
						
						if ( MainCamera.camera.transform.position.x < -15)
						{
							temp = new Vector3 (-15, 79.18663f, MainCamera.camera.transform.position.z);
							MainCamera.camera.transform.position = temp;
						}
						
						if ( MainCamera.camera.transform.position.x > 161)
						{
							temp = new Vector3 (161, 79.18663f, MainCamera.camera.transform.position.z);
							MainCamera.camera.transform.position = temp;
						}
						
						if ( MainCamera.camera.transform.position.z < -65)
						{
							temp = new Vector3 (MainCamera.camera.transform.position.x, 79.18663f, -65);
							MainCamera.camera.transform.position = temp;
						}
						
						if ( MainCamera.camera.transform.position.z > -10)
						{
							temp = new Vector3 (MainCamera.camera.transform.position.x, 79.18663f, -10);
							MainCamera.camera.transform.position = temp;
						}
						
						prePos = touch.position - touch.deltaPosition;
					}
					break;    
				case TouchPhase.Ended:                
					GameVar.DRAGGING = false;
					break;   
				}        			
			}
		}
	}
}
