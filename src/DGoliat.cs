/*
 * Runs one defending unit. Each frame it picks the nearest object whose tag starts with "o" within
 * 150 units and walks toward it. While any such object is within 20 units, the unit fires by
 * sending "GoliatDamegeTarget" to it. Incoming damage arrives as messages named per attacker kind.
 * Each takes a GameVar amount off HP, and at zero or below it counts a kill, updates the PvP
 * population, spawns a vanish effect and removes the unit. OnGUI draws a health bar once the unit
 * is hit, and a lock bullet freezes the unit for a while.
 */
using UnityEngine;
using System.Collections;

public class DGoliat : MonoBehaviour {

	/// <summary>
	/// Current target. While it is null, Update searches again with CheckDetectDistance.
	/// </summary>
	GameObject DetectedObject;	
	/// <summary>
	/// Set to true only when CheckDetectDistance picks a target.
	/// </summary>
	bool FIND;
	/// <summary>
	/// True while CheckCloseDistance finds an "o"-tagged collider in fire range; this selects the
	/// firing branch in Update.
	/// </summary>
	bool CLOSE;
	
	Vector3 CurPosition;	
	
	/// <summary>
	/// Movement in units per second used by MoveTowards; set to 0 while firing or locked down.
	/// </summary>
	float Speed;
	float GoliatFireRange = 20f;
	
	public Renderer muzzleFlash;
	
	/// <summary>
	/// Screen position of the unit, refreshed each Update and read by OnGUI to place the bar.
	/// </summary>
	Vector3 pos;
	
	public Texture EnergyRedTexture;
	public Texture EnergyGreenTexture;
	public Texture EnergyBlankTexture;
	
	/// <summary>
	/// HP is the current health and HP_BG the starting maximum; OnGUI draws both as bar widths.
	/// </summary>
	float HP = GameVar.DGoliathHP;
	float HP_BG = GameVar.DGoliathHP;
	
	public GameObject effectGone;
	GameObject effectGonePref;
	
	/// <summary>
	/// False during lockdown, which blocks both walking and firing.
	/// </summary>
	bool SHOOT = true;
	
	public AudioClip audioClipFire;
	
	/// <summary>
	/// Turns the health bar on after the first hit; nothing in this file clears it.
	/// </summary>
	bool DAMAGE;
	
	bool LOCKDOWN;
	public GameObject LockDownCircle;
	public AudioClip audioClipLockDown;
	
	void Start () {

		gameObject.animation.Play("getUp");
				
		Speed = GameVar.DGoliatSpeed;
					
		// Cached transform, read by the distance scan and by OnTriggerStay.
		t = transform;
		
		muzzleFlash.enabled = false;
		
		LockDownCircle.SetActive (false);
		
		// Tags starting with "dboss" get boss HP for both current and maximum, so the bar is sized
		// to the boss value.
		if(transform.tag.Substring(0, 5) == "dboss")
		{
			HP = GameVar.DBossHP;
			HP_BG = GameVar.DBossHP;
		}
		
	}
	
	/// <summary>
	/// Reset whenever the target is lost, so the first candidate of the next scan seeds min_dist.
	/// </summary>
	bool isFirst = true;
	
