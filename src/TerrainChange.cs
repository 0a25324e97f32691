/*
 * Puts the assigned material array on this object's renderer at start.
 */
using UnityEngine;

public class TerrainChange : MonoBehaviour {	
	public Material[] aMaterials;
	void Start () {
		transform.gameObject.renderer.materials = aMaterials;
	}
	void Update () {
		
	}
}
