/*
 * Runs a unit that finds the nearest collider whose tag starts with "o" within 150 units, walks
 * toward it, and stops once such a collider is within TemplerFireRange. Update runs the two
 * distance checks, which write DetectedObject, FIND and CLOSE, and then uses those three fields to
 * pick walking, holding or idling. In parallel, LaunchStorm wakes every few seconds to drop a
 * storm on a nearby unit and damage every matching collider around that spot. Incoming hits arrive
 * through the public damage methods, which lower HP; OnGUI reads HP to draw a health bar at the
 * screen position that Update stores in pos.
 */
using UnityEngine;
using System.Collections;

public class DTempler : MonoBehaviour {
	/// <summary>
	/// Current target. Unity's null check turns true once the target is destroyed, which starts a
	/// fresh search in Update.
	/// </summary>
	private GameObject DetectedObject;
	/// <summary>
	/// FIND is only ever set to true in this class. CLOSE is recomputed each frame while a target
	/// exists and is cleared whenever the target is lost.
	/// </summary>
	private bool FIND;
	private bool CLOSE;
	private float Speed; 
	/// <summary>
	/// The unit stops walking inside this radius; targets are first sought in a larger 150-unit
	/// sphere.
	/// </summary>
	private float TemplerFireRange = 50;
	/// <summary>
	/// Screen position of the unit, recomputed each Update for OnGUI; LaunchStorm also writes world
	/// coordinates into it as scratch.
	/// </summary>
	private Vector3 pos;
	public Texture EnergyRedTexture;
	public Texture EnergyGreenTexture;
	public Texture EnergyBlankTexture;
	public GameObject effectGone;
	private GameObject effectGonePref;
	/// <summary>
	/// HP falls with each hit, while HP_BG keeps the starting value, which sets the full bar width
	/// and the one-third red threshold.
	/// </summary>
	float HP = GameVar.DTemplerHP;
	float HP_BG = GameVar.DTemplerHP;
	bool DAMAGE;
	public GameObject SelectMark;
	/// <summary>
	/// True while the storm cooldown runs; setIsMagic sets it and CoolTimer clears it.
	/// </summary>
	bool IsMagic = false;
	Transform t;
	/// <summary>
	/// Whole-unit distances for the nearest-target search; isFirst makes the first match seed
	/// min_dist.
	/// </summary>
	int dist;
	int min_dist;
	Vector3 temp;
	bool isFirst = true;
	public GameObject effectCyonicStorm;
	public AudioClip audioClipCyonicStorm;
	GameObject TargettingUnit;
	// Use this for initialization
	void Start () {	
		Speed = GameVar.OTemplerSpeed; 
		t = gameObject.transform;
		// This loop runs until the object is deactivated on death.
		StartCoroutine (LaunchStorm());
	}
	
	// Update is called once per frame
	void Update () {
		pos = Camera.main.WorldToScreenPoint(transform.position);
		
		// With no target, search again from a fresh minimum and clear CLOSE; a target found here
		// is range-checked in the same frame.
		if(DetectedObject == null){
			isFirst = true;
			CheckDetectDistance();
			CLOSE = false;
		}
		if(DetectedObject != null){
			CheckCloseDistance();
		}
				
		// Targets are tracked before the battle starts, but movement and animation wait for
		// GameVar.BATTE_START.
		if(GameVar.BATTE_START)
		{
		if(DetectedObject == null)
		{
		return;
		}
		
		if(FIND & !CLOSE){
			transform.LookAt(DetectedObject.transform);
			// Walk and idle clips are not started while Magic Attack2 plays, so the storm
			// animation finishes first.
			if((!animation.IsPlaying("Magic Attack2")) &&(!animation.IsPlaying("Walk")))
			{
			transform.gameObject.animation.Play("Walk");
			}
			Speed = GameVar.OTemplerSpeed;
			// MoveTowards never passes the target position; at a speed of 10 and 0.02 s per frame
			// the unit advances 0.2 units.
			transform.position = Vector3.MoveTowards(transform.position, DetectedObject.transform.position, Speed*Time.deltaTime);
			}
		else if(FIND & CLOSE){
			transform.LookAt(DetectedObject.transform);		
			Speed = 0;
			transform.LookAt(DetectedObject.transform);
			if((!animation.IsPlaying("Magic Attack2")) &&(!animation.IsPlaying("Idle1")))
			{
			transform.gameObject.animation.Play("Idle1");
			}
			Speed = 0;
			}
		else
		{
		if((!animation.IsPlaying("Idle1")) &&(!animation.IsPlaying("Magic Attack2")))
			{
			transform.gameObject.animation.Play("Idle1");
			}
			}
		}
	}
	
