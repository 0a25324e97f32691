/*
 * Drives one attacking unit: each frame it finds the nearest object whose tag begins with "d"
 * within 150 units, walks to it, and stops to fire once such an object is within 29 units. The
 * search and the movement pass the target to each other through DetectedObject, FIND and CLOSE,
 * and the unit moves and fires only while GameVar.BATTE_START is set. Several public damage
 * handlers each take their own GameVar amount off HP. At zero HP the handler lowers
 * GameVar.AvalablePopul, opens a result dialog when that count runs out, spawns a vanishing effect
 * and removes the unit. OnGUI draws an HP bar after the first hit, and OnTriggerStay nudges
 * overlapping objects apart.
 */
using UnityEngine;
using System.Collections;

public class OMarine : MonoBehaviour
{
    /// <summary>
    /// Current target. While it is null, Update runs a new nearest-target search every frame. A
    /// destroyed target compares equal to null in Unity, so killing a target starts a new search.
    /// </summary>
    private GameObject DetectedObject;
    /// <summary>
    /// Set true only when CheckDetectDistance picks a target, and nothing shown sets it back to
    /// false.
    /// </summary>
    private bool FIND = false;
    private bool CLOSE = false;
    /// <summary>
    /// Walking speed in units per second, scaled by Time.deltaTime. It is set to zero while firing
    /// and set again before each walking step.
    /// </summary>
    private Vector3 CurPosition;
    private float Speed;
    private float MarineFireRange = 29;

    public ParticleSystem Fire;
    //HP바
    private Vector3 pos;
    public Texture EnergyRedTexture;
    public Texture EnergyGreenTexture;
    public Texture EnergyBlankTexture;
    /// <summary>
    /// HP is the current health, and HP_BG keeps the starting value for the bar width and the red
    /// threshold.
    /// </summary>
    private float HP = GameVar.OMarineHP;
    private float HP_BG = GameVar.OMarineHP;

    public GameObject effectGone;
    private GameObject effectGonePref;
    public GameObject aThunderObj;
    public AudioClip audioClipFire;
    /// <summary>
    /// Stays false until the first hit, so the HP bar is hidden on units that are not damaged.
    /// </summary>
    private bool DAMAGE = false;
    public GameObject SelectMark;

    /// <summary>
    /// Cached transform, used for distance checks and push checks.
    /// </summary>
    private Transform t;
    /// <summary>
    /// dist, min_dist and isFirst hold the state of the nearest-target search, and isFirst lets the
    /// first matching collider set the starting minimum.
    /// </summary>
    private int dist;
    private int min_dist;
    private bool isFirst = true;
    /// <summary>
    /// Scratch vector reused by OnTriggerStay to build each pushed position.
    /// </summary>
    private Vector3 temp;

    void Start()
    {
        // Speed depends on the OSTEAMPEC flag read at startup. Update checks the flag again on
        // each walking step, so a later change still takes effect.
        t = transform;
        gameObject.animation.Play("Idle");
        if (GameVar.OSTEAMPEC)
        {
            Speed = GameVar.OMarineSteampecWalkSpeed;
        }
        else
        {
            Speed = GameVar.OMarineSpeed;
        }
    }

