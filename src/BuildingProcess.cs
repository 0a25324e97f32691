/*
 * Runs a percentage timer for one build or upgrade at a time and grants its result when the timer
 * reaches 100. StartBuildTimer records the item name, resets the shared progress state and, on
 * first use only, starts a looping coroutine that adds one percent per tick. PlusProcess lets the
 * player spend Thunder to add percents by hand. Both paths share rate, DIALOG and isComplete, and
 * whichever first sees rate at 100 or more with DIALOG false grants the result, tints the parent
 * white and hides the sibling Speedbtn. LateUpdate copies the current name and percentage onto the
 * TextMesh on this object every frame.
 */
using System;
using System.Collections;
using UnityEngine;

public class BuildingProcess : MonoBehaviour
{
    /// <summary>
    /// Looked up by object name in Start; its EffectPung is called when a unit-type item finishes.
    /// </summary>
    private MenuManager aMenumanager;
    /// <summary>
    /// Name of the item being built. Every reward, sound and speed choice is an exact string match
    /// on it, including case.
    /// </summary>
    private string what = String.Empty;
    /// <summary>
    /// TextMesh on this same object, fetched by each start call and by setComplete. It stays null
    /// until one of those runs, which keeps LateUpdate from touching it before then.
    /// </summary>
    private TextMesh ProcessVale;
    /// <summary>
    /// Progress in percent, starting at 0 or the given value. The coroutine keeps ticking after
    /// completion, so rate can grow past 100; only DIALOG stops the reward from repeating.
    /// </summary>
    private int rate;
    private bool USE_SPEED;
    private float speed;
    /// <summary>
    /// Set once the reward for the current build has been granted, and cleared by each
    /// StartBuildTimer call so the next build can complete.
    /// </summary>
    private bool DIALOG;
    /// <summary>
    /// Throttles the not-enough-thunder dialog: set when it is shown, and cleared by Delay 1.5
    /// seconds later.
    /// </summary>
    private bool DIALOG01;
    /// <summary>
    /// Read by LateUpdate: while false the label shows progress, and once true it is blanked.
    /// </summary>
    public bool isComplete;

    public AudioClip audioClipBuildStart;
    public AudioClip audioClipBuildBirth;
    public AudioClip audioClipBuildGhostBirth;
    public AudioClip audioClipBuildTemplerBirth;
    public AudioClip audioClipBuildGoliathBirth;
    public AudioClip audioClipBuildTankBirth;
    public AudioClip audioClipThunder;
    public AudioClip audioClipBuildNuclearComplete;
    public AudioClip audioClipBuildTimeUp;

    /// <summary>
    /// Guards StartCoroutine so one BuildingTimer serves every build on this component; later
    /// builds reuse it by resetting the shared fields.
    /// </summary>
    private bool isStartOnceCoroutine;

    private void Start()
    {
        aMenumanager = GameObject.Find("MenuManager").GetComponent<MenuManager>();
    }

    public void StartBuildTimer(String any)
    {
        // Assigned before getSpeed runs, because getSpeed reads this field rather than its
        // parameter.
        what = any;
        ProcessVale = transform.gameObject.GetComponent<TextMesh>();
        // This text uses rate before it is reset below; LateUpdate rewrites the label every frame
        // with the current value.
        ProcessVale.text = what + " " + this.rate + "%";

        if (!isStartOnceCoroutine)
        {
            // The coroutine loops forever and nothing here stops it, so it is started only once
            // per component.
            StartCoroutine("BuildingTimer");
            isStartOnceCoroutine = true;
        }

        speed = getSpeed(what);
        isComplete = false;
        DIALOG = false;
        DIALOG01 = false;
        rate = 0;

        // FindChild on the parent looks up Speedbtn by name, so it must sit next to this object
        // under the same parent.
        transform.parent.FindChild("Speedbtn").gameObject.SetActive(true);
    }

