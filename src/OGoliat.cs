/*
 * Drives an enemy unit that hunts, walks toward and shoots the nearest object whose tag starts
 * with "d". Each frame Update searches 150 units for such a target while it has none, checks the
 * 20-unit fire range while it has one, and acts only once GameVar.BATTE_START is set. Each damage
 * method subtracts a GameVar amount from HP. At zero it lowers GameVar.AvalablePopul by 2, may
 * open a victory dialog, spawns an effect and removes the unit. OnGUI draws a health bar at the
 * screen point Update stores. A lockdown bullet stops firing and walking until a coroutine timer
 * restores them.
 */
using UnityEngine;
using System.Collections;

public class OGoliat : MonoBehaviour
{
	/// <summary>
	/// Current target; null makes Update run a fresh wide search each frame.
	/// </summary>
	private GameObject DetectedObject;
	private float GoliatFireRange = 20.0f;
	/// <summary>
	/// FIND is set once a target is chosen; CLOSE is set while a target is inside GoliatFireRange
	/// and picks shooting over walking.
	/// </summary>
	private bool FIND = false;
	private bool CLOSE = false;
	/// <summary>
	/// Screen-space position from Update, read by OnGUI to place the health bar.
	/// </summary>
	private Vector3 CurPosition;
	private float Speed;
	public Renderer muzzleFlash;
	private Vector3 pos;
	public Texture EnergyRedTexture;					//UI 에너지
	public Texture EnergyGreenTexture;					//UI 에너지
	public Texture EnergyBlankTexture;
	private float HP = GameVar.OGoliathHP;				//몹 체력
	/// <summary>
	/// Full health, kept to size the bar background and set the green/red threshold.
	/// </summary>
	private float HP_BG = GameVar.OGoliathHP;
	public GameObject effectGone;
	private GameObject effectGonePref;
	public AudioClip audioClipFire;
	/// <summary>
	/// Stays false until the first hit, so the health bar appears only after damage.
	/// </summary>
	private bool DAMAGE;
	/// <summary>
	/// Cleared by a lockdown hit and set again by LockDownDelay; while false the unit neither walks
	/// nor fires.
	/// </summary>
	private bool SHOOT = true;
	private Transform t;
	/// <summary>
	/// Whole-unit distances used to pick the nearest target in CheckDetectDistance.
	/// </summary>
	private int dist, min_dist;
	/// <summary>
	/// Makes the first matching collider of a search seed min_dist; Update sets it again before
	/// every search.
	/// </summary>
	private bool isFirst = true;
	private Vector3 temp;
	public GameObject LockDownCircle;
	[HideInInspector] public bool LOCKDOWN = false;
	public AudioClip audioClipLockDown;

	void Start()
	{
		gameObject.animation.Play("getUp");

		Speed = GameVar.OGoliatSpeed;

		// Cached transform, used as the reference point in CheckDetectDistance and OnTriggerStay.
		t = this.transform;

		muzzleFlash.enabled = false;
	}