    void Update()
    {
        // Computed every frame, before the battle check, so the HP bar follows the unit even
        // before the battle starts.
        pos = Camera.main.WorldToScreenPoint(transform.position);
        if (DetectedObject == null)
        {
            isFirst = true;
            CheckDetectDistance();
            // CheckCloseDistance runs right after a search that found a target, so CLOSE can turn
            // true again in the same frame.
            CLOSE = false;
        }
        // Runs every frame while a target exists, and it may swap the target for the first "d"
        // object inside fire range.
        if (DetectedObject != null) { CheckCloseDistance(); }
        // Before the battle starts, only the target search runs, and the unit neither moves nor
        // shoots.
        if (GameVar.BATTE_START)
        {
            if (DetectedObject == null)
            {
                return;
            }
            if (FIND == true && CLOSE == false)
            {
                transform.LookAt(DetectedObject.transform);
                // The sprint clip is restarted only when it is not already playing, so it loops
                // without restarting every frame.
                if (!animation.IsPlaying("Sprint_Marine"))
                {
                    if (GameVar.OSTEAMPEC)
                    {
                        gameObject.animation["Sprint_Marine"].speed = GameVar.OMarineSteampecAniSpeed;
                        aThunderObj.SetActive(true);
                    }
                    gameObject.animation.Play("Sprint_Marine");
                    Fire.Stop();
                }
                if (GameVar.OSTEAMPEC)
                {
                    Speed = GameVar.OMarineSteampecWalkSpeed;
                }
                else
                {
                    Speed = GameVar.OMarineSpeed;
                }
                // MoveTowards never overshoots the target. For example, Speed 10 at deltaTime 0.02
                // moves 0.2 units per frame, or less when the target is closer.
                transform.position = Vector3.MoveTowards(transform.position, DetectedObject.transform.position, Speed * Time.deltaTime);
            }
            else if (FIND == true && CLOSE == true)
            {
                transform.LookAt(DetectedObject.transform);
                // One shot (sound, muzzle particles and a "DamegeTarget" message carrying 0.01)
                // fires each time the clip starts over. The firing rate therefore follows the
                // length of Shoot_Marine_Once divided by its animation speed.
                if (!animation.IsPlaying("Shoot_Marine_Once"))
                {
                    audio.PlayOneShot(audioClipFire);
                    if (GameVar.OSTEAMPEC)
                    {
                        gameObject.animation["Shoot_Marine_Once"].speed = GameVar.OMarineSteampecAniSpeed;
                        aThunderObj.SetActive(true);
                    }
                    gameObject.animation.Play("Shoot_Marine_Once");
                    Fire.Play();
                    DetectedObject.SendMessage("DamegeTarget", 0.01f);
                }
                // Keeps the unit still while firing, and the walking branch sets the speed again.
                Speed = 0;
            }
            else
            {
                if (!animation.IsPlaying("Idle"))
                {
                    gameObject.animation.Play("Idle");
                    Fire.Stop();
                }
            }
        }
    }

    void CheckDetectDistance()
    {
        // OverlapSphere returns every collider touching the sphere in no set order, so the loop
        // compares all of them.
        Collider[] hitColliders = Physics.OverlapSphere(transform.position, 150);                   // 적을 150Unit 내에서 바로 FIND
        int i = 0;

        while (i < hitColliders.Length)
        {
            // Only tags whose first character is "d" count as enemies.
            if (hitColliders[i].tag.Substring(0, 1) == "d")
            {
                // The distance is rounded up to a whole number, so 12.3 becomes 13. Because the
                // next check uses >=, a later collider at the same rounded distance wins: targets
                // at 12.3 and 12.9 both score 13, and the one later in the array is kept.
                dist = Mathf.Abs(Mathf.CeilToInt(Vector3.Distance(hitColliders[i].gameObject.transform.position, t.position)));

                // Update sets isFirst to true before every search, so each search starts from the
                // first candidate and not from an old minimum.
                if (isFirst)
                {
                    min_dist = dist;
                    isFirst = false;
                }
                if (min_dist >= dist)
                {
                    min_dist = dist;
                    DetectedObject = hitColliders[i].gameObject;
                    FIND = true;
                }
            }
            i++;
        }
    }

    void CheckCloseDistance()
    {
        // Takes the first matching collider in array order, not the nearest one, and then stops
        // the loop.
        Collider[] hitColliders = Physics.OverlapSphere(transform.position, MarineFireRange);      // 적과 29Unit 내에서 바로 발사
        int i = 0;

        while (i < hitColliders.Length)
        {
            // A collider that does not match sets CLOSE to false, but a later match in the array
            // sets it back to true. An empty result leaves CLOSE as it was.
            if (hitColliders[i].tag.Substring(0, 1) == "d")
            {
                DetectedObject = hitColliders[i].gameObject;
                CLOSE = true;
                break;
            }
            else
            {
                CLOSE = false;
            }
            i++;
        }
    }

