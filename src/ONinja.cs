/*
 * Drives an enemy melee unit in Unity. Each frame with no target, it picks the nearest object
 * within 150 units whose tag starts with "d". While GameVar.BATTE_START is set, it runs toward
 * that target. Once such an object is within NinjaFireRange, it stands and plays an attack clip
 * whose animation event sends a damage message to the target. The public *DamegeTarget handlers
 * are each reached by message from one attacker type; each subtracts a GameVar damage value from
 * HP and, at zero, removes the unit and may open a victory dialog. Update caches the screen
 * position in pos for the HP bar that OnGUI draws after the first hit.
 */
using UnityEngine;

public class ONinja : MonoBehaviour
{
	GameObject DetectedObject;
	/// <summary>
	/// Set only when CheckDetectDistance chooses a target; nothing here clears it, so after the
	/// first detection the chase depends on DetectedObject and CLOSE.
	/// </summary>
	private bool FIND = false;
	/// <summary>
	/// True while a "d"-tagged collider is inside NinjaFireRange; cleared on any frame where the
	/// target has been destroyed.
	/// </summary>
	private bool CLOSE = false;
	private Vector3 CurPosition;
	private float Speed;
	/// <summary>
	/// Screen-space position whose y counts up from the bottom, so OnGUI subtracts it from
	/// Screen.height to reach GUI coordinates.
	/// </summary>
	private Vector3 pos;
	
	private float NinjaFireRange = 5.5f;
	private float HP = GameVar.ONinjaHP;
	/// <summary>
	/// Starting HP, kept for the bar's background width and the one-third red threshold.
	/// </summary>
	private float HP_BG = GameVar.ONinjaHP;
	/// <summary>
	/// Lets the first matching collider of a search seed min_dist; Update re-arms it whenever the
	/// target is gone.
	/// </summary>
	private bool isFirst = true;
	
	public Texture EnergyRedTexture;
	public Texture EnergyGreenTexture;
	public Texture EnergyBlankTexture;
		
	public GameObject effectGone;
	private GameObject effectGonePref;
	public AudioClip audioClipFire;
	
	private bool DAMAGE = false;
	
	Transform t;
	
	int dist, min_dist;
	
	private Vector3 temp;
		
	// Use this for initialization
	void Start ()
	{
		gameObject.animation.Play("idle");
		Speed = GameVar.ONinjaSpeed;
		t = this.transform;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Recomputed every frame so the HP bar follows the unit even when it is not moving.
		pos = Camera.main.WorldToScreenPoint(transform.position);
		
		// A destroyed target compares equal to null in Unity, which restarts the nearest-target
		// search.
		if(DetectedObject == null)
		{
			isFirst = true;
			CheckDetectDistance();
			CLOSE = false;
		}
		
		if(DetectedObject != null)
		{
			// May swap DetectedObject for whichever "d"-tagged collider comes first in the overlap
			// results, not necessarily the one being chased.
			CheckCloseDistance();
		}
		
		
		// Only movement and attacking wait for battle start; the detection above runs regardless.
		if(GameVar.BATTE_START)
		{
		if(DetectedObject != null)
		{
		if(FIND && !CLOSE)
		{
			transform.LookAt(DetectedObject.transform);
			if(animation.IsPlaying("run") == false) gameObject.animation.Play("run");
			Speed = GameVar.ONinjaSpeed;
			// MoveTowards stops at the target's position instead of overshooting it.
			transform.position = Vector3.MoveTowards(transform.position, DetectedObject.transform.position, Speed * Time.deltaTime);
		}
		else if(FIND && CLOSE)
		{
			transform.LookAt(DetectedObject.transform);
			// Sound and clip restart only when the attack clip has finished, so the shot plays
			// once per attack cycle rather than every frame.
			if(animation.IsPlaying("attack_ninja") == false) 
			{
				audio.PlayOneShot(audioClipFire);
				gameObject.animation.Play("attack_ninja");
			}
			Speed = 0;
		}
		}
		}
	}
	
	void CheckDetectDistance()
	{
		Collider[] hitColliders = Physics.OverlapSphere(transform.position, 150f);
		foreach(Collider col in hitColliders)
		{	
			if(col.tag.Substring(0,1) == "d")
			{
			// Distances are rounded up to whole units, e.g. 12.3 becomes 13, so close candidates
			// can tie.
			dist = Mathf.Abs(Mathf.CeilToInt(Vector3.Distance(col.gameObject.transform.position, t.position)));
			
			
			if(isFirst)
			{
				min_dist = dist;
				isFirst = false;
			}
			
			// Using >= lets a later collider win a tie: distances 20, 13, 13 select the third
			// collider.
			if(min_dist>=dist)
			{
				min_dist = dist;
				DetectedObject = col.gameObject;
				FIND = true;
			}
			}
		}
	}
	