	void Update()
	{
		pos = Camera.main.WorldToScreenPoint(transform.position);
	
		// The search runs only with no target, so a chosen target is kept until it is destroyed;
		// CLOSE is reset after it.
		if(DetectedObject == null)
		{
			isFirst = true;
			CheckDetectDistance();
			CLOSE = false;
		}

		if(DetectedObject != null)
		{
			// Can swap DetectedObject for whichever "d" collider is first found inside fire range.
			CheckCloseDistance();
		}

		if(GameVar.BATTE_START)
		{	
			if(DetectedObject == null)
				return;
	
			if(FIND && !CLOSE)
			{
				// During lockdown Speed is zeroed and the unit stays put without turning.
				if(SHOOT)
				{
					transform.LookAt(DetectedObject.transform);
	
					// Restarting the clip only when it is not playing lets the walk loop run
					// without resetting each frame.
					if(!animation.IsPlaying("walk"))
					{
						gameObject.animation.Play("walk");
						muzzleFlash.enabled = false;
					}
					Speed = GameVar.OGoliatSpeed;
					// Moves at most Speed*deltaTime per frame; with Speed 6 at 60 fps that is 0.1
					// units.
					transform.position = Vector3.MoveTowards(transform.position, DetectedObject.transform.position, Speed*Time.deltaTime);
				}
				else
				{
					Speed = 0.0f;
				}
			}
			else if(FIND && CLOSE)
			{
				if(SHOOT)
				{
					transform.LookAt(DetectedObject.transform);
		
					// One shot is fired per play of the "shoot" clip; for the rest of the clip the
					// flash stays hidden.
					if(!animation.IsPlaying("shoot"))
					{
						audio.PlayOneShot(audioClipFire);
						
						// Random roll of the flash around its local z axis makes each shot's flash
						// look different.
						muzzleFlash.transform.localRotation *= Quaternion.Euler(0, 0, Random.Range(-360, 360));
						muzzleFlash.enabled = true;
						gameObject.animation.Play("shoot");
		
						DetectedObject.SendMessage("GoliatDamegeTarget", 0.01f);
					}
					else
					{
						muzzleFlash.enabled = false;
					}
					Speed = 0.0f;
				}
			}
			else
			{
				// No target in range: plays idle once and hides the flash.
				if(!animation.IsPlaying("idle"))
				{
					gameObject.animation.Play("idle");
					muzzleFlash.enabled = false;
				}	
			}
		}
	}




