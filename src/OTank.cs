/*
 * Drives an enemy tank that finds the nearest collider whose tag starts with "d" within 150 units,
 * drives toward it, and halts once any such collider is within TankFireRange. A looping coroutine
 * started in Start fires every 2.8 seconds while a target is close, the battle has started and the
 * tank is not locked down, and each shot damages a small area through SendMessage. Each damage
 * handler subtracts a GameVar amount from HP; at zero it lowers GameVar.AvalablePopul by 2, may
 * call Victory, spawns an effect and removes the tank. OnGUI draws a health bar after the first
 * hit, and a trigger from a bullet with a given name prefix freezes the tank for
 * GameVar.GhostLockDownTime.
 */
using UnityEngine;
using System.Collections;

public class OTank : MonoBehaviour {	
	/// <summary>
	/// Current target; while null, Update rescans with CheckDetectDistance every frame.
	/// </summary>
	private GameObject DetectedObject;
	private bool FIND = false;
	/// <summary>
	/// True while a "d" collider is within TankFireRange; Update then stops moving and shoot() may
	/// fire.
	/// </summary>
	private bool CLOSE = false;
	private Vector3 CurPosition;
	private float Speed;

	/// <summary>
	/// Radius used by CheckCloseDistance to decide when to stop and fire.
	/// </summary>
	float TankFireRange = 35f;
	
	public GameObject spPoint;
	private GameObject shot;
	
	private Vector3 temp;
	public Renderer muzzleFlash;
	private Vector3 bombPosition;
	public GameObject effectBomb;
	/// <summary>
	/// HP falls with each hit, while HP_BG keeps the starting value as the bar's full width and the
	/// base for the red threshold.
	/// </summary>
	private float HP = GameVar.OTankHP;
	private float HP_BG = GameVar.OTankHP;
	public GameObject Posin;
	private Vector3 pos;
	public Texture EnergyRedTexture;
	public Texture EnergyGreenTexture;
	
	public Texture EnergyBlankTexture;
	
	public AudioClip audioClipFire;
	public GameObject effectGone;
	
	private GameObject effectGonePref;
	private bool DAMAGE = false;
	
	public AudioClip audioClipLockDown;
	public GameObject SelectMark;
	private bool isFirst = true;
	private GameObject aEffectPref;
	/// <summary>
	/// Cleared during lockdown, which stops turning, moving and firing until LockDownDelay sets it
	/// back.
	/// </summary>
	private bool SHOOT = true;
	private Transform t;
	/// <summary>
	/// Distances are stored as whole units, rounded up, so colliders at 10.2 and 10.9 both count as
	/// 11.
	/// </summary>
	private int dist;
	private int min_dist;
	
	private Vector3 temp01;
	public GameObject LockDownCircle;
	//For Ghost's Lock Bullet
	[HideInInspector]
	public bool LOCKDOWN = false;
	
	void Start()
	{
		Speed=GameVar.OTankSpeed;
		muzzleFlash.enabled = false;
		StartCoroutine(shoot());
		t= transform;
	}

	void Update () 
	{
		// Computed every frame so OnGUI can place the health bar over the tank.
		pos = Camera.main.WorldToScreenPoint(transform.position);
		
		// Resetting isFirst lets the next scan seed min_dist from its first match instead of an
		// old distance.
		if(DetectedObject==null) {
			isFirst = true;
			CheckDetectDistance();
			CLOSE = false;
		}
		
		if(DetectedObject != null) {
			
			// This can also swap DetectedObject for whichever "d" collider it meets first within
			// range.
			CheckCloseDistance();
			
		}
		//For Game Start.
		if(GameVar.BATTE_START)
		{
			if(DetectedObject==null) return;			//If there is no target, it stops moving and shooting.
			
			if(FIND && CLOSE==false && DetectedObject!=null)
			{
				if(SHOOT) {
					transform.LookAt(DetectedObject.transform);
					Speed = GameVar.OTankSpeed;
				}
				else {
					// Zero speed keeps a locked-down tank in place even while it is still chasing.
					Speed = 0;
				}
				// MoveTowards never overshoots, so the tank ends exactly on the target's position
				// if it gets there.
				transform.position = Vector3.MoveTowards( transform.position, DetectedObject.transform.position, Speed* Time.deltaTime);
				
				
			}
			else {
				
				if(DetectedObject != null && SHOOT) {
					transform.LookAt(DetectedObject.transform);
				}
				// Within range the tank stands still and keeps facing the target unless locked
				// down.
				Speed = 0;
			}
		}
		
	}
	