	void Update () 
	{
		// Computed before the early return below, so OnGUI gets a fresh position even when no
		// target exists.
		pos = Camera.main.WorldToScreenPoint(transform.position);
		
		if(DetectedObject == null)//Tracking
		{
			isFirst = true;
			
			CheckDetectDistance();
										
			CLOSE = false;			
		}
		
		
		if(DetectedObject != null)//If marin closed, fire.
		{
			// This may replace the target with whichever in-range "o" collider the overlap returns
			// first, which is not necessarily the nearest.
			CheckCloseDistance();				
		}		

		if(GameVar.BATTE_START) 
		{
			if(DetectedObject == null)
			return;

			if(FIND == true && CLOSE == false) 
			{				
				if(SHOOT == true)
				{
					transform.LookAt(DetectedObject.transform);					
				
					if(!animation.IsPlaying("walk"))
					{
						gameObject.animation.Play("walk");
						muzzleFlash.enabled = false;
					}
					
					// Restores the walk speed after a firing or lockdown period set it to 0.
					Speed = GameVar.DGoliatSpeed;
					
					// MoveTowards stops at the target instead of overshooting. For example, Speed
					// 10 with deltaTime 0.02 moves 0.2 units per frame.
					transform.position = Vector3.MoveTowards(transform.position, DetectedObject.transform.position, Speed * Time.deltaTime);					
				}
				else //SHOOT == false
				{
					Speed = 0;
				}
								
				
			}else if(FIND == true && CLOSE == true) 
			{
				
				if(SHOOT == true)
				{

					transform.LookAt(DetectedObject.transform);
					
					// A hit is sent only when the previous shoot clip has ended, so the fire rate
					// follows the clip length.
					if(!animation.IsPlaying("shoot"))
					{
						audio.PlayOneShot(audioClipFire);
						
						// Spins the flash around its local z axis so that successive flashes
						// differ. The integer Range gives -360 to 359 degrees.
						muzzleFlash.transform.localRotation = muzzleFlash.transform.localRotation*Quaternion.Euler(0, 0, Random.Range(-360, 360));	
						muzzleFlash.enabled = true;	
						 
						gameObject.animation.Play("shoot");
				
						// The damage receivers shown take no parameter, so the 0.01 argument is
						// ignored and the damage comes from GameVar.
						DetectedObject.SendMessage("GoliatDamegeTarget", 0.01f);  
					}else{
						// The flash shows only on the frame a shot starts.
						muzzleFlash.enabled = false;	
					}
					
					Speed = 0;
				}
			}else{
				// Reached only when FIND is false.
				if(!animation.IsPlaying("idle"))
				{
					gameObject.animation.Play("idle");	
					muzzleFlash.enabled = false;	
				}
			}	
		}		
	}	
	
	int dist;
	int min_dist;
	
	/// <summary>
	/// Keeps the nearest "o"-tagged hit by distance rounded up to an integer. Because of &gt;=,
	/// ties go to the later collider. For example, hits at 12.3 and 12.9 both round to 13, so the
	/// second one wins.
	/// </summary>
	void CheckDetectDistance()
	{
		Collider[] colliders = Physics.OverlapSphere(transform.position, 150);
		
		foreach (Collider hit in colliders) 
		{
			if (hit.tag.Substring(0, 1) == "o") 
			{
					dist = Mathf.Abs(Mathf.CeilToInt(Vector3.Distance(hit.gameObject.transform.position, t.position)));
					
					if(isFirst)
					{
						min_dist = dist;
						isFirst = false;
					}
					
					if(min_dist >= dist)
					{
						min_dist = dist;
						
						DetectedObject = hit.gameObject;	
						
						FIND = true;	
					}
			}			
		}
	}

	/// <summary>
	/// Takes the first "o"-tagged collider within GoliatFireRange and stops. If the overlap returns
	/// no colliders, CLOSE keeps its previous value.
	/// </summary>
	void CheckCloseDistance()
	{
		Collider[] colliders = Physics.OverlapSphere(transform.position, GoliatFireRange);
		
		foreach (Collider hit in colliders) 
		{
			if (hit.tag.Substring(0, 1) == "o") 
			{
					DetectedObject = hit.gameObject;	
					CLOSE = true;
					break;
			}
			CLOSE = false;
		}
	}
	
	/// <summary>
	/// Handles marine bullets. Every damage handler below follows this same pattern and differs
	/// only in the GameVar damage amount.
	/// </summary>
	public void DamegeTarget()
	{
		DAMAGE = true;
		
		HP -= GameVar.DefenceUnitDamagedByOffenceMarineBullet;	

		if(HP <= 0)
		{
			// The kill count is kept in PlayerPrefs, so it survives between sessions.
			int killsu = PlayerPrefs.GetInt("killsu", 0);
			killsu = killsu + 1;
			PlayerPrefs.SetInt("killsu", killsu);

			OnlyWorkInPvP();
			
			// The effect lives 0.9 s. The unit is deactivated at once, which stops its Update and
			// OnGUI, and is destroyed after 1 s.
			effectGonePref = (GameObject) Instantiate(effectGone, transform.position, Quaternion.identity);	
			Destroy(effectGonePref, 0.9f);
			transform.gameObject.SetActive(false);	
			Destroy(transform.gameObject, 1f);							
		}		
	}
	
