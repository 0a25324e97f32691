/*
 * A mine stays hidden and inert until GameVar.BATTE_START is true; Update then shows it and arms
 * it once through the on flag. When an armed mine's trigger meets a collider whose tag starts with
 * otank or ogoli, it plays its clip and sends MineDamegeTarget to each collider with an o-prefixed
 * tag inside GameVar.Mine_Scope. It then hides, disables itself and is destroyed one second later.
 */
using UnityEngine;

public class DMine : MonoBehaviour {
	
	public AudioClip audioClipMine;
	
	private bool on;
	
	// Use this for initialization
	void Start () {
		renderer.enabled=false;
	}
	
	// Update is called once per frame
	void Update () {
		if(GameVar.BATTE_START==true){
			if(on==false){
				renderer.enabled=true;
				on=true;
			}
		}
	}
	
	void OnTriggerEnter(Collider other){
		if(on==true){
			if(other.gameObject.tag.Substring(0,5)=="otank" || other.gameObject.tag.Substring(0,5)=="ogoli"){
				audio.PlayOneShot(audioClipMine);
				// The blast reaches every o-tagged collider in range, not only the one that set it
				// off.
				Collider[] collider = Physics.OverlapSphere (transform.position, GameVar.Mine_Scope);
				foreach (Collider coll in collider)
				{
					if(coll.tag.Substring(0,1)=="o"){
						coll.gameObject.SendMessage("MineDamegeTarget", 0.01f);
					}
				}
				renderer.enabled=false;
				// Disarmed for good: the script stops, so Update does not arm it again.
				on=false;
				enabled=false;
				Destroy(gameObject, 1.0f);
			}
		}
	}
	
	/// <summary>
	/// Same handling as OnTriggerEnter, so a unit already inside the trigger when the mine arms
	/// still sets it off.
	/// </summary>
	void OnTriggerStay(Collider other){
		if(on==true){
			if(other.gameObject.tag.Substring(0,5)=="otank" || other.gameObject.tag.Substring(0,5)=="ogoli"){
				audio.PlayOneShot(audioClipMine);
				Collider[] collider = Physics.OverlapSphere (transform.position, GameVar.Mine_Scope);
				foreach (Collider coll in collider)
				{
					if(coll.tag.Substring(0,1)=="o"){
						coll.gameObject.SendMessage("MineDamegeTarget", 0.01f);
					}
				}
				renderer.enabled=false;
				on=false;
				enabled=false;
				Destroy(gameObject, 1.0f);
			}
		}
	}
}
