/*
 * Pans the planet-view camera sideways with a one-finger drag and saves game state when Escape is
 * pressed. A touch beginning sets GameVar.DRAGGING and the speed. Each move translates the camera
 * by the finger's scaled reverse motion, then holds it on a line at y=1 and z=-10, with x between
 * 0 and 19.42. The touch ending clears the flag. Unlike the menu drag, moves here do not check
 * GameVar.TAPPING.
 */
using UnityEngine;
using System.Collections;

public class PlanetTouchDrag : MonoBehaviour {

	public Vector2 nowPos;
	public Vector2 prePos;
	public Vector3 movePos;
	public Vector3 temp;
	private GameObject MainCamera;
	float Speed;
	// Use this for initialization
	void Start () {
		 // Looked up by name once at start, so every later drag moves whichever object carried
		 // that name then.
		 MainCamera = GameObject.Find("Main Camera");
	}
	
	// Update is called once per frame
	void Update () {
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
					if(GameVar.DRAGGING)
					{
						nowPos = touch.position - touch.deltaPosition;
						movePos = (prePos - nowPos)*Speed;
						MainCamera.camera.transform.Translate(movePos);
						
						if(MainCamera.camera.transform.position.y != 1)
						{
							temp = new Vector3(MainCamera.camera.transform.position.x, 1, MainCamera.camera.transform.position.z);
							MainCamera.camera.transform.position = temp;
						}
						if(MainCamera.camera.transform.position.x < 0)
						{
							temp = new Vector3(0, 1, MainCamera.camera.transform.position.z);
							MainCamera.camera.transform.position = temp;
						}
						if(MainCamera.camera.transform.position.x > 19.42f)
						{
							temp = new Vector3(19.42f, 1, MainCamera.camera.transform.position.z);
							MainCamera.camera.transform.position = temp;
						}
						if(MainCamera.camera.transform.position.z != -10)
						{
							temp = new Vector3( MainCamera.camera.transform.position.x, 1, -10);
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
		
		
		
		
		// GetKeyDown is true only in the frame the key goes down, so one save starts a press.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			StartCoroutine("SaveRout");
		}
		
	}
	
	/// <summary>
	/// Wraps Save so the Escape handler can start it by string name. It finishes after GameVar.Save
	/// runs and one frame passes.
	/// </summary>
	IEnumerator SaveRout()
	{
		yield return StartCoroutine(Save());
	}
	
	IEnumerator Save()
	{
		GameVar.Save();
		yield return null;
	}
}