	/// <summary>
	/// Handles tank bullets.
	/// </summary>
	public void TankDamegeTarget()
	{
		DAMAGE = true;
		
		HP -= GameVar.DefenceUnitDamagedByOffenceTankBullet;	

		if(HP <= 0)
		{
			int killsu = PlayerPrefs.GetInt("killsu", 0);
			killsu = killsu + 1;
			PlayerPrefs.SetInt("killsu", killsu);

			OnlyWorkInPvP();
			
			effectGonePref = (GameObject) Instantiate(effectGone, transform.position, Quaternion.identity);	
			Destroy(effectGonePref, 0.9f);
			transform.gameObject.SetActive(false);	
			Destroy(transform.gameObject, 1f);							
		}		
	}
	
	/// <summary>
	/// Handles ghost bullets.
	/// </summary>
	public void GhostDamegeTarget()
	{
		DAMAGE = true;
		
		HP -= GameVar.DefenceUnitDamagedByOffenceGhostBullet;	

		if(HP <= 0)
		{
			int killsu = PlayerPrefs.GetInt("killsu", 0);
			killsu = killsu + 1;
			PlayerPrefs.SetInt("killsu", killsu);

			OnlyWorkInPvP();
			
			effectGonePref = (GameObject) Instantiate(effectGone, transform.position, Quaternion.identity);	
			Destroy(effectGonePref, 0.9f);
			transform.gameObject.SetActive(false);	
			Destroy(transform.gameObject, 1f);							
		}		
	}
	
	/// <summary>
	/// Handles goliat bullets.
	/// </summary>
	public void GoliatDamegeTarget()
	{
		DAMAGE = true;
		
		HP -= GameVar.DefenceUnitDamagedByOffenceGoliatBullet;	

		if(HP <= 0)
		{
			int killsu = PlayerPrefs.GetInt("killsu", 0);
			killsu = killsu + 1;
			PlayerPrefs.SetInt("killsu", killsu);

			OnlyWorkInPvP();
			
			effectGonePref = (GameObject) Instantiate(effectGone, transform.position, Quaternion.identity);	
			Destroy(effectGonePref, 0.9f);
			transform.gameObject.SetActive(false);	
			Destroy(transform.gameObject, 1f);							
		}		
	}
	
	/// <summary>
	/// Handles nuclear damage.
	/// </summary>
	public void NuclearDamegeTarget()
	{
		DAMAGE = true;
		
		HP -= GameVar.DefenceUnitDamagedByOffenceNuclear;	

		if(HP <= 0)
		{
			int killsu = PlayerPrefs.GetInt("killsu", 0);
			killsu = killsu + 1;
			PlayerPrefs.SetInt("killsu", killsu);

			OnlyWorkInPvP();
			
			effectGonePref = (GameObject) Instantiate(effectGone, transform.position, Quaternion.identity);	
			Destroy(effectGonePref, 0.9f);
			transform.gameObject.SetActive(false);	
			Destroy(transform.gameObject, 1f);							
		}		
	}
	
	/// <summary>
	/// Handles ninja bullets.
	/// </summary>
	public void NinjaDamegeTarget()
	{
		DAMAGE = true;
		
		HP -= GameVar.DefenceUnitDamagedByOffenceNinjaBullet;	

		if(HP <= 0)
		{
			int killsu = PlayerPrefs.GetInt("killsu", 0);
			killsu = killsu + 1;
			PlayerPrefs.SetInt("killsu", killsu);

			OnlyWorkInPvP();
			
			effectGonePref = (GameObject) Instantiate(effectGone, transform.position, Quaternion.identity);	
			Destroy(effectGonePref, 0.9f);
			transform.gameObject.SetActive(false);	
			Destroy(transform.gameObject, 1f);							
		}		
	}
	
