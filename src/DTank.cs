/*
 * Runs a tank unit that hunts objects whose tag starts with "o": Update picks the nearest one
 * within 150 units and drives toward it until any such object is within 35 units, where it stops
 * and only turns to face it. A looping coroutine fires every 2.8 seconds while in range, spawning
 * a blast at the target and sending TankDamegeTarget to "o"-tagged colliders near it. Public
 * damage callbacks subtract weapon-specific damage from HP and, at zero, record a kill, update PvP
 * population and remove the tank. A lock-down bullet trigger halts movement and firing for a timed
 * period. The flags FIND, CLOSE and SHOOT are how Update, the firing coroutine and the triggers
 * coordinate.
 */
using System.Collections;
using UnityEngine;

public class DTank : MonoBehaviour {
	private GameObject	DetectedObject;
	private bool FIND					= false;
	/// <summary>
	/// True when an "o"-tagged collider is within TankFireRange; it stops movement in Update and
	/// allows firing in shoot.
	/// </summary>
	private bool CLOSE					= false;
	private Vector3 CurPosition;
	private float TankFireRange = 35f;
	/// <summary>
	/// Units per second passed to MoveTowards; zero while locked down or in range.
	/// </summary>
	private float Speed;	
	public GameObject	spPoint;
	private GameObject	shot;
	/// <summary>
	/// Scratch vector reused by the recoil in shoot and by the push in OnTriggerStay; each use
	/// overwrites it before reading.
	/// </summary>
	private Vector3		temp;
	public Renderer 	muzzleFlash;
	private float HP = GameVar.DTankHP;
	/// <summary>
	/// Starting HP, kept so OnGUI can draw the empty bar at full width and pick the red threshold.
	/// </summary>
	private float HP_BG = GameVar.DTankHP;
	private Vector3		bombPosition;
	public GameObject	effectBomb;
	public GameObject	Posin;
	private Vector3		pos;
	public Texture		EnergyRedTexture;
	public Texture		EnergyGreenTexture;
	public Texture		EnergyBlankTexture;
	public AudioClip	audioClipFire;
	public GameObject	effectGone;
	private GameObject	effectGonePref;
	private bool		DAMAGE = false;
	/// <summary>
	/// Cleared during lock-down; blocks firing, turning and chasing until LockDownDelay sets it
	/// again.
	/// </summary>
	private bool		SHOOT = true;
	
	private bool		LOCKDOWN;
	public  GameObject	LockDownCircle;
	public 	AudioClip	audioClipLockDown;
	private GameObject aEffectPref;
	
	// TRANSFORM
	private Transform 	t;
	private int dist;
	private int min_dist;
	private Vector3 temp01;
	/// <summary>
	/// Set again whenever the target is lost, so the next scan seeds min_dist from its first
	/// candidate rather than a stale distance.
	/// </summary>
	private bool isFirst = true;
	
	void Start() {
		Speed = GameVar.DTankSpeed;						
		muzzleFlash.enabled = false;
		LockDownCircle.SetActive(false);
		// The loop runs for the object's lifetime and checks its own conditions each cycle.
		StartCoroutine(this.shoot());				
		t = transform;				
	}
	
	void Update() {		
		// Cached every frame for OnGUI, which needs the tank's screen position.
		pos = Camera.main.WorldToScreenPoint (transform.position);
		// A destroyed target compares equal to null in Unity, so a killed target triggers a rescan
		// and clears CLOSE.
		if(DetectedObject == null) {
			isFirst = true;
			CheckDetectDistance();				
			CLOSE = false;
		}
		// Runs in the same frame as a fresh scan, so a newly found target can be replaced at once
		// by whichever "o" collider is in fire range.
		if(DetectedObject != null) {					
			CheckCloseDistance();				
		}
		// Before the battle starts the tank still picks targets but neither moves nor turns.
		if(GameVar.BATTE_START) {
			if(DetectedObject ==  null) {
				return;
			}
			if(FIND == true && CLOSE == false &&  DetectedObject != null) {				
				if(SHOOT == true) {
					transform.LookAt(DetectedObject.transform);
					Speed = GameVar.DTankSpeed;
				}
				else {
					Speed = 0;
				}
				// MoveTowards never overshoots; for example, Speed 10 at deltaTime 0.02 moves at
				// most 0.2 units this frame.
				transform.position = Vector3.MoveTowards(transform.position, DetectedObject.transform.position, Speed*Time.deltaTime);
			}
			else {
				if(DetectedObject != null) {
					if(SHOOT == true) {
						transform.LookAt(DetectedObject.transform);	
					}					
				}
				// In fire range the tank holds position and, unless locked, keeps facing the
				// target.
				Speed = 0;				
			}
		}	
	}
	