	void CheckDetectDistance() {
		// Any match at an equal or smaller distance replaces the target, so ties go to the later
		// collider. Distances are rounded up, so 12.3 becomes 13.
		Collider[] cols = Physics.OverlapSphere(transform.position, 150);
		foreach(Collider hit in cols){			
			if(hit.tag.Substring(0,1) == "o"){
		
					dist = Mathf.Abs(Mathf.CeilToInt(Vector3.Distance(hit.gameObject.transform.position, t.position)));
					if(isFirst) {
						min_dist = dist;
						isFirst = false;
					}
					if(min_dist >= dist) {
						min_dist = dist;
						DetectedObject = hit.gameObject; 
						FIND = true;
					}
			}
		}
	}
	
	void CheckCloseDistance() {
		// Takes the first "o"-tagged collider within range, which need not be the nearest. Each
		// non-matching collider before it resets CLOSE, and an empty result leaves CLOSE as it
		// was.
		Collider[] cols = Physics.OverlapSphere(transform.position, TemplerFireRange);
		foreach(Collider hit in cols){			
			if(hit.tag.Substring(0,1) == "o"){
				DetectedObject = hit.gameObject;
				CLOSE = true;
				break;
				}
			CLOSE = false;
		}
	}
	
	/// <summary>
	/// At zero HP or below, adds one to the stored "killsu" count, updates the PvP population, and
	/// shows effectGone for 0.9 s. It then deactivates the unit, which stops Update, OnGUI and
	/// coroutines, and destroys it after one second.
	/// </summary>
	public void DamegeTarget() {
			DAMAGE = true;
			HP -= GameVar.DefenceUnitDamagedByOffenceMarineBullet;
			
			if(HP <= 0){
				int numOKilled = PlayerPrefs.GetInt("killsu", 0);
				numOKilled++;
				PlayerPrefs.SetInt ("killsu", numOKilled);
				OnlyWorkInPvP();
				effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
				Destroy(effectGonePref, 0.9f);
				transform.gameObject.SetActive(false);
				Destroy(transform.gameObject, 1.0f);
			}
	}
	
	/// <summary>
	/// Same death handling as DamegeTarget, with the tank damage amount.
	/// </summary>
	public void TankDamegeTarget() {
			DAMAGE = true;
			HP -= GameVar.DefenceUnitDamagedByOffenceTankBullet;
			
			if(HP <= 0){
				int numOKilled = PlayerPrefs.GetInt("killsu", 0);
				numOKilled++;
				PlayerPrefs.SetInt ("killsu", numOKilled);
				OnlyWorkInPvP();
				effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
				Destroy(effectGonePref, 0.9f);
				transform.gameObject.SetActive(false);
				Destroy(transform.gameObject, 1.0f);
			}
	}
	
	/// <summary>
	/// Same death handling, with the ghost damage amount.
	/// </summary>
	public void GhostDamegeTarget() {
			DAMAGE = true;
			HP -= GameVar.DefenceUnitDamagedByOffenceGhostBullet;
			
			if(HP <= 0){
				int numOKilled = PlayerPrefs.GetInt("killsu", 0);
				numOKilled++;
				PlayerPrefs.SetInt ("killsu", numOKilled);
				OnlyWorkInPvP();
				effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
				Destroy(effectGonePref, 0.9f);
				transform.gameObject.SetActive(false);
				Destroy(transform.gameObject, 1.0f);
			}
	}
	
	/// <summary>
	/// Same death handling, with the goliat damage amount.
	/// </summary>
	public void GoliatDamegeTarget() {
			DAMAGE = true;
			HP -= GameVar.DefenceUnitDamagedByOffenceGoliatBullet;
			
			if(HP <= 0){
				int numOKilled = PlayerPrefs.GetInt("killsu", 0);
				numOKilled++;
				PlayerPrefs.SetInt ("killsu", numOKilled);
				OnlyWorkInPvP();
				effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
				Destroy(effectGonePref, 0.9f);
				transform.gameObject.SetActive(false);
				Destroy(transform.gameObject, 1.0f);
			}
	}
	/// <summary>
	/// Same death handling, with the nuclear damage amount.
	/// </summary>
	public void NuclearDamegeTarget() {
			DAMAGE = true;
			HP -= GameVar.DefenceUnitDamagedByOffenceNuclear;
			if(HP <= 0){
				int numOKilled = PlayerPrefs.GetInt("killsu", 0);
				numOKilled++;
				PlayerPrefs.SetInt ("killsu", numOKilled);
				OnlyWorkInPvP();
				effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
				Destroy(effectGonePref, 0.9f);
				transform.gameObject.SetActive(false);
				Destroy(transform.gameObject, 1.0f);
			}
	}
	
