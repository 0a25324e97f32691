/*
 * Drives one unit that seeks the nearest object whose tag starts with "d", walks to it, stops
 * within range and takes damage until it dies. Update rescans every frame: a 150-unit sphere picks
 * a target when there is none, then a 50-unit sphere decides whether the unit is close enough to
 * stop, possibly switching to another tagged object it finds there. Movement and animation happen
 * only once GameVar.BATTE_START is set. Each damage method subtracts a GameVar amount from HP and,
 * at zero or below, takes 2 from GameVar.AvalablePopul, may open the Dialog victory screen and
 * removes the unit. OnGUI draws a health bar after the first hit, while CyonicStorm, setIsMagic
 * and OnTriggerStay handle the spell animation, its cooldown flag and pushing overlapping objects
 * apart.
 */
using System.Collections;
using UnityEngine;

public class OTempler : MonoBehaviour
{
    /// <summary>
    /// Current target; when it is null, Update scans for a new one that frame.
    /// </summary>
    private GameObject DetectedObject;
    /// <summary>
    /// Set when a target is chosen; nothing in this class sets it back to false.
    /// </summary>
    private bool FIND;
    /// <summary>
    /// True when a "d"-tagged object is within TemplerFireRange; the unit then stops and idles
    /// instead of walking.
    /// </summary>
    private bool CLOSE;
    /// <summary>
    /// Radius of the close-range scan in CheckCloseDistance, against 150 for the target search.
    /// </summary>
    private float TemplerFireRange = 50f;
    private float Speed;
    /// <summary>
    /// HP starts at GameVar.OTemplerHP when the component is created, and HP_BG keeps that starting
    /// value as the full width of the health bar.
    /// </summary>
    private float HP = GameVar.OTemplerHP;
    private float HP_BG = GameVar.OTemplerHP;
    private Vector3 pos;
    public Texture EnergyRedTexture;
    public Texture EnergyGreenTexture;
    public Texture EnergyBlankTexture;
    public GameObject effectGone;
    private GameObject effectGonePref;
    /// <summary>
    /// Set by the first hit of any kind; the health bar is drawn only after that.
    /// </summary>
    private bool DAMAGE;
    public GameObject SelectMark;
    /// <summary>
    /// Cooldown flag, true from setIsMagic until GameVar.cooltime seconds later.
    /// </summary>
    private bool IsMagic;
    /// <summary>
    /// Cached in Start and used by the distance checks and OnTriggerStay.
    /// </summary>
    private Transform t;
    /// <summary>
    /// Distance rounded up to a whole unit, so targets within one unit of each other can tie.
    /// </summary>
    private int dist;
    private int min_dist;
    private Vector3 temp;
    /// <summary>
    /// True until the first tagged collider of a scan seeds min_dist; Update resets it before each
    /// scan.
    /// </summary>
    private bool isFirst = true;

    private void Start()
    {
        Speed = GameVar.OTemplerSpeed;
        t = transform;
    }

    private void Update()
    {
        // Stored every frame so OnGUI can place the health bar over the unit.
        pos = Camera.main.WorldToScreenPoint(transform.position);

        // Order matters: a target found here is range-checked in the same frame, and losing the
        // target resets CLOSE so the unit walks again once it has a new one.
        if (DetectedObject == null)
        {
            isFirst = true;
            CheckDetectDistance();
            CLOSE = false;
        }

        if (DetectedObject != null)
        {
            CheckCloseDistance();
        }

        if (GameVar.BATTE_START == true)
        {
            // With no target the unit does nothing and keeps its current animation.
            if (DetectedObject == null)
            {
                return;
            }

            if (FIND == true && CLOSE == false)
            {
                transform.LookAt(DetectedObject.transform);
                // Play is called only when neither Walk nor the spell is running, so the spell is
                // never cut off and Walk is not restarted each frame.
                if ((GetComponent("Animation") as Animation).IsPlaying("Magic Attack2") == false && (GetComponent("Animation") as Animation).IsPlaying("Walk") == false)
                {
                    transform.gameObject.animation.Play("Walk");
                }
                // Reloaded each frame so a change to GameVar.OTemplerSpeed applies at once; the
                // close branch sets Speed to 0.
                Speed = GameVar.OTemplerSpeed;
                // MoveTowards moves at most Speed × deltaTime and never past the target. For
                // example, speed 10 at 60 fps gives about 0.17 units per frame.
                transform.position = Vector3.MoveTowards(transform.position, DetectedObject.transform.position, Speed * Time.deltaTime);
            }
            else if (FIND == true && CLOSE == true)
            {
                transform.LookAt(DetectedObject.transform);
                Speed = 0;
                transform.LookAt(DetectedObject.transform);
                if ((GetComponent("Animation") as Animation).IsPlaying("Magic Attack2") == false && (GetComponent("Animation") as Animation).IsPlaying("Idle1") == false)
                {
                    transform.gameObject.animation.Play("Idle1");
                }
                Speed = 0;
            }
            else if ((GetComponent("Animation") as Animation).IsPlaying("Idle1") == false && (GetComponent("Animation") as Animation).IsPlaying("Magic Attack2") == false)
            {
                // With FIND false, the unit idles unless it is casting.
                transform.gameObject.animation.Play("Idle1");
            }
        }
    }

