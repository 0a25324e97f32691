/*
 * Drives a defending unit that hunts, shoots and takes damage. Update refreshes targeting first:
 * with no target, it picks the nearest object tagged "o…" within 150 units, then looks for one
 * within 50 to set CLOSE. During battle it runs toward the target, or stops and fires when close.
 * Attackers call the public *DamegeTarget methods, which lower HP; on death they record the kill,
 * update the PvP population and remove the unit, while OnGUI draws a health bar once the unit is
 * hit. A coroutine started in Start keeps trying a nuclear strike or a lockdown bullet.
 */
using UnityEngine;
using System.Collections;

public class DGhost : MonoBehaviour {
	
	GameObject DetectedObject;
	bool FIND;
	bool CLOSE;
	float GhostFireRange = 50.0f;
	float Speed;
	
	Vector3 pos;
	
	public Texture EnergyRedTexture;
	public Texture EnergyGreenTexture;
	public Texture EnergyBlankTexture;
	/// <summary>
	/// HP_BG keeps the starting HP as the full-health reference for the bar width and the one-third
	/// red threshold.
	/// </summary>
	float HP = GameVar.DGhostHP; 
	float HP_BG = GameVar.DGhostHP; 
	
	public GameObject effectGone;
	private GameObject effectGonePref;

	public AudioClip audioClipFire;
	
	bool DAMAGE;

	public GameObject spPoint;
	private GameObject shot;
	public GameObject bullet;
	
	public GameObject SelectMark;
	
	/// <summary>
	/// Reset to true whenever the target is lost, so the next scan seeds min_dist with its first
	/// candidate instead of a stale distance.
	/// </summary>
	bool isFirst=true;
	
	bool IsMagic;
	Transform t;
	
	int dist, min_dist;
	Vector3 temp;
	
	public GameObject Nuclear;
	public AudioClip audioClipWarningNuclear;	
	GameObject aTargetUnit;
	
	// Use this for initialization
	void Start () {		
		transform.gameObject.animation.Play("idle");
		Speed = GameVar.OGhostSpeed;
		t = transform;
		StartCoroutine(RandomShot());
	}
	
	// Update is called once per frame
	void Update () {
		pos = Camera.main.WorldToScreenPoint(transform.position);

		// A destroyed target also reads as null here, so a kill triggers a fresh nearest-target
		// scan.
		if(DetectedObject == null)
		{			
			isFirst=true; 
			CheckDetectDistance();
			CLOSE = false;
		}	

		// This may replace DetectedObject with whichever "o" object is found first within 50, not
		// necessarily the one being chased.
		if(DetectedObject != null)	{
			CheckCloseDistance();
		}
		
		// Targeting above runs even before battle; movement and attacks wait for BATTE_START.
		if(GameVar.BATTE_START){
		if(DetectedObject == null)
		{
			return;
		}
		
		// FIND is only ever set true in this class, so the idle branch is reached only before the
		// first target is found.
		if (FIND && !CLOSE) {
			transform.LookAt(DetectedObject.transform.position);
			if(!animation.IsPlaying("run")) {
				transform.gameObject.animation.Play("run");
			}	     
			Speed = GameVar.OGhostSpeed;
			transform.position = Vector3.MoveTowards(transform.position, DetectedObject.transform.position, Speed * Time.deltaTime);
		}		
		else if (FIND && CLOSE)
		{
			transform.LookAt(DetectedObject.transform.position);
			// Each time the clip is not playing, one sound and one damage message go out, so the
			// hit rate follows the clip length.
			if(!animation.IsPlaying("stand, attack single shot")) {
				audio.PlayOneShot(audioClipFire);
				transform.gameObject.animation.Play("stand, attack single shot");
				DetectedObject.SendMessage("GhostDamegeTarget", 0.01f);
			}
			// Speed is zeroed while attacking and restored from GameVar.OGhostSpeed as soon as the
			// unit chases again.
			Speed = 0;
		}
		else
		{
			if(!animation.IsPlaying("idle")) {
				transform.gameObject.animation.Play("idle");
			}	
		}
		}
	}
	