	/// <summary>
	/// Same death handling, with the ninja damage amount.
	/// </summary>
	public void NinjaDamegeTarget() {
			DAMAGE = true;
			HP -= GameVar.DefenceUnitDamagedByOffenceNinjaBullet;
			
			if(HP <= 0){
				int numOKilled = PlayerPrefs.GetInt("killsu", 0);
				numOKilled++;
				PlayerPrefs.SetInt ("killsu", numOKilled);
				OnlyWorkInPvP();
				effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
				Destroy(effectGonePref, 0.9f);
				transform.gameObject.SetActive(false);
				Destroy(transform.gameObject, 1.0f);
			}
	}
	/// <summary>
	/// Same death handling; LaunchStorm reaches this method through SendMessage.
	/// </summary>
	public void CyonicStormDamegeTarget() {
			DAMAGE = true;
			HP -= GameVar.DefenceUnitDamagedByOffenceTemplerCyonicStorm;
			
			if(HP <= 0){
				int numOKilled = PlayerPrefs.GetInt("killsu", 0);
				numOKilled++;
				PlayerPrefs.SetInt ("killsu", numOKilled);
				OnlyWorkInPvP();
				effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
				Destroy(effectGonePref, 0.9f);
				transform.gameObject.SetActive(false);
				Destroy(transform.gameObject, 1.0f);
			}
	}
	
	/// <summary>
	/// Same death handling, with the elf damage amount.
	/// </summary>
	public void ElfDamegeTarget() {
			DAMAGE = true;
			HP -= GameVar.DefenceUnitDamagedByOffenceElfBullet;
			
			if(HP <= 0){
				int numOKilled = PlayerPrefs.GetInt("killsu", 0);
				numOKilled++;
				PlayerPrefs.SetInt ("killsu", numOKilled);
				OnlyWorkInPvP();
				effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
				Destroy(effectGonePref, 0.9f);
				transform.gameObject.SetActive(false);
				Destroy(transform.gameObject, 1.0f);
			}
	}
	

	
	/// <summary>
	/// A second call within two seconds starts another timer, and the first timer still hides the
	/// marker when it ends.
	/// </summary>
	public void ShowSelectMark() {
		SelectMark.SetActive(true);
		StartCoroutine(SelectMarkDelay());
	}
	
	IEnumerator SelectMarkDelay() {
		yield return new WaitForSeconds(2.0f);
		SelectMark.SetActive(false);
		StopCoroutine(SelectMarkDelay());
	}
	
	void OnGUI(){
		// The bar appears only after the first hit and hides once the game ends.
		if(DAMAGE && !GameVar.GameEnd) {
			// Sizes are in 1920x1080 reference pixels scaled to the screen, and Screen.height -
			// pos.y flips to GUI coordinates, which start at the top. The offsets use integer
			// division, so at a width of 1280 the left shift is 1280*35/1920 = 23 pixels.
			GUI.DrawTexture(new Rect(pos.x - Screen.width*35/1920, Screen.height - pos.y - Screen.height*65/1080, Screen.width*HP_BG*1.0f/1920, Screen.height*10/1080), EnergyBlankTexture);
			// With HP_BG 90, the bar turns red at 30 HP.
			if(HP > HP_BG/3) {
				GUI.DrawTexture(new Rect(pos.x - Screen.width*35/1920, Screen.height - pos.y - Screen.height*65/1080, Screen.width*HP*1.0f/1920, Screen.height*10/1080), EnergyGreenTexture);
			}
			else {
				GUI.DrawTexture(new Rect(pos.x - Screen.width*35/1920, Screen.height - pos.y - Screen.height*65/1080, Screen.width*HP*1.0f/1920, Screen.height*10/1080), EnergyRedTexture);
			}
		}
	}			
	
	/// <summary>
	/// Stops other clips and plays Magic Attack2 at eight times speed, unless it is already
	/// playing.
	/// </summary>
	public void CyonicStorm() {
		if(!animation.IsPlaying("Magic Attack2")) {
			animation.Stop();
			transform.gameObject.animation["Magic Attack2"].speed = 8;
			transform.gameObject.animation.Play("Magic Attack2");
		}
	}
	