	void CheckDetectDistance() {
		Collider[] roots = Physics.OverlapSphere(transform.position, 150);		
		
		foreach(Collider cars in roots) {
			// Distances are rounded up to whole units, and the >= test lets a later collider win
			// ties: at 40.2 and 40.7 both become 41, so the second is chosen.
			if(cars.tag.Substring(0, 1) == "o") {
				dist = Mathf.Abs(Mathf.CeilToInt(Vector3.Distance(cars.gameObject.transform.position, t.position)));
				if(isFirst == true) {
					min_dist = dist;
					isFirst = false;
				}
				if(min_dist >= dist) {
 					min_dist = dist;
					DetectedObject = cars.gameObject;
					FIND = true;
				}
			}
		}
	}
	
	void CheckCloseDistance() {		
		Collider[] roots = Physics.OverlapSphere(transform.position, TankFireRange);		
		
		foreach(Collider cars in roots) {
			if(cars.tag.Substring(0, 1) == "o") {
				// Takes the first "o" collider the sphere returns, not the nearest. A non-matching
				// collider clears CLOSE only until a later match sets it and breaks out.
				DetectedObject = cars.gameObject;
				CLOSE = true;
				break;
			}
			CLOSE = false;
		}
	}
		
	private void ShootBall() {		
		// The blast effect uses the target's x and z at a fixed height and is destroyed after 1.5
		// seconds.
		bombPosition = new Vector3(DetectedObject.transform.position.x, 24.79208f, DetectedObject.transform.position.z);
		aEffectPref = GameObject.Instantiate(effectBomb, bombPosition, Quaternion.identity) as GameObject;
		Destroy(aEffectPref, 1.5f);
		
		// Splash damage: every "o"-tagged collider within 5 units of the target gets the message,
		// including the target itself.
		Collider[] roots = Physics.OverlapSphere(DetectedObject.transform.position, 5);
		foreach(Collider cars in roots) {				
			if(cars.tag.Substring(0, 1) == "o") {				
				cars.gameObject.SendMessage("TankDamegeTarget", 0.01f);				
			}
		}
	}
	
	// CALL BACK FUNCTION
	public void DamegeTarget() {
		// Each damage callback below differs only in the GameVar damage constant. DAMAGE turns on
		// the health bar from the first hit.
		DAMAGE = true;
		HP -= GameVar.DefenceUnitDamagedByOffenceMarineBullet;
		if(HP <= 0) {	
			// KILLSU		
			int killsu = PlayerPrefs.GetInt("killsu", 0);
			killsu = killsu+1;
			// The kill count is persisted in PlayerPrefs under "killsu", so it accumulates across
			// sessions.
			PlayerPrefs.SetInt("killsu", killsu);			
			
			// PVP			
			this.OnlyWorkInPvP();
			
			effectGonePref = GameObject.Instantiate(effectGone, transform.position, Quaternion.identity) as GameObject;
			Destroy(effectGonePref, 0.9f);
			// Deactivating at once stops Update, OnGUI and the firing loop; the object itself is
			// destroyed one second later.
			transform.gameObject.SetActive(false);
			Destroy(transform.gameObject, 1.0f);			
		}
	}
	
	// CALL BACK FUNCTION
	public void TankDamegeTarget() {
		// Same as DamegeTarget, using the tank-bullet damage.
		DAMAGE = true;
		HP -= GameVar.DefenceUnitDamagedByOffenceTankBullet;
		if(HP <= 0) {			
			// KILLSU
			int killsu = PlayerPrefs.GetInt("killsu", 0);
			killsu = killsu+1;
			PlayerPrefs.SetInt("killsu", killsu);
			
			// PVP			
			this.OnlyWorkInPvP();
			
			effectGonePref = GameObject.Instantiate(effectGone, transform.position, Quaternion.identity) as GameObject;
			Destroy(effectGonePref, 0.9f);
			transform.gameObject.SetActive(false);
			Destroy(transform.gameObject, 1.0f);			
		}
	}
	
