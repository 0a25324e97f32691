/*
 * Drives one ghost unit. Each frame it looks for objects whose tag starts with "d", walks toward
 * the nearest one, and once it is within firing range keeps playing an attack and sends each
 * target a small damage message. The scanning runs every frame, but movement and attacks happen
 * only while GameVar.BATTE_START is set. Public damage handlers subtract a per-weapon GameVar
 * amount from HP; at zero HP they lower GameVar.AvalablePopul, may open the end dialog, and remove
 * the unit. Update saves the unit's screen position, which OnGUI uses to draw a health bar after
 * the first hit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OGhost : MonoBehaviour
{
    GameObject DetectedObject = null; //설정한 범위안에 들어 온 대상
    bool FIND = false;
    bool CLOSE = false;
    /// <summary>
    /// Set to GameVar.OGhostSpeed while running and to 0 while attacking.
    /// </summary>
    float Speed;

    /// <summary>
    /// Screen-space position of this unit, refreshed in Update and read by OnGUI. The z component
    /// is unused.
    /// </summary>
    Vector3 pos;

    public Texture EnergyRedTexture;
    public Texture EnergyGreenTexture;
    public Texture EnergyBlankTexture;

    public GameObject effectGone = null;
    private GameObject effectGonePref = null;

    public AudioClip audioClipFire; // 총 사운드

    float GhostFireRange = 50f; //지정 한계범위 외 추적.
    /// <summary>
    /// HP drops with each hit. HP_BG keeps the starting value and sets the full width of the health
    /// bar and the one-third colour threshold.
    /// </summary>
    float HP = GameVar.OGhostHP;
    float HP_BG = GameVar.OGhostHP;

    /// <summary>
    /// Stays false until the first damage handler runs, so the health bar is hidden until the unit
    /// is first hit.
    /// </summary>
    bool DAMAGE = false;

    public GameObject spPoint;
    GameObject shot;
    public  GameObject bullet;

    public GameObject SelectMark;

    bool IsMagic = false;

    /// <summary>
    /// Cached transform assigned in Start. CheckDetectDistance and OnTriggerStay read it, so they
    /// depend on Start having run first.
    /// </summary>
    Transform t;
    void Start()
    {
        gameObject.animation.Play("idle");
        Speed = GameVar.OGhostSpeed;
        t = transform;
    }



    /// <summary>
    /// Whole-number distances, rounded up by CeilToInt. min_dist carries the best distance found
    /// during one scan.
    /// </summary>
    int dist;
    int min_dist;

    /// <summary>
    /// Tells CheckDetectDistance to seed min_dist from the first matching collider. It is reset
    /// every frame while there is no target, so each scan starts fresh.
    /// </summary>
    bool isFirst = true;
    void Update()
    {
        pos = Camera.main.WorldToScreenPoint (transform.position);

        // With no target, a wide search runs each frame and CLOSE is cleared, so the attack branch
        // cannot run on a stale value.
        if (DetectedObject == null)
        {
            isFirst = true;//체크해주고 있다가 탐색범위 안에 들어오는 순시일때 처리하기 위해.
            CheckDetectDistance(); // 데미지 줄 대상이 근접 했는지 계속 체크	
            CLOSE = false; //m16소리 때문에 false처리.
        }

        // Once a target exists, only the short-range check runs. This sets CLOSE and may switch
        // DetectedObject to whichever "d" collider is found first inside GhostFireRange.
        if (DetectedObject != null)
        {
            CheckCloseDistance(); // 데미지 줄 대상이 근접 했는지 계속 체크	
        }

        if (GameVar.BATTE_START)
        {
            if (DetectedObject == null)
            {
                return;
            }

            // Three states: found but not in range means chase, found and in range means attack,
            // anything else means idle.
            if (FIND == true && CLOSE == false)
            {
                transform.LookAt(DetectedObject.transform);
                if (!(this.animation.IsPlaying("run")))
                { //run이 플레이 하지 않으면,
                    gameObject.animation.Play("run");
                }
                Speed = GameVar.OGhostSpeed;
                // MoveTowards advances at most Speed * deltaTime per frame and never overshoots
                // the target position.
                transform.position = Vector3.MoveTowards(transform.position, DetectedObject.transform.position, Speed * Time.deltaTime);
            }
            else if (FIND == true && CLOSE == true)
            {

                transform.LookAt(DetectedObject.transform);
                // The sound, animation and damage message fire only when the attack clip is not
                // already playing. This limits hits to one per animation cycle rather than one per
                // frame.
                if (!(this.animation.IsPlaying("stand, attack single shot")))
                { //attack이 플레이 하지 않으면,
                    audio.PlayOneShot(audioClipFire);
                    gameObject.animation.Play("stand, attack single shot");
                    // SendMessage calls GhostDamegeTarget on any component of the target that
                    // defines it, passing 0.01f.
                    DetectedObject.SendMessage("GhostDamegeTarget", 0.01f);
                }
                Speed = 0f;
            }
            else
            {
                if (!(this.animation.IsPlaying("idle")))
                { //idle이 플레이 하지 않으면,
                    gameObject.animation.Play("idle");
                }
            }
        }
    }

    /// <summary>
    /// Picks the closest "d"-tagged collider within 150 units. The comparison uses &gt;=, so on
    /// equal rounded distances the later collider wins. Example: raw distances 40.2 and 37.9 become
    /// 41 and 38, so the second object is chosen. FIND is set only when a match exists.
    /// </summary>
    private void CheckDetectDistance()
    {

        Collider[] colInRange = Physics.OverlapSphere(transform.position, 150f);
        foreach (Collider col in colInRange)
        {
            if (col.tag.Substring(0, 1) == "d")
            {
                dist = Mathf.Abs(Mathf.CeilToInt(Vector3.Distance(col.gameObject.transform.position, t.position)));
                if (isFirst == true)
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

    /// <summary>
    /// Looks for the first "d"-tagged collider within GhostFireRange (50). A match sets CLOSE to
    /// true and stops the loop. A non-matching collider clears CLOSE, but a later match still sets
    /// it back. If the sphere holds no colliders at all, CLOSE keeps its previous value.
    /// </summary>
    private void CheckCloseDistance()
    {

        Collider[] colInRange = Physics.OverlapSphere(transform.position, GhostFireRange);
        foreach (Collider col in colInRange)
        {
            if (col.tag.Substring(0, 1) == "d")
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



    /// <summary>
    /// Each damage handler follows the same order: flag the hit, subtract that weapon's GameVar
    /// damage, and at HP &lt;= 0 run the death sequence. They differ only in which damage value
    /// they subtract.
    /// </summary>
    public void DamegeTarget()
    {
        DAMAGE = true;
        HP -= GameVar.OffenceUnitDamagedByDefenceMarineBullet;
        if (HP <= 0)
        {
            // Every death removes 2 from the shared AvalablePopul. When that reaches zero or
            // below, the dialog's Victory is called with 7 on planets 15–18 and with 2 on every
            // other planet.
            GameVar.AvalablePopul -= 2;
            if (GameVar.AvalablePopul <= 0)
            { //패배
                if(GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18){
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
                }else{
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
                }
            }
            // The vanish effect is a separate object, so it survives this unit's removal and
            // destroys itself after 0.9 seconds.
            effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
            Destroy(effectGonePref, 0.9f);
            // Deactivating right away stops Update and OnGUI before the destroy call takes effect
            // one second later.
            transform.gameObject.SetActive(false);
            Destroy(transform.gameObject, 1f);

        }
    }
    public void TankDamegeTarget()
    {
        DAMAGE = true;
        HP -= GameVar.OffenceUnitDamagedByDefenceTankBullet;
        if (HP <= 0)
        {
            GameVar.AvalablePopul -= 2;
            if (GameVar.AvalablePopul <= 0)
            { //패배
                if(GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18){
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
                }else{
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
                }
            }
            effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
            Destroy(effectGonePref, 0.9f);
            transform.gameObject.SetActive(false);
            Destroy(transform.gameObject, 1f);

        }
    }

    public void GoliatDamegeTarget()
    {
        DAMAGE = true;
        // On planet 12 the boss damage value is used instead of the goliat value.
        if (GameVar.EnterPlanet == 12)
        {
            HP -= GameVar.OffenceUnitDamagedByDefenceBossBullet;
        }
        else
        {
            HP -= GameVar.OffenceUnitDamagedByDefenceGoliatBullet;
        }
        if (HP <= 0)
        {
            GameVar.AvalablePopul -= 2;
            if (GameVar.AvalablePopul <= 0)
            { //패배
                if(GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18){
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
                }else{
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
                }
            }
            effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
            Destroy(effectGonePref, 0.9f);
            transform.gameObject.SetActive(false);
            Destroy(transform.gameObject, 1f);

        }
    }
    public void NuclearDamegeTarget()
    {
        DAMAGE = true;
        HP -= GameVar.OffenceUnitDamagedByDefenceNuclear;
        if (HP <= 0)
        {
            GameVar.AvalablePopul -= 2;
            if (GameVar.AvalablePopul <= 0)
            { //패배
                if(GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18){
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
                }else{
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
                }
            }
            effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
            Destroy(effectGonePref, 0.9f);
            transform.gameObject.SetActive(false);
            Destroy(transform.gameObject, 1f);

        }
    }
    public void CyonicStormDamegeTarget()
    {
        DAMAGE = true;
        HP -= GameVar.OffenceUnitDamagedByDefencTemplerCyonicStorm;
        if (HP <= 0)
        {
            GameVar.AvalablePopul -= 2;
            if (GameVar.AvalablePopul <= 0)
            { //패배
                if(GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18){
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
                }else{
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
                }
            }
            effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
            Destroy(effectGonePref, 0.9f);
            transform.gameObject.SetActive(false);
            Destroy(transform.gameObject, 1f);

        }
    }
    public void NinjaDamegeTarget()
    {
        DAMAGE = true;
        HP -= GameVar.OffenceUnitDamagedByDefenceNinjaBullet;
        if (HP <= 0)
        {
            GameVar.AvalablePopul -= 2;
            if (GameVar.AvalablePopul <= 0)
            { //패배
                if(GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18){
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
                }else{
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
                }
            }
            effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
            Destroy(effectGonePref, 0.9f);
            transform.gameObject.SetActive(false);
            Destroy(transform.gameObject, 1f);

        }
    }
    public void MineDamegeTarget()
    {
        DAMAGE = true;
        HP -= GameVar.OffenceUnitDamagedByDefenceMine;
        if (HP <= 0)
        {
            GameVar.AvalablePopul -= 2;
            if (GameVar.AvalablePopul <= 0)
            { //패배
                if(GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18){
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
                }else{
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
                }
            }
            effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
            Destroy(effectGonePref, 0.9f);
            transform.gameObject.SetActive(false);
            Destroy(transform.gameObject, 1f);

        }
    }
    public void GhostDamegeTarget()
    {
        DAMAGE = true;
        HP -= GameVar.OffenceUnitDamagedByDefenceGhostBullet;
        if (HP <= 0)
        {
            GameVar.AvalablePopul -= 2;
            if (GameVar.AvalablePopul <= 0)
            { //패배
                if(GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18){
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
                }else{
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
                }
            }
            effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
            Destroy(effectGonePref, 0.9f);
            transform.gameObject.SetActive(false);
            Destroy(transform.gameObject, 1f);

        }
    }
    public void ElfDamegeTarget()
    {
        DAMAGE = true;
        HP -= GameVar.OffenceUnitDamagedByDefenceElfBullet;
        if (HP <= 0)
        {
            GameVar.AvalablePopul -= 2;
            if (GameVar.AvalablePopul <= 0)
            { //패배
                if(GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18){
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
                }else{
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
                }
            }
            effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
            Destroy(effectGonePref, 0.9f);
            transform.gameObject.SetActive(false);
            Destroy(transform.gameObject, 1f);

        }
    }

    /// <summary>
    /// Stopping the named coroutine before starting it restarts the 2-second countdown on each
    /// call, so repeated selections keep the mark visible.
    /// </summary>
    public void ShowSelectMark()
    {
        SelectMark.SetActive (true);
        StopCoroutine ("SelectMarkDelay");
        StartCoroutine ("SelectMarkDelay");
    }

    IEnumerator SelectMarkDelay(){
        yield return new WaitForSeconds (2f);
        SelectMark.SetActive (false);
        StopCoroutine (SelectMarkDelay());
    }

    void OnGUI()
    {
        // Bar sizes are scaled from a 1920x1080 reference. Subtracting pos.y from Screen.height
        // converts screen coordinates, which start at the bottom, into GUI coordinates, which
        // start at the top. Offsets like Screen.width * 35/1920 use integer division, so 1280 wide
        // gives 23 pixels, not 23.33.
        if (DAMAGE && !GameVar.GameEnd) { 
			
			GUI.DrawTexture(new Rect(pos.x - (Screen.width * 35/1920), Screen.height - pos.y - (Screen.height * 65/1080), Screen.width * HP_BG * 1 / 1920, Screen.height * 10 / 1080), EnergyBlankTexture);
			// Green is used above one third of full HP, red at or below it. Example: HP_BG 60
			// gives a threshold of 20, so HP 20 draws red. Width grows with HP: at 1920 wide, HP
			// 60 draws 60 pixels, and at 960 wide it draws 30.
			if (HP > HP_BG / 3)
			{
				GUI.DrawTexture(new Rect(pos.x - (Screen.width * 35/1920), Screen.height - pos.y - (Screen.height * 65/1080), Screen.width * HP * 1 / 1920, Screen.height * 10 / 1080), EnergyGreenTexture);
			}
			else
			{
				GUI.DrawTexture(new Rect(pos.x - (Screen.width * 35/1920), Screen.height - pos.y - (Screen.height * 65/1080), Screen.width * HP * 1 / 1920, Screen.height * 10 / 1080), EnergyRedTexture);
			}
		}        
    }

    /// <summary>
    /// Spawns a bullet at spPoint and sets its velocity to 90 units per second toward the target's
    /// position at the moment of firing. The bullet does not follow the target afterward.
    /// </summary>
    public void LockDown (GameObject target) {

         //총알 생성
        shot = Instantiate(this.bullet, spPoint.transform.position, Quaternion.identity) as GameObject;

        //총알 방향 발사
        shot.rigidbody.velocity = (target.transform.position - shot.transform.position).normalized * 90.0f;
	}

	public bool getIsMagic(){
		return IsMagic;
	}
	/// <summary>
	/// Sets the flag and starts a timer that clears it after GameVar.cooltime seconds. Each call
	/// starts its own timer, and whichever finishes first clears the flag.
	/// </summary>
	public void setIsMagic(){
		IsMagic = true;
		StartCoroutine (CoolTimer ());
	}
	IEnumerator CoolTimer(){
		yield return new WaitForSeconds (GameVar.cooltime);
		IsMagic = false;
	}

    Vector3 temp;
    /// <summary>
    /// Each physics step, pushes an overlapping object 0.01 units further away from this unit along
    /// z and then x. An axis where the two coordinates are equal is left alone. Example: other x =
    /// 3 and this x = 2 moves other to x = 3.01. After the first z push, the second z check cannot
    /// also pass in the same step.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        //OBJ Stack
        if (other.gameObject.transform.position.z > t.position.z)
        {
            temp.x = other.gameObject.transform.position.x;
            temp.y = other.gameObject.transform.position.y;
            temp.z = other.gameObject.transform.position.z + 0.01f;
            other.gameObject.transform.position = temp;
        }
        if (other.gameObject.transform.position.z < t.position.z)
        {
            temp.x = other.gameObject.transform.position.x;
            temp.y = other.gameObject.transform.position.y;
            temp.z = other.gameObject.transform.position.z - 0.01f;
            other.gameObject.transform.position = temp;
        }
        if (other.gameObject.transform.position.x < t.position.x)
        {
            temp.x = other.gameObject.transform.position.x - 0.01f;
            temp.y = other.gameObject.transform.position.y;
            temp.z = other.gameObject.transform.position.z;
            other.gameObject.transform.position = temp;
        }
        if (other.gameObject.transform.position.x > t.position.x)
        {
            temp.x = other.gameObject.transform.position.x + 0.01f;
            temp.y = other.gameObject.transform.position.y;
            temp.z = other.gameObject.transform.position.z;
            other.gameObject.transform.position = temp;
        }
    }
}
