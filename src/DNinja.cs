/*
 * A defending unit picks the nearest collider with an o-prefixed tag within 150 units and, once
 * the battle starts, runs at it or attacks it when within NinjaFireRange. The attack animation
 * calls OnAttackAnimationEvent, which sends NinjaDamegeTarget to the target. Incoming hits arrive
 * through the *DamegeTarget methods. Each one subtracts its own GameVar amount from HP and, at
 * zero or below, counts a kill, updates the PvP population, spawns effectGone and removes the
 * unit. OnGUI draws a health bar from the first hit on, and OnTriggerStay pushes overlapping
 * objects away.
 */
using UnityEngine;

public class DNinja : MonoBehaviour {
	private float NinjaFireRange=2f;
	private GameObject DetectedObject;
	private bool FIND;
	private bool CLOSE;
	private Vector3 CurPosition;
	private float Speed;
	/// <summary>
	/// HP_BG keeps the starting HP as the full bar width and the one-third colour threshold.
	/// </summary>
	private float HP=GameVar.DNinjaHP;
	private Vector3 pos;
	private float HP_BG=GameVar.DNinjaHP;
	
	public Texture EnergyRedTexture;
	public Texture EnergyGreenTexture;
	public Texture EnergyBlankTexture;
	public GameObject effectGone;
	private GameObject effectGonePref;
	public AudioClip audioClipFire;
	private bool DAMAGE=false;
	private Transform t;
	
	void Start () {
		transform.gameObject.animation.Play("idle");
		Speed=GameVar.ONinjaSpeed;
		t=transform;
	}
	
	void Update () {
		pos = Camera.main.WorldToScreenPoint(transform.position);
		
		// isFirst is reset so the next scan seeds min_dist from its first candidate; CLOSE is
		// cleared because there is no target to be close to.
		if(DetectedObject==null) {isFirst=true;
			CheckDetectDistance(); CLOSE=false; }
		
		if(DetectedObject!=null){ 
			// Can replace the target chosen by distance with whichever o-tagged collider the
			// fire-range sphere lists first.
			CheckCloseDistance();
		}
		
		if(GameVar.BATTE_START==true){
		// Detection above runs before the battle starts too, so a target is already chosen when it
		// begins.
		if(DetectedObject==null) return;
		if(FIND==true && CLOSE==false){
			transform.LookAt(DetectedObject.transform);
			if(!animation.IsPlaying("run")){
				transform.gameObject.animation.Play("run");
			}
			Speed=GameVar.ONinjaSpeed;
			transform.position = Vector3.MoveTowards(transform.position, DetectedObject.transform.position, Speed * Time.deltaTime);
		}else if(FIND==true && CLOSE==true){
			transform.LookAt(DetectedObject.transform);
			if(!animation.IsPlaying("attack_ninja")){
				audio.PlayOneShot(audioClipFire);
				transform.gameObject.animation.Play("attack_ninja");
			}
			Speed=0;
		}
		}
	}
	
	/// <summary>
	/// Distances are stored rounded up to whole units, so near ties compare equal.
	/// </summary>
	private int dist;
	private int min_dist;
	private bool isFirst=true;
	private Vector3 temp;
	
	void CheckDetectDistance(){
		
		Collider[] collider = Physics.OverlapSphere (transform.position, 150);
		foreach (Collider coll in collider)
		{
			if(coll.tag.Substring(0,1)=="o"){
					dist=Mathf.Abs(Mathf.CeilToInt(Vector3.Distance(coll.gameObject.transform.position, t.position)));
					
					if(isFirst==true){
						min_dist=dist;
						isFirst=false;
					}
					
					// With >=, a later collider at the same rounded distance wins: colliders at
					// 3.2 and 3.9 both become 4, and the one listed later becomes DetectedObject.
					if(min_dist>=dist){
						
						min_dist=dist;
						DetectedObject=coll.gameObject;
						FIND=true;
					}
			}
		}
	}
	
	/// <summary>
	/// The first o-tagged collider in range sets CLOSE and stops the loop, and any other tag listed
	/// before it sets CLOSE false. If the sphere finds no colliders at all, CLOSE keeps its
	/// previous value.
	/// </summary>
	void CheckCloseDistance(){
		Collider[] collider = Physics.OverlapSphere (transform.position, NinjaFireRange);
		foreach (Collider coll in collider)
		{
			if(coll.tag.Substring(0,1)=="o"){
					DetectedObject=coll.gameObject;
					CLOSE=true;
					break;
			}else{
				CLOSE=false;
			}
			}
	}
	