	// CALL BACK FUNCTION
	public void GhostDamegeTarget() {
		// Same as DamegeTarget, using the ghost-bullet damage.
		DAMAGE = true;
		HP -= GameVar.DefenceUnitDamagedByOffenceGhostBullet;
		if(HP <= 0) {	
			// KILLSU		
			int killsu = PlayerPrefs.GetInt("killsu", 0);
			killsu = killsu+1;
			PlayerPrefs.SetInt("killsu", killsu);
			
			// PVP			
			this.OnlyWorkInPvP();
			
			effectGonePref = GameObject.Instantiate(effectGone, transform.position, Quaternion.identity) as GameObject;
			Destroy(effectGonePref, 0.9f);
			transform.gameObject.SetActive(false);
			Destroy(transform.gameObject, 1.0f);			
		}
	}
	
	// CALL BACK FUNCTION
	public void GoliatDamegeTarget() {
		// Same as DamegeTarget, using the goliat-bullet damage.
		DAMAGE = true;
		HP -= GameVar.DefenceUnitDamagedByOffenceGoliatBullet;
		if(HP <= 0) {		
			// KILLSU	
			int killsu = PlayerPrefs.GetInt("killsu", 0);
			killsu = killsu+1;
			PlayerPrefs.SetInt("killsu", killsu);
			
			// PVP			
			this.OnlyWorkInPvP();
			
			effectGonePref = GameObject.Instantiate(effectGone, transform.position, Quaternion.identity) as GameObject;
			Destroy(effectGonePref, 0.9f);
			transform.gameObject.SetActive(false);
			Destroy(transform.gameObject, 1.0f);			
		}
	}
	
	// CALL BACK FUNCTION
	public void NuclearDamegeTarget() {
		// Same as DamegeTarget, using the nuclear damage.
		DAMAGE = true;
		HP -= GameVar.DefenceUnitDamagedByOffenceNuclear;
		if(HP <= 0) {		
			// KILLSU	
			int killsu = PlayerPrefs.GetInt("killsu", 0);
			killsu = killsu+1;
			PlayerPrefs.SetInt("killsu", killsu);
			
			// PVP			
			this.OnlyWorkInPvP();
			
			effectGonePref = GameObject.Instantiate(effectGone, transform.position, Quaternion.identity) as GameObject;
			Destroy(effectGonePref, 0.9f);
			transform.gameObject.SetActive(false);
			Destroy(transform.gameObject, 1.0f);			
		}
	}
	
	// CALL BACK FUNCTION
	public void NinjaDamegeTarget() {
		// Same as DamegeTarget, using the ninja-bullet damage.
		DAMAGE = true;
		HP -= GameVar.DefenceUnitDamagedByOffenceNinjaBullet;
		if(HP <= 0) {			
			// KILLSU
			int killsu = PlayerPrefs.GetInt("killsu", 0);
			killsu = killsu+1;
			PlayerPrefs.SetInt("killsu", killsu);
			
			// PVP			
			this.OnlyWorkInPvP();
			effectGonePref = GameObject.Instantiate(effectGone, transform.position, Quaternion.identity) as GameObject;
			Destroy(effectGonePref, 0.9f);
			transform.gameObject.SetActive(false);
			Destroy(transform.gameObject, 1.0f);			
		}
	}
	
	// CALL BACK FUNCTION
	public void ElfDamegeTarget() {
		// Same as DamegeTarget, using the elf-bullet damage.
		DAMAGE = true;
		HP -= GameVar.DefenceUnitDamagedByOffenceElfBullet;
		if(HP <= 0) {			
			// KILLSU
			int killsu = PlayerPrefs.GetInt("killsu", 0);
			killsu = killsu+1;
			PlayerPrefs.SetInt("killsu", killsu);
			
			// PVP			
			this.OnlyWorkInPvP();
			effectGonePref = GameObject.Instantiate(effectGone, transform.position, Quaternion.identity) as GameObject;
			Destroy(effectGonePref, 0.9f);
			transform.gameObject.SetActive(false);
			Destroy(transform.gameObject, 1.0f);			
		}
	}
	
	private IEnumerator shoot() {
		while(true) {
			yield return new WaitForSeconds(2.8f);		
			// Checked only once per 2.8-second cycle. A shot takes another 0.05 seconds, so
			// consecutive shots are about 2.85 seconds apart.
			if(CLOSE == true && DetectedObject != null && SHOOT == true && GameVar.BATTE_START == true) {				
				ShootBall();
				// Posin is shifted 1 unit along world x for 0.05 seconds as recoil, then shifted
				// back.
				temp = new Vector3(Posin.transform.position.x-1, Posin.transform.position.y, Posin.transform.position.z);
				Posin.transform.position = temp;
							
				// A random spin makes each flash look different; the integer Range gives -360 to
				// 359 degrees.
				muzzleFlash.transform.localRotation *= Quaternion.Euler(0, 0, Random.Range(-360, 360));
				muzzleFlash.enabled = true;
				
				yield return new WaitForSeconds(0.05f);
				temp = new Vector3(Posin.transform.position.x+1, Posin.transform.position.y, Posin.transform.position.z);
				Posin.transform.position = temp;				
				muzzleFlash.enabled = false;
				audio.PlayOneShot(audioClipFire);				
			}
		}
	}	
	