	/// <summary>
	/// Picks the nearest "o" object within 150 (50 + 100) using distances rounded up. Ties go to
	/// the later collider because of &gt;=. Example: 40.2 → 41 sets min and the target; 73 is
	/// skipped; 40.9 → 41 passes 41 &gt;= 41 and becomes the target.
	/// </summary>
	void CheckDetectDistance()
	{	
		Collider[] cols = Physics.OverlapSphere(transform.position, GhostFireRange + 100);
		foreach (Collider col in cols)
		{
			if(col.tag.Substring(0, 1) == "o") 
			{
				dist = Mathf.Abs(Mathf.CeilToInt(Vector3.Distance(col.gameObject.transform.position, t.position)));
				
				if (isFirst)
				{
					min_dist = dist;
					isFirst = false;
				}

				if (min_dist >= dist)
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
		// CLOSE becomes true on the first "o" object within 50. With no colliders at all, the loop
		// never runs and CLOSE keeps its value.
		Collider[] cols = Physics.OverlapSphere(transform.position, GhostFireRange);
		foreach (Collider col in cols)
		{
			if(col.tag.Substring(0, 1) == "o") 
			{
				DetectedObject = col.gameObject;			
				CLOSE = true;
				break;
			}
			else
				CLOSE = false;
		}			
	}
	
	/// <summary>
	/// Each of the eight damage handlers differs only in the GameVar amount subtracted. DAMAGE
	/// makes OnGUI start drawing the bar.
	/// </summary>
	public void DamegeTarget() {
		DAMAGE = true;
		HP -= GameVar.DefenceUnitDamagedByOffenceMarineBullet;
		// Any overshoot also kills: HP 5 minus damage 8 leaves -3. The kill count is kept across
		// sessions in PlayerPrefs under "killsu". Deactivating stops Update and collisions at
		// once, and the object is destroyed 1 s later.
		if(HP <= 0) {
			int killsu = PlayerPrefs.GetInt("killsu",0);
			killsu++;
			PlayerPrefs.SetInt("killsu", killsu);
			OnlyWorkInPvP();
			effectGonePref = (GameObject)Instantiate (effectGone, transform.position, Quaternion.identity);
			Destroy(effectGonePref, 0.9f);
			transform.gameObject.SetActive(false);
			Destroy(transform.gameObject, 1.0f);
		}
	}
	
	public void TankDamegeTarget() {
		DAMAGE = true;
		HP -= GameVar.DefenceUnitDamagedByOffenceTankBullet;
		if(HP <= 0) {
			int killsu = PlayerPrefs.GetInt("killsu",0);
			killsu++;
			PlayerPrefs.SetInt("killsu", killsu);
			OnlyWorkInPvP();
			effectGonePref = (GameObject)Instantiate (effectGone, transform.position, Quaternion.identity);
			Destroy(effectGonePref, 0.9f);
			transform.gameObject.SetActive(false);
			Destroy(transform.gameObject, 1.0f);
		}
	}	
	
	public void GhostDamegeTarget() {
		DAMAGE = true;
		HP -= GameVar.DefenceUnitDamagedByOffenceGhostBullet;
		if(HP <= 0) {
			int killsu = PlayerPrefs.GetInt("killsu",0);
			killsu++;
			PlayerPrefs.SetInt("killsu", killsu);
			OnlyWorkInPvP();
			effectGonePref = (GameObject)Instantiate (effectGone, transform.position, Quaternion.identity);
			Destroy(effectGonePref, 0.9f);
			transform.gameObject.SetActive(false);
			Destroy(transform.gameObject, 1.0f);
		}
	}
	
	public void GoliatDamegeTarget() {
		DAMAGE = true;
		HP -= GameVar.DefenceUnitDamagedByOffenceGoliatBullet;
		if(HP <= 0) {
			int killsu = PlayerPrefs.GetInt("killsu",0);
			killsu++;
			PlayerPrefs.SetInt("killsu", killsu);
			OnlyWorkInPvP();
			effectGonePref = (GameObject)Instantiate (effectGone, transform.position, Quaternion.identity);
			Destroy(effectGonePref, 0.9f);
			transform.gameObject.SetActive(false);
			Destroy(transform.gameObject, 1.0f);
		}
	}
	
	public void NuclearDamegeTarget() {
		DAMAGE = true;
		HP -= GameVar.DefenceUnitDamagedByOffenceNuclear;
		if(HP <= 0) {
			int killsu = PlayerPrefs.GetInt("killsu",0);
			killsu++;
			PlayerPrefs.SetInt("killsu", killsu);
			OnlyWorkInPvP();
			effectGonePref = (GameObject)Instantiate (effectGone, transform.position, Quaternion.identity);
			Destroy(effectGonePref, 0.9f);
			transform.gameObject.SetActive(false);
			Destroy(transform.gameObject, 1.0f);
		}
	}
	
	public void NinjaDamegeTarget() {
		DAMAGE = true;
		HP -= GameVar.DefenceUnitDamagedByOffenceNinjaBullet;
		if(HP <= 0) {
			int killsu = PlayerPrefs.GetInt("killsu",0);
			killsu++;
			PlayerPrefs.SetInt("killsu", killsu);
			OnlyWorkInPvP();
			effectGonePref = (GameObject)Instantiate (effectGone, transform.position, Quaternion.identity);
			Destroy(effectGonePref, 0.9f);
			transform.gameObject.SetActive(false);
			Destroy(transform.gameObject, 1.0f);
		}
	}
	
	public void CyonicStormDamegeTarget() {
		DAMAGE = true;
		HP -= GameVar.DefenceUnitDamagedByOffenceTemplerCyonicStorm;
		if(HP <= 0) {
			int killsu = PlayerPrefs.GetInt("killsu",0);
			killsu++;
			PlayerPrefs.SetInt("killsu", killsu);
			OnlyWorkInPvP();
			effectGonePref = (GameObject)Instantiate (effectGone, transform.position, Quaternion.identity);
			Destroy(effectGonePref, 0.9f);
			transform.gameObject.SetActive(false);
			Destroy(transform.gameObject, 1.0f);
		}
	}
	
	public void ElfDamegeTarget() {
		DAMAGE = true;
		HP -= GameVar.DefenceUnitDamagedByOffenceElfBullet;
		if(HP <= 0) {
			int killsu = PlayerPrefs.GetInt("killsu",0);
			killsu++;
			PlayerPrefs.SetInt("killsu", killsu);
			OnlyWorkInPvP();
			effectGonePref = (GameObject)Instantiate (effectGone, transform.position, Quaternion.identity);
			Destroy(effectGonePref, 0.9f);
			transform.gameObject.SetActive(false);
			Destroy(transform.gameObject, 1.0f);
		}
	}

	/// <summary>
	/// Each call starts its own 2-second timer. Calls at t=0 and t=1.5 hide the mark at t=2.0
	/// through the first timer.
	/// </summary>
	public void ShowSelectMark(){
		SelectMark.SetActive(true);
		StartCoroutine(SelectMarkDelay());
	}
	
	IEnumerator SelectMarkDelay(){
		yield return new WaitForSeconds(2.0f);
		SelectMark.SetActive(false);
		StopCoroutine(SelectMarkDelay());
	}

	void OnGUI()
	{		
		if( DAMAGE && !GameVar.GameEnd)
		{					
			// The layout is scaled from a 1920×1080 reference, and GUI y is flipped because screen
			// points start at the bottom left. The integer terms truncate: at 1280 wide,
			// 1280*35/1920 gives 23. The width is HP reference pixels, so a bar with HP_BG 100 is
			// about 66.7 px wide at 1280.
			GUI.DrawTexture(new Rect(pos.x - (Screen.width*35/1920), Screen.height-pos.y-(Screen.height*65/1080), Screen.width*HP_BG*1.0f/1920.0f, Screen.height*10/1080), EnergyBlankTexture);
			// Green above one third of full health, red at or below it. Example: HP_BG 90 turns
			// red at HP 30.
			if(HP > HP_BG/3) {
				GUI.DrawTexture(new Rect(pos.x - (Screen.width*35/1920), Screen.height-pos.y-(Screen.height*65/1080), Screen.width*HP*1.0f/1920.0f, Screen.height*10/1080), EnergyGreenTexture);
			}
			else {			
				GUI.DrawTexture(new Rect(pos.x - (Screen.width*35/1920), Screen.height-pos.y-(Screen.height*65/1080), Screen.width*HP*1.0f/1920.0f, Screen.height*10/1080), EnergyRedTexture);
			}			
		}
	}
	
	public bool getIsMagic()
	{
		return IsMagic;
	}
	
	/// <summary>
	/// Overlapping calls each start a timer, and the earliest one to expire clears IsMagic.
	/// </summary>
	public void setIsMagic()
	{
		IsMagic = true;
		StartCoroutine(CoolTimer());
	}
	
	IEnumerator CoolTimer()
	{
		yield return new WaitForSeconds(GameVar.cooltime);
		IsMagic = false;
	}
	
	/// <summary>
	/// On every physics step of contact, the other object is nudged 0.01 away from this unit on z
	/// and on x separately, leaving y alone. An equal coordinate is not moved on that axis.
	/// Example: other (3,0,-2), this (5,0,0) ends at (2.99,0,-2.01).
	/// </summary>
	void OnTriggerStay(Collider other){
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
	
	IEnumerator RandomShot()
	{
		while(true)
		{
			// The wait is a random float between 4.2 and 5.8 seconds. The integer Random.Range
			// excludes its maximum, so only 0 or 1 is picked.
			yield return new WaitForSeconds(Random.Range(4.2f,5.8f));
			switch(Random.Range(0,2))
			{
				case  0:LaunchNuclear(); break;
				case  1:LaunchLockDown(); break;
				default: break;
			}
		}
	}
	
	void LaunchNuclear()
	{
		if(GameVar.BATTE_START) {
			Collider[] cols = Physics.OverlapSphere(transform.position, 150);
			foreach (Collider col in cols)
			{
				if(col.tag.Substring(0, 1) == "o") 
				{
					// The strike falls from 50 above the first attacker within 150 units; with
					// none in reach, nothing is launched.
					Vector3 strike;
					strike.x = col.gameObject.transform.position.x;
					strike.y = 50;
					strike.z = col.gameObject.transform.position.z;
					Instantiate(Nuclear, strike, Nuclear.transform.rotation);
					audio.PlayOneShot(audioClipWarningNuclear);
					break;
				}
			}
		}
	}	
	
	void LaunchLockDown()
	{
		if(GameVar.BATTE_START) {
			Collider[] cols = Physics.OverlapSphere(transform.position, 150);
			foreach (Collider col in cols)
			{
				// Tags of five characters or fewer are skipped, which also keeps Substring(0, 5)
				// from throwing.
				if(col.transform.tag.Length > 5) {
					if(col.transform.tag.Substring(0, 5) == "otank" || col.transform.tag.Substring(0, 5) == "ogoli" ) 
					{
						aTargetUnit = col.gameObject;
						// Units already locked down are passed over, so the first tank or goliath
						// not yet locked gets the bullet.
						if(col.transform.tag.Substring(0, 5) == "ogoli" && aTargetUnit.GetComponent<OGoliat>().LOCKDOWN) {
							continue;
						}
						if(col.transform.tag.Substring(0, 5) == "otank" && aTargetUnit.GetComponent<OTank>().LOCKDOWN) {
							continue;
						}
						ShootLockBullet(aTargetUnit);
						break;
					}
				}
			}
		}
	}
	
	void ShootLockBullet(GameObject target)
	{
		shot = Instantiate(bullet, spPoint.transform.position, Quaternion.identity) as GameObject;
		// The velocity is set directly, not as a force: 90 units per second toward where the
		// target stood at launch, with no later steering.
		shot.rigidbody.velocity = (target.transform.position-shot.transform.position).normalized * 90;
	}
	
	void OnlyWorkInPvP()
	{
		// When EnterPlanet is 0, each death removes 2 from pvp_total_popul. Starting at 6, the
		// third death brings it to 0 and calls Victory on the "DialogObj" dialog.
		if(GameVar.EnterPlanet == 0)
		{
			GameVar.pvp_total_popul-=2;
			if(GameVar.pvp_total_popul<=0)
				GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(8);
		}
	}	
}
