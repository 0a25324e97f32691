/*
 * Nuclear projectile that, on reaching an island, shows a 3 second blast, plays its sound and
 * sends NuclearDamegeTarget to colliders within GameVar.Nulear_Scope tagged "d" or "o" first.
 */
using UnityEngine;

public class Neclear : MonoBehaviour {
	public GameObject effectBomb;
	private GameObject effectBombPref;
	public AudioClip audioClipNuclear;

	void Start () {
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "enemyisland" || other.gameObject.tag == "readyisland")
		{
			effectBombPref = (GameObject)Instantiate(effectBomb, transform.position,  Quaternion.identity);
			Destroy(effectBombPref, 3);
			
			audio.PlayOneShot(audioClipNuclear);
			
			Collider[] hitColliders = Physics.OverlapSphere (transform.position, GameVar.Nulear_Scope);
			foreach ( Collider hit in hitColliders)
			{
								
				if( (hit.transform.tag.Length >= 1 && hit.tag.Substring (0,1) == "d" ) || (hit.tag.Substring (0,1) == "o") )
				{
					hit.gameObject.SendMessage ("NuclearDamegeTarget", 0.01f);
				}
				
			}
			// The delay keeps the object, and the AudioSource playing the clip, alive for 3.5
			// seconds.
			Destroy (gameObject, 3.5f);
		}
	}
}
