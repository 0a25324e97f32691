/*
 * Runs one defending marine with the same find, chase and fire loop as the goliat. It uses a
 * 29-unit fire range, Sprint and Shoot_Marine_Once clips and a particle effect, and it sends
 * "DamegeTarget" to its target. A coroutine checks every 3 seconds and can switch on the shared
 * GameVar.DSTEAMPEC. While that flag is on, sprint speed and clip speeds use steampec values and a
 * thunder object is shown. Damage handling and the health bar match the goliat, with an extra
 * storm handler; a death counts one unit of PvP population.
 */
using UnityEngine;
using System.Collections;

public class DMarine : MonoBehaviour {

	/// <summary>
	/// Current target; null makes Update search again.
	/// </summary>
	GameObject DetectedObject;	
	bool FIND;
	bool CLOSE;
	
	Vector3 CurPosition;	
	
	float Speed;
	/// <summary>
	/// Radius used by CheckCloseDistance to switch from chasing to firing.
	/// </summary>
	float MarineFireRange = 29f;
	/// <summary>
	/// Played on each shot and stopped when sprinting or idling.
	/// </summary>
	public ParticleSystem Fire;
	
	Vector3 pos;
	
	public Texture EnergyRedTexture;
	public Texture EnergyGreenTexture;
	public Texture EnergyBlankTexture;
	
	float HP = GameVar.DMarineHP;
	float HP_BG = GameVar.DMarineHP;
	
	public GameObject effectGone;
	
	GameObject effectGonePref;
	
	/// <summary>
	/// Shown whenever a sprint or shot starts while DSTEAMPEC is on; nothing in this file hides it.
	/// </summary>
	public GameObject aThunderObj;
	
	public AudioClip audioClipFire;
	
	bool DAMAGE;
	
	public AudioClip audioClipSteamPec;
	
	void Start () {
		t = transform;		
		gameObject.animation.Play("Idle");		
		Speed = GameVar.DMarineSpeed;
		
		// Runs for the marine's lifetime and may turn steampec on.
		StartCoroutine (RandomShot());
	}
	
	/// <summary>
	/// Reset when the target is lost so the next scan's first hit seeds min_dist.
	/// </summary>
	bool isFirst = true;
	void Update () 
	{
		// Computed before the early return so OnGUI always has a fresh position.
		pos = Camera.main.WorldToScreenPoint(transform.position);
				
		if(DetectedObject == null)//Tracking
		{
			isFirst = true;
			
			CheckDetectDistance();
										
			CLOSE = false;			
		}
		
		if(DetectedObject != null)//If marin closed, fire.
		{
			CheckCloseDistance();				
		}		

		if(GameVar.BATTE_START) 
		{
			if(DetectedObject == null)
			return;

			if(FIND == true && CLOSE == false) 
			{
				transform.LookAt(DetectedObject.transform);
								
				if(!animation.IsPlaying("Sprint"))
				{
					// The clip speed is set only when Sprint restarts, just before Play.
					if(GameVar.DSTEAMPEC)
					{
						animation["Sprint"].speed = GameVar.OMarineSteampecAniSpeed;
						
						aThunderObj.SetActive(true);
					}
					
					gameObject.animation.Play("Sprint");
					
					Fire.Stop();					
				}
				
				// Chosen every frame, so turning DSTEAMPEC on takes effect in the middle of a
				// sprint.
				if(GameVar.DSTEAMPEC)
				Speed = GameVar.OMarineSteampecWalkSpeed;
				else
				Speed = GameVar.DMarineSpeed;
				
				transform.position = Vector3.MoveTowards(transform.position, DetectedObject.transform.position, Speed * Time.deltaTime);

			}else if(FIND == true && CLOSE == true) 
			{
				transform.LookAt(DetectedObject.transform);
				
				// One hit per shoot clip. Because a faster steampec clip shortens each cycle, it
				// raises the fire rate.
				if(!animation.IsPlaying("Shoot_Marine_Once"))
				{
					audio.PlayOneShot(audioClipFire);
					
					if(GameVar.DSTEAMPEC)
					{
						animation["Shoot_Marine_Once"].speed = GameVar.OMarineSteampecAniSpeed;
						
						aThunderObj.SetActive(true);
					}
					
					gameObject.animation.Play("Shoot_Marine_Once");
					
					Fire.Play();
					
					// The receivers shown take no parameter, so the 0.01 argument is ignored.
					DetectedObject.SendMessage("DamegeTarget", 0.01f);                    
				}
			
			Speed = 0;
			}else{
				if(!animation.IsPlaying("Idle"))
				{
					gameObject.animation.Play("Idle");		
					Fire.Stop();
				}
			}
		}		
	}	
	