	void CheckDetectDistance()
	{
		// Gathers every collider within 150 units; only those whose tag starts with "d" are
		// considered.
		Collider[] targetMarine = Physics.OverlapSphere(transform.position, 150);
		
		foreach(Collider col in targetMarine) {
			
			if(col.tag.Substring(0, 1) == "d") {
					dist = Mathf.Abs( Mathf.CeilToInt( Vector3.Distance(col.gameObject.transform.position, t.position) ) );
					
					if(isFirst) {			//find first
							min_dist = dist;
							isFirst = false;
						}
					
					// Using >= means a later collider at the same rounded distance replaces an
					// earlier one, e.g. 10.2 then 10.9 both give 11, so the second wins.
					if( min_dist >= dist ) {
						min_dist = dist;
						DetectedObject = col.gameObject;
						FIND = true;
					}
				}

		}
		
	}
	
	//Check target that almost close.
	void CheckCloseDistance()
	{
		// Takes the first matching collider in the array, not the nearest one.
		Collider[] targetMarine = Physics.OverlapSphere(transform.position, TankFireRange);
		
		foreach(Collider col in targetMarine) {
			
			if(col.tag.Substring(0, 1) == "d") {
				DetectedObject = col.gameObject;
				CLOSE = true;
				break;
			}
			// Runs for each non-matching collider before a match, so CLOSE ends false when nothing
			// matches; an empty array leaves CLOSE at its previous value.
			CLOSE = false;
		}
	}
	
	private void ShootBall() {
		// The blast effect is placed under the target's x and z at a fixed height and removed
		// after 1.5 seconds.
		bombPosition = new Vector3(DetectedObject.transform.position.x, 24.79208f, DetectedObject.transform.position.z);
		aEffectPref = (GameObject)Instantiate(effectBomb, bombPosition, Quaternion.identity);
		Destroy(aEffectPref, 1.5f);
		Collider[] targetMarine = Physics.OverlapSphere(DetectedObject.transform.position, 5);		//공격시 일정 지역에만 데미지륾 준다.
		
		foreach(Collider col in targetMarine) {
			
			if(col.tag.Substring(0, 1) == "d") {
				// Each "d" collider within 5 units of the target gets the message, not only the
				// target itself.
				col.gameObject.SendMessage("TankDamegeTarget", 0.01f);		//하드코딩되어있음
			}
		}
		
	}
	
	//you damaged...
	public void DamegeTarget() {
		
		DAMAGE = true;
		
		// Each handler below follows this same pattern and differs only in the GameVar amount
		// subtracted.
		HP -= GameVar.OffenceUnitDamagedByDefenceMarineBullet;
		
		// Example: with AvalablePopul at 2, this death brings it to 0 and calls Victory; planets
		// 15 to 18 pass 7, all others pass 2.
		if(HP <= 0) {											//GameObject is Destroy
			GameVar.AvalablePopul -= 2;
			if(GameVar.AvalablePopul <= 0)
			{
				if(GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18)
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
				else
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
			}
			
			effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
			Destroy(effectGonePref, 0.9f);
			// Deactivating hides the tank and stops its Update and coroutines at once, and the
			// object is destroyed a second later.
			transform.gameObject.SetActive(false);
			Destroy(transform.gameObject, 1.0f);

			
		}
	}
	
	public void TankDamegeTarget() {
		DAMAGE = true;
		
		HP -= GameVar.OffenceUnitDamagedByDefenceTankBullet;
		
		if(HP <= 0) {											//GameObject is Destroy
			GameVar.AvalablePopul -= 2;
			if(GameVar.AvalablePopul <= 0)
			{
				if(GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18)
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
				else
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
			}
			
			effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
			Destroy(effectGonePref, 0.9f);
			transform.gameObject.SetActive(false);
			Destroy(transform.gameObject, 1.0f);
			
			
		}
		
		
	}
	
	public void GoliatDamegeTarget() {
		DAMAGE = true;
		// On planet 12 the boss bullet amount is used instead of the Goliat amount.
		if(GameVar.EnterPlanet == 12)
			HP -= GameVar.OffenceUnitDamagedByDefenceBossBullet;
		else
			HP -= GameVar.OffenceUnitDamagedByDefenceGoliatBullet;
		
		if(HP <= 0) {											//GameObject is Destroy
			GameVar.AvalablePopul -= 2;
			if(GameVar.AvalablePopul <= 0)
			{
				if(GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18)
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
				else
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
			}
			
			effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
			Destroy(effectGonePref, 0.9f);
			transform.gameObject.SetActive(false);
			Destroy(transform.gameObject, 1.0f);
			
			
		}
	}
	
