/*
 * Lets a held touch on an object named Speedbtn push build progress. Each frame a touch is
 * stationary, a ray cast up to 100 units that hits it clears GameVar.DRAGGING and sends
 * PlusProcess to its sibling BuildGage. Holding the touch therefore repeats this every frame.
 */
using UnityEngine;

public class SpeedBtn : MonoBehaviour {


	GameObject ParentBuilding;
	GameObject aProcessObj;
	GameObject CenterCamera;
	// Use this for initialization
	void Start () {
		CenterCamera = GameObject.Find("Main Camera");


	}
	
	// Update is called once per frame
	void Update () {
	
	
		for(int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			
			if(touch.phase == TouchPhase.Began)
			{
				
			}
			if(touch.phase == TouchPhase.Stationary)
			{
				Ray ray;
				RaycastHit hit;
				ray = CenterCamera.camera.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(ray, out hit, 100)) 
				{
					if(hit.transform.gameObject.name == "Speedbtn"){
						GameVar.DRAGGING = false;
						hit.transform.parent.FindChild("BuildGage").SendMessage("PlusProcess");
					}
				}

				
		     }
		if(touch.phase == TouchPhase.Ended)
		{
			
		}
	   }
	}
}