    /// <summary>
    /// Picks the nearest collider in a 150-unit sphere whose tag starts with "d". The first such
    /// collider seeds min_dist, and each later one at the same or a smaller rounded distance
    /// replaces the target, so ties go to the later one in the array. Example: distances 40.2 and
    /// 40.7 both round to 41, so the second wins.
    /// </summary>
    private void CheckDetectDistance()
    {
        Collider[] hitColliders = Physics.OverlapSphere(transform.position, 150);
        foreach (Collider col in hitColliders)
        {
            if (col.tag.Substring(0, 1) == "d")
            {
                dist = Mathf.Abs(Mathf.CeilToInt(Vector3.Distance(col.gameObject.transform.position, this.t.position)));
                if (isFirst)
                {
                    this.min_dist = this.dist;
                    this.isFirst = false;
                }

                if (this.min_dist >= this.dist)
                {
                    this.min_dist = this.dist;
                    this.DetectedObject = (col.gameObject);
                    this.FIND = true;
                }
            }
        }
    }

    /// <summary>
    /// Sets CLOSE when any collider within TemplerFireRange has a "d" tag, and retargets to the
    /// first one in the array, which need not be the nearest. A non-matching collider sets CLOSE
    /// false, but a later match still sets it true and ends the loop; with no colliders at all,
    /// CLOSE keeps its old value.
    /// </summary>
    private void CheckCloseDistance()
    {
        Collider[] hitColliders = Physics.OverlapSphere(transform.position, TemplerFireRange);
        foreach (Collider col in hitColliders)
        {
            if (col.tag.Substring(0, 1) == "d")
            {
                DetectedObject = col.gameObject;
                CLOSE = true;
                break;
            }
            CLOSE = false;
            continue;
        }
    }

    /// <summary>
    /// Each damage method below follows the same steps with a different GameVar damage amount: mark
    /// DAMAGE, subtract the amount from HP, and handle death at HP 0 or below.
    /// </summary>
    public void DamegeTarget()
    {
        DAMAGE = true;
        HP -= GameVar.OffenceUnitDamagedByDefenceMarineBullet;
        if (HP <= 0)
        {
            // Each death takes 2 from GameVar.AvalablePopul. At 0 or below, Dialog.Victory is
            // called with 7 on planets 15 to 18 and with 2 on any other planet.
            GameVar.AvalablePopul -= 2;
            if (GameVar.AvalablePopul <= 0)
            {
                if (GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18)
                {
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
                }
                else
                {
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
                }
            }
            // The effect is spawned at the unit's position and removed after 0.9 seconds; the unit
            // is hidden at once and destroyed after 1 second.
            effectGonePref = Instantiate(effectGone, transform.position, Quaternion.identity) as GameObject;
            Destroy(effectGonePref, 0.9f);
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
            {
                if (GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18)
                {
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
                }
                else
                {
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
                }
            }
            effectGonePref = Instantiate(effectGone, transform.position, Quaternion.identity) as GameObject;
            Destroy(effectGonePref, 0.9f);
            transform.gameObject.SetActive(false);
            Destroy(transform.gameObject, 1f);
        }
    }

