/*
 * Exit confirmation popup that sets GameVar.isPopUp while shown. It quits the application on
 * confirm. On close it clears the flag, hides itself and is destroyed half a second later.
 */
using UnityEngine;
using System.Collections;

public class CtrlExitPopUp : MonoBehaviour {
	// Use this for initialization
	void Start () {
		GameVar.isPopUp = true;
	}
	
	public void OnGameOverQuit(){ 
		Application.Quit();
	}
	
	public void OnCloseButton(){ //Back Button
		GameVar.isPopUp = false;
		gameObject.SetActive(false);

		Destroy(gameObject,0.5f);
	}
	
	IEnumerator delay() {
		yield return new WaitForSeconds(0.2f);
	}
}