	public void NuclearDamegeTarget() {
		DAMAGE = true;
		HP -= GameVar.OffenceUnitDamagedByDefenceNuclear;
	
		if(HP <= 0) {											//GameObject is Destroy
			GameVar.AvalablePopul -= 2;
			if(GameVar.AvalablePopul <= 0)
			{
				if(GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18)
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
				else
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
			}
			
			effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
			Destroy(effectGonePref, 0.9f);
			transform.gameObject.SetActive(false);
			Destroy(transform.gameObject, 1.0f);
		}
	}
	
			public void NinjaDamegeTarget() {
		DAMAGE = true;
		
		HP -= GameVar.OffenceUnitDamagedByDefenceNinjaBullet;
	
		if(HP <= 0) {											//GameObject is Destroy
			GameVar.AvalablePopul -= 2;
			if(GameVar.AvalablePopul <= 0)
			{
				if(GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18)
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
				else
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
			}
			
			effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
			Destroy(effectGonePref, 0.9f);
			transform.gameObject.SetActive(false);
			Destroy(transform.gameObject, 1.0f);
		}
	}
	
	public void MineDamegeTarget() {
		DAMAGE = true;
		
		HP -= GameVar.OffenceUnitDamagedByDefenceMine;		//data table
		
		if(HP <= 0) {											//GameObject is Destroy
			GameVar.AvalablePopul -= 2;
			if(GameVar.AvalablePopul <= 0)
			{
				if(GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18)
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
				else
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
			}
			
			effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
			Destroy(effectGonePref, 0.9f);
			transform.gameObject.SetActive(false);
			Destroy(transform.gameObject, 1.0f);
		}
	}
	
	//고스트(Ghost)
	public void GhostDamegeTarget() {
		DAMAGE = true;
		
		HP -= GameVar.OffenceUnitDamagedByDefenceGhostBullet;		//data table
		
		if(HP <= 0) {											//GameObject is Destroy
			GameVar.AvalablePopul -= 2;
			if(GameVar.AvalablePopul <= 0)
			{
				if(GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18)
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
				else
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
			}
			
			effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
			Destroy(effectGonePref, 0.9f);
			transform.gameObject.SetActive(false);
			Destroy(transform.gameObject, 1.0f);
		}
	}
	
	//일프(Elf)
	public void ElfDamegeTarget() {
		DAMAGE = true;
		
		HP -= GameVar.OffenceUnitDamagedByDefenceElfBullet;		//data table
		
		if(HP <= 0) {											//GameObject is Destroy
			GameVar.AvalablePopul -= 2;
			if(GameVar.AvalablePopul <= 0)
			{
				if(GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18)
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
				else
					GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
			}
			
			effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
			Destroy(effectGonePref, 0.9f);
			transform.gameObject.SetActive(false);
			Destroy(transform.gameObject, 1.0f);
		}
	}
	
	//탱크가 타겟 마린을 공격할때 fire를 담당한다.
	IEnumerator shoot() {
			
			while(true) {
				
				// The wait comes before the checks, so the first shot can happen no earlier than
				// 2.8 seconds after Start.
				yield return new WaitForSeconds(2.8f);
				if(CLOSE==true && (DetectedObject!=null) && SHOOT && GameVar.BATTE_START) {
					ShootBall();
					
					// Shifts Posin 1 unit along world x for 0.05 seconds and then back, giving a
					// short recoil.
					temp = new Vector3(Posin.transform.position.x - 1f, Posin.transform.position.y, Posin.transform.position.z);
					Posin.transform.position = temp;

					// Random.Range with integers returns -360 to 359, giving the flash a random
					// roll each shot.
					muzzleFlash.transform.localRotation *= Quaternion.Euler(0,0, Random.Range(-360 , 360) );

					muzzleFlash.enabled = true;
					
					yield return new WaitForSeconds(0.05f);
					temp = new Vector3(Posin.transform.position.x + 1f, Posin.transform.position.y, Posin.transform.position.z);
					Posin.transform.position = temp;
					
					muzzleFlash.enabled = false;
					// The fire sound plays after the flash is hidden, at the end of the
					// 0.05-second recoil.
					audio.PlayOneShot(audioClipFire);
				}
			}

	}
	