	/// <summary>
	/// The damage handlers differ only in the GameVar amount subtracted; HP may go below zero.
	/// </summary>
	public void DamegeTarget(){
		DAMAGE=true;
		HP-=GameVar.DefenceUnitDamagedByOffenceMarineBullet;
		
		if(HP<=0.0f){
			// Each death adds one to the persistent killsu counter in PlayerPrefs.
			int killsu = PlayerPrefs.GetInt("killsu", 0);
			killsu+=1;
			PlayerPrefs.SetInt("killsu", killsu);
			
			OnlyWorkInPvP();
			
			effectGonePref = Instantiate(effectGone, transform.position, Quaternion.identity) as GameObject;
			Destroy(effectGonePref, 0.9f);
			
			// Deactivating at once stops Update and OnGUI for this unit; the object itself is
			// destroyed after one second and the effect after 0.9 seconds.
			transform.gameObject.SetActive(false);
			Destroy(transform.gameObject, 1.0f);
		}
	}
	
	public void TankDamegeTarget(){
		DAMAGE=true;
		HP-=GameVar.DefenceUnitDamagedByOffenceTankBullet;
		
		if(HP<=0.0f){
			int killsu = PlayerPrefs.GetInt("killsu", 0);
			killsu+=1;
			PlayerPrefs.SetInt("killsu", killsu);
			
			OnlyWorkInPvP();
			
			effectGonePref = Instantiate(effectGone, transform.position, Quaternion.identity) as GameObject;
			Destroy(effectGonePref, 0.9f);
			
			transform.gameObject.SetActive(false);
			Destroy(transform.gameObject, 1.0f);
		}
	}
	
	public void GhostDamegeTarget(){
		DAMAGE=true;
		HP-=GameVar.DefenceUnitDamagedByOffenceGhostBullet;
		
		if(HP<=0.0f){
			int killsu = PlayerPrefs.GetInt("killsu", 0);
			killsu+=1;
			PlayerPrefs.SetInt("killsu", killsu);
			
			OnlyWorkInPvP();
			
			effectGonePref = Instantiate(effectGone, transform.position, Quaternion.identity) as GameObject;
			Destroy(effectGonePref, 0.9f);
			
			transform.gameObject.SetActive(false);
			Destroy(transform.gameObject, 1.0f);
		}
	}
	
	public void GoliatDamegeTarget(){
		DAMAGE=true;
		HP-=GameVar.DefenceUnitDamagedByOffenceGoliatBullet;
		
		if(HP<=0.0f){
			int killsu = PlayerPrefs.GetInt("killsu", 0);
			killsu+=1;
			PlayerPrefs.SetInt("killsu", killsu);
			
			OnlyWorkInPvP();
			
			effectGonePref = Instantiate(effectGone, transform.position, Quaternion.identity) as GameObject;
			Destroy(effectGonePref, 0.9f);
			
			transform.gameObject.SetActive(false);
			Destroy(transform.gameObject, 1.0f);
		}
	}
	
	public void NuclearDamegeTarget(){
		DAMAGE=true;
		HP-=GameVar.DefenceUnitDamagedByOffenceNuclear;
		
		if(HP<=0.0f){
			int killsu = PlayerPrefs.GetInt("killsu", 0);
			killsu+=1;
			PlayerPrefs.SetInt("killsu", killsu);
			
			OnlyWorkInPvP();
			effectGonePref = Instantiate(effectGone, transform.position, Quaternion.identity) as GameObject;
			Destroy(effectGonePref, 0.9f);
			
			transform.gameObject.SetActive(false);
			Destroy(transform.gameObject, 1.0f);
		}
	}
	
	public void NinjaDamegeTarget(){
		DAMAGE=true;
		HP-=GameVar.DefenceUnitDamagedByOffenceNinjaBullet;
		
		if(HP<=0.0f){
			int killsu = PlayerPrefs.GetInt("killsu", 0);
			killsu+=1;
			PlayerPrefs.SetInt("killsu", killsu);
			
			OnlyWorkInPvP();
			
			effectGonePref = Instantiate(effectGone, transform.position, Quaternion.identity) as GameObject;
			Destroy(effectGonePref, 0.9f);
			
			transform.gameObject.SetActive(false);
			Destroy(transform.gameObject, 1.0f);
		}
	}
	
	public void CyonicStormDamegeTarget(){
		DAMAGE=true;
		HP-=GameVar.DefenceUnitDamagedByOffenceTemplerCyonicStorm;
		
		if(HP<=0.0f){
			int killsu = PlayerPrefs.GetInt("killsu", 0);
			killsu+=1;
			PlayerPrefs.SetInt("killsu", killsu);
			
			OnlyWorkInPvP();
			
			effectGonePref = Instantiate(effectGone, transform.position, Quaternion.identity) as GameObject;
			Destroy(effectGonePref, 0.9f);
			
			transform.gameObject.SetActive(false);
			Destroy(transform.gameObject, 1.0f);
		}
	}
	