	int dist;
	int min_dist;
	
	/// <summary>
	/// Keeps the nearest "o"-tagged hit within 150 units by distance rounded up; ties go to the
	/// later collider.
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
	/// Takes the first "o"-tagged collider within MarineFireRange. If there are no colliders, CLOSE
	/// keeps its previous value.
	/// </summary>
	void CheckCloseDistance()
	{
		Collider[] colliders = Physics.OverlapSphere(transform.position, MarineFireRange);
		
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
	/// Handles marine bullets. The handlers below repeat this pattern with other GameVar amounts.
	/// </summary>
	public void DamegeTarget()
	{
		DAMAGE = true;
		
		HP -= GameVar.DefenceUnitDamagedByOffenceMarineBullet;	

		if(HP <= 0)
		{
			// A persisted kill count that survives between sessions.
			int killsu = PlayerPrefs.GetInt("killsu", 0);
			killsu = killsu + 1;
			PlayerPrefs.SetInt("killsu", killsu);
			OnlyWorkInPvP();
					
			// The effect lives 0.9 s, while the unit is hidden at once and destroyed after 1 s.
			effectGonePref = (GameObject) Instantiate(effectGone, transform.position, Quaternion.identity);	
			Destroy(effectGonePref, 0.9f);
			transform.gameObject.SetActive(false);	
			Destroy(transform.gameObject, 1f);		
		}		
	}
	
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
	/// Handles the storm damage amount.
	/// </summary>
	public void CyonicStormDamegeTarget()
	{
		DAMAGE = true;
		
		HP -= GameVar.DefenceUnitDamagedByOffenceTemplerCyonicStorm;	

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
	/// Sized for 1920x1080 and scaled; the bar width equals HP pixels at 1920 wide. Green above one
	/// third of the maximum, red otherwise.
	/// </summary>
	void OnGUI()
	{
		if(DAMAGE == true && GameVar.GameEnd == false)
		{
		GUI.DrawTexture(new Rect(pos.x - Screen.width*35/1920, Screen.height - pos.y - Screen.height*65/1080, Screen.width*HP_BG*1/1920,Screen.height*10/1080), EnergyBlankTexture);	
		
			if(HP > HP_BG/3){
				GUI.DrawTexture(new Rect(pos.x - Screen.width*35/1920, Screen.height - pos.y - Screen.height*65/1080, Screen.width*HP*1/1920,Screen.height*10/1080), EnergyGreenTexture);			
			}else{
				GUI.DrawTexture(new Rect(pos.x - Screen.width*35/1920, Screen.height - pos.y - Screen.height*65/1080, Screen.width*HP*1/1920,Screen.height*10/1080), EnergyRedTexture);			
			}
			
		}
	}
	
	public void OnAttackOrcAnimationEvent() 
	{
		
	}	
	
	Transform t;
	
	Vector3 temp;

	/// <summary>
	/// Pushes every collider staying in the trigger 0.01 units per step away from this marine on z
	/// and x; y is untouched.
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
	/// Waits 3 s between checks. Planets 15, 1 and 2 never get steampec. Once DSTEAMPEC is true the
	/// check fails, so the sound does not repeat while the flag stays set.
	/// </summary>
	IEnumerator RandomShot()
	{
		while(true)
		{
			yield return new WaitForSeconds(3f);

			if(GameVar.BATTE_START 
				&& GameVar.DSTEAMPEC == false 
				&& GameVar.EnterPlanet != 15
				&& GameVar.EnterPlanet != 1
				&& GameVar.EnterPlanet != 2
				)
			{
				audio.PlayOneShot(audioClipSteamPec);
				
				GameVar.DSTEAMPEC = true;
			}
		}
	}
	
	/// <summary>
	/// Acts only when EnterPlanet is 0. A marine takes 1 off the population, against 2 for a
	/// goliat; at zero or below Victory(8) is shown.
	/// </summary>
	void OnlyWorkInPvP()
	{
		if(GameVar.EnterPlanet == 0)
		{
			GameVar.pvp_total_popul--;
			
			if(GameVar.pvp_total_popul <= 0)
			{
				GameObject.Find ("DialogObj").GetComponent<Dialog>().Victory(8);
			}
		}
	}
}
