using UnityEngine;

public class Logo : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		// Moves to the title after the logo. The numbers are passed on to AutoFade as 2.0 and 1.0
		// with a black fade.
		AutoFade.LoadLevel("TitleScene", 2.0f, 1.0f, Color.black);

	}
	

}