	public void ElfDamegeTarget(){
		DAMAGE=true;
		HP-=GameVar.DefenceUnitDamagedByOffenceElfBullet;
		
		if(HP<=0.0f){
			int killsu = PlayerPrefs.GetInt("killsu", 0);
			killsu+=1;
			PlayerPrefs.SetInt("killsu", killsu);
			
			OnlyWorkInPvP();
			
			effectGonePref = Instantiate(effectGone, transform.position, Quaternion.identity) as GameObject;
			Destroy(effectGonePref, 0.9f);
			
			transform.gameObject.SetActive(false);
			Destroy(transform.gameObject, 1.0f);
		}
	}
	
	/// <summary>
	/// The bar stays hidden until the first hit and after the game ends.
	/// </summary>
	void OnGUI(){
		if(DAMAGE==true && GameVar.GameEnd==false){
		// Sizes scale from a 1920x1080 layout with integer division for the offsets. On a
		// 1280-wide screen the x offset is 1280*35/1920 = 23 px, truncated from 23.33. GUI y runs
		// downward, hence Screen.height - pos.y. The blank bar is HP_BG wide in reference pixels
		// and the coloured bar is HP wide over it.
		GUI.DrawTexture(new Rect(pos.x-(Screen.width*35/1920), Screen.height-pos.y - (Screen.height*65/1080), (Screen.width*HP_BG*1.0f/1920), Screen.height*10/1080), EnergyBlankTexture);
		
		// Green while HP is above one third of the starting value. With a start of 90, HP 31 stays
		// green and HP 30 turns red.
		if(HP>HP_BG/3.0f){
			GUI.DrawTexture(new Rect(pos.x-(Screen.width*35/1920), Screen.height-pos.y - (Screen.height*65/1080), (Screen.width*HP*1.0f/1920), Screen.height*10/1080), EnergyGreenTexture);
		}else{
			GUI.DrawTexture(new Rect(pos.x-(Screen.width*35/1920), Screen.height-pos.y - (Screen.height*65/1080), (Screen.width*HP*1.0f/1920), Screen.height*10/1080), EnergyRedTexture);
		}
		}
	}
	
	public void OnAttackAnimationEvent(){
		if(DetectedObject!=null){
			// 0.01f is passed as the SendMessage argument.
			DetectedObject.SendMessage("NinjaDamegeTarget", 0.01f);
		}
	}
	
	/// <summary>
	/// Each physics step moves the other object 0.01 further from this unit on x and on z
	/// separately. An axis with equal coordinates is left alone, and y is never changed.
	/// </summary>
	void OnTriggerStay(Collider other){
		if(other.gameObject.transform.position.z > t.position.z){
				temp.x=other.gameObject.transform.position.x;
				temp.y=other.gameObject.transform.position.y;
				temp.z=other.gameObject.transform.position.z+0.01f;
				other.gameObject.transform.position=temp;
		}
		
		if(other.gameObject.transform.position.z < t.position.z){
				temp.x=other.gameObject.transform.position.x;
				temp.y=other.gameObject.transform.position.y;
				temp.z=other.gameObject.transform.position.z-0.01f;
				other.gameObject.transform.position=temp;
		}
		
		if(other.gameObject.transform.position.x < t.position.x){
				temp.x=other.gameObject.transform.position.x-0.01f;
				temp.y=other.gameObject.transform.position.y;
				temp.z=other.gameObject.transform.position.z;
				other.gameObject.transform.position=temp;
		}
		
		if(other.gameObject.transform.position.x > t.position.x){
				temp.x=other.gameObject.transform.position.x+0.01f;
				temp.y=other.gameObject.transform.position.y;
				temp.z=other.gameObject.transform.position.z;
				other.gameObject.transform.position=temp;
		}
	}
	
	/********while in pvp mode, decrease the number of pvp total population**********/
	void OnlyWorkInPvP(){
		// EnterPlanet 0 selects the PvP branch. Each death takes 2 from the shared population, and
		// at zero or below the scene object named DialogObj is asked for Victory(8).
		if(GameVar.EnterPlanet==0){
			GameVar.pvp_total_popul-=2;
			if(GameVar.pvp_total_popul<=0){
				GameObject dialogObj=GameObject.Find("DialogObj");
				dialogObj.GetComponent<Dialog>().Victory(8);
			}
		}
	}
}