	void CheckCloseDistance()
	{
		// If the sphere finds no colliders at all, CLOSE keeps its previous value, because only
		// the loop body writes it.
		Collider[] hitColliders = Physics.OverlapSphere(transform.position, NinjaFireRange);
		foreach(Collider col in hitColliders)
		{	
			if(col.tag.Substring(0,1) == "d")
			{
			DetectedObject = col.gameObject;
			CLOSE = true;
			break;
			}
			else
			{
				CLOSE = false;
			}
		}
	}
	
	
	public void DamegeTarget()
	{
		DAMAGE = true;
		// Every damage handler follows this pattern and differs only in the GameVar damage value
		// subtracted.
		HP -= GameVar.OffenceUnitDamagedByDefenceMarineBullet;
		
		if(HP<=0)
		{
			// Each death removes 2 from the shared population count; reaching 0 or below ends the
			// battle through the dialog object named "DialogObj".
			GameVar.AvalablePopul -= 2;
			if(GameVar.AvalablePopul <= 0)
			{
				// Planets 15 to 18 get dialog 7, all others dialog 2.
				if(GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet ==18)
				{
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
				}
				else
				{
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
				}
			}
			
			effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
			// The death effect is removed 0.9 s after spawning.
			Destroy(effectGonePref, 0.9f);
			// Deactivating first hides the unit and stops Update and OnGUI at once; the Destroy
			// call that follows frees the object.
			gameObject.SetActive(false);
			Destroy (this.gameObject);
		}
	}
		
	public void TankDamegeTarget()
	{
		DAMAGE = true;
		HP -= GameVar.OffenceUnitDamagedByDefenceTankBullet;
		
		if(HP<=0)
		{
			GameVar.AvalablePopul -= 2;
			if(GameVar.AvalablePopul <= 0)
			{
				if(GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet ==18)
				{
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
				}
				else
				{
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
				}
			}
			
			effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
			Destroy(effectGonePref, 0.9f);
			gameObject.SetActive(false);
			Destroy (this.gameObject, 1.0f);
		}
	}
	
	public void GoliatDamegeTarget()
	{
		DAMAGE = true;
		// On planet 12 the Goliat message applies the boss damage value instead.
		if(GameVar.EnterPlanet == 12)
		{
			HP -= GameVar.OffenceUnitDamagedByDefenceBossBullet;
		}
		else
		{
			HP -= GameVar.OffenceUnitDamagedByDefenceGoliatBullet;
		}
		
		if(HP<=0)
		{
			GameVar.AvalablePopul -= 2;
			if(GameVar.AvalablePopul <= 0)
			{
				if(GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet ==18)
				{
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
				}
				else
				{
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
				}
			}
			
			effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
			Destroy(effectGonePref, 0.9f);
			gameObject.SetActive(false);
			Destroy (this.gameObject, 1.0f);
		}
	}	
	
	public void NuclearDamegeTarget()
	{
		DAMAGE = true;
		HP -= GameVar.OffenceUnitDamagedByDefenceNuclear;
		
		if(HP<=0)
		{
			GameVar.AvalablePopul -= 2;
			if(GameVar.AvalablePopul <= 0)
			{
				if(GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet ==18)
				{
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
				}
				else
				{
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
				}
			}
			
			effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
			Destroy(effectGonePref, 0.9f);
			gameObject.SetActive(false);
			Destroy (this.gameObject, 1.0f);
		}
	}	
	
	public void CyonicStormDamegeTarget()
	{
		DAMAGE = true;
		HP -= GameVar.OffenceUnitDamagedByDefencTemplerCyonicStorm;
		
		if(HP<=0)
		{
			GameVar.AvalablePopul -= 2;
			if(GameVar.AvalablePopul <= 0)
			{
				if(GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet ==18)
				{
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
				}
				else
				{
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
				}
			}
			
			effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
			Destroy(effectGonePref, 0.9f);
			gameObject.SetActive(false);
			Destroy (this.gameObject, 1.0f);
		}
	}	
	
	public void NinjaDamegeTarget()
	{
		DAMAGE = true;
		HP -= GameVar.OffenceUnitDamagedByDefenceNinjaBullet;
		
		if(HP<=0)
		{
			GameVar.AvalablePopul -= 2;
			if(GameVar.AvalablePopul <= 0)
			{
				if(GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet ==18)
				{
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
				}
				else
				{
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
				}
			}
			
			effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
			Destroy(effectGonePref, 0.9f);
			gameObject.SetActive(false);
			Destroy (this.gameObject, 1.0f);
		}
	}
	