	public bool getIsMagic(){
		return IsMagic;
	}
	
	/// <summary>
	/// Each call adds its own timer, and the earliest timer to finish clears IsMagic.
	/// </summary>
	public void setIsMagic(){
		IsMagic = true;
		StartCoroutine(CoolTimer());
	}
	
	IEnumerator CoolTimer() {
		yield return new WaitForSeconds(GameVar.cooltime);
		IsMagic = false;
	}
	
	/// <summary>
	/// While the overlap lasts, each physics step pushes the other collider 0.01 units away on x
	/// and z wherever their positions differ; y is left unchanged.
	/// </summary>
	void OnTriggerStay(Collider other) {
		if(other.gameObject.transform.position.z > t.position.z){
			temp.x = other.gameObject.transform.position.x;
			temp.y = other.gameObject.transform.position.y;
			temp.z = other.gameObject.transform.position.z + 0.01f;
			other.gameObject.transform.position = temp;
		}
		if(other.gameObject.transform.position.z < t.position.z){
			temp.x = other.gameObject.transform.position.x;
			temp.y = other.gameObject.transform.position.y;
			temp.z = other.gameObject.transform.position.z - 0.01f;
			other.gameObject.transform.position = temp;
		}
		if(other.gameObject.transform.position.x < t.position.x){
			temp.x = other.gameObject.transform.position.x - 0.01f;
			temp.y = other.gameObject.transform.position.y;
			temp.z = other.gameObject.transform.position.z;
			other.gameObject.transform.position = temp;
		}
		if(other.gameObject.transform.position.x > t.position.x){
			temp.x = other.gameObject.transform.position.x + 0.01f;
			temp.y = other.gameObject.transform.position.y;
			temp.z = other.gameObject.transform.position.z;
			other.gameObject.transform.position = temp;
		}
	}
	
	IEnumerator LaunchStorm() {
		while(true) {
			// Waits 6.5 to 8.5 seconds between storm attempts, even before the battle starts.
			yield return new WaitForSeconds(Random.Range(6.5f, 8.5f));
			if(GameVar.BATTE_START) {
				
				if((!animation.IsPlaying("Idle1"))&&(!animation.IsPlaying("Walk"))&&(!animation.IsPlaying("Magic Attack2"))) {
					transform.gameObject.animation.Play("Idle1");
				}

				// The first collider whose tag matches one of the four prefixes becomes the storm
				// centre, and the break limits each cycle to one storm.
				Collider[] colliders = Physics.OverlapSphere(transform.position, 150);
				foreach(Collider hit in colliders){
					// The length check guards every prefix comparison.
					if(hit.transform.tag.Length >= 5 && (hit.tag.Substring(0, 5) == "omari" || 
					   hit.tag.Substring(0, 5) == "oghos" || 
					   hit.tag.Substring(0, 5) == "oninj" || 
					   hit.tag.Substring(0, 5) == "otemp")) {
						TargettingUnit = hit.gameObject;
						
						pos.x = hit.gameObject.transform.position.x;
						// The damage sphere is centred at height 24, so it reaches only colliders
						// within 8 units of that raised point.
						pos.y = 24;
						pos.z = hit.gameObject.transform.position.z;
						Instantiate(effectCyonicStorm, pos, Quaternion.identity);
						audio.PlayOneShot(audioClipCyonicStorm);
						Collider[] cols = Physics.OverlapSphere(pos, 8);
						foreach(Collider col in cols){			
							if(col.transform.tag.Length >=5 && (col.tag.Substring(0, 5) == "omari" || 
								col.tag.Substring(0, 5) == "oghos" || 
								col.tag.Substring(0, 5) == "oninj" || 
								col.tag.Substring(0, 5) == "otemp")) {
								// Reaches every component on the hit object that has a
								// CyonicStormDamegeTarget method.
								col.gameObject.SendMessage("CyonicStormDamegeTarget", 0.01f);
							}
						}
						break;
					}
				}
			}
		}
	}
	
	void OnlyWorkInPvP(){
		// Each death removes two from pvp_total_popul. Starting from 4, the second death reaches 0
		// and calls Victory(8) on the Dialog of the object named DialogObj.
		if(GameVar.EnterPlanet == 0) {
			GameVar.pvp_total_popul -= 2;
			if(GameVar.pvp_total_popul <= 0){
				GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(8);
			}				
		}
	}
}