	public void ShowSelectMark()
	{
		SelectMark.SetActive(true);
		// Stopping and restarting by name means repeated calls keep the mark on for 2 seconds
		// after the latest call.
		StopCoroutine("SelectMarkDelay");
		StartCoroutine("SelectMarkDelay");
		
	}
	
	IEnumerator SelectMarkDelay()
	{
		yield return new WaitForSeconds(2.0f);
		SelectMark.SetActive(false);
		StopCoroutine(SelectMarkDelay());
	}
	
	void OnGUI() {
			if(DAMAGE && !GameVar.GameEnd) {
				//Display Energy bar.
				GUI.DrawTexture(new Rect(pos.x - Screen.width*100/1920, Screen.height - pos.y - Screen.height*115/1080, Screen.width*HP_BG*1f/1920f  , Screen.height*10/1080), EnergyBlankTexture);
				// Example: if HP_BG were 300, the bar turns red at HP 100 or below; its width is
				// Screen.width*HP/1920, so 150 HP on a 1920-wide screen is 150 pixels.
				if(HP > HP_BG/3f) {
					GUI.DrawTexture(new Rect(pos.x - Screen.width*100/1920, Screen.height - pos.y  - Screen.height*115/1080, Screen.width*HP*1f/1920f  , Screen.height*10/1080), EnergyGreenTexture);
					
				}
				else {
				GUI.DrawTexture(new Rect(pos.x - Screen.width*100/1920, Screen.height - pos.y  - Screen.height*115/1080, Screen.width*HP*1f/1920f  , Screen.height*10/1080), EnergyRedTexture);
				}
		}
	}
	
	void OnTriggerEnter(Collider other) 
	{
		// The length check keeps Substring from throwing on names shorter than 13 characters.
		if(other.gameObject.name.Length >= 13 && other.gameObject.name.Substring(0, 13) == "DLockBullet01") {		//When Tank Hit On ghost's Lock Skill Bullet(200112)
			LockDownCircle.SetActive(true);
			LOCKDOWN = true;
			Destroy(other.transform.gameObject);													//Destroy ghost's bullet
			Speed = 0;
			SHOOT = false;
			audio.PlayOneShot(audioClipLockDown);
			// A new lock-down hit restarts the timer, so the lock lasts its full time from the
			// latest hit.
			StopCoroutine("LockDownDelay");
			StartCoroutine("LockDownDelay");
		}
	}
	
	IEnumerator LockDownDelay() {		
		// Speed is restored by Update on the first frame after SHOOT is set again.
		yield return new WaitForSeconds(GameVar.GhostLockDownTime);
		SHOOT = true;
		LockDownCircle.SetActive(false);
		LOCKDOWN = false;
		StopCoroutine(LockDownDelay());
	}
	
		/// <summary>
		/// Pushes any overlapping object away from the tank by 0.01 on z and on x for each call,
		/// depending on which side it lies; an object level with the tank on an axis is not moved
		/// on that axis.
		/// </summary>
		private void OnTriggerStay(Collider other) {
			if(other.gameObject.transform.position.z > t.position.z) {
				// temp is shared with shoot(), but each use rebuilds all three components before
				// assigning.
				temp.x = other.gameObject.transform.position.x;
				temp.y = other.gameObject.transform.position.y;
				temp.z = other.gameObject.transform.position.z + 0.01f;
				other.gameObject.transform.position = temp;
			}
			if(other.gameObject.transform.position.z < t.position.z) {
				temp.x = other.gameObject.transform.position.x;
				temp.y = other.gameObject.transform.position.y;
				temp.z = other.gameObject.transform.position.z - 0.01f;
				other.gameObject.transform.position = temp;
			}
			if(other.gameObject.transform.position.x < t.position.x) {
				temp.x = other.gameObject.transform.position.x - 0.01f;
				temp.y = other.gameObject.transform.position.y;
				temp.z = other.gameObject.transform.position.z;
				other.gameObject.transform.position = temp;
			}
			if(other.gameObject.transform.position.x > t.position.x) {
				temp.x = other.gameObject.transform.position.x + 0.01f;
				temp.y = other.gameObject.transform.position.y;
				temp.z = other.gameObject.transform.position.z;
				other.gameObject.transform.position = temp;
			}
			
		}
	
}