	// DRAW ENERGY BAR
	private void OnGUI() {
		if(DAMAGE == true && GameVar.GameEnd == false) {
			// Sizes are scaled from a 1920x1080 layout, so one HP is one pixel at 1920 wide. With
			// HP_BG 200 on a 1280-wide screen the bar is about 133 px. The y value is flipped
			// because GUI origin is top-left and screen points are bottom-left.
			GUI.DrawTexture(new Rect(pos.x - Screen.width*100/1920, Screen.height - pos.y - Screen.height*115/1080, Screen.width*HP_BG*1/1920, Screen.height*10/1080), EnergyBlankTexture);
			// Green above a third of starting HP, red at or below it; with HP_BG 300 it turns red
			// at 100.
			if(HP > HP_BG/3) {			
				GUI.DrawTexture(new Rect(pos.x - Screen.width*100/1920, Screen.height - pos.y - Screen.height*115/1080, Screen.width*HP*1/1920, Screen.height*10/1080), EnergyGreenTexture);
			}
			else {
				GUI.DrawTexture(new Rect(pos.x - Screen.width*100/1920, Screen.height - pos.y - Screen.height*115/1080, Screen.width*HP*1/1920, Screen.height*10/1080), EnergyRedTexture);
			}	
		}
	}
	
	void OnTriggerEnter(Collider other) {
		// The length check keeps Substring from throwing on shorter names.
		if(other.gameObject.name.Length >= 13 && other.gameObject.name.Substring(0, 13) == "OLockBullet01") {	
			LockDownCircle.SetActive(true);
			LOCKDOWN = true;
			Destroy(other.transform.gameObject);
			Speed = 0;
			SHOOT = false;
			audio.PlayOneShot(audioClipLockDown);
			// The string form is used so StopCoroutine by name can cancel a running timer before
			// it restarts.
			StopCoroutine("LockDownDelay");
			StartCoroutine("LockDownDelay");
		}		
	}	
	
	
	private IEnumerator LockDownDelay() {
		// A new lock-down hit restarts this timer, so the tank is released that long after the
		// latest hit.
		yield return new WaitForSeconds(GameVar.GhostLockDownTime);	
		// Only SHOOT is restored here; Update sets Speed back on the next frame while chasing.
		SHOOT = true;
		LockDownCircle.SetActive(false);
		LOCKDOWN = false;
		this.StopCoroutine(this.LockDownDelay());	
	}	
	
	void OnTriggerStay(Collider other) {
        // Each step this nudges the overlapping object 0.01 units away from the tank's centre on z
        // and x separately. An object at x 5 beside a tank at x 3 moves to 5.01.
        if(other.gameObject.transform.position.z > t.position.z) {
            temp.x = other.gameObject.transform.position.x;
            temp.y = other.gameObject.transform.position.y;
            temp.z = other.gameObject.transform.position.z+0.01f;
            other.gameObject.transform.position = temp;
        }
        if(other.gameObject.transform.position.z < t.position.z) {
            temp.x = other.gameObject.transform.position.x;
            temp.y = other.gameObject.transform.position.y;
            temp.z = other.gameObject.transform.position.z-0.01f;
            other.gameObject.transform.position = temp;
        }
        if(other.gameObject.transform.position.x < t.position.x) {
            temp.x = other.gameObject.transform.position.x-0.01f;
            temp.y = other.gameObject.transform.position.y;
            temp.z = other.gameObject.transform.position.z;
            other.gameObject.transform.position = temp;
        }	
        if(other.gameObject.transform.position.x > t.position.x) {
            temp.x = other.gameObject.transform.position.x+0.01f;
            temp.y = other.gameObject.transform.position.y;
            temp.z = other.gameObject.transform.position.z;
            other.gameObject.transform.position = temp;
        }
    }	
	
	// PVP - KILL
	private void OnlyWorkInPvP() {		
		// Runs only when EnterPlanet is 0. Each kill removes 2 from the population, so a
		// population of 4 reaches zero after two kills and the victory dialog is shown.
		if(GameVar.EnterPlanet == 0) {
			GameVar.pvp_total_popul -= 2;
			if(GameVar.pvp_total_popul <= 0) {								
				GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(8);
			}
		}
	}
}