	void CheckDetectDistance()
	{
		Collider[] hitTerrain = Physics.OverlapSphere(transform.position, 150.0f);

		foreach(Collider col in hitTerrain)
		{
			if(col.tag.Substring(0, 1) == "d")
			{
				// Distance is rounded up, so 12.3 becomes 13 and near-equal distances tie.
				dist = Mathf.Abs(Mathf.CeilToInt(Vector3.Distance(col.gameObject.transform.position, t.position)));

				if(isFirst)
				{
					min_dist = dist;
					isFirst = false;
				}
				
				// Uses >=, so on a tie the collider found later wins the target.
				if(min_dist >= dist)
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
		Collider[] hitTerrain = Physics.OverlapSphere(transform.position, GoliatFireRange);

		foreach(Collider col in hitTerrain)
		{
			// Only the first matching collider is taken; the loop stops there with CLOSE set.
			if(col.tag.Substring(0, 1) == "d")
			{
				DetectedObject = col.gameObject;
				CLOSE = true;
				break;
			}
			
			CLOSE = false;
		}
	}



	public void DamegeTarget()	
	{
		DAMAGE = true;

		// Marine bullet damage; HP can go below zero.
		HP -= GameVar.OffenceUnitDamagedByDefenceMarineBullet;
		if(HP <= 0)
		{
			// Each death takes 2 from the shared population count; at zero or below the victory
			// dialog opens.
			GameVar.AvalablePopul -= 2;
			if(GameVar.AvalablePopul <= 0)
			{
				// Planets 15 to 18 use Victory(7); every other planet uses Victory(2).
				if(GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18)
				{
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
				}
				else
				{
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
				}
			}

			//effect
			effectGonePref = (GameObject)Instantiate(effectGone, gameObject.transform.position , Quaternion.identity);
			// The effect instance removes itself after 0.9 seconds.
			Destroy(effectGonePref, 0.9f);

			// Deactivating hides the unit at once; this handler destroys it immediately, while the
			// others wait 1 second.
			gameObject.SetActive(false);
			Destroy( this.gameObject );
		}
	}




	public void TankDamegeTarget()	
	{
		DAMAGE = true;

		HP -= GameVar.OffenceUnitDamagedByDefenceTankBullet;
		if(HP <= 0)
		{
			GameVar.AvalablePopul -= 2;
			if(GameVar.AvalablePopul <= 0)
			{
				if(GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18)
				{
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
				}
				else
				{
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
				}
			}

			//effect
			effectGonePref = (GameObject)Instantiate(effectGone, gameObject.transform.position , Quaternion.identity);
			Destroy(effectGonePref, 0.9f);

			gameObject.SetActive(false);
			Destroy( this.gameObject, 1.0f );
		}
	}


	public void GoliatDamegeTarget()
	{
		DAMAGE = true;

		// On planet 12 the boss bullet amount is used instead of the Goliat bullet amount.
		if(GameVar.EnterPlanet == 12)
		{
			HP -= GameVar.OffenceUnitDamagedByDefenceBossBullet;
		}
		else
		{
			HP -= GameVar.OffenceUnitDamagedByDefenceGoliatBullet;
		}

		if(HP <= 0)
		{
			GameVar.AvalablePopul -= 2;
			if(GameVar.AvalablePopul <= 0)
			{
				if(GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18)
				{
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
				}
				else
				{
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
				}
			}

			//effect
			effectGonePref = (GameObject)Instantiate(effectGone, gameObject.transform.position , Quaternion.identity);
			Destroy(effectGonePref, 0.9f);

			gameObject.SetActive(false);
			Destroy( this.gameObject, 1.0f );
		}
	}



///NuclearDamegeTarget

	public void NuclearDamegeTarget()
	{
		DAMAGE = true;
		// Same death steps as the other handlers, with the nuclear damage amount.
		HP -= GameVar.OffenceUnitDamagedByDefenceNuclear;
		if(HP <= 0)
		{
			GameVar.AvalablePopul -= 2;

			if(GameVar.AvalablePopul <= 0)
			{
				if(GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18)
				{
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
				}
				else
				{	
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
				}
			}

			//effect
			effectGonePref = (GameObject)Instantiate(effectGone, gameObject.transform.position , Quaternion.identity);
			Destroy(effectGonePref, 0.9f);

			gameObject.SetActive(false);
			Destroy( this.gameObject, 1.0f );
		}
	}


	public void NinjaDamegeTarget()
	{
		DAMAGE = true;

		// Ninja bullet damage, with the same death steps.
		HP -= GameVar.OffenceUnitDamagedByDefenceNinjaBullet;
		if(HP <= 0)
		{
			GameVar.AvalablePopul -= 2;
			if(GameVar.AvalablePopul <= 0)
			{
				if(GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18)
				{
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
				}
				else
				{
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
				}
			}

			//effect
			effectGonePref = (GameObject)Instantiate(effectGone, gameObject.transform.position , Quaternion.identity);
			Destroy(effectGonePref, 0.9f);

			gameObject.SetActive(false);
			Destroy( this.gameObject, 1.0f );
		}
	}

	public void MineDamegeTarget()
	{
		DAMAGE = true;

		// Mine damage, with the same death steps.
		HP -= GameVar.OffenceUnitDamagedByDefenceMine;
		if(HP <= 0)
		{
			GameVar.AvalablePopul -= 2;
			if(GameVar.AvalablePopul <= 0)
			{
				if(GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18)
				{
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
				}
				else
				{
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
				}
			}

			//effect
			effectGonePref = (GameObject)Instantiate(effectGone, gameObject.transform.position , Quaternion.identity);
			Destroy(effectGonePref, 0.9f);

			gameObject.SetActive(false);
			Destroy( this.gameObject, 1.0f );
		}
	}

	public void GhostDamegeTarget()
	{
		DAMAGE = true;
		
		// Ghost bullet damage, with the same death steps.
		HP -= GameVar.OffenceUnitDamagedByDefenceGhostBullet;
		if(HP <= 0)
		{
			GameVar.AvalablePopul -= 2;
			if(GameVar.AvalablePopul <= 0)
			{
				if(GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18)
				{
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
				}
				else
				{
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
				}
			}

			//effect
			effectGonePref = (GameObject)Instantiate(effectGone, gameObject.transform.position , Quaternion.identity);
			Destroy(effectGonePref, 0.9f);

			gameObject.SetActive(false);
			Destroy( this.gameObject, 1.0f );
		}
	}


	public void ElfDamegeTarget()
	{
		DAMAGE = true;
		
		// Elf bullet damage, with the same death steps.
		HP -= GameVar.OffenceUnitDamagedByDefenceElfBullet;
		if(HP <= 0)
		{
			GameVar.AvalablePopul -= 2;
			if(GameVar.AvalablePopul <= 0)
			{
				if(GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18)
				{
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
				}
				else
				{
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
				}
			}
			
			//effect
			effectGonePref = (GameObject)Instantiate(effectGone, gameObject.transform.position , Quaternion.identity);
			Destroy(effectGonePref, 0.9f);
			
			gameObject.SetActive(false);
			Destroy( this.gameObject, 1.0f );
		}
	}









	void OnGUI()
	{
		// Screen sizes are scaled from a 1920x1080 layout. The bar sits 35 px left and 65 px above
		// the unit and is 10 px tall, with width equal to HP in pixels at 1920 wide. At 1280 wide,
		// 90 HP draws 60 px.
		if(DAMAGE&&!GameVar.GameEnd)
		{
			//에너지
			GUI.DrawTexture(new Rect((pos.x - (Screen.width*35/1920)), (Screen.height - pos.y - (Screen.height*65/1080)), (Screen.width*(HP_BG*1)/1920), Screen.height*10/1080), EnergyBlankTexture );
			// Green while HP is above one third of full; with 90 full HP it turns red at 30.
			if(HP > HP_BG/3)
			{
				GUI.DrawTexture(new Rect((pos.x - (Screen.width*35/1920)), (Screen.height - pos.y - (Screen.height*65/1080)), (Screen.width*(HP*1)/1920), Screen.height*10/1080), EnergyGreenTexture );
			}
			else
			{
				GUI.DrawTexture(new Rect((pos.x - (Screen.width*35/1920)), (Screen.height - pos.y - (Screen.height*65/1080)), (Screen.width*(HP*1)/1920), Screen.height*10/1080), EnergyRedTexture );
			}
		}
	}


	void OnTriggerEnter(Collider other)
	{
		// The length check keeps Substring(0,13) from throwing on shorter names.
		if(other.gameObject.name.Length >= 13)
		{
			if(other.gameObject.name.Substring(0,13) == "DLockBullet01")
			{
				LockDownCircle.SetActive(true);
				LOCKDOWN = true;

				Destroy(other.transform.gameObject);			//폭탄 자신 파괴
				Speed = 0.0f;
				// Walking and firing stay off until LockDownDelay ends.
				SHOOT = false;
				audio.PlayOneShot(audioClipLockDown);

				// A new lockdown hit restarts the timer, so the lock lasts its full time from the
				// latest hit.
				StopCoroutine("LockDownDelay");
				StartCoroutine("LockDownDelay");
			}
		}
	}


	IEnumerator LockDownDelay()
	{		
		// Waits the shared lockdown time, then undoes the lockdown flags and hides the circle.
		yield return new WaitForSeconds(GameVar.GhostLockDownTime);

		SHOOT = true;
		LockDownCircle.SetActive(false);
		LOCKDOWN = false;

		StopCoroutine(LockDownDelay());
	}


	void OnTriggerStay(Collider other)
	{
		// Each overlapping object is pushed 0.01 units per physics step away from this unit on z
		// and x separately; an equal coordinate is left unchanged.
		if(other.gameObject.transform.position.z > t.position.z)
		{
			temp.x = other.gameObject.transform.position.x;
			temp.y = other.gameObject.transform.position.y;
			temp.z = other.gameObject.transform.position.z+0.01f;
			other.gameObject.transform.position = temp;
		}
		
		if(other.gameObject.transform.position.z < t.position.z)
		{
			temp.x = other.gameObject.transform.position.x;
			temp.y = other.gameObject.transform.position.y;
			temp.z = other.gameObject.transform.position.z-0.01f;
			other.gameObject.transform.position = temp;
		}
		
		if(other.gameObject.transform.position.x < t.position.x)
		{
			temp.x = other.gameObject.transform.position.x-0.01f;
			temp.y = other.gameObject.transform.position.y;
			temp.z = other.gameObject.transform.position.z;
			other.gameObject.transform.position = temp;
		}
		
		if(other.gameObject.transform.position.x > t.position.x)
		{
			temp.x = other.gameObject.transform.position.x+0.01f;
			temp.y = other.gameObject.transform.position.y;
			temp.z = other.gameObject.transform.position.z;
			other.gameObject.transform.position = temp;
		}
	}

}
