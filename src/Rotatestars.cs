using UnityEngine;

public class Rotatestars : MonoBehaviour {

/// <summary>
/// Starts at 0 and falls by 1.7 degrees per second, so the stars turn slowly. Over long sessions
/// the float keeps growing in magnitude.
/// </summary>
float angle;
	
	// Use this for initialization
	void Start () {
	

	}
	
	// Update is called once per frame
	void Update () {

		transform.rotation = Quaternion.Euler(0,angle,0);
		angle = (angle + 1.7f * Time.deltaTime * -1);


	}
}