    /// <summary>
    /// Each damage handler is public and takes no arguments, so it can be called by name. Only the
    /// amount taken off HP differs between handlers.
    /// </summary>
    public void DamegeTarget()
    {
        DAMAGE = true;
        // For example, HP 100 with a damage of 30 drops to 70, 40, 10 and then -20, so the unit
        // dies on the fourth hit.
        HP -= GameVar.OffenceUnitDamagedByDefenceMarineBullet;
        if (HP <= 0)
        {
            // The counter goes down once per death, and the result dialog opens once it reaches
            // zero or less.
            GameVar.AvalablePopul--;
            if (GameVar.AvalablePopul <= 0)
            {
                // Planets 15 to 18 open result 7, and every other planet opens result 2.
                if (GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18)
                {
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
                }
                else
                {
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
                }
            }
            // The effect copy lasts 0.9 s. Deactivating the unit at once stops its Update and
            // OnGUI, which hides the bar and takes its collider out of physics queries, and the
            // object itself is destroyed after 1 s.
            effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
            Destroy(effectGonePref, 0.9f);
            gameObject.SetActive(false);
            Destroy(gameObject, 1f);
        }
    }

    public void TankDamegeTarget()
    {
        DAMAGE = true;
        // Same death sequence as DamegeTarget, using the tank amount.
        HP -= GameVar.OffenceUnitDamagedByDefenceTankBullet;
        if (HP <= 0)
        {
            GameVar.AvalablePopul--;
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
            effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
            Destroy(effectGonePref, 0.9f);
            gameObject.SetActive(false);
            Destroy(gameObject, 1f);
        }
    }

    public void GoliatDamegeTarget()
    {
        DAMAGE = true;
        // On planet 12 the boss amount replaces the Goliat amount.
        if(GameVar.EnterPlanet ==12)
        {
            HP -= GameVar.OffenceUnitDamagedByDefenceBossBullet;
        }
        else
        {
            HP -= GameVar.OffenceUnitDamagedByDefenceGoliatBullet;
        }
        if (HP <= 0)
        {
            GameVar.AvalablePopul--;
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
            effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
            Destroy(effectGonePref, 0.9f);
            gameObject.SetActive(false);
            Destroy(gameObject, 1f);
        }
    }

    public void NuclearDamegeTarget()
    {
        DAMAGE = true;
        // Same death sequence, using the nuclear amount.
        HP -= GameVar.OffenceUnitDamagedByDefenceNuclear;
        if (HP <= 0)
        {
            GameVar.AvalablePopul--;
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
            effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
            Destroy(effectGonePref, 0.9f);
            gameObject.SetActive(false);
            Destroy(gameObject, 1f);
        }
    }

    public void CyonicStormDamegeTarget()
    {
        DAMAGE = true;
        HP -= GameVar.OffenceUnitDamagedByDefencTemplerCyonicStorm;// 템플러CyonicStorm이 올수 있도록
        if (HP <= 0)
        {
            GameVar.AvalablePopul--;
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
            effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
            Destroy(effectGonePref, 0.9f);
            gameObject.SetActive(false);
            Destroy(gameObject, 1f);
        }
    }

    public void NinjaDamegeTarget()
    {
        DAMAGE = true;
        // Same death sequence, using the ninja amount.
        HP -= GameVar.OffenceUnitDamagedByDefenceNinjaBullet;
        if (HP <= 0)
        {
            GameVar.AvalablePopul--;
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
            effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
            Destroy(effectGonePref, 0.9f);
            gameObject.SetActive(false);
            Destroy(gameObject, 1f);
        }
    }

