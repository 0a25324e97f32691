/*
 * Makes this object's material white at 30 percent opacity on start.
 */
using UnityEngine;

public class Alpha : MonoBehaviour {
	void Start ()
	{
		transform.gameObject.renderer.material.color = new Color (1, 1, 1, 0.3f);	
	}
}