	/// <summary>
	/// Handles elf bullets.
	/// </summary>
	public void ElfDamegeTarget()
	{
		DAMAGE = true;
		
		HP -= GameVar.DefenceUnitDamagedByOffenceElfBullet;	

		if(HP <= 0)
		{
			int killsu = PlayerPrefs.GetInt("killsu", 0);
			killsu = killsu + 1;
			PlayerPrefs.SetInt("killsu", killsu);

			OnlyWorkInPvP();
			
			effectGonePref = (GameObject) Instantiate(effectGone, transform.position, Quaternion.identity);	
			Destroy(effectGonePref, 0.9f);
			transform.gameObject.SetActive(false);	
			Destroy(transform.gameObject, 1f);							
		}		
	}
	
	/// <summary>
	/// Offsets and sizes are written for 1920x1080 and scaled to the screen. The integer parts
	/// truncate: on a 1280-wide screen, 1280*35/1920 gives 23. GUI y runs downward, so
	/// Screen.height - pos.y flips the camera's y. The bar width equals HP pixels at 1920 wide.
	/// </summary>
	void OnGUI()
	{
		if(DAMAGE == true && GameVar.GameEnd == false)
		{
		GUI.DrawTexture(new Rect(pos.x - Screen.width*35/1920, Screen.height - pos.y - Screen.height*65/1080, Screen.width*HP_BG*1/1920,Screen.height*10/1080), EnergyBlankTexture);	
		
			// The bar is green above one third of the maximum and red at or below it. For example,
			// with a maximum of 60, HP 15 draws red.
			if(HP > HP_BG/3){
				GUI.DrawTexture(new Rect(pos.x - Screen.width*35/1920, Screen.height - pos.y - Screen.height*65/1080, Screen.width*HP*1/1920,Screen.height*10/1080), EnergyGreenTexture);			
			}else{
				GUI.DrawTexture(new Rect(pos.x - Screen.width*35/1920, Screen.height - pos.y - Screen.height*65/1080, Screen.width*HP*1/1920,Screen.height*10/1080), EnergyRedTexture);			
			}
			
		}
	}
	
	void OnTriggerEnter(Collider other) {
        
        // The length check keeps Substring from throwing on names shorter than 13 characters.
        if(other.gameObject.name.Length >= 13 && other.gameObject.name.Substring(0, 13) == "OLockBullet01") 
		{         
			LockDownCircle.SetActive(true);
			
			LOCKDOWN = true;
		
			// The bullet is destroyed so it triggers lockdown only once.
			Destroy(other.transform.gameObject);
			Speed = 0;
			SHOOT = false;
		
			audio.PlayOneShot(audioClipLockDown);
			
			// Lockdown lasts GameVar.GhostLockDownTime seconds; a second lock bullet restarts
			// the timer, so the lockdown ends that long after the latest bullet.
			StopCoroutine("LockDownDelay");
			StartCoroutine("LockDownDelay");			
        }	
    }
	
	
	/// <summary>
	/// After the wait, firing is restored and the lock circle is hidden; the next Update resumes
	/// walking or firing.
	/// </summary>
	IEnumerator LockDownDelay() {		
	
		yield return new WaitForSeconds(GameVar.GhostLockDownTime);
		
		SHOOT = true;
		LockDownCircle.SetActive(false);	
		LOCKDOWN = false;	
		
		StopCoroutine(LockDownDelay());			
	}
	
	Transform t;
	
	Vector3 temp;

	/// <summary>
	/// Pushes every collider staying in the trigger 0.01 units per physics step away from this
	/// unit, on z and x separately, with y unchanged. For example, other.z 5.2 against t.z 5.0
	/// becomes 5.21. An axis whose coordinate is equal is left alone.
	/// </summary>
	void OnTriggerStay(Collider other) 
	{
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
			temp.x = other.gameObject.transform.position.x - 0.01f;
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
	
	/// <summary>
	/// Acts only when EnterPlanet is 0. This unit takes 2 off the shared population, and when the
	/// count reaches zero or below, the Dialog on "DialogObj" shows Victory(8).
	/// </summary>
	void OnlyWorkInPvP()
	{
		if(GameVar.EnterPlanet == 0)
		{
			GameVar.pvp_total_popul-= 2;
			
			if(GameVar.pvp_total_popul <= 0)
			{
				GameObject.Find ("DialogObj").GetComponent<Dialog>().Victory(8);
			}
		}
	}
}
