using UnityEngine;
using System.Collections;

/// <summary>
/// Attacking archer. Targets defender units, excluding the castle, and lobs a projectile at the
/// current target once per second while the battle runs.
/// </summary>
public class OElf : MonoBehaviour {
	private GameObject DetectedObject;
	private bool FIND;
	private bool CLOSE;
	private Vector3 pos;
	public Texture EnergyRedTexture;
	public Texture EnergyGreenTexture;
	public Texture EnergyBlankTexture;
	public GameObject effectGone;
	public GameObject effectAttack;
	public GameObject spPoint;
	private GameObject shot; 
	public GameObject bullet; 
	private Vector3 bombPosition;
	private GameObject aEffectPref;
	public AudioClip audioClipFire;
	private bool DAMAGE;
	// Use this for initialization
	void Start () {	
		StartCoroutine(shoot());
	}
	// Update is called once per frame
	void Update () {
		pos = Camera.main.WorldToScreenPoint(transform.position);
		CheckDetectEnemy();
	}
	
	void CheckDetectEnemy() {
		// Takes the first matching defender within 500 units rather than the nearest one. FIND is
		// cleared when the only collider seen is not a target, and keeps its old value when
		// nothing is in range.
		Collider[] cols = Physics.OverlapSphere(transform.position, 500);
		foreach(Collider hit in cols){			
			if(hit.tag.Substring(0,1) == "d" && hit.tag != "dcastle") {
				DetectedObject = hit.gameObject; 
				FIND = true;
				break;
			}
			FIND = false;
		}
	}
	
	IEnumerator shoot() {
		while(true) {
			yield return new WaitForSeconds(1.0f);
			if(FIND && DetectedObject != null && GameVar.BATTE_START) {
				ShootBall();
				transform.gameObject.animation.Play("attack");
				audio.PlayOneShot(audioClipFire);
			}
		}
	}
	
	void ShootBall(){
		shot = Instantiate(bullet, spPoint.transform.position, spPoint.transform.rotation) as GameObject;
		Vector3 force;
		// The x force is the distance from the launch point to the target scaled by 40 to 60, plus
		// a fixed upward push and a random z, so the bomb flies toward the target wherever it is.
		force.x = (DetectedObject.transform.position.x - spPoint.transform.position.x) * Random.Range(40f, 60f);
		force.y = 1500;
		force.z = Random.Range(-300f , 1000f);
		shot.rigidbody.AddForce(force);
	}
}
