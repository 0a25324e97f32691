/*
 * Runs the home-base scene: it restores saved buildings, turns screen taps into resource
 * gathering, building popups and store actions, places new buildings for a cost, and keeps the
 * on-screen counters in step with the static GameVar state. Start loads GameVar, rebuilds each
 * building from its saved flag, text and rate, reports kill and victory totals, and grants
 * one-time milestone rewards. Update raycasts each finished touch and dispatches on the hit
 * object's name or tag, and LateUpdate copies GameVar values into text meshes. Before the scene is
 * left or the exit popup opens, SaveConstruction copies each building gauge back into GameVar, and
 * only then does GameVar.Save run.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.Advertisements;

public class MenuManager : MonoBehaviour
{

    public Texture TTexture;
    public Texture MTexture;
    public Texture GTexture;

    /// <summary>
    /// LateUpdate rewrites these every frame from GameVar, so text set on them by anything else is
    /// overwritten on the next frame.
    /// </summary>
    public tk2dTextMesh aThunderTxt;
    public tk2dTextMesh aMineralTxt;
    public tk2dTextMesh aGasTxt;
    public TextMesh aPopulNumTxt;
    public TextMesh aPopulTotalNumTxt;
    public TextMesh aLiveOpenceNumTxt;
    public TextMesh aLiveDepenceNumTxt;
    public TextMesh aIronOpenceNumTxt;
    public TextMesh aIronDepenceNumTxt;
    public TextMesh aNuclearNumTxt;
    public TextMesh aLockNumTxt;
    public TextMesh aStormNumTxt;

    /// <summary>
    /// Per-unit-type counts, also refreshed from GameVar in every LateUpdate.
    /// </summary>
    public tk2dTextMesh aMarin_Pupul_Num;
    public tk2dTextMesh aNinja_Pupul_Num;
    public tk2dTextMesh aGhost_Pupul_Num;
    public tk2dTextMesh aTempler_Pupul_Num;
    public tk2dTextMesh aGoliath_Pupul_Num;
    public tk2dTextMesh aTank_Pupul_Num;

    /// <summary>
    /// Each of these needs a ParticleSystem component, because EffectPung calls
    /// GetComponent&lt;ParticleSystem&gt;().Play() on the one whose unit name matches.
    /// </summary>
    public GameObject aMarinPung;
    public GameObject aNinjaPung;
    public GameObject aGhostPung;
    public GameObject aTemplerPung;
    public GameObject aGoliathPung;
    public GameObject aTankPung;

    public Texture Population;
    public Texture StoryButton;
    public Texture FactoryButton;
    public Texture BattleButton;
    public Texture StoreButton;
    public Texture RankButton;
    public Texture UnitBar;

    /// <summary>
    /// Start fills these with Resources.Load and an as-cast, so a missing asset, or one that is not
    /// a Texture, leaves the field null.
    /// </summary>
    Texture MarineUnit;
    Texture TankUnit;
    Texture GhostUnit;
    Texture GoliatUnit;
    Texture NinjaUnit;
    Texture TemplerUnit;

    Texture MarineUnit_B;
    Texture TankUnit_B;
    Texture GhostUnit_B;
    Texture GoliatUnit_B;
    Texture NinjaUnit_B;
    Texture TemplerUnit_B;

    Texture TempMarine;
    Texture TempTank;
    Texture TempGhost;
    Texture TempGoliath;
    Texture TempNinja;
    Texture TempTempler;

    /// <summary>
    /// Update passes each controller the BuildGage child of a tapped, finished building. Barracks
    /// go to aCtrUnitPopUp and factories to aCtrFUnitPopUp. The engineering bay, academy, armory
    /// and science buildings go to the live-up, academy, iron-up and science controllers.
    /// </summary>
    public CtrUnitPopUp aCtrUnitPopUp;
    public CtrFUnitPopUp aCtrFUnitPopUp;
    public CtrAcademyPopUp aCtrAcademyPopUp;
    public CtrSciencePopUp aCtrSciencePopUp;
    public CtrLiveUpPopUp aCtrLiveUpPopUp;
    public CtrIronUpPopUp aCtrIronUpPopUp;


    public GameObject aDogamPop;
    string s;
    /// <summary>
    /// EmbossingM and EmbossingG clear this at their end.
    /// </summary>
    bool CLICK;
    /// <summary>
    /// SetFont builds this from myFont, with a size scaled to the screen's dpi.
    /// </summary>
    GUIStyle myStyle;
    public Font myFont;
    int myFontSize;

    /// <summary>
    /// Each mineral or gas gain spawns this at the tapped object's position and destroys it one
    /// second later. aEffectPref keeps only the newest instance.
    /// </summary>
    public GameObject effectT;
    GameObject aEffectPref;

    /// <summary>
    /// These are two mineral fields, and only one is shown at a time. SetMineralSort and the story
    /// close tap choose it by GameVar.MineralSort: 1 shows Mineral and 2 shows Mineral01.
    /// SetMineral01 always shows Mineral01.
    /// </summary>
    public GameObject Mineral;
    public GameObject Mineral01;

    /// <summary>
    /// These are indexed in step with GameVar's per-slot arrays. The loops here read 16 Supply, 4
    /// Barrack and 2 Factory entries, so each array must hold at least that many or an
    /// IndexOutOfRangeException follows.
    /// </summary>
    public GameObject[] Barrack;
    public GameObject[] Supply;
    public GameObject[] Factory;
    public GameObject Gas;
    public GameObject EngineeringBay;

    public GameObject Academy;
    public GameObject Science;
    public GameObject Armery;

    /// <summary>
    /// audioClipNEM plays for shortages on supply, barrack, engineering bay and gas buildings, and
    /// from NotEnougthSound. audioClipNEG plays for academy, factory, armory and science shortages.
    /// </summary>
    public AudioClip audioClipBuildStart;
    public AudioClip audioClipButton;
    public AudioClip audioClipNEM;
    public AudioClip audioClipNEG;
    public AudioClip audioClipGather01;
    public AudioClip audioClipGather02;    
    public AudioClip audioClipCombo;
    public AudioClip audioClipBuildingTouch;
    public AudioClip audioClipBuildingFactory;

    /// <summary>
    /// These are set when a touch begins and ends. A release counts as a tap only if its x differs
    /// from the press by less than 10 pixels; y is not compared.
    /// </summary>
    Vector2 DownTouchPos;
    Vector2 UpTouchPos;

    /// <summary>
    /// These templates are cloned at their own position and rotation for each gain. Each clone is
    /// then sent a SetPoint message that names the amount it shows.
    /// </summary>
    public GameObject GetMTextObj;
    GameObject GetMTextObjPref;

    public GameObject GetGTextObj;
    GameObject GetGTextObjPref;

    /// <summary>
    /// These are the store panel pieces. The close-button tap and SetMineral01 deactivate all of
    /// them and move the camera back.
    /// </summary>
    public GameObject StoreMineral;
    public GameObject StoreThunder;
    public GameObject StoreBG;
    public GameObject StoreText;
    public GameObject StoreTextThunder;
    public GameObject StoreBuyButton;
    public GameObject StoreBuyButtonThunder;
    public GameObject StoreCloseButton;
    public GameObject StoreTextAds;
    public GameObject StoreAdsBuyButton;
    public GameObject StoreTextFew;
    public GameObject StoreFew;
    public GameObject StoreFewBuyButton;
    public GameObject StoreTextMany;
    public GameObject StoreMany;
    public GameObject StoreManyBuyButton;

    /// <summary>
    /// These are the story panel pieces, hidden together when a storyclosebtn object is tapped.
    /// </summary>
    public GameObject StoryBG;
    public GameObject StoryText;
    public GameObject StoryCloseButton;

    /// <summary>
    /// Scratch vector used to move the camera to y 2.226 while keeping its current x and z.
    /// </summary>
    Vector3 Ctemp;

    /// <summary>
    /// Debounce flag for toasts. It is set when a toast is shown and cleared by delay half a second
    /// later, so rapid presses in that window show only one toast.
    /// </summary>
    bool Dialog = false;

    /// <summary>
    /// Duration given to each iTween.ScaleTo in the embossing coroutines, and to the final wait
    /// after the second scale.
    /// </summary>
    float time = 0.25f;
    public GameObject MainCamera;

    /// <summary>
    /// Hidden bonus objects. A mineral or gas tap can reveal one; tapping it hides it again and
    /// starts the Booster or BoosterGas burst.
    /// </summary>
    public GameObject aBoosterObj;
    public GameObject aBoosterGas;
    

    /// <summary>
    /// Unity runs Awake before any Start, so ads are initialized here with precaching on. An ad can
    /// then be loading by the time OnRewardButton checks Advertisement.isReady.
    /// </summary>
    void Awake()
    {
        if (Advertisement.isSupported)
        {
            Advertisement.allowPrecache = true;
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        }
        else
        {
            Debug.Log("Platform not supported");
        }
    }

	/// <summary>
	/// The order here matters. The popup flag is cleared first so that a value left from before
	/// cannot block building taps. GameVar.Load and GameInit run before SetMyConstruction, which
	/// reads the loaded flags, texts and rates.
	/// </summary>
	void Start()
    {
        GameVar.isPopUp = false;
        SetFont();
        MarineUnit = Resources.Load("marine") as Texture;
        TankUnit = Resources.Load("tank") as Texture;
        GhostUnit = Resources.Load("ghost") as Texture;
        GoliatUnit = Resources.Load("goliat") as Texture;
        NinjaUnit = Resources.Load("ninja") as Texture;
        TemplerUnit = Resources.Load("templer") as Texture;

        MarineUnit_B = Resources.Load("marine_b") as Texture;
        TankUnit_B = Resources.Load("tank_b") as Texture;
        GhostUnit_B = Resources.Load("ghost_b") as Texture;
        GoliatUnit_B = Resources.Load("goliath_b") as Texture;
        NinjaUnit_B = Resources.Load("ninja_b") as Texture;
        TemplerUnit_B = Resources.Load("templer_b")as Texture;

        // SetMineralSort runs before GameVar.Load, so it uses whatever MineralSort GameVar holds
        // at this point, not the value about to be loaded.
        SetMineralSort();

        // The flag is stored before the tutorial prefab is spawned, so the tutorial appears only
        // on a run in which this key still reads 0. The spawned instance is not kept.
        if (PlayerPrefs.GetInt("first_install", 0) == 0)
        {
            PlayerPrefs.SetInt("first_install", 1);
            GameObject tutorialObj01 = Resources.Load("tutorial_obj", typeof(GameObject)) as GameObject;
            GameObject CtutorialObj01 = Instantiate(tutorialObj01, Vector3.zero, Quaternion.identity) as GameObject;
        }
        GameVar.Load();
        GameVar.GameInit();
        SetMyConstruction();

        // Kill and victory totals come from PlayerPrefs, not GameVar. Both are sent to
        // leaderboards with callbacks that ignore the result, and the same two numbers drive every
        // milestone check below.
        int sujs = PlayerPrefs.GetInt("killsu", 0);
        Social.ReportScore(sujs, "YOUR_LEADERBOARD_ID_KILLS", (bool success) =>
        {
        });

        int victorysu = PlayerPrefs.GetInt("victorysu", 0);
        Social.ReportScore(victorysu, "YOUR_LEADERBOARD_ID_VICTORIES", (bool success) =>
        {
        });

        // Each milestone flag is set before the report is made, so the reward is attempted only
        // once. If ReportProgress fails, the flag is cleared so the next start tries again. The
        // resources are added inside the callback, which may run after this method returns.
        if (sujs >= 10 && GameVar.killsu_10 == false)
        {
            GameVar.killsu_10 = true;
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_KILLS_10", 100.0f, (bool success) => {
                if (success) {
                    if (GameVar.ANDROID)
                    {
                        // The toast text and the three additions state the same reward separately,
                        // so changing a reward means changing both. On non-Android builds the
                        // resources are still added, with no toast.
                        AndroidManager.Instance.showToast("Mission Reward : " + "1000M 500G 50 thunder");
                    }
                    GameVar.Mineral += 1000;
                    GameVar.Gas += 500;
                    GameVar.Thunder += 50;
                } else {
                    GameVar.killsu_10 = false;
                }
            });
        }

        // Thresholds are tested independently. A start with 60 kills and no flags set requests
        // both the 10-kill and the 50-kill rewards, and each is granted by its own callback.
        if (sujs >= 50 && GameVar.killsu_50 == false)
        {
            GameVar.killsu_50 = true;
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_KILLS_50", 100.0f, (bool success) => {
                if (success) {
                    if (GameVar.ANDROID)
                    {
                        AndroidManager.Instance.showToast("Mission Reward : " + "1000M 500G 50 thunder");
                    }
                    GameVar.Mineral += 1000;
                    GameVar.Gas += 500;
                    GameVar.Thunder += 50;
                } else {
                    GameVar.killsu_50 = false;
                }
            });
        }

        if (sujs >= 100 && GameVar.killsu_100 == false)
        {
            GameVar.killsu_100 = true;
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_KILLS_100", 100.0f, (bool success) => {
                if (success) {
                    if (GameVar.ANDROID)
                    {
                        AndroidManager.Instance.showToast("Mission Reward : " + "1000M 500G 100 thunder");
                    }
                    GameVar.Mineral += 1000;
                    GameVar.Gas += 500;
                    GameVar.Thunder += 100;
                } else {
                    GameVar.killsu_100 = false;
                }
            });
        }

        if (sujs >= 200 && GameVar.killsu_200 == false)
        {
            GameVar.killsu_200 = true;
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_KILLS_200", 100.0f, (bool success) => {
                if (success) {
                    if (GameVar.ANDROID)
                    {
                        AndroidManager.Instance.showToast("Mission Reward : " + "1000M 500G 100 thunder");
                    }
                    GameVar.Mineral += 1000;
                    GameVar.Gas += 500;
                    GameVar.Thunder += 100;
                } else {
                    GameVar.killsu_200 = false;
                }
            });
        }

        if (sujs >= 500 && GameVar.killsu_500 == false)
        {
            GameVar.killsu_500 = true;
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_KILLS_500", 100.0f, (bool success) => {
                if (success) {
                    if (GameVar.ANDROID)
                    {
                        AndroidManager.Instance.showToast("Mission Reward : " + "1000M 500G 200 thunder");
                    }
                    GameVar.Mineral += 1000;
                    GameVar.Gas += 500;
                    GameVar.Thunder += 200;
                } else {
                    GameVar.killsu_500 = false;
                }
            });
        }

        if (sujs >= 1000 && GameVar.killsu_1000 == false)
        {
            GameVar.killsu_1000 = true;
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_KILLS_1000", 100.0f, (bool success) => {
                if (success) {
                    if (GameVar.ANDROID)
                    {
                        AndroidManager.Instance.showToast("Mission Reward : " + "2000M 1000G 200 thunder");
                    }
                    GameVar.Mineral += 2000;
                    GameVar.Gas += 1000;
                    GameVar.Thunder += 200;
                } else {
                    GameVar.killsu_1000 = false;
                }
            });
        }

        if (sujs >= 2000 && GameVar.killsu_2000 == false)
        {
            GameVar.killsu_2000 = true;
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_KILLS_2000", 100.0f, (bool success) => {
                if (success) {
                    if (GameVar.ANDROID)
                    {
                        AndroidManager.Instance.showToast("Mission Reward : " + "2000M 1000G 500 thunder");
                    }
                    GameVar.Mineral += 2000;
                    GameVar.Gas += 1000;
                    GameVar.Thunder += 500;
                } else {
                    GameVar.killsu_2000 = false;
                }
            });
        }

        if (sujs >= 5000 && GameVar.killsu_5000 == false)
        {
            GameVar.killsu_5000 = true;
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_KILLS_5000", 100.0f, (bool success) => {
                if (success) {
                    if (GameVar.ANDROID)
                    {
                        AndroidManager.Instance.showToast("Mission Reward : " + "10000M 2000G 500 thunder");
                    }
                    GameVar.Mineral += 10000;
                    GameVar.Gas += 2000;
                    GameVar.Thunder += 500;
                } else {
                    GameVar.killsu_5000 = false;
                }
            });
        }

        // Victory milestones follow the kill pattern with their own flags, so a victory reward and
        // a kill reward can both be granted in the same start.
        if (victorysu >= 5 && GameVar.victorysu_5 == false)
        {
            GameVar.victorysu_5 = true;
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_VICTORIES_5", 100.0f, (bool success) => {
                if (success) {
                    if (GameVar.ANDROID)
                    {
                        AndroidManager.Instance.showToast("Mission Reward : " + "1000M 500G 50 thunder");
                    }
                    GameVar.Mineral += 1000;
                    GameVar.Gas += 500;
                    GameVar.Thunder += 50;
                } else {
                    GameVar.victorysu_5 = false;
                }
            });
        }

        if (victorysu >= 10 && GameVar.victorysu_10 == false)
        {
            GameVar.victorysu_10 = true;
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_VICTORIES_10", 100.0f, (bool success) => {
                if (success) {
                    if (GameVar.ANDROID)
                    {
                        AndroidManager.Instance.showToast("Mission Reward : " + "1000M 500G 50 thunder");
                    }
                    GameVar.Mineral += 1000;
                    GameVar.Gas += 500;
                    GameVar.Thunder += 50;
                } else {
                    GameVar.victorysu_10 = false;
                }
            });
        }

        if (victorysu >= 50 && GameVar.victorysu_50 == false)
        {
            GameVar.victorysu_50 = true;
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_VICTORIES_50", 100.0f, (bool success) => {
                if (success) {
                    if (GameVar.ANDROID)
                    {
                        AndroidManager.Instance.showToast("Mission Reward : " + "1000M 500G 100 thunder");
                    }
                    GameVar.Mineral += 1000;
                    GameVar.Gas += 500;
                    GameVar.Thunder += 100;
                } else {
                    GameVar.victorysu_50 = false;
                }
            });
        }

        if (victorysu >= 100 && GameVar.victorysu_100 == false)
        {
            GameVar.victorysu_100 = true;
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_VICTORIES_100", 100.0f, (bool success) => {
                if (success) {
                    if (GameVar.ANDROID)
                    {
                        AndroidManager.Instance.showToast("Mission Reward : " + "3000M 1000G 100 thunder");
                    }
                    GameVar.Mineral += 3000;
                    GameVar.Gas += 1000;
                    GameVar.Thunder += 100;
                } else {
                    GameVar.victorysu_100 = false;
                }
            });
        }

        if (victorysu >= 200 && GameVar.victorysu_200 == false)
        {
            GameVar.victorysu_200 = true;
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_VICTORIES_200", 100.0f, (bool success) => {
                if (success) {
                    if (GameVar.ANDROID)
                    {
                        AndroidManager.Instance.showToast("Mission Reward : " + "3000M 1000G 100 thunder");
                    }
                    GameVar.Mineral += 3000;
                    GameVar.Gas += 1000;
                    GameVar.Thunder += 100;
                } else {
                    GameVar.victorysu_200 = false;
                }
            });
        }

        if (victorysu >= 500 && GameVar.victorysu_500 == false)
        {
            GameVar.victorysu_500 = true;
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_VICTORIES_500", 100.0f, (bool success) => {
                if (success) {
                    if (GameVar.ANDROID)
                    {
                        AndroidManager.Instance.showToast("Mission Reward : " + "3000M 1000G 200 thunder");
                    }
                    GameVar.Mineral += 3000;
                    GameVar.Gas += 1000;
                    GameVar.Thunder += 200;
                } else {
                    GameVar.victorysu_500 = false;
                }
            });
        }

        if (victorysu >= 1000 && GameVar.victorysu_1000 == false)
        {
            GameVar.victorysu_1000 = true;
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_VICTORIES_1000", 100.0f, (bool success) => {
                if (success) {
                    if (GameVar.ANDROID)
                    {
                        AndroidManager.Instance.showToast("Mission Reward : " + "3000M 1000G 200 thunder");
                    }
                    GameVar.Mineral += 3000;
                    GameVar.Gas += 1000;
                    GameVar.Thunder += 200;
                } else {
                    GameVar.victorysu_1000 = false;
                }
            });
        }

        if (victorysu >= 2000 && GameVar.victorysu_2000 == false)
        {
            GameVar.victorysu_2000 = true;
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_VICTORIES_2000", 100.0f, (bool success) => {
                if (success) {
                    if (GameVar.ANDROID)
                    {
                        AndroidManager.Instance.showToast("Mission Reward : " + "10000M 10000G 1000 thunder");
                    }
                    GameVar.Mineral += 10000;
                    GameVar.Gas += 10000;
                    GameVar.Thunder += 1000;
                } else {
                    GameVar.victorysu_2000 = false;
                }
            });
        }

        if (victorysu >= 5000 && GameVar.victorysu_5000 == false)
        {
            GameVar.victorysu_5000 = true;
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_VICTORIES_5000", 100.0f, (bool success) => {
                if (success) {
                    if (GameVar.ANDROID)
                    {
                        AndroidManager.Instance.showToast("Mission Reward : " + "10000M 10000G 2000 thunder");
                    }
                    GameVar.Mineral += 10000;
                    GameVar.Gas += 10000;
                    GameVar.Thunder += 2000;
                } else {
                    GameVar.victorysu_5000 = false;
                }
            });
        }
    }

    /// <summary>
    /// MineralSort 1 shows Mineral and hides Mineral01, and 2 does the reverse. Any other value
    /// leaves both objects as the scene or an earlier call set them.
    /// </summary>
    public void SetMineralSort()
    {
        switch (GameVar.MineralSort)
        {
            case 1:
                Mineral.SetActive(true);
                Mineral01.SetActive(false);
                break;
            case 2:
                Mineral01.SetActive(true);
                Mineral.SetActive(false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Closes the store into the Mineral01 field. The camera returns to y 2.226 with its x and z
    /// kept, every store object and StoreThunder are hidden, and Mineral01 replaces Mineral.
    /// GameVar.MineralSort is not changed here, and GainSource's yield depends on that value alone.
    /// </summary>
    public void SetMineral01()
    {
        Ctemp.x = MainCamera.transform.position.x;
        Ctemp.y = 2.226f;
        Ctemp.z = MainCamera.transform.position.z;
        MainCamera.transform.position = Ctemp;

        StoreBG.SetActive(false);
        StoreMineral.SetActive(false);
        StoreText.SetActive(false);
        StoreTextThunder.SetActive(false);
        StoreBuyButton.SetActive(false);
        StoreBuyButtonThunder.SetActive(false);
        StoreTextAds.SetActive(false);
        StoreAdsBuyButton.SetActive(false);
        StoreTextFew.SetActive(false);
        StoreFew.SetActive(false);
        StoreFewBuyButton.SetActive(false);
        StoreTextMany.SetActive(false);
        StoreMany.SetActive(false);
        StoreManyBuyButton.SetActive(false);
        StoreCloseButton.SetActive(false);

        Mineral01.SetActive(true);
        StoreThunder.SetActive(false);
        Mineral.SetActive(false);
    }

    /// <summary>
    /// Rebuilds the scene from GameVar after loading. A slot whose flag is false is left untouched.
    /// A finished slot is activated with its gauge set complete. An unfinished slot is activated
    /// and its BuildingProcess timer is restarted from the text and rate that SaveConstruction
    /// stored.
    /// </summary>
    public void SetMyConstruction()
    {
        // The counts 16, 4 and 2 used here must match both the GameVar arrays and the scene arrays
        // Supply, Barrack and Factory.
        for(int i = 0; i < 16; i++)
        {
            if(GameVar.Supply[i]){
                if (GameVar.Supply_Constructed[i])
                {
                    Supply[i].SetActive(true);
                    // A finished building keeps the color its scene object already has; only
                    // unfinished ones are dimmed here.
                    Supply[i].transform.FindChild("BuildGage").GetComponent<BuildingProcess>().setComplete();                    
                }else{
                    Supply[i].SetActive(true);
                    // Supplies are dimmed whenever they are unfinished. Other buildings are dimmed
                    // only when their saved text is "construction", the text of their own build.
                    Supply[i].renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
                    // For a resumed build, StartBuildTimer also receives the saved rate.
                    // BuildCunstucture passes only the text when it starts a fresh build.
                    Supply[i].transform.FindChild("BuildGage").GetComponent<BuildingProcess>().StartBuildTimer(GameVar.Supply_Text[i], GameVar.Supply_Rate[i]);                    
                    GameVar.Supply[i] = true;
                }
            }
        }

        for(int i = 0; i < 4; i++)
        {
            if(GameVar.Barrack[i]){
                if (GameVar.Barrack_Constructed[i])
                {
                    Barrack[i].SetActive(true);
                    Barrack[i].transform.FindChild("BuildGage").GetComponent<BuildingProcess>().setComplete();
                }else{
                    Barrack[i].SetActive(true);
                    if(GameVar.Barrack_Text[i] == "construction"){
                        Barrack[i].renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
                    }
                    Barrack[i].transform.FindChild("BuildGage").GetComponent<BuildingProcess>().StartBuildTimer(GameVar.Barrack_Text[i], GameVar.Barrack_Rate[i]);                    
                    GameVar.Barrack[i] = true;
                }
            }
        }

        // Single buildings follow the same three cases, each with its own flag, constructed flag,
        // text and rate fields in GameVar.
        if(GameVar.EngineeringBay){
            if (GameVar.EngineeringBay_Constructed)
            {
                EngineeringBay.SetActive(true);
                EngineeringBay.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().setComplete();
            }
            else{
                EngineeringBay.SetActive(true);
                if (GameVar.EngeneeringBat_Text == "construction")
                {
                    EngineeringBay.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
                }
                EngineeringBay.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().StartBuildTimer(GameVar.EngeneeringBat_Text, GameVar.EngeneeringBat_Rate);
                GameVar.EngineeringBay = true;
            }
        }

        // The gas building's flag is GameVar.GasBuilding; the Gas field used here is the scene
        // object.
        if(GameVar.GasBuilding){
            if (GameVar.Gas_Constructed)
            {
                Gas.SetActive(true);
                Gas.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().setComplete();
            }else{
                Gas.SetActive(true);
                if (GameVar.Gas_Text == "construction")
                {
                    Gas.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
                }
                Gas.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().StartBuildTimer(GameVar.Gas_Text, GameVar.Gas_Rate);
                GameVar.GasBuilding = true;
            }
        }

        if(GameVar.Academy){
            if (GameVar.Academy_Constructed)
            {
                Academy.SetActive(true);
                Academy.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().setComplete();
            }
            else{
                Academy.SetActive(true);
                if (GameVar.Academy_Text == "construction")
                {
                    Academy.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
                }
                Academy.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().StartBuildTimer(GameVar.Academy_Text, GameVar.Academy_Rate);
                GameVar.Academy = true;
            }
        }

        for (int i = 0; i < 2; i++)
        {
            if(GameVar.Factory[i]){
                if (GameVar.Factory_Constructed[i])
                {
                    Factory[i].SetActive(true);
                    Factory[i].transform.FindChild("BuildGage").GetComponent<BuildingProcess>().setComplete();
                }else{
                    Factory[i].SetActive(true);
                    if(GameVar.Factory_Text[i] == "construction"){
                        Factory[i].renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
                    }
                    Factory[i].transform.FindChild("BuildGage").GetComponent<BuildingProcess>().StartBuildTimer(GameVar.Factory_Text[i], GameVar.Factory_Rate[i]);                    
                    GameVar.Factory[i] = true;
                }
            }
        }

        if(GameVar.Armery){
            if (GameVar.Armery_Constructed)
            {
                Armery.SetActive(true);
                Armery.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().setComplete();
            }else{
                Armery.SetActive(true);
                if (GameVar.Armery_Text == "construction")
                {
                    Armery.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
                }
                Armery.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().StartBuildTimer(GameVar.Armery_Text, GameVar.Armery_Rate);
                GameVar.Armery = true;
            }
        }

        if(GameVar.Science){
            if (GameVar.Science_Constructed)
            {
                Science.SetActive(true);
                Science.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().setComplete();
            }else{
                Science.SetActive(true);
                if (GameVar.Science_Text == "construction")
                {
                    Science.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
                }
                Science.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().StartBuildTimer(GameVar.Science_Text, GameVar.Science_Rate);
                GameVar.Science = true;
            }
        }
    }

    /// <summary>
    /// Handles touches in two phases. When a touch begins, the hit object's tag sets
    /// GameVar.TAPPING: true for mineral or gas, false for anything else hit. When a touch ends, a
    /// short tap dispatches on the hit object's name or tag. The recorded positions are read from
    /// touch 0 and each ray from Input.mousePosition, so the loop index only decides which phase
    /// events trigger the work.
    /// </summary>
    void Update()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);

            if (touch.phase == TouchPhase.Began)
            {
                DownTouchPos = Input.GetTouch(0).position;
                // The ray reaches 100 units. When it hits nothing, TAPPING keeps its previous
                // value.
                Ray ray = MainCamera.camera.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 100.0f))
                {
                    if (hit.transform.tag == "mineral")
                    {
                        GameVar.TAPPING = true;
                    }
                    else if(hit.transform.tag == "gas")
                    {
                        GameVar.TAPPING = true;
                    }
                    else
                    {
                        GameVar.TAPPING = false;
                    }
                }
            }

            if (touch.phase == TouchPhase.Ended)
            {
                UpTouchPos = Input.GetTouch(0).position;
                Ray ray = MainCamera.camera.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
 
                // Example: a press at x 200 and a release at x 207 differ by 7, which is under 10,
                // so the tap acts. A release at x 215 differs by 15, and nothing happens.
                if (Physics.Raycast(ray, out hit, 100.0f) && (Abs(UpTouchPos.x - DownTouchPos.x) < 10.0f))
                {
                    // The two booster checks are separate ifs, so the tag and name chain below
                    // still runs for the same hit.
                    if(hit.transform.name == "Booster")
                    {
                        aBoosterObj.SetActive(false);
                        StartCoroutine("Booster", hit);
                    }

                    if (hit.transform.name == "BoosterGas")
                    {
                        aBoosterGas.SetActive(false);
                        StartCoroutine("BoosterGas", hit);
                    }

                    // Random.Range(0, 45) returns 0 to 44, and only the value 2 reveals the
                    // booster. That is a 1 in 45 chance per tap while the booster is hidden, and
                    // the mineral gain follows either way.
                    if (hit.transform.tag == "mineral")
                    {
                        if (!aBoosterObj.activeSelf)
                        {
                            int ran = UnityEngine.Random.Range(0, 45);
                            if (ran == 2)
                            {
                                aBoosterObj.SetActive(true);
                            }
                        }
                        GainSource(hit);
                    }
                    else if (hit.transform.tag == "gas")
                    {
                        // Tapping an unfinished gas building gives no gas; on Android it only
                        // shows a toast.
                        if (!hit.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().isComplete)
                        {
                            if (GameVar.ANDROID)
                            {
                                AndroidManager.Instance.showToast("wait for buiding..");
                            }
                        }
                        else
                        {
                            if (!aBoosterGas.activeSelf)
                            {
                                int ran = UnityEngine.Random.Range(0, 45);
                                if (ran == 2)
                                {
                                    aBoosterGas.SetActive(true);
                                }
                            }
                            GainSourceGas(hit);
                        }
                    }
                    //Unit Creation
                    else if (hit.transform.gameObject.name == "barrack01" && !GameVar.MomentNotPress && !GameVar.isPopUp)
                    {
                        if (hit.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().isComplete)
                        {
                            audio.PlayOneShot(audioClipBuildingTouch);
                            aCtrUnitPopUp.OnUnitButton(hit.transform.FindChild("BuildGage").gameObject);
                        }
                    }
                    else if (hit.transform.gameObject.name == "barrack02" && !GameVar.MomentNotPress && !GameVar.isPopUp)
                    {
                        if (hit.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().isComplete)
                        {
                            audio.PlayOneShot(audioClipBuildingTouch);
                            aCtrUnitPopUp.OnUnitButton(hit.transform.FindChild("BuildGage").gameObject);
                        }
                    }
                    else if (hit.transform.gameObject.name == "barrack03" && !GameVar.MomentNotPress && !GameVar.isPopUp)
                    {
                        if (hit.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().isComplete)
                        {
                            audio.PlayOneShot(audioClipBuildingTouch);
                            aCtrUnitPopUp.OnUnitButton(hit.transform.FindChild("BuildGage").gameObject);
                        }
                    }
                    else if (hit.transform.gameObject.name == "barrack04" && !GameVar.MomentNotPress && !GameVar.isPopUp)
                    {
                        if (hit.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().isComplete)
                        {
                            audio.PlayOneShot(audioClipBuildingTouch);
                            aCtrUnitPopUp.OnUnitButton(hit.transform.FindChild("BuildGage").gameObject);
                        }
                    }
                    else if (hit.transform.gameObject.name == "barrack05" && !GameVar.MomentNotPress && !GameVar.isPopUp)
                    {
                        if (hit.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().isComplete)
                        {
                            audio.PlayOneShot(audioClipBuildingTouch);
                            aCtrUnitPopUp.OnUnitButton(hit.transform.FindChild("BuildGage").gameObject);
                        }
                    }
                    else if (hit.transform.gameObject.name == "barrack06" && !GameVar.MomentNotPress && !GameVar.isPopUp)
                    {
                        if (hit.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().isComplete)
                        {
                            audio.PlayOneShot(audioClipBuildingTouch);
                            aCtrUnitPopUp.OnUnitButton(hit.transform.FindChild("BuildGage").gameObject);
                        }
                    }
                    else if (hit.transform.gameObject.name == "Engineering" && !GameVar.MomentNotPress && !GameVar.isPopUp)
                    {
                        if (hit.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().isComplete)
                        {
                            audio.PlayOneShot(audioClipBuildingTouch);
                            aCtrLiveUpPopUp.OnLiveUpButton(hit.transform.FindChild("BuildGage").gameObject);
                        }
                    }
                    else if (hit.transform.gameObject.name == "Academy" && !GameVar.MomentNotPress && !GameVar.isPopUp)
                    {
                        if (hit.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().isComplete)
                        {
                            audio.PlayOneShot(audioClipBuildingTouch);
                            aCtrAcademyPopUp.OnAcademyButton(hit.transform.FindChild("BuildGage").gameObject);
                        }
                    }
                    else if (hit.transform.gameObject.name == "Armery" && !GameVar.MomentNotPress && !GameVar.isPopUp)
                    {
                        if (hit.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().isComplete)
                        {
                            audio.PlayOneShot(audioClipBuildingTouch);
                            aCtrIronUpPopUp.OnIronUpButton(hit.transform.FindChild("BuildGage").gameObject);
                        }
                    }
                    else if (hit.transform.gameObject.name == "Science" && !GameVar.MomentNotPress && !GameVar.isPopUp)
                    {
                        if (hit.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().isComplete)
                        {
                            audio.PlayOneShot(audioClipBuildingTouch);
                            aCtrSciencePopUp.OnScienceButton(hit.transform.FindChild("BuildGage").gameObject);
                        }
                    }
                    else if (hit.transform.gameObject.name == "Factory01" && !GameVar.MomentNotPress && !GameVar.isPopUp)
                    {
                        // Factories play their own touch sound and use the factory unit popup.
                        if (hit.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().isComplete)
                        {
                            audio.PlayOneShot(audioClipBuildingFactory);
                            aCtrFUnitPopUp.OnUnitButton(hit.transform.FindChild("BuildGage").gameObject);
                        }
                    }
                    else if (hit.transform.gameObject.name == "Factory02" && !GameVar.MomentNotPress && !GameVar.isPopUp)
                    {
                        if (hit.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().isComplete)
                        {
                            audio.PlayOneShot(audioClipBuildingFactory);
                            aCtrFUnitPopUp.OnUnitButton(hit.transform.FindChild("BuildGage").gameObject);
                        }
                    }
                        //Add Buy Button Action
                    else if (hit.transform.tag == "buybtn")
                    {
                        // Store buttons act only when GameVar.ANDROID is true. When MineralSort is
                        // already 2, the gold-mineral purchase is answered with a one-button
                        // dialog. Otherwise a choice dialog tagged "1" is shown; the thunder
                        // purchase uses the tag "2".
                        if(GameVar.MineralSort == 2){
                            if (GameVar.ANDROID)
                            {
                                AndroidManager.Instance.showDialogCustomOneButton("이미 골드 미네랄을 구입하였습니다");
                            }
                        }else{
                            if (GameVar.ANDROID)
                            {
                                AndroidManager.Instance.showChoiceDialog("골드미네랄을 구매하겠습니까?\n 5000M 소모", "1");
                            }
                        }
                        
                    }
                    else if (hit.transform.tag == "buybtnthunder")
                    {
                        if (GameVar.ANDROID)
                        {
                            AndroidManager.Instance.showChoiceDialog("번개 100개를 구매하겠습니까?\n 1000M 100G 소모", "2");
                        }
                    }
                    else if (hit.transform.tag == "buybtnads")
                    {
                        // The three purchase tags pass product ids to AndroidManager.Instance.Buy.
                        // No resources are added in this method.
                        if (GameVar.ANDROID)
                        {
                            AndroidManager.Instance.Buy("product04");
                        }
                    }
                    else if (hit.transform.tag == "buybtnfewmineral")
                    {
                        if (GameVar.ANDROID)
                        {
                            AndroidManager.Instance.Buy("product01");
                        }
                    }
                    else if (hit.transform.tag == "buybtnmanymineral")
                    {
                        if (GameVar.ANDROID)
                        {
                            AndroidManager.Instance.Buy("product02");
                        }
                    }
                    else if (hit.transform.tag == "closebtn")
                    {
                        // Unlike the story close branch, this one does not re-show either mineral
                        // field.
                        Ctemp.x = MainCamera.transform.position.x;
                        Ctemp.y = 2.226f;
                        Ctemp.z = MainCamera.transform.position.z;
                        MainCamera.transform.position = Ctemp;

                        StoreBG.SetActive(false);
                        StoreMineral.SetActive(false);
                        StoreThunder.SetActive(false);
                        StoreText.SetActive(false);
                        StoreTextThunder.SetActive(false);
                        StoreBuyButton.SetActive(false);
                        StoreBuyButtonThunder.SetActive(false);
                        StoreTextAds.SetActive(false);
                        StoreAdsBuyButton.SetActive(false);
                        StoreTextFew.SetActive(false);
                        StoreFew.SetActive(false);
                        StoreFewBuyButton.SetActive(false);
                        StoreTextMany.SetActive(false);
                        StoreMany.SetActive(false);
                        StoreManyBuyButton.SetActive(false);
                        StoreCloseButton.SetActive(false);
                    }else if (hit.transform.tag == "storyclosebtn")
                    {
                        Ctemp.x = MainCamera.transform.position.x;
                        Ctemp.y = 2.226f;
                        Ctemp.z = MainCamera.transform.position.z;
                        MainCamera.transform.position = Ctemp;

                        StoryBG.SetActive(false);
                        StoryText.SetActive(false);
                        StoryCloseButton.SetActive(false);
                        // The mineral field shown matches MineralSort. For any other value,
                        // neither field is activated.
                        if (GameVar.MineralSort == 1)
                        {
                            Mineral.SetActive(true);
                        }
                        else if (GameVar.MineralSort == 2)
                        {
                            Mineral01.SetActive(true);
                        }
                    }
                }
            }
        }
        // GetKeyDown fires once a press, however long Escape is held, so one exit popup opens.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            StartCoroutine("GameOver");
        }
    }

    /// <summary>
    /// Copies GameVar counters into the labels. LateUpdate runs after Update and after coroutines
    /// resumed from WaitForSeconds, so gains from taps and boosters appear in the same frame.
    /// </summary>
    void LateUpdate()
    {
        aThunderTxt.text = GameVar.Thunder.ToString();
        aMineralTxt.text = GameVar.Mineral.ToString();
        aGasTxt.text = GameVar.Gas.ToString();
        aPopulNumTxt.text = GameVar.Population.ToString();
        aPopulTotalNumTxt.text = GameVar.TotalPupul.ToString();
        aLiveOpenceNumTxt.text = GameVar.LiveUnit_Opence_Upgrade.ToString();
        aLiveDepenceNumTxt.text = GameVar.LiveUnit_Depence_Upgrade.ToString();
        aIronOpenceNumTxt.text = GameVar.IronUnit_Opence_Upgrade.ToString();
        aIronDepenceNumTxt.text = GameVar.IronUnit_Depence_Upgrade.ToString();
        aNuclearNumTxt.text = GameVar.Nuclear_Amount.ToString();
        aLockNumTxt.text = GameVar.Lock_Amount.ToString();
        aStormNumTxt.text = GameVar.Storm_Amount.ToString();

        aMarin_Pupul_Num.text = GameVar.Marine.ToString();
        aNinja_Pupul_Num.text = GameVar.Ninja.ToString();
        aGhost_Pupul_Num.text = GameVar.Ghost.ToString();
        aTempler_Pupul_Num.text = GameVar.Templer.ToString();
        aGoliath_Pupul_Num.text = GameVar.Goliath.ToString();
        aTank_Pupul_Num.text = GameVar.Tank.ToString();

    }

    /// <summary>
    /// Starts Save and waits for it, so the exit popup prefab is spawned, at a fixed world
    /// position, one frame after the save.
    /// </summary>
    IEnumerator GameOver()
    {
        yield return StartCoroutine(Save());
        GameObject QuitObj = Resources.Load("exit_popup_ctr", typeof(GameObject)) as GameObject;
        GameObject Q = Instantiate(QuitObj, new Vector3(259.0f, 352f, -150.0f), Quaternion.identity) as GameObject;
    }

    /// <summary>
    /// SaveConstruction must run before GameVar.Save so that the building states written are the
    /// current ones. The yield makes the caller resume on the next frame.
    /// </summary>
    IEnumerator Save()
    {
        SaveConstruction();
        GameVar.Save();
        yield return null;
    }

    /// <summary>
    /// Returns the magnitude of a float for the tap test: -7 gives 7, and 7 gives 7.
    /// </summary>
    float Abs(float _value)
    {
        return _value > 0 ? _value : -_value;
    }

    /// <summary>
    /// Places a building chosen by a code string: "0" supply, "1" barrack, "2" engineering bay, "3"
    /// gas, "4" academy, "5" factory, "6" armory, "7" science. The start sound plays before any
    /// check, so it sounds even when the build is refused, and an unknown code does nothing else. A
    /// placed building is dimmed, its gauge timer starts, and its cost is taken at once.
    /// </summary>
    public void BuildCunstucture(string sort)
    {
        audio.PlayOneShot(audioClipBuildStart);
        
        if (sort == "0")
        {
            // Supply is refused when GameVar.TotalPupul is already 50 or more, before the cost is
            // checked.
            if(GameVar.TotalPupul >= 50)
            {
                if (GameVar.ANDROID)
                {
                    AndroidManager.Instance.showDialogCustomOneButton("Over Limited Production Population! Total 50");
                }
                return;
            }else{
                // The first free slot is used: with slots 0 to 2 taken, slot 3 is built. The break
                // ends the loop after that slot whether or not the player could pay. When all 16
                // slots are taken, nothing happens beyond the start sound.
                for (int i = 0; i < 16; i++)
                {
                    if (!GameVar.Supply[i])
                    {
                        if (GameVar.Mineral >= 800)
                        {
                            GameVar.Supply[i] = true;
                            Supply[i].SetActive(true);
                            Supply[i].renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
                            // Supplies start with the text "building". Barracks and the other
                            // buildings start with "construction", the text SetMyConstruction
                            // checks before dimming a resumed build.
                            Supply[i].transform.FindChild("BuildGage").GetComponent<BuildingProcess>().StartBuildTimer("building");                    
                            GameVar.Mineral -= 800;
                        }
                        else
                        {
                            audio.PlayOneShot(audioClipNEM);
                            if (GameVar.ANDROID)
                            {
                                AndroidManager.Instance.showDialogCustomOneButton("자원이 부족합니다");
                            }
                        }
                        break;
                    }
                }
            }
        }
        else if(sort == "1")
        {
            for (int i = 0; i < 4; i++)
            {
                if (!GameVar.Barrack[i])
                {
                    // Example: 1499 minerals is refused, while 1500 builds the barrack and leaves
                    // 0.
                    if (GameVar.Mineral >= 1500)
                    {
                        GameVar.Barrack[i] = true;
                        Barrack[i].SetActive(true);
                        Barrack[i].renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
                        Barrack[i].transform.FindChild("BuildGage").GetComponent<BuildingProcess>().StartBuildTimer("construction");
                        GameVar.Mineral -= 1500;
                    }
                    else
                    {
                        audio.PlayOneShot(audioClipNEM);
                        if (GameVar.ANDROID)
                        {
                            AndroidManager.Instance.showDialogCustomOneButton("자원이 부족합니다");
                        }
                    }
                    break;
                }
            }
        }
        else if (sort == "2")
        {
            // Both resources must be available together. With 1500M but only 299G, the build is
            // refused and neither resource is spent.
            if (GameVar.Mineral >= 1500 && GameVar.Gas >=300)
            {
                EngineeringBay.SetActive(true);
                EngineeringBay.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
                EngineeringBay.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().StartBuildTimer("construction");
                GameVar.Mineral -= 1500;
                GameVar.Gas -= 300;
                GameVar.EngineeringBay = true;
            }
            else
            {
                audio.PlayOneShot(audioClipNEM);
                if (GameVar.ANDROID)
                {
                    AndroidManager.Instance.showDialogCustomOneButton("not enough resources");
                }
            }

        }
        else if (sort == "3")
        {
            // The gas building costs only minerals.
            if (GameVar.Mineral >= 1000)
            {
                Gas.SetActive(true);
                Gas.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
                Gas.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().StartBuildTimer("construction");
                GameVar.Mineral -= 1000;
                GameVar.GasBuilding = true;
            }
            else
            {
                audio.PlayOneShot(audioClipNEM);
                if (GameVar.ANDROID)
                {
                    AndroidManager.Instance.showDialogCustomOneButton("not enough resources");
                }
            }

        }
        else if (sort == "4")
        {
            if (GameVar.Mineral >= 1500 && GameVar.Gas >= 300)
            {
                Academy.SetActive(true);
                Academy.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
                Academy.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().StartBuildTimer("construction");
                GameVar.Mineral -= 1500;
                GameVar.Gas -= 300;
                GameVar.Academy = true;
            }
            else
            {
                audio.PlayOneShot(audioClipNEG);
                if (GameVar.ANDROID)
                {
                    AndroidManager.Instance.showDialogCustomOneButton("not enough resources");
                }
            }
        }
        else if (sort == "5")
        {
            // Factories use the first free of two slots, as barracks do, and need 2000M and 500G
            // together.
            for (int i = 0; i < 2; i++)
            {
                if (!GameVar.Factory[i])
                {
                    if (GameVar.Mineral >= 2000 && GameVar.Gas >= 500)
                    {
                        GameVar.Factory[i] = true;
                        Factory[i].SetActive(true);
                        Factory[i].renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
                        Factory[i].transform.FindChild("BuildGage").GetComponent<BuildingProcess>().StartBuildTimer("construction");
                        GameVar.Mineral -= 2000;
                        GameVar.Gas -= 500;
                    }
                    else
                    {
                        audio.PlayOneShot(audioClipNEG);
                        if (GameVar.ANDROID)
                        {
                            AndroidManager.Instance.showDialogCustomOneButton("not enough resources");
                        }
                    }
                    break;
                }
            }

        }
        else if (sort == "6")
        {
            if (GameVar.Mineral >= 2000 && GameVar.Gas >= 500)
            {
                Armery.SetActive(true);
                Armery.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
                Armery.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().StartBuildTimer("construction");
                GameVar.Mineral -= 2000;
                GameVar.Gas -= 500;
                GameVar.Armery = true;
            }
            else
            {
                audio.PlayOneShot(audioClipNEG);
                if (GameVar.ANDROID)
                {
                    AndroidManager.Instance.showDialogCustomOneButton("not enough resources");
                }
            }

        }
        else if (sort == "7")
        {
            // Science accepts exactly 2000 minerals, as the armory with the same cost does.
            if (GameVar.Mineral >= 2000 && GameVar.Gas >= 500)
            {
                Science.SetActive(true);
                Science.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
                Science.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().StartBuildTimer("construction");
                GameVar.Mineral -= 2000;
                GameVar.Gas -= 500;
                GameVar.Science = true;
            }
            else
            {
                audio.PlayOneShot(audioClipNEG);
                if (GameVar.ANDROID)
                {
                    AndroidManager.Instance.showDialogCustomOneButton("not enough resources");
                }
            }

        }
    }

    /// <summary>
    /// Saves, then fades to BridgeScene over half a second. As an iterator method, it runs none of
    /// its body unless a caller passes it to StartCoroutine.
    /// </summary>
    public IEnumerator OnBattleButton()
    {
        audio.PlayOneShot(audioClipButton);
        yield return StartCoroutine(Save01());
        AutoFade.LoadLevel("BridgeScene", 0.5F, 0, Color.black);
    }
    /// <summary>
    /// Takes the same steps as Save: building states into GameVar first, then GameVar.Save, then a
    /// one-frame yield before the caller loads a scene.
    /// </summary>
    IEnumerator Save01()
    {
        SaveConstruction();
        GameVar.Save();
        yield return null;
    }
    /// <summary>
    /// Saves before loading StoreScene so that SetMyConstruction can restore buildings in progress
    /// when this scene starts again.
    /// </summary>
    public IEnumerator OnStoreButton()
    {
        audio.PlayOneShot(audioClipButton);
        yield return StartCoroutine(Save01());
        // Loads at once, without the fade that OnBattleButton uses.
        Application.LoadLevel("StoreScene");
    }

    /// <summary>
    /// Takes the same steps as OnStoreButton.
    /// </summary>
    public IEnumerator OnBuyElf()
    {
        audio.PlayOneShot(audioClipButton);
        yield return StartCoroutine(Save01());
        Application.LoadLevel("StoreScene");
    }
    /// <summary>
    /// The cast needs Google Play Games to be the active social platform; with any other platform,
    /// it throws InvalidCastException.
    /// </summary>
    public void OnRankButton()
    {
        audio.PlayOneShot(audioClipButton);
        ((GooglePlayGames.PlayGamesPlatform)Social.Active).ShowLeaderboardUI();
    }
    /// <summary>
    /// Grants a rewarded-ad bonus, limited per UTC day. The stored EventDay defaults to "0", which
    /// never equals a formatted date, so the first press ever starts a new day. The count drops
    /// before the ad plays, so a skipped ad still uses one of the day's views. When no ad is ready,
    /// a retry toast is shown at most once per half second.
    /// </summary>
    public void OnRewardButton()
    {
        if (Advertisement.isReady())
        {
            // The day test compares formatted strings, so the stored date must use the same "dd
            // MMMM, yyyy" format to match.
            if (DateTime.UtcNow.ToString("dd MMMM, yyyy") == PlayerPrefs.GetString("EventDay", "0"))
            {
                // "ads_availabe" counts the rewarded views left today. The day's first show leaves
                // 14, and each later one is decremented before the ad plays, so it reaches 0 after
                // 15 shows in all, and further presses only show the "end" toast.
                if (PlayerPrefs.GetInt("ads_availabe", 15) > 0)
                {
                    PlayerPrefs.SetInt("ads_availabe", PlayerPrefs.GetInt("ads_availabe", 15) - 1);
                    // The callback grants 300M, 150G and 50 thunder with a notification popup only
                    // for a Finished result. Any other result shows the skip toast on Android and
                    // grants nothing.
                    var options = new ShowOptions { pause = true, resultCallback = result =>
                    {
                        if (result.ToString() == "Finished")
                        {
                            GameObject tQuitObj = Resources.Load("noti_popup_ctr", typeof(GameObject)) as GameObject;
                            GameObject pQuit = Instantiate(tQuitObj, new Vector3(259.0f, 352f, -150.0f), Quaternion.identity) as GameObject;
                            CtrNotiPopUp mCtrNotiPopUp = pQuit.GetComponent<CtrNotiPopUp>();
                            mCtrNotiPopUp.OnNotiPopUp("Reward!\n300M 150G 50thunder", string.Empty, true);
                            GameVar.Mineral += 300;
                            GameVar.Gas += 150;
                            GameVar.Thunder += 50;
                        }else{
                            if (GameVar.ANDROID)
                            {
                                AndroidManager.Instance.showToast("if you skip,reward not payed");
                            }
                        }
                    }};
                    Advertisement.Show(null, options);
                }
                else
                {
                    // Once no views remain, presses only show the end toast, debounced through
                    // Dialog.
                    if (Dialog == false)
                    {
                        Dialog = true;
                        if (GameVar.ANDROID)
                        {
                            AndroidManager.Instance.showToast("Today Reward is end. try tomorrow");
                        }
                        StartCoroutine(delay());
                    }
                }
            }else {
                // This starts a new day. The date is stored and this first ad of the day takes one
                // of its 15 views, so 14 are left.
                PlayerPrefs.SetString("EventDay", DateTime.UtcNow.ToString("dd MMMM, yyyy"));
                PlayerPrefs.SetInt("ads_availabe", 14);
                // This callback is the same as the one in the same-day branch.
                var options = new ShowOptions { pause = true, resultCallback = result =>
                {
                    if (result.ToString() == "Finished")
                    {
                        GameObject tQuitObj = Resources.Load("noti_popup_ctr", typeof(GameObject)) as GameObject;
                        GameObject pQuit = Instantiate(tQuitObj, new Vector3(259.0f, 352f, -150.0f), Quaternion.identity) as GameObject;
                        CtrNotiPopUp mCtrNotiPopUp = pQuit.GetComponent<CtrNotiPopUp>();
                        mCtrNotiPopUp.OnNotiPopUp("Reward!\n300M 150G 50thunder", string.Empty, true);
                        GameVar.Mineral += 300;
                        GameVar.Gas += 150;
                        GameVar.Thunder += 50;
                    }
                    else
                    {
                        if (GameVar.ANDROID)
                        {
                            AndroidManager.Instance.showToast("if you skip,reward not payed");
                        }
                    }
                } };
                Advertisement.Show(null, options);
            }

        }else{
            if (Dialog == false)
            {
                Dialog = true;
                if (GameVar.ANDROID)
                {
                    AndroidManager.Instance.showToast("loading,try in 5 sec");
                }
                StartCoroutine(delay());
            }
        }
        
    }
    

    /// <summary>
    /// Pops a tapped object. It scales to 1.6 over time, is sent back to 1.3 after 0.1 seconds, and
    /// clears CLICK after a further time seconds, which is 0.35 seconds in all with time at 0.25.
    /// </summary>
    IEnumerator EmbossingM(GameObject hit)
    {
        iTween.ScaleTo(hit, new Vector3(1.6f, 1.6f, 1.6f), time);
        yield return new WaitForSeconds(0.1f);
        iTween.ScaleTo(hit, new Vector3(1.3f, 1.3f, 1.3f), time);
        yield return new WaitForSeconds(time);
        CLICK = false;
        StopCoroutine("EmbossingM");
    }

    /// <summary>
    /// Performs the same pop as EmbossingM at a smaller size, ending at 0.8, 0.8, 0.7.
    /// </summary>
    IEnumerator EmbossingG(GameObject hit)
    {
        iTween.ScaleTo(hit, new Vector3(1.0f, 1.0f, 1.0f), time);
        yield return new WaitForSeconds(0.1f);
        iTween.ScaleTo(hit, new Vector3(0.8f, 0.8f, 0.7f), time);
        yield return new WaitForSeconds(time);
        CLICK = false;
        StopCoroutine("EmbossingG");
    }

    /// <summary>
    /// Returns one of two fixed labels, one for true and one for false.
    /// </summary>
    string GetPossiblity(bool can)
    {
        string str = string.Empty;
        str = can ? "가능" : "불가";
        return str;
    }

    /// <summary>
    /// Builds the GUIStyle: black text in myFont, sized by DisplayMetricsUtil from the screen dpi
    /// (truncated to an integer) and a base size of 53. Start calls this before loading textures.
    /// </summary>
    public void SetFont()
    {
        myStyle = new GUIStyle();
        myStyle.normal.textColor = Color.black;
        myStyle.font = myFont;
        int dpi = (int)Screen.dpi;
        myFontSize = DisplayMetricsUtil.setFontSizeForResolution(dpi, 53);
        myStyle.fontSize = myFontSize;       
    }

    /// <summary>
    /// Plays the mineral-shortage sound and, on Android, shows the shortage dialog. The argument is
    /// not read.
    /// </summary>
    public void NotEnougthSound(int i)
    {
        audio.PlayOneShot(audioClipNEM);
        if (GameVar.ANDROID)
        {
            AndroidManager.Instance.showDialogCustomOneButton("not enough resources");
        }
        
    }

    /// <summary>
    /// Copies each building gauge back into GameVar. Completion is read for every slot; rate and
    /// text are read only while a slot is unfinished. Finished slots keep older rate and text
    /// values, which SetMyConstruction ignores for them. Every slot is read whether it was built or
    /// not, so each scene object needs a BuildGage child with a BuildingProcess.
    /// </summary>
    public void SaveConstruction()
    {
        for(int i = 0; i < 16; i++)
        {
            GameVar.Supply_Constructed[i] = Supply[i].transform.FindChild("BuildGage").GetComponent<BuildingProcess>().getIsComplete();
            if (!GameVar.Supply_Constructed[i])
            {
                GameVar.Supply_Rate[i] = Supply[i].transform.FindChild("BuildGage").GetComponent<BuildingProcess>().getRate();
                GameVar.Supply_Text[i] = Supply[i].transform.FindChild("BuildGage").GetComponent<BuildingProcess>().getText();
            }
        }

        for (int i = 0; i < 4; i++)
        {
            GameVar.Barrack_Constructed[i] = Barrack[i].transform.FindChild("BuildGage").GetComponent<BuildingProcess>().getIsComplete();
            if (!GameVar.Barrack_Constructed[i])
            {
                GameVar.Barrack_Rate[i] = Barrack[i].transform.FindChild("BuildGage").GetComponent<BuildingProcess>().getRate();
                GameVar.Barrack_Text[i] = Barrack[i].transform.FindChild("BuildGage").GetComponent<BuildingProcess>().getText();
            }
        }

        for (int i = 0; i < 2; i++)
        {
            GameVar.Factory_Constructed[i] = Factory[i].transform.FindChild("BuildGage").GetComponent<BuildingProcess>().getIsComplete();
            if (!GameVar.Factory_Constructed[i])
            {
                GameVar.Factory_Rate[i] = Factory[i].transform.FindChild("BuildGage").GetComponent<BuildingProcess>().getRate();
                GameVar.Factory_Text[i] = Factory[i].transform.FindChild("BuildGage").GetComponent<BuildingProcess>().getText();
            }
        }

        GameVar.EngineeringBay_Constructed = EngineeringBay.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().getIsComplete();
        if (!GameVar.EngineeringBay_Constructed)
        {
            GameVar.EngeneeringBat_Rate = EngineeringBay.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().getRate();
            GameVar.EngeneeringBat_Text = EngineeringBay.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().getText();
        }

        GameVar.Gas_Constructed = Gas.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().getIsComplete();
        if (!GameVar.Gas_Constructed)
        {
            GameVar.Gas_Rate = Gas.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().getRate();
            GameVar.Gas_Text = Gas.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().getText();
        }

        GameVar.Academy_Constructed = Academy.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().getIsComplete();
        if (!GameVar.Academy_Constructed)
        {
            GameVar.Academy_Rate = Academy.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().getRate();
            GameVar.Academy_Text = Academy.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().getText();
        }

        GameVar.Armery_Constructed = Armery.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().getIsComplete();
        if (!GameVar.Armery_Constructed)
        {
            GameVar.Armery_Rate = Armery.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().getRate();
            GameVar.Armery_Text = Armery.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().getText();
        }

        GameVar.Science_Constructed = Science.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().getIsComplete();
        if (!GameVar.Science_Constructed)
        {
            GameVar.Science_Rate = Science.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().getRate();
            GameVar.Science_Text = Science.transform.FindChild("BuildGage").GetComponent<BuildingProcess>().getText();
        }
    }

    /// <summary>
    /// Plays the burst for a unit's display name. Matching is exact and case-sensitive: "Dark
    /// Ghost" plays the ghost burst, "Wizard" the templer one, and "Hulk Machine" the goliath one.
    /// Any other name does nothing.
    /// </summary>
    public void EffectPung(string what)
    {
        if (what == "Marin")
        {
            aMarinPung.GetComponent<ParticleSystem>().Play();
        }
        else if (what == "Ninja")
        {
            aNinjaPung.GetComponent<ParticleSystem>().Play();
        }
        else if (what == "Dark Ghost")
        {
            aGhostPung.GetComponent<ParticleSystem>().Play();
        }
        else if (what == "Wizard")
        {
            aTemplerPung.GetComponent<ParticleSystem>().Play();
        }
        else if (what == "Tank")
        {
            aTankPung.GetComponent<ParticleSystem>().Play();
        }
        else if (what == "Hulk Machine")
        {
            aGoliathPung.GetComponent<ParticleSystem>().Play();
        }

    }

    /// <summary>
    /// Runs 80 mineral gains 0.05 seconds apart, about four seconds in all. Each is a full
    /// GainSource with its own combo chance, so with MineralSort 1 the burst yields at least 80
    /// minerals. It keeps the hit from the booster tap, so effects spawn at the booster's position.
    /// </summary>
    IEnumerator Booster(RaycastHit hit)
    {
        int cnt = 80;
        while (cnt > 0)
        {
            cnt--;
            GainSource(hit);
            yield return new WaitForSeconds(0.05f);
        }
    }

    /// <summary>
    /// Each gain spawns the tap effect and draws Random.Range(0, 40), a value from 0 to 39. A 10
    /// gives 3 minerals (4 with MineralSort 2), and a 30 gives 2 (3); both play the combo sound and
    /// shrink the text. All 38 other values give 1 (2). With MineralSort 1 the mean is 43/40, about
    /// 1.08 per tap. With any other MineralSort, the text is spawned but no minerals are added.
    /// </summary>
    void GainSource(RaycastHit hit)
    {
        aEffectPref = Instantiate(effectT, hit.transform.position, Quaternion.identity) as GameObject;
        Destroy(aEffectPref, 1.0f);
        int ran = UnityEngine.Random.Range(0, 40);
        switch (ran)
        {
            case 10:
                audio.PlayOneShot(audioClipCombo);
                GetMTextObjPref = Instantiate(GetMTextObj, GetMTextObj.transform.position, GetMTextObj.transform.rotation) as GameObject;
                GetMTextObjPref.transform.localScale = new Vector3(0.03f, 0.028f, 1.0f);
                if(GameVar.MineralSort == 1){
                    GetMTextObjPref.SendMessage("SetPoint03");
                    GameVar.Mineral += 3;
                }else if(GameVar.MineralSort == 2){
                    GetMTextObjPref.SendMessage("SetPoint04");
                    GameVar.Mineral += 4;
                }
                break;
            case 30:
                audio.PlayOneShot(audioClipCombo);
                GetMTextObjPref = Instantiate(GetMTextObj, GetMTextObj.transform.position, GetMTextObj.transform.rotation) as GameObject;
                GetMTextObjPref.transform.localScale = new Vector3(0.03f, 0.028f, 1.0f);
                if (GameVar.MineralSort == 1)
                {
                    GetMTextObjPref.SendMessage("SetPoint02");
                    GameVar.Mineral += 2;
                }
                else if (GameVar.MineralSort == 2)
                {
                    GetMTextObjPref.SendMessage("SetPoint03");
                    GameVar.Mineral += 3;
                }
                break;
            default:
                audio.PlayOneShot(audioClipGather02);
                GetMTextObjPref = Instantiate(GetMTextObj, GetMTextObj.transform.position, GetMTextObj.transform.rotation) as GameObject;
                if (GameVar.MineralSort == 1)
                {
                    GetMTextObjPref.SendMessage("SetPoint01");
                    GameVar.Mineral += 1;
                }
                else if (GameVar.MineralSort == 2)
                {
                    GetMTextObjPref.SendMessage("SetPoint02");
                    GameVar.Mineral += 2;
                }
                break;
        }
    }

    /// <summary>
    /// Runs 50 gas gains 0.07 seconds apart, 3.5 seconds and 50 gas in all. It does not check again
    /// that the gas building is complete.
    /// </summary>
    IEnumerator BoosterGas(RaycastHit hit)
    {
        int cnt = 50;
        while (cnt > 0)
        {
            cnt--;
            GainSourceGas(hit);
            yield return new WaitForSeconds(0.07f);
        }
    }

    /// <summary>
    /// Each gain adds exactly 1 gas with no random bonus, plays the gather sound, and spawns the
    /// effect and a text clone.
    /// </summary>
    void GainSourceGas(RaycastHit hit)
    {
        audio.PlayOneShot(audioClipGather02);
        aEffectPref = Instantiate(effectT, hit.transform.position, Quaternion.identity) as GameObject;
        Destroy(aEffectPref, 1.0f);
        GetGTextObjPref = Instantiate(GetGTextObj, GetGTextObj.transform.position, GetGTextObj.transform.rotation) as GameObject;
        GetGTextObjPref.SendMessage("SetPoint01");
        GameVar.Gas += 1;
    }

    /// <summary>
    /// Clears Dialog after half a second so that the next toast can be shown.
    /// </summary>
    public IEnumerator delay()
    {
        yield return new WaitForSeconds(0.5f);
        Dialog = false;
    }
}