    /// <summary>
    /// Resumes a build from a given percentage. For example, _rate 40 leaves 60 ticks, about 6
    /// seconds at getSpeed's 0.1 s step. A _rate of 100 or more completes on the next tick.
    /// </summary>
    public void StartBuildTimer(String any, int _rate)
    {
        what = any;
        ProcessVale = transform.gameObject.GetComponent<TextMesh>();
        ProcessVale.text = what + " " + _rate + "%";

        if (!isStartOnceCoroutine)
        {
            StartCoroutine("BuildingTimer");
            isStartOnceCoroutine = true;
        }
        speed = getSpeed(what);
        isComplete = false;
        DIALOG = false;
        DIALOG01 = false;
        rate = _rate;

        transform.parent.FindChild("Speedbtn").gameObject.SetActive(true);
    }

    /// <summary>
    /// Runs after Update and after WaitForSeconds coroutines resume, so the label reflects any
    /// change the timer or PlusProcess made this frame.
    /// </summary>
    private void LateUpdate()
    {
        if (ProcessVale != null && isComplete == false)
        {
            ProcessVale.text = what + " " + rate + "%";
        }
        else if (ProcessVale != null)
        {
            ProcessVale.text = String.Empty;
        }
    }

    /// <summary>
    /// Each pass waits speed seconds and then adds one percent. speed is re-read on every loop, so
    /// a new build's value applies from its next tick.
    /// </summary>
    private IEnumerator BuildingTimer()
    {
        while (true)
        {
            yield return new WaitForSeconds(speed);

            rate++;

            // Completion is checked only after a tick. At speed 0.1, a build starting from 0
            // completes on the 100th tick, about 10 seconds in.
            if (rate >= 100)
            {
                // DIALOG makes the reward one-shot: later ticks still raise rate but skip this
                // block until StartBuildTimer clears it.
                if (DIALOG == false)
                {
                    DIALOG = true;
                    // Sets the parent's material to opaque white to mark the item as done.
                    transform.parent.renderer.material.color = new Color(1, 1, 1, 1);
                    isComplete = true;
                    // Unit names add one to their GameVar count, play a birth sound and call
                    // EffectPung. Upgrade names play the time-up sound and raise a counter or set
                    // a flag. A name matching no branch grants nothing, but the build still counts
                    // as complete.
                    if (what == "Marin")
                    {
                        GameVar.Marine++;
                        audio.PlayOneShot(audioClipBuildBirth);
                        aMenumanager.EffectPung(what);
                    }
                    else if (what == "Ninja")
                    {
                        GameVar.Ninja++;
                        audio.PlayOneShot(audioClipBuildBirth);
                        aMenumanager.EffectPung(what);
                    }
                    else if (what == "Dark Ghost")
                    {
                        GameVar.Ghost++;
                        audio.PlayOneShot(audioClipBuildGhostBirth);
                        aMenumanager.EffectPung(what);
                    }
                    else if (what == "Wizard")
                    {
                        GameVar.Templer++;
                        audio.PlayOneShot(audioClipBuildTemplerBirth);
                        aMenumanager.EffectPung(what);
                    }
                    else if (what == "living offense up")
                    {
                        audio.PlayOneShot(audioClipBuildTimeUp);
                        GameVar.LiveUnit_Opence_Upgrade++;
                    }
                    else if (what == "living defense up")
                    {
                        audio.PlayOneShot(audioClipBuildTimeUp);
                        GameVar.LiveUnit_Depence_Upgrade++;
                    }
                    else if (what == "endorphin")
                    {
                        audio.PlayOneShot(audioClipBuildTimeUp);
                        GameVar.SteamPec_Upgrade = true;
                    }
                    else if (what == "storm")
                    {
                        audio.PlayOneShot(audioClipBuildTimeUp);
                        GameVar.Storm_Amount++;
                    }
                    else if (what == "iron offense up")
                    {
                        audio.PlayOneShot(audioClipBuildTimeUp);
                        GameVar.IronUnit_Opence_Upgrade++;
                    }
                    else if (what == "iron defense up")
                    {
                        audio.PlayOneShot(audioClipBuildTimeUp);
                        GameVar.IronUnit_Depence_Upgrade++;
                    }
                    else if (what == "Space Warps")
                    {
                        audio.PlayOneShot(audioClipBuildTimeUp);
                        GameVar.Lock_Amount++;
                    }
                    else if (what == "Nuclear")
                    {
                        audio.PlayOneShot(audioClipBuildNuclearComplete);
                        GameVar.Nuclear_Amount++;
                    }
                    else if (what == "Tank")
                    {
                        GameVar.Tank++;
                        audio.PlayOneShot(audioClipBuildTankBirth);
                        aMenumanager.EffectPung(what);
                    }
                    else if (what == "Hulk Machine")
                    {
                        GameVar.Goliath++;
                        audio.PlayOneShot(audioClipBuildGoliathBirth);
                        aMenumanager.EffectPung(what);
                    }
                    else if (what == "building")
                    {
                        audio.PlayOneShot(audioClipBuildTimeUp);
                        // Adds 3 to GameVar.TotalPupul, the only counter here raised by more than
                        // one.
                        GameVar.TotalPupul += 3;
                    }
                    else if (what == "construction")
                    {
                        audio.PlayOneShot(audioClipBuildTimeUp);
                    }

                    // Hides the sibling Speedbtn once the build is done.
                    transform.parent.FindChild("Speedbtn").gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Spends one Thunder to add one percent. If rate is already 100 or more and the reward is not
    /// yet granted, the call completes the build without spending Thunder. Example: at rate 99 a
    /// call makes it 100 and costs one Thunder; the reward then comes from the next call or the
    /// next timer tick, whichever is first.
    /// </summary>
    public void PlusProcess()
    {
        if (GameVar.Thunder > 0)
        {
            if (rate >= 100)
            {
                if (DIALOG == false)
                {
                    DIALOG = true;
                    transform.parent.renderer.material.color = new Color(1, 1, 1, 1);
                    isComplete = true;
                    if (what == "Marin")
                    {
                        GameVar.Marine++;
                        audio.PlayOneShot(audioClipBuildBirth);
                        aMenumanager.EffectPung(what);
                    }
                    else if (what == "Ninja")
                    {
                        GameVar.Ninja++;
                        audio.PlayOneShot(audioClipBuildBirth);
                        aMenumanager.EffectPung(what);
                    }
                    else if (what == "Dark Ghost")
                    {
                        GameVar.Ghost++;
                        audio.PlayOneShot(audioClipBuildGhostBirth);
                        aMenumanager.EffectPung(what);
                    }
                    else if (what == "Wizard")
                    {
                        GameVar.Templer++;
                        audio.PlayOneShot(audioClipBuildTemplerBirth);
                        aMenumanager.EffectPung(what);
                    }
                    else if (what == "living offense up")
                    {
                        audio.PlayOneShot(audioClipBuildTimeUp);
                        GameVar.LiveUnit_Opence_Upgrade++;
                    }
                    else if (what == "living defense up")
                    {
                        audio.PlayOneShot(audioClipBuildTimeUp);
                        GameVar.LiveUnit_Depence_Upgrade++;
                    }
                    else if (what == "endorphin")
                    {
                        audio.PlayOneShot(audioClipBuildTimeUp);
                        GameVar.SteamPec_Upgrade = true;
                    }
                    else if (what == "storm")
                    {
                        audio.PlayOneShot(audioClipBuildTimeUp);
                        GameVar.Storm_Amount++;
                    }
                    else if (what == "iron offense up")
                    {
                        audio.PlayOneShot(audioClipBuildTimeUp);
                        GameVar.IronUnit_Opence_Upgrade++;
                    }
                    else if (what == "iron defense up")
                    {
                        audio.PlayOneShot(audioClipBuildTimeUp);
                        GameVar.IronUnit_Depence_Upgrade++;
                    }
                    else if (what == "Space Warps")
                    {
                        audio.PlayOneShot(audioClipBuildTimeUp);
                        GameVar.Lock_Amount++;
                    }
                    else if (what == "Nuclear")
                    {
                        audio.PlayOneShot(audioClipBuildNuclearComplete);
                        GameVar.Nuclear_Amount++;
                    }
                    else if (what == "Tank")
                    {
                        GameVar.Tank++;
                        audio.PlayOneShot(audioClipBuildTankBirth);
                        aMenumanager.EffectPung(what);
                    }
                    else if (what == "Hulk Machine")
                    {
                        GameVar.Goliath++;
                        audio.PlayOneShot(audioClipBuildGoliathBirth);
                        aMenumanager.EffectPung(what);
                    }
                    else if (what == "building")
                    {
                        audio.PlayOneShot(audioClipBuildTimeUp);
                        GameVar.TotalPupul += 3;
                    }
                    else if (what == "construction")
                    {
                        audio.PlayOneShot(audioClipBuildTimeUp);
                    }

                    transform.parent.FindChild("Speedbtn").gameObject.SetActive(false);

                    // Raises the shared GameVar.MomentNotPress flag for one second; the
                    // MomentNotPress coroutine clears it.
                    GameVar.MomentNotPress = true;
                    StartCoroutine("MomentNotPress");
                }
            }
            else
            {
                rate++;
                GameVar.Thunder--;
                audio.PlayOneShot(audioClipThunder);
            }
        }
        else
        {
            // With no Thunder, the dialog is requested at most once per 1.5 seconds however often
            // this is called. It is shown only when GameVar.ANDROID is set, but the throttle runs
            // either way.
            if (DIALOG01 == false)
            {
                DIALOG01 = true;

                if (GameVar.ANDROID)
                    AndroidManager.Instance.showDialogCustomOneButton("not enough thunder");
                StartCoroutine("Delay");
            }
        }
    }

    /// <summary>
    /// Returns the seconds between one-percent ticks. Every branch, including the fallback, yields
    /// 0.1, so each build takes about 10 seconds from 0; editing one branch changes only that
    /// item's pace. It compares the field what, not _what, so what must be set first.
    /// </summary>
    private float getSpeed(String _what)
    {
        float rtValue = 0;

        if (what == "Marin")
        {
            rtValue = 0.1f;
        }

        else if (what == "Ninja")
        {
            rtValue = 0.1f;
        }
        else if (what == "Dark Ghost")
        {
            rtValue = 0.1f;
        }
        else if (what == "Wizard")
        {
            rtValue = 0.1f;
        }
        else if (what == "living offense up")
        {
            rtValue = 0.1f;
        }
        else if (what == "living defense up")
        {
            rtValue = 0.1f;
        }
        else if (what == "endorphin")
        {
            rtValue = 0.1f;
        }
        else if (what == "storm")
        {
            rtValue = 0.1f;
        }
        else if (what == "iron offense up")
        {
            rtValue = 0.1f;
        }
        else if (what == "iron defense up")
        {
            rtValue = 0.1f;
        }
        else if (what == "Space Warps")
        {
            rtValue = 0.1f;
        }
        else if (what == "Nuclear")
        {
            rtValue = 0.1f;
        }
        else if (what == "Tank")
        {
            rtValue = 0.1f;
        }
        else if (what == "Hulk Machine")
        {
            rtValue = 0.1f;
        }
        else if (what == "Building")
        {
            rtValue = 0.1f;
        }
        else if (what == "construction")
        {
            rtValue = 0.1f;
        }
        else
        {
            rtValue = 0.1f;
        }

        return rtValue;
    }

    public bool getIsComplete()
    {
        return isComplete;
    }

    /// <summary>
    /// Forces the complete state without granting any reward, and hides the label and Speedbtn.
    /// DIALOG is left alone, so if the running timer has not yet granted the reward, it still will
    /// once rate reaches 100.
    /// </summary>
    public void setComplete()
    {
        isComplete = true;
        ProcessVale = transform.gameObject.GetComponent<TextMesh>();
        ProcessVale.text = String.Empty;
        transform.parent.FindChild("Speedbtn").gameObject.SetActive(false);
    }

    public int getRate()
    {
        return rate;
    }

    public string getText()
    {
        return what;
    }

    /// <summary>
    /// Clears DIALOG01 after 1.5 seconds so the next call without Thunder can show the dialog
    /// again.
    /// </summary>
    private IEnumerator Delay()
    {
        yield return new WaitForSeconds(1.5f);
        DIALOG01 = false;
        StopCoroutine("Delay");
        yield break;
    }

    /// <summary>
    /// Clears GameVar.MomentNotPress one second after a Thunder call completes a build.
    /// </summary>
    private IEnumerator MomentNotPress()
    {
        yield return new WaitForSeconds(1.0f);

        GameVar.MomentNotPress = false;
        StopCoroutine("MomentNotPress");
        yield break;
    }
}