	public void MineDamegeTarget()
	{
		DAMAGE = true;
		HP -= GameVar.OffenceUnitDamagedByDefenceMine;
		
		if(HP<=0)
		{
			GameVar.AvalablePopul -= 2;
			if(GameVar.AvalablePopul <= 0)
			{
				if(GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet ==18)
				{
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
				}
				else
				{
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
				}
			}
			
			effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
			Destroy(effectGonePref, 0.9f);
			gameObject.SetActive(false);
			Destroy (this.gameObject, 1.0f);
		}
	}
	
	public void GhostDamegeTarget()
	{
		DAMAGE = true;
		HP -= GameVar.OffenceUnitDamagedByDefenceGhostBullet;
		
		if(HP<=0)
		{
			GameVar.AvalablePopul -= 2;
			if(GameVar.AvalablePopul <= 0)
			{
				if(GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet ==18)
				{
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
				}
				else
				{
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
				}
			}
			
			effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
			Destroy(effectGonePref, 0.9f);
			gameObject.SetActive(false);
			Destroy (this.gameObject, 1.0f);
		}
	}
	
	public void ElfDamegeTarget()
	{
		DAMAGE = true;
		HP -= GameVar.OffenceUnitDamagedByDefenceElfBullet;
		
		if(HP<=0)
		{
			GameVar.AvalablePopul -= 2;
			if(GameVar.AvalablePopul <= 0)
			{
				if(GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet ==18)
				{
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
				}
				else
				{
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
				}
			}
			
			effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
			Destroy(effectGonePref, 0.9f);
			gameObject.SetActive(false);
			Destroy (this.gameObject, 1.0f);
		}
	}
	
	void OnGUI()
	{
		if(DAMAGE && GameVar.GameEnd == false)
		{
		// Sizes scale from a 1920x1080 layout with integer division: on a 1280-wide screen the
		// left offset is 1280*35/1920 = 23 px, and an HP_BG of 90 gives a 60 px bar.
		GUI.DrawTexture(new Rect(pos.x - Screen.width*35/1920, Screen.height-pos.y-Screen.height*65/1080, Screen.width*(HP_BG * 1.00f/1920), Screen.height*10/1080), EnergyBlankTexture);
      	
		// The bar turns red at one third of maximum or below, e.g. HP 30 of 90.
		if(HP > HP_BG/3)	
		GUI.DrawTexture(new Rect(pos.x - Screen.width*35/1920, Screen.height-pos.y-Screen.height*65/1080, Screen.width*(HP * 1.00f/1920), Screen.height*10/1080), EnergyGreenTexture);
		else
      	GUI.DrawTexture(new Rect(pos.x - Screen.width*35/1920, Screen.height-pos.y-Screen.height*65/1080, Screen.width*(HP * 1.00f/1920), Screen.height*10/1080), EnergyRedTexture);
		}
	}
	
	/// <summary>
	/// Called by an event on the attack animation, so damage lands at the chosen frame rather than
	/// when the clip starts.
	/// </summary>
	public void OnAttackAnimationEvent()
	{
		if(DetectedObject==null)
			return; 
		
		
		// The receiver subtracts its own GameVar damage value. By default SendMessage logs an
		// error if the target has no such method.
		DetectedObject.SendMessage("NinjaDamegeTarget", 0.01f);
	}
	
	/// <summary>
	/// Pushes an overlapping collider 0.01 units per physics step away from this unit on z and on
	/// x. An axis whose coordinates are exactly equal is left unchanged.
	/// </summary>
	void OnTriggerStay(Collider other) {

		if(other.gameObject.transform.position.z > t.position.z)
		{
        temp.x = other.gameObject.transform.position.x;
        temp.y = other.gameObject.transform.position.y;
        temp.z = other.gameObject.transform.position.z + 0.01f;
        other.gameObject.transform.position = temp;
		}
		
		if(other.gameObject.transform.position.z < t.position.z)
		{
        temp.x = other.gameObject.transform.position.x;
        temp.y = other.gameObject.transform.position.y;
        temp.z = other.gameObject.transform.position.z - 0.01f;
        other.gameObject.transform.position = temp;
		}
		
		if(other.gameObject.transform.position.x < t.position.x)
		{
        temp.x = other.gameObject.transform.position.x -0.01f;
        temp.y = other.gameObject.transform.position.y;
        temp.z = other.gameObject.transform.position.z;
        other.gameObject.transform.position = temp;
		}
		
		if(other.gameObject.transform.position.x > t.position.x)
		{
		temp.x = other.gameObject.transform.position.x + 0.01f;
        temp.y = other.gameObject.transform.position.y;
        temp.z = other.gameObject.transform.position.z;
        other.gameObject.transform.position = temp;
		}
		
		
    }
}
