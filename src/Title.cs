/*
 * Shows the title screen: Start loads saved state into GameVar, builds the label style and
 * activates Play Games, and OnGUI draws the current status text. A touch that begins on the object
 * tagged start signs the player in if needed and then loads MenuScene, updating the text at each
 * step. A touch on linkbtn opens a store page.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class Title : MonoBehaviour {

	GUIStyle myStyle;
	public Font myFont; // Reference type to use somewhere else (public)
	int myFontSize = 0;

	string text;
	public Camera MainCamera;

	// Use this for initialization
	void Start () {
		GameVar.Load();

		SetFont();
		text = GameVar.touch_text;

		GooglePlayGames.PlayGamesPlatform.Activate();

	}
	
	// Update is called once per frame
	void Update () {

		for (int index = 0; index < Input.touchCount; index++) {
			Touch touch = Input.GetTouch(index);
			if (touch.phase == TouchPhase.Began) {
				Ray ray = MainCamera.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit;
				
				if (Physics.Raycast (ray, out hit, 100.0f)) {

					if(hit.transform.tag == "start" ){
						text = GameVar.user_loading_text;

						//by goolge
						if (!Social.localUser.authenticated) {
							// The callback sets the text; on failure the scene stays put, so
							// tapping start again retries sign-in.
							Social.localUser.Authenticate((bool success) => {
								if (success) {
									text = GameVar.data_loading_text;
									Application.LoadLevel("MenuScene");
								}
								else {
									text = GameVar.loading_failed_text;
								}
							});
						} else{
							text = GameVar.data_loading_text;
							Application.LoadLevel("MenuScene");
						}
						//end google
					} 
					else if(hit.transform.tag == "linkbtn" ){
						Application.OpenURL("market://details?id=com.example.app");
					}
				}
			}
		}	

	}
	
	void OnGUI (){

		// The label area is scaled from a 1920x1080 layout, and the style centres the text in it.
		GUI.Label (new Rect(Screen.width*50/1920, Screen.height*780/1080, Screen.width*1920/1920, Screen.height*300/1080), text, myStyle);
	}
	
	public void SetFont() {
		myStyle = new GUIStyle();
		myStyle.normal.textColor = Color.white; 
		myStyle.alignment= TextAnchor.MiddleCenter;
		myStyle.font = myFont;
		
		int dpi = (int)Screen.dpi;
		myFontSize = DisplayMetricsUtil.setFontSizeForResolution(dpi, 50);
		
		myStyle.fontSize = myFontSize;
	}		

}