    public void GoliatDamegeTarget()
    {
        DAMAGE = true;

        // On planet 12 the boss bullet amount replaces the usual Goliat amount.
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
            {
                if (GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18)
                {
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
                }
                else
                {
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
                }
            }
            effectGonePref = Instantiate(effectGone, transform.position, Quaternion.identity) as GameObject;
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
            {
                if (GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18)
                {
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
                }
                else
                {
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
                }
            }
            effectGonePref = Instantiate(effectGone, transform.position, Quaternion.identity) as GameObject;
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
            {
                if (GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18)
                {
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
                }
                else
                {
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
                }
            }
            effectGonePref = Instantiate(effectGone, transform.position, Quaternion.identity) as GameObject;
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
            {
                if (GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18)
                {
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
                }
                else
                {
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
                }
            }
            effectGonePref = Instantiate(effectGone, transform.position, Quaternion.identity) as GameObject;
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
            {
                if (GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18)
                {
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
                }
                else
                {
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
                }
            }
            effectGonePref = Instantiate(effectGone, transform.position, Quaternion.identity) as GameObject;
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
            {
                if (GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18)
                {
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
                }
                else
                {
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
                }
            }
            effectGonePref = Instantiate(effectGone, transform.position, Quaternion.identity) as GameObject;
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
            {
                if (GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18)
                {
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
                }
                else
                {
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
                }
            }
            effectGonePref = Instantiate(effectGone, transform.position, Quaternion.identity) as GameObject;
            Destroy(effectGonePref, 0.9f);
            transform.gameObject.SetActive(false);
            Destroy(transform.gameObject, 1f);
        }
    }

    public void ShowSelectMark()
    {
        SelectMark.SetActive(true);
        StopCoroutine("SelectMarkDelay");
        StartCoroutine("SelectMarkDelay");
    }


    /// <summary>
    /// Hides the selection mark after 2 seconds. Each ShowSelectMark restarts the timer, so the
    /// mark shows for 2 seconds from the latest selection.
    /// </summary>
    private IEnumerator SelectMarkDelay()
    {
        yield return new WaitForSeconds(2f);
        SelectMark.SetActive(false);
        StopCoroutine(SelectMarkDelay());
        yield break;
    }

    /// <summary>
    /// Draws the health bar above the unit, scaled from a 1920x1080 layout in which HP counts as
    /// pixels at width 1920. Example: HP_BG 100 on a 960-wide screen gives a 50-pixel backing bar.
    /// Screen.height minus pos.y turns the bottom-up screen position into GUI's top-down
    /// coordinates.
    /// </summary>
    private void OnGUI()
    {
        if (DAMAGE == true && GameVar.GameEnd == false)
        {
            // Integer division truncates the offsets; for example, 35 at width 1280 gives 23
            // pixels.
            GUI.DrawTexture(new Rect(pos.x - (Screen.width * 35 / 1920), Screen.height - pos.y - (Screen.height * 65 / 1080), Screen.width * HP_BG / 1920f, (Screen.height * 10 / 1080)), EnergyBlankTexture);

            // The bar is green above one third of full HP and red at or below it; for example,
            // with HP_BG 90 it turns red at HP 30.
            if (HP > HP_BG / 3)
            {
                GUI.DrawTexture(new Rect(pos.x - (Screen.width * 35 / 1920), Screen.height - pos.y - (Screen.height * 65 / 1080), Screen.width * HP / 1920f, (Screen.height * 10 / 1080)), EnergyGreenTexture);
            }
            else
            {
                GUI.DrawTexture(new Rect(pos.x - (Screen.width * 35 / 1920), Screen.height - pos.y - (Screen.height * 65 / 1080), Screen.width * HP / 1920f, (Screen.height * 10 / 1080)), EnergyRedTexture);
            }
        }
    }

    /// <summary>
    /// Plays the spell at 8 times normal speed, but does not restart it while it is already
    /// playing.
    /// </summary>
    public void CyonicStorm()
    {
        if (gameObject.animation.IsPlaying("Magic Attack2") == false)
        {
            gameObject.animation.Stop();
            transform.gameObject.animation["Magic Attack2"].speed = 8f;
            transform.gameObject.animation.Play("Magic Attack2");
        }
    }

    public bool getIsMagic()
    {
        return IsMagic;
    }

    /// <summary>
    /// Each call starts its own CoolTimer, so IsMagic clears when the first of them finishes.
    /// </summary>
    public void setIsMagic()
    {
        IsMagic = true;
        StartCoroutine(CoolTimer());
    }

    private IEnumerator CoolTimer()
    {
        yield return new WaitForSeconds(GameVar.cooltime);
        IsMagic = false;
        yield break;
    }

    /// <summary>
    /// Pushes any object staying in this trigger 0.01 units per call away from this unit on x and
    /// z, testing each axis separately; an axis where the positions are equal is left alone.
    /// Example: an object ahead on z and to the left on x moves +0.01 on z and -0.01 on x.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {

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