    public void MineDamegeTarget()
    {
        DAMAGE = true;
        HP -= GameVar.OffenceUnitDamagedByDefenceMine;// 마인이 올수 있도록
        if (HP <= 0)
        {
            GameVar.AvalablePopul--;
            if (GameVar.AvalablePopul <= 0)
            {
                // As every other kill: planets 15 to 18 open result 7, every other planet result 2.
                if (GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18)
                {
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(7);
                }
                else
                {
                    GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(2);
                }
            }
            effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
            Destroy(effectGonePref, 0.9f);
            gameObject.SetActive(false);
            Destroy(gameObject, 1f);
        }
    }

    public void GhostDamegeTarget()
    {
        DAMAGE = true;
        // Same death sequence, using the ghost amount.
        HP -= GameVar.OffenceUnitDamagedByDefenceGhostBullet;
        if (HP <= 0)
        {
            GameVar.AvalablePopul--;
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
            effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
            Destroy(effectGonePref, 0.9f);
            gameObject.SetActive(false);
            Destroy(gameObject, 1f);
        }
    }

    public void ElfDamegeTarget()
    {
        DAMAGE = true;
        // Same death sequence, using the elf amount.
        HP -= GameVar.OffenceUnitDamagedByDefenceElfBullet;
        if (HP <= 0)
        {
            GameVar.AvalablePopul--;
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
            effectGonePref = (GameObject)Instantiate(effectGone, transform.position, Quaternion.identity);
            Destroy(effectGonePref, 0.9f);
            gameObject.SetActive(false);
            Destroy(gameObject, 1f);
        }
    }

    /// <summary>
    /// Each call restarts the timer, so the mark shows for two seconds from the latest call.
    /// </summary>
    public void ShowSelectMark()
    {
        SelectMark.SetActive(true);
        // A coroutine started by its string name can only be stopped by that same name, which is
        // what lets a new call cancel the pending hide.
        StopCoroutine("SelectMarkDelay");
        StartCoroutine("SelectMarkDelay");
    }

    IEnumerator SelectMarkDelay()
    {
        // Waits two seconds in scaled time before hiding the mark.
        yield return new WaitForSeconds(2.0f);
        SelectMark.SetActive(false);
        StopCoroutine(SelectMarkDelay());
    }

    void OnGUI()
    {
        // The bar is drawn only after the first hit and until GameVar.GameEnd is set.
        if (DAMAGE && GameVar.GameEnd == false)
        {
            // Sizes are scaled from a 1920x1080 layout, and GUI y runs downward, hence
            // Screen.height - pos.y. At 1920x1080 the bar's left edge is pos.x - 35, it sits 65 px
            // above the unit, it is 10 px tall and HP_BG px wide. The blank texture is drawn first
            // so the coloured part covers only the HP that remains. Offsets use integer division,
            // so 1280 wide gives 44800/1920 = 23 px.
            GUI.DrawTexture(new Rect(pos.x - (Screen.width * 35 / 1920), Screen.height - pos.y - (Screen.height * 65 / 1080), Screen.width * HP_BG * 1f / 1920, Screen.height * 10 / 1080), EnergyBlankTexture);
            // Green while HP is above a third of the maximum. With a maximum of 90, the bar turns
            // red at 30 or below.
            if (HP > HP_BG / 3)
            {
                GUI.DrawTexture(new Rect(pos.x - (Screen.width * 35 / 1920), Screen.height - pos.y - (Screen.height * 65 / 1080), Screen.width * HP * 1f / 1920, Screen.height * 10 / 1080), EnergyGreenTexture);
            }
            else
            {
                GUI.DrawTexture(new Rect(pos.x - (Screen.width * 35 / 1920), Screen.height - pos.y - (Screen.height * 65 / 1080), Screen.width * HP * 1f / 1920, Screen.height * 10 / 1080), EnergyRedTexture);
            }
        }
    }

    /// <summary>
    /// On each physics step while the overlap lasts, the other object is moved 0.01 units away from
    /// this unit along z and along x separately, with no scaling by time. For example, with this
    /// unit at (4,0,4) and the other at (5,0,3), the other moves to (5.01,0,2.99). A matching
    /// coordinate leaves that axis alone, and y is always copied unchanged.
    /// </summary>
    void OnTriggerStay(Collider other)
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
