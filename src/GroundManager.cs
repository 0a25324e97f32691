/*
 * Randomly dresses both islands in the desert or the forest material set at start, and keeps the
 * rear island at the world origin.
 */
using UnityEngine;

public class GroundManager : MonoBehaviour
{
	public GameObject aFrontIsland;
	public GameObject aRearIsland;

	public Material[] aDesertMaterials;

	public Material[] aForestMaterials;

	void Start ()
	{
		// Integer Random.Range excludes its upper bound, so only 0 or 1 comes out.
		switch(Random.Range(0, 2))
		{
			case 0:
				aFrontIsland.transform.renderer.materials = aDesertMaterials;
				aRearIsland.transform.renderer.materials = aDesertMaterials;											
				break;
			case 1:
				aFrontIsland.transform.renderer.materials = aForestMaterials;	
				aRearIsland.transform.renderer.materials = aForestMaterials;					
				break;
		} // end switch;
	}  // end void Start;

	void LateUpdate ()
	{
		aRearIsland.transform.position = Vector3.zero;		
	} // end void LateUpdate; 

} // end class GroundManager;
