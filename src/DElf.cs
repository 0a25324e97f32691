/*
 * Runs a stationary unit that fires at enemies on its own. Each frame, Update stores the unit's
 * screen position and scans 500 units around it for a collider whose tag starts with "o", other
 * than "dcastle". The first match becomes the target. The shoot coroutine, started in Start, wakes
 * every second. While the battle is on and a target exists, it launches a bullet and plays the
 * attack animation and fire sound.
 */
using UnityEngine;
using System.Collections;

public class DElf : MonoBehaviour {

	GameObject DetectedObject;
	bool FIND;
	bool CLOSE;
	
	Vector3 pos;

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
	
	bool DAMAGE;
	
	// Use this for initialization
	void Start () {		
		StartCoroutine(shoot());
	}
	
	// Update is called once per frame
	void Update () {
		pos = Camera.main.WorldToScreenPoint(transform.position);
		CheckDetectEnemy();
	}
	
	/// <summary>
	/// FIND becomes true only when a match breaks the loop. An empty overlap leaves FIND at its
	/// previous value, and DetectedObject is not cleared here.
	/// </summary>
	void CheckDetectEnemy()
	{	
		Collider[] cols = Physics.OverlapSphere(transform.position, 500);
		foreach (Collider col in cols)
		{
			if(col.tag.Substring(0, 1) == "o" && col.tag != "dcastle") 
			{
				DetectedObject = col.gameObject;			
				FIND = true;
				break;
			}
			else
				FIND = false;
		}		
	}
	
	IEnumerator shoot()
	{
		while(true)
		{
			yield return new WaitForSeconds(1);
				
			// A destroyed target compares equal to null under Unity's overloaded ==, so a target
			// killed by others stops the firing.
			if(FIND && DetectedObject != null && GameVar.BATTE_START) {	
				ShootBall();
				transform.gameObject.animation.Play("attack");
				audio.PlayOneShot(audioClipFire);
			}
		}
	}
	
	void ShootBall()
	{
		shot = Instantiate(bullet, spPoint.transform.position, spPoint.transform.rotation) as GameObject;
		// The x force scales with the distance from the launch point to the target; y is always
		// 1500 and z is random.
		Vector3 launchVelocity = new Vector3((DetectedObject.transform.position.x - spPoint.transform.position.x)*Random.Range(15.0f, 30.0f) , 1500, Random.Range(-1300.0f, 300.0f));  
		shot.rigidbody.AddForce(launchVelocity);
	}
}
