using UnityEngine;

/// <summary>
/// Has no behaviour yet.
/// </summary>
public class ReplayButton : MonoBehaviour {
	


	// Use this for initialization
	void Start () {
	
	}
}
