/*
 * Runs one battle scene. Start spawns the roster of D-prefixed units for GameVar.EnterPlanet.
 * Before the battle, a touch on the island places the unit picked in the deck; during the battle,
 * a touch selects the player's O-prefixed units or aims their abilities. State is split between
 * GameVar statics (stocks, population counts, ability charges, battle flags) and three strings
 * here, MySelectedUnit, MyTouchedUnit and CurTarget, which work as a small state machine: a deck
 * button sets MySelectedUnit, touching a ghost or templar sets MyTouchedUnit, an OnGUI menu button
 * moves the choice into CurTarget, and the next touch in Controller fires it and clears CurTarget.
 * LateUpdate then keeps the counters and deck cards in step with GameVar every frame.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Needs an AudioSource on the same GameObject, because every sound goes through the audio
/// shortcut. It also needs an object called "Main Camera" with a Camera in the scene.
/// </summary>
public class TouchManager : MonoBehaviour {
	
	/// <summary>
	/// Prefabs the player places by touch. Each copy gets a tag made of its lowercase kind plus a
	/// running number. OElf is placed only by OnElfInWar.
	/// </summary>
	public GameObject OMarine;
	public GameObject OTank;
	public GameObject OGhost;
	public GameObject OGoliat;
	public GameObject ONinja;
	public GameObject OTempler;
	public GameObject OElf;
	
	/// <summary>
	/// Prefabs spawned by SetEnemyForPlanet. Their tag prefixes (dmarine, dtank, dgoliat and so on)
	/// are what the lockdown and storm checks in Controller match.
	/// </summary>
	public GameObject DMarine;
	public GameObject DTank;
	public GameObject DGoliat;
	public GameObject DNinja;
	public GameObject DMine;
	public GameObject DGhost;
	public GameObject DTempler;
	public GameObject DElf;
	
	/// <summary>
	/// Stock counters shown beside the deck cards. Below planet 15, LateUpdate writes the GameVar
	/// stock counts into them; from 15 upward it hides their parent objects instead.
	/// </summary>
	public tk2dTextMesh aMarin_Pupul_Num;
	public tk2dTextMesh aNinja_Pupul_Num;
	public tk2dTextMesh aGhost_Pupul_Num;
	public tk2dTextMesh aTempler_Pupul_Num;
	public tk2dTextMesh aGoliath_Pupul_Num;
	public tk2dTextMesh aTank_Pupul_Num;
	public tk2dTextMesh aElf_Pupul_Num;
	
	
	/// <summary>
	/// Deck card and inner object for each unit kind. LateUpdate switches each pair on when the
	/// current planet allows that kind. Nothing in this component switches them off again.
	/// </summary>
	public GameObject DeckMarin;
	public GameObject DeckInMarin;
	
	public GameObject DeckNinja;
	public GameObject DeckInNinja;
	
	public GameObject DeckGhost;
	public GameObject DeckInGhost;
	
	public GameObject DeckTempler;
	public GameObject DeckInTempler;
	
	public GameObject DeckGoliath;
	public GameObject DeckInGoliath;
	
	public GameObject DeckTank;
	public GameObject DeckInTank;
	
	
	/// <summary>
	/// Highlight objects for the deck cards. Each deck-select method turns exactly one of them on
	/// and the other five off.
	/// </summary>
	public GameObject MarinV;
	public GameObject NinjaV;
	public GameObject GhostV;
	public GameObject TemplerV;
	public GameObject GoliathV;
	public GameObject TankV;
	
	public GameObject DeckElf;
	
	/// <summary>
	/// Scratch reference to the last spawned object. Every spawn overwrites it, so it holds only
	/// the most recent one.
	/// </summary>
	private GameObject obj;
	public GameObject Nuclear;
	
	/// <summary>
	/// Scratch position shared by placement, the elf, the nuclear drop and the storm. It is
	/// rewritten before each use, so no value carries over between them.
	/// </summary>
	private Vector3 pos;
	/// <summary>
	/// Found by name in Start. Controller casts every touch ray through this object's camera.
	/// </summary>
	private GameObject MainCamera;
	
	/// <summary>
	/// Holds "", "LockDown", "Nuclear" or "CyonicStorm". An OnGUI ability button sets it.
	/// Controller clears it once the ability fires, and a close button, the dead-unit reset in
	/// OnGUI or the lockdown miss delay also clear it.
	/// </summary>
	private string CurTarget = string.Empty; // 타겟지정 유닛 문자열 
	/// <summary>
	/// Unit kind chosen in the deck: "marine", "ninja", "ghost", "templer", "goliat" or "tank". The
	/// spelling must match the comparisons in Controller. Any other value, including the initial
	/// empty string, makes an island touch show the alert message.
	/// </summary>
	private string MySelectedUnit = string.Empty;
	
	
	/// <summary>
	/// Built in SetFont. OnGUI resets its colour and alignment at the start of each pass.
	/// </summary>
	private GUIStyle myStyle;
	
	public Font myFont;
	/// <summary>
	/// Pixel size that SetFont derives from the screen DPI.
	/// </summary>
	private int myFontSize;
	
	/// <summary>
	/// Whose menu is open: "omarine", "oghost", "otempler" or empty. While it is not empty,
	/// Controller ignores battle touches, so the open menu has to be used or closed before another
	/// unit can be picked.
	/// </summary>
	private string MyTouchedUnit = string.Empty;
	
	
	/// <summary>
	/// Button images for the OnGUI menus. EmptyButton fills a slot when a charge or upgrade is
	/// missing, and CoolTimeButton fills it while the unit is cooling down. Clicking either does
	/// nothing.
	/// </summary>
	public Texture BattleButton;
	public Texture NuclearButton;
	public Texture LockDownButton;
	public Texture SteampecButton;
	public Texture StormButton;
	public Texture CoolTimeButton;
	public Texture MagicCloseButton;
	public Texture EmptyButton;
	public Texture UnitBar;  
	
	
	/// <summary>
	/// Set to the prompt text when an ability is armed, and emptied whenever targeting is cleared.
	/// </summary>
	private string WarningString = string.Empty; // 경고 스트링 
	
	/// <summary>
	/// The ghost or templar whose menu is open or whose ability is armed. Controller sets it when
	/// selecting that unit; OnGUI reads its cooldown state, and the ability branches call
	/// setIsMagic on it.
	/// </summary>
	private GameObject TargettingUnit;
	/// <summary>
	/// The unit hit by the last lockdown. It is handed to the ghost through SendMessage.
	/// </summary>
	private GameObject TargetedUnit;
	
	
	
	/// <summary>
	/// Running counters appended to placed units' tags, so each copy gets its own tag. For example,
	/// the first marine becomes omarine0 and the next omarine1. The counters only grow during the
	/// scene.
	/// </summary>
	private int MyMarinePostionNumber = 0;
	private int MyTankPostionNumber = 0;
	private int MyGhostPostionNumber = 0;
	private int MyGoliatPostionNumber = 0;
	private int MyNinjaPostionNumber = 0;
	private int MyTemplerPostionNumber = 0;
	
	
	private int TimeOutCount = 0;
	
	
	// Sound Effect
	public GameObject effectShow;
	/// <summary>
	/// Storm effect prefab and its last spawned copy. Each copy is destroyed 3 seconds after
	/// spawning.
	/// </summary>
	public GameObject effectCyonicStorm;
	private GameObject aEffectStormPref;

	/// <summary>
	/// Clips played through this object's AudioSource. audioClipButton plays for deck picks,
	/// audioClipBatch for each placement, audioClipStart for the battle start, audioClipBuzz for a
	/// lockdown miss, and one clip plays per ability.
	/// </summary>
	public AudioClip audioClipSteamPec;
	public AudioClip audioClipWarningNuclear;
	public AudioClip audioClipCyonicStorm;
	public AudioClip audioClipButton;
	public AudioClip audioClipBuzz;
	public AudioClip audioClipStart;
	public AudioClip audioClipBatch;
	
	
	
	
	private string marine_popul;
	private string tank_popul;
	private string goliath_popul;
	private string ghost_popul;
	private string ninja_popul;
	private string templer_popul;
	
	/// <summary>
	/// Shows GameVar.invade followed by the placed population AvalablePopul. LateUpdate refreshes
	/// it.
	/// </summary>
	public TextMesh aInvadeTxt;
	
	/// <summary>
	/// Last touch-marker effect. It is destroyed 1.5 seconds after it spawns.
	/// </summary>
	private GameObject aEffectPref;
	
	/// <summary>
	/// Allows one elf per scene. The first OnElfInWar call sets it, and nothing here resets it.
	/// </summary>
	private bool isElfUsed = false;
	/// <summary>
	/// Limits the random PvP roster in SetEnemyForPlanet to one templar. Later templar rolls spawn
	/// a goliat instead.
	/// </summary>
	private bool isTempler = false;
	/// <summary>
	/// Hidden when planet 0 is entered.
	/// </summary>
	public GameObject aCastle;
	
	/// <summary>
	/// Sets up in a fixed order: camera lookup, font, GameVar reset, then the roster for
	/// GameVar.EnterPlanet. The roster is therefore built only after GameInit and ReSetMyUpgrade
	/// have run.
	/// </summary>
	void Start () {
		MainCamera = GameObject.Find("Main Camera");
		SetFont();
		GameVar.GameInit();
		GameVar.ReSetMyUpgrade();
		GameVar.GameEnd = false;
		SetEnemyForPlanet();
		
		#region tutorial 
		// Shows the skill tutorial prefab only on planets 15 to 18, and only while the stored
		// PlayerPrefs flag is 0. The flag is written before the prefab is created, so later visits
		// skip it. The instance is left to run on its own.
		if(isTutorial() && PlayerPrefs.GetInt("first_skill_tutorial",0) == 0)
		{
			PlayerPrefs.SetInt("first_skill_tutorial",1);
			
			GameObject objTutorial = (GameObject)Resources.Load("skill_tutorial_obj", typeof(GameObject));
			GameObject instTutorial = (GameObject)Object.Instantiate(objTutorial, Vector3.zero, Quaternion.identity);
		}
		#endregion
		
		
		#region Noti PopUp 
		// On planets 3 to 10, opens a notice popup and passes it GameVar.mine01 + GameVar.mine02.
		if(isMinePlanet())
		{
			GameObject objNoti = (GameObject)Resources.Load("noti_popup_ctr", typeof(GameObject));
			GameObject NotiCtr = (GameObject)Object.Instantiate(objNoti, new Vector3(259f,352f,-150f), Quaternion.identity);
			CtrNotiPopUp aCtrNotiPopUp = NotiCtr.GetComponent<CtrNotiPopUp>();
			aCtrNotiPopUp.OnNotiPopUp(GameVar.mine01+GameVar.mine02);	
		}
		
		#endregion
	}
	
	/// <summary>
	/// Reads touches every frame through Controller before checking the escape key. The key exits
	/// through AndroidManager only when GameVar.ANDROID is set.
	/// </summary>
	void Update () {
		Controller();
		
		if(Input.GetKeyDown("escape")) //뒤로가기 버튼 
		{
			if(GameVar.ANDROID)
			{
				AndroidManager.Instance.Exit();
			}
		}
	}
	
	/// <summary>
	/// LateUpdate runs after every Update of the frame, so the texts and deck cards already reflect
	/// any placement Controller made in the same frame.
	/// </summary>
	void LateUpdate()
	{
		aInvadeTxt.text = GameVar.invade + "  " + GameVar.AvalablePopul.ToString(); 
		
		// Below planet 15 the counters show live stock. On 15 and above, covering the planets 15
		// to 18 tested by isTutorial and any higher number, all seven counter panels are hidden,
		// including the elf's.
		if(GameVar.EnterPlanet < 15)
		{
			aMarin_Pupul_Num.text = GameVar.Marine.ToString();
			aNinja_Pupul_Num.text = GameVar.Ninja.ToString();
			aGhost_Pupul_Num.text = GameVar.Ghost.ToString();
			aTempler_Pupul_Num.text = GameVar.Templer.ToString();
			aGoliath_Pupul_Num.text = GameVar.Goliath.ToString();
			aTank_Pupul_Num.text = GameVar.Tank.ToString();
		}
		else
		{
			aMarin_Pupul_Num.transform.parent.gameObject.SetActive(false);
			aNinja_Pupul_Num.transform.parent.gameObject.SetActive(false);
			aGhost_Pupul_Num.transform.parent.gameObject.SetActive(false);
			aTempler_Pupul_Num.transform.parent.gameObject.SetActive(false);
			aGoliath_Pupul_Num.transform.parent.gameObject.SetActive(false);
			aTank_Pupul_Num.transform.parent.gameObject.SetActive(false);
			aElf_Pupul_Num.transform.parent.gameObject.SetActive(false);
		}
		
		
		// 덱 셋팅 
		if(  GameVar.EnterPlanet < 15 
		|| ( GameVar.EnterPlanet ==  15 
		&& GameVar.EnterPlanet != 16 
		&& GameVar.EnterPlanet != 17 
		&& GameVar.EnterPlanet != 18 
		)) 
		{
			// Marine deck: planet below 15, or exactly 15. Once EnterPlanet is 15, the != 16/17/18
			// tests are all true, so 16, 17, 18 and anything above 18 leave the card as it was.
			DeckMarin.SetActive(true);
			DeckInMarin.SetActive(true);
		}
		
		
		if(  GameVar.EnterPlanet != 15 
		&& GameVar.EnterPlanet != 16 
		&& GameVar.EnterPlanet != 17 
		&& GameVar.EnterPlanet != 18 
		)
		{
			// The tank, goliat and ninja decks appear on every planet outside 15 to 18, including
			// planet 0 and numbers above 18.
			DeckTank.SetActive(true);
			DeckInTank.SetActive(true);
		}
		
		if(  GameVar.EnterPlanet != 15 
		&& GameVar.EnterPlanet != 16 
		&& GameVar.EnterPlanet != 17 
		&& GameVar.EnterPlanet != 18 
		)
		{
			DeckGoliath.SetActive(true);
			DeckInGoliath.SetActive(true);	
		}
		
		
		if( GameVar.EnterPlanet < 15 
		|| ( GameVar.EnterPlanet !=  15 
		&& GameVar.EnterPlanet == 16 
		|| GameVar.EnterPlanet == 17 
		&& GameVar.EnterPlanet != 18 
		)
		)
		{
			// Because && binds tighter than ||, this reads: planet < 15, or (not 15 and 16), or
			// (17 and not 18). So the ghost deck appears below 15 and on planets 16 and 17.
			DeckGhost.SetActive(true);
			DeckInGhost.SetActive(true);	
		}
		
		if(  GameVar.EnterPlanet != 15 
		&& GameVar.EnterPlanet != 16 
		&& GameVar.EnterPlanet != 17 
		&& GameVar.EnterPlanet != 18 
		)
		{
			DeckNinja.SetActive(true);
			DeckInNinja.SetActive(true);
		}
		
		if( GameVar.EnterPlanet < 15 
		|| ( GameVar.EnterPlanet !=  15 
		&& GameVar.EnterPlanet != 16 
		&& GameVar.EnterPlanet != 17 
		&& GameVar.EnterPlanet == 18 
		)
		)
		{
			// By the same grouping, this reduces to planet < 15 or planet 18, so the templar deck
			// shows only there.
			DeckTempler.SetActive(true);
			DeckInTempler.SetActive(true);
		}
		
		
		// The elf card and counter are handled only below planet 15. With no elves in stock both
		// are hidden, and the else branch here never turns the counter panel back on.
		if(GameVar.EnterPlanet < 15)
		{
			// 엘프 
			if(GameVar.Elf > 0)
			{
				aElf_Pupul_Num.text = GameVar.Elf.ToString();
				DeckElf.SetActive(true);
			}
			else
			{
				aElf_Pupul_Num.transform.parent.gameObject.SetActive(false);
				DeckElf.SetActive(false);
			}
		}
		
		
		
	}
	
	
	/// <summary>
	/// Builds the GUI style. The font size comes from DisplayMetricsUtil, given the screen DPI and
	/// a base size of 55.
	/// </summary>
	public void SetFont()
	{
		myStyle = new GUIStyle();
		myStyle.normal.textColor = Color.black;
		myStyle.font = myFont;
		// The cast drops the fraction of Screen.dpi; for example, 326.4 becomes 326.
		int aDPI = (int)Screen.dpi;
		myFontSize = DisplayMetricsUtil.setFontSizeForResolution(aDPI, 55);
		myStyle.fontSize = myFontSize;
	}
	
	
	/// <summary>
	/// Draws the menu for the unit named in MyTouchedUnit. Rects are laid out for a 1920x1080
	/// reference and scaled with integer maths: on a 1280x720 screen, the first slot's x is
	/// 1280*210/1920 = 140 and its size is 200x200. Pressing an ability button only arms it: the
	/// button clears MyTouchedUnit, stores the ability in CurTarget and spawns the prompt popup,
	/// and Controller fires it on the next touch.
	/// </summary>
	void OnGUI()
	{
		myStyle.normal.textColor = Color.black;
		myStyle.alignment = TextAnchor.UpperCenter;
		
		// A selected ghost or templar that has died takes its menu and its chosen ability with it,
		// as its close button would, so battle touches work again.
		if((MyTouchedUnit == "oghost" || MyTouchedUnit == "otempler" || GetTargetting() != string.Empty) && TargettingUnit == null)
		{
			// The test above relies on Unity's == null, which is also true for a destroyed object.
			// A dead ghost or templar therefore drops its menu and armed ability within the next
			// GUI pass.
			MyTouchedUnit = string.Empty;
			SetTagetting(string.Empty);
			WarningString = string.Empty;
		}
		
		// Ghost menu: two ability slots, with the close button at x 830. While the ghost cools
		// down (getIsMagic returns true), both slots show the cooldown image instead.
		if(MyTouchedUnit == "oghost")
		{
			if(TargettingUnit.GetComponent<OGhost>().getIsMagic() == false)
			{
				// Lockdown is offered while a charge remains, or on tutorial planets. Planet 17 is
				// the exception: the branch is entered but no button is drawn, so the slot stays
				// blank. With no charge outside the tutorials, the inert empty image fills the
				// slot.
				if(GameVar.Lock_Amount > 0 || isTutorial())
				{
					if(GameVar.EnterPlanet != 17)
					{
						if(GUI.Button(new Rect(Screen.width*210/1920,Screen.height *760/1080,Screen.width * 300/1920,Screen.height*300/1080), LockDownButton, GUIStyle.none ))
						{
							MyTouchedUnit = string.Empty;
							SetTagetting("LockDown");
							WarningString =  GameVar.lockdown_text; 
							
							GameObject objMsg = (GameObject)Resources.Load("msg_obj", typeof(GameObject));
							GameObject Msg = (GameObject)Object.Instantiate(objMsg, new Vector3(280f,352f,-150f), Quaternion.identity);
							
							// The message popup is created from the msg_obj resource and told its
							// text through the OnMsg message. Every popup in this component
							// follows this pattern.
							Msg.SendMessage("OnMsg",GameVar.lockdown_text);
						}
					}
				}
				else
				{
					if(GUI.Button(new Rect(Screen.width*210/1920,Screen.height *760/1080,Screen.width * 300/1920,Screen.height*300/1080), EmptyButton, GUIStyle.none ))
					{
					}
				}
				
				
				// Nuclear follows the same rule but is hidden on planet 16. As a result, tutorial
				// 16 offers only lockdown and tutorial 17 only nuclear.
				if(GameVar.Nuclear_Amount > 0 || isTutorial())
				{
					if(GameVar.EnterPlanet != 16)
					{
						// 핵 공격 
						if(GUI.Button(new Rect(Screen.width*520/1920,Screen.height *760/1080,Screen.width * 300/1920,Screen.height*300/1080), NuclearButton, GUIStyle.none ))
						{
							MyTouchedUnit = string.Empty;
							SetTagetting("Nuclear");
							WarningString =  GameVar.nuclear_text; 
							
							GameObject objMsg = (GameObject)Resources.Load("msg_obj", typeof(GameObject));
							GameObject Msg = (GameObject)Object.Instantiate(objMsg, new Vector3(280f,352f,-150f), Quaternion.identity);
							
							Msg.SendMessage("OnMsg",GameVar.nuclear_text);
						}
					}
				}
				else
				{
					// 막기 
					if(GUI.Button(new Rect(Screen.width*520/1920,Screen.height *760/1080,Screen.width * 300/1920,Screen.height*300/1080), EmptyButton, GUIStyle.none ))
					{
					}
				}
				
				
				// close 
				if(GUI.Button(new Rect(Screen.width*830/1920,Screen.height *760/1080,Screen.width *150/1920,Screen.height*150/1080), MagicCloseButton, GUIStyle.none ))
				{
					// Closing leaves no ability armed and empties MyTouchedUnit, so Controller
					// accepts unit selection again on the next touch.
					MyTouchedUnit = string.Empty;
					SetTagetting(string.Empty);
					WarningString = string.Empty;
				}
			}
			else
			{
				// 쿨타임 표시창 
				if(GUI.Button(new Rect(Screen.width*210/1920,Screen.height *760/1080,Screen.width * 300/1920,Screen.height*300/1080), CoolTimeButton, GUIStyle.none ))
				{
				}	
				// The second cooldown image covers the nuclear slot. The close button stays usable
				// during the cooldown.
				if(GUI.Button(new Rect(Screen.width*520/1920,Screen.height *760/1080,Screen.width * 300/1920,Screen.height*300/1080), CoolTimeButton, GUIStyle.none ))
				{
				}	
				if(GUI.Button(new Rect(Screen.width*830/1920,Screen.height *760/1080,Screen.width *150/1920,Screen.height*150/1080), MagicCloseButton, GUIStyle.none ))
				{
					MyTouchedUnit = string.Empty;
					SetTagetting(string.Empty);
					WarningString = string.Empty;
				}
			}
			
		}
		
		// Marine menu: SteamPec takes no target step. Pressing the button acts at once by setting
		// GameVar.OSTEAMPEC. The button is offered after the upgrade, or on tutorial planets.
		// TargettingUnit is not set for marines.
		if(MyTouchedUnit == "omarine")
		{
			if(GameVar.SteamPec_Upgrade || isTutorial())
			{
				if(GUI.Button(new Rect(Screen.width*210/1920,Screen.height *760/1080,Screen.width * 300/1920,Screen.height*300/1080), SteampecButton, GUIStyle.none ))
				{
					// The flag lives in GameVar rather than on the selected marine, and no charge
					// is counted for it. This component never sets it back to false.
					GameVar.OSTEAMPEC = true;
					audio.PlayOneShot(audioClipSteamPec);
					MyTouchedUnit = string.Empty;
					
					// On tutorial planet 15, SteamPec finishes the lesson: DelayPopUp calls
					// Dialog.Victory(3) one second later.
					if(GameVar.EnterPlanet == 15)
					{
						StartCoroutine("DelayPopUp",3);
					}
				}
			}
			else
			{
				// 막기 
				if(GUI.Button(new Rect(Screen.width*210/1920,Screen.height *760/1080,Screen.width * 300/1920,Screen.height*300/1080), EmptyButton, GUIStyle.none ))
				{
				}
			}
			
			// close 
			if(GUI.Button(new Rect(Screen.width*520/1920,Screen.height *760/1080,Screen.width *150/1920,Screen.height*150/1080), MagicCloseButton, GUIStyle.none ))
			{
				MyTouchedUnit = string.Empty;
				SetTagetting(string.Empty);
				WarningString = string.Empty;
			}
		}
		
		// Templar menu: a single storm slot at x 210, with the close button moved in to x 520.
		if(MyTouchedUnit == "otempler")
		{
			if(TargettingUnit.GetComponent<OTempler>().getIsMagic() == false)
			{
				// Storm is offered while a charge remains, or on tutorial planets. Unlike the
				// ghost's abilities, it has no planet where it is withheld.
				if(GameVar.Storm_Amount > 0 || isTutorial())
				{
					// 사이클로닉 스톰 공격
					if(GUI.Button(new Rect(Screen.width*210/1920,Screen.height *760/1080,Screen.width * 300/1920,Screen.height*300/1080), StormButton, GUIStyle.none ))
					{
						MyTouchedUnit = string.Empty;
						SetTagetting("CyonicStorm");
						WarningString =  GameVar.storm_text; 
						
						
						GameObject objMsg = (GameObject)Resources.Load("msg_obj", typeof(GameObject));
						GameObject Msg = (GameObject)Object.Instantiate(objMsg, new Vector3(280f,352f,-150f), Quaternion.identity);
						
						Msg.SendMessage("OnMsg",GameVar.storm_text);
					}
				}
				else
				{
					// 막기 
					if(GUI.Button(new Rect(Screen.width*210/1920,Screen.height *760/1080,Screen.width * 300/1920,Screen.height*300/1080), EmptyButton, GUIStyle.none ))
					{
					}
				}
				
				// close 
				if(GUI.Button(new Rect(Screen.width*520/1920,Screen.height *760/1080,Screen.width *150/1920,Screen.height*150/1080), MagicCloseButton, GUIStyle.none ))
				{
					MyTouchedUnit = string.Empty;
					SetTagetting(string.Empty);
					WarningString = string.Empty;
				}
			}
			else
			{
				// 쿨타임 표시창 
				if(GUI.Button(new Rect(Screen.width*210/1920,Screen.height *760/1080,Screen.width * 300/1920,Screen.height*300/1080), CoolTimeButton, GUIStyle.none ))
				{
				}	
				
				// close 
				if(GUI.Button(new Rect(Screen.width*520/1920,Screen.height *760/1080,Screen.width *150/1920,Screen.height*150/1080), MagicCloseButton, GUIStyle.none ))
				{
					MyTouchedUnit = string.Empty;
					SetTagetting(string.Empty);
					WarningString = string.Empty;
				}
			}
		}
		
	}
	
	void Controller()
	{
		// Walks every active touch each frame. Before the battle, when neither BATTE_START nor
		// BATTE_READY is set, a lifted finger places the selected unit. Once BATTE_START is set, a
		// new touch selects a unit or fires the armed ability. With BATTE_READY set and
		// BATTE_START clear, touches do nothing.
		for( int i = 0 ; i < Input.touchCount ; ++i)
		{
			if(!GameVar.BATTE_START && !GameVar.BATTE_READY)
			{
				Touch aTouch = Input.GetTouch(i);
				
				// Placement waits for TouchPhase.Ended, so each finger places at most one unit, at
				// the point where it lifts.
				if(aTouch.phase == TouchPhase.Ended)
				{
					// The ray is cast from the lifted finger's own position.
					Ray a_Ray = MainCamera.camera.ScreenPointToRay(aTouch.position);
					
					RaycastHit rayHit;
					
					// Rays reach 1000 units. Only a hit tagged readyisland leads to a placement;
					// anything else is ignored.
					if(Physics.Raycast(a_Ray, out rayHit, 1000f))
					{
						if(rayHit.transform.tag == "readyisland")
						{
							// The marker effect sits at height 28, a little above the spawn height
							// used for the unit itself.
							pos = new Vector3(rayHit.point.x, 28f,rayHit.point.z);
							aEffectPref = (GameObject) Instantiate(effectShow, pos, Quaternion.identity);
							Destroy(aEffectPref, 1.5f);
							
							pos = new Vector3(rayHit.point.x, 24.76063f, rayHit.point.z); // 유닛 소환 고도 좌표
							
							// Marines cost 1 population and every other kind costs 2. Outside
							// tutorial planets, a placement needs AvalablePopul + cost to stay
							// within getAttackAvailablePopul and needs one unit in stock. It then
							// adds the cost to AvalablePopul, takes it from Population and spends
							// one from stock.
							if(MySelectedUnit == "marine")
							{
								if(isTutorial())
								{
									// A tutorial placement only checks that the used population is
									// still below the cap. It takes nothing from stock or from
									// Population.
									if(GameVar.AvalablePopul < GameVar.getAttackAvailablePopul(GameVar.EnterPlanet))
									{
										GameVar.AvalablePopul ++;
										obj = (GameObject)Instantiate(OMarine, pos, OMarine.transform.rotation);
										obj.gameObject.tag = "omarine"+MyMarinePostionNumber;
										MyMarinePostionNumber++;
										audio.PlayOneShot(audioClipBatch);
									}
								}
								else
								{
									// Example with a cap of 10: 10 used gives 10+1 > 10, so the
									// limit popup shows and nothing is spent. With 9 used, the
									// marine fits and the count becomes 10.
									if(GameVar.AvalablePopul+1 > GameVar.getAttackAvailablePopul(GameVar.EnterPlanet))
									{
										//한도 초과 팝업
										GameObject objMsg = (GameObject)Resources.Load("msg_obj", typeof(GameObject));
										GameObject Msg = (GameObject)Object.Instantiate(objMsg, new Vector3(280f,352f,-150f), Quaternion.identity);
										
										Msg.SendMessage("OnMsg", GameVar.soldier_limit_text);
									}
									else
									{
										if(GameVar.Marine >= 1) // 유닛 보유량 이상일 때 조건
										{
											GameVar.AvalablePopul = GameVar.AvalablePopul + 1;
											GameVar.Marine -= 1;
											// Population falls by the same amount AvalablePopul
											// rises, so the two move in step. For example, a ghost
											// moves 2 from Population into AvalablePopul.
											GameVar.Population -= 1;
											obj = (GameObject)Instantiate(OMarine, pos, OMarine.transform.rotation);
											obj.gameObject.tag = "omarine"+MyMarinePostionNumber;
											MyMarinePostionNumber++;
											audio.PlayOneShot(audioClipBatch);
										}
										else
										{
											GameObject objMsg = (GameObject)Resources.Load("msg_obj", typeof(GameObject));
											GameObject Msg = (GameObject)Object.Instantiate(objMsg, new Vector3(280f,352f,-150f), Quaternion.identity);
											Msg.SendMessage("OnMsg", GameVar.nothing);
										}
									}
								}
							}
							else if(MySelectedUnit == "tank")
							{
								// The tank has no tutorial branch, so on tutorial planets it still
								// needs stock and spends Population. With a cap of 10 and 9 used,
								// 9+2 = 11 > 10 refuses it.
								if(GameVar.AvalablePopul+2 > GameVar.getAttackAvailablePopul(GameVar.EnterPlanet))
								{
									//한도 초과 팝업
									GameObject objMsg = (GameObject)Resources.Load("msg_obj", typeof(GameObject));
									GameObject Msg = (GameObject)Object.Instantiate(objMsg, new Vector3(280f,352f,-150f), Quaternion.identity);
									
									Msg.SendMessage("OnMsg", GameVar.soldier_limit_text);
								}
								else
								{
									if(GameVar.Tank >= 1) // 유닛 보유량 이상일 때 조건
									{
										GameVar.AvalablePopul += 2;
										GameVar.Tank -= 1;
										GameVar.Population -= 2;
										
										obj = (GameObject)Instantiate(OTank, pos, OMarine.transform.rotation);
										obj.gameObject.tag = "otank"+MyTankPostionNumber;
										MyTankPostionNumber++;
										audio.PlayOneShot(audioClipBatch);
									}
									else
									{
										GameObject objMsg = (GameObject)Resources.Load("msg_obj", typeof(GameObject));
										GameObject Msg = (GameObject)Object.Instantiate(objMsg, new Vector3(280f,352f,-150f), Quaternion.identity);
										Msg.SendMessage("OnMsg", GameVar.nothing);
									}
								}
							}
							else if(MySelectedUnit == "ghost")
							{
								if(isTutorial())
								{
									// Tutorial ghosts are admitted whenever the used count is
									// below the cap, yet they still add 2. With a cap of 10 and 9
									// used, the count becomes 11.
									if(GameVar.AvalablePopul < GameVar.getAttackAvailablePopul(GameVar.EnterPlanet))
									{
										GameVar.AvalablePopul +=2;
										obj = (GameObject)Instantiate(OGhost, pos, OGhost.transform.rotation);
										obj.gameObject.tag = "oghost"+MyGhostPostionNumber;
										MyGhostPostionNumber++;
										audio.PlayOneShot(audioClipBatch);
									}
								}
								else
								{
									if(GameVar.AvalablePopul+2 > GameVar.getAttackAvailablePopul(GameVar.EnterPlanet))
									{
										//한도 초과 팝업
										GameObject objMsg = (GameObject)Resources.Load("msg_obj", typeof(GameObject));
										GameObject Msg = (GameObject)Object.Instantiate(objMsg, new Vector3(280f,352f,-150f), Quaternion.identity);
										
										Msg.SendMessage("OnMsg", GameVar.soldier_limit_text);
									}
									else
									{
										if(GameVar.Ghost >= 1) // 유닛 보유량 이상일 때 조건
										{
											GameVar.AvalablePopul += 2;
											GameVar.Ghost -= 1;
											GameVar.Population -= 2;
											obj = (GameObject)Instantiate(OGhost, pos, OGhost.transform.rotation);
											obj.gameObject.tag = "oghost"+MyGhostPostionNumber;
											MyGhostPostionNumber++;
											audio.PlayOneShot(audioClipBatch);
										}
										else
										{
											GameObject objMsg = (GameObject)Resources.Load("msg_obj", typeof(GameObject));
											GameObject Msg = (GameObject)Object.Instantiate(objMsg, new Vector3(280f,352f,-150f), Quaternion.identity);
											Msg.SendMessage("OnMsg", GameVar.nothing);
										}
									}
								}
							}
							else if(MySelectedUnit == "goliat")
							{
								// Goliat, ninja and tank share a two-step check: population first,
								// then stock. When both fail, only the limit popup appears.
								if(GameVar.AvalablePopul+2 > GameVar.getAttackAvailablePopul(GameVar.EnterPlanet))
								{
									//한도 초과 팝업
									GameObject objMsg = (GameObject)Resources.Load("msg_obj", typeof(GameObject));
									GameObject Msg = (GameObject)Object.Instantiate(objMsg, new Vector3(280f,352f,-150f), Quaternion.identity);
									
									Msg.SendMessage("OnMsg", GameVar.soldier_limit_text);
								}
								else
								{
									if(GameVar.Goliath >= 1) // 유닛 보유량 이상일 때 조건
									{
										GameVar.AvalablePopul += 2;
										GameVar.Goliath -= 1;
										GameVar.Population -= 2;
										obj = (GameObject)Instantiate(OGoliat, pos, OGoliat.transform.rotation);
										obj.gameObject.tag = "ogoliat"+MyGoliatPostionNumber;
										MyGoliatPostionNumber++;
										audio.PlayOneShot(audioClipBatch);
									}
									else
									{
										GameObject objMsg = (GameObject)Resources.Load("msg_obj", typeof(GameObject));
										GameObject Msg = (GameObject)Object.Instantiate(objMsg, new Vector3(280f,352f,-150f), Quaternion.identity);
										Msg.SendMessage("OnMsg", GameVar.nothing);
									}
								}
							}
							else if(MySelectedUnit == "ninja")
							{
								if(GameVar.AvalablePopul+2 > GameVar.getAttackAvailablePopul(GameVar.EnterPlanet))
								{
									//한도 초과 팝업
									GameObject objMsg = (GameObject)Resources.Load("msg_obj", typeof(GameObject));
									GameObject Msg = (GameObject)Object.Instantiate(objMsg, new Vector3(280f,352f,-150f), Quaternion.identity);
									
									Msg.SendMessage("OnMsg", GameVar.soldier_limit_text);
								}
								else
								{
									if(GameVar.Ninja >= 1) // 유닛 보유량 이상일 때 조건
									{
										GameVar.AvalablePopul += 2;
										GameVar.Ninja -= 1;
										GameVar.Population -= 2;
										
										obj = (GameObject)Instantiate(ONinja, pos, ONinja.transform.rotation);
										obj.gameObject.tag = "oninja"+MyNinjaPostionNumber;
										MyNinjaPostionNumber++;
										audio.PlayOneShot(audioClipBatch);
									}
									else
									{
										GameObject objMsg = (GameObject)Resources.Load("msg_obj", typeof(GameObject));
										GameObject Msg = (GameObject)Object.Instantiate(objMsg, new Vector3(280f,352f,-150f), Quaternion.identity);
										Msg.SendMessage("OnMsg", GameVar.nothing);
									}
								}
							}
							else if(MySelectedUnit == "templer")
							{
								// Same tutorial rule as the ghost: only the cap is checked, and 2
								// is added.
								if(isTutorial())
								{
									if(GameVar.AvalablePopul < GameVar.getAttackAvailablePopul(GameVar.EnterPlanet))
									{
										GameVar.AvalablePopul +=2;
										obj = (GameObject)Instantiate(OTempler, pos, OTempler.transform.rotation);
										obj.gameObject.tag = "otempler"+MyTemplerPostionNumber;
										MyTemplerPostionNumber++;
										audio.PlayOneShot(audioClipBatch);
									}
								}
								else
								{
									if(GameVar.AvalablePopul+2 > GameVar.getAttackAvailablePopul(GameVar.EnterPlanet))
									{
										//한도 초과 팝업
										GameObject objMsg = (GameObject)Resources.Load("msg_obj", typeof(GameObject));
										GameObject Msg = (GameObject)Object.Instantiate(objMsg, new Vector3(280f,352f,-150f), Quaternion.identity);
										
										Msg.SendMessage("OnMsg", GameVar.soldier_limit_text);
									}
									else
									{
										if(GameVar.Templer >= 1) // 유닛 보유량 이상일 때 조건
										{
											GameVar.AvalablePopul += 2;
											GameVar.Templer -= 1;
											GameVar.Population -= 2;
											obj = (GameObject)Instantiate(OTempler, pos, OTempler.transform.rotation);
											obj.gameObject.tag = "otempler"+MyTemplerPostionNumber;
											MyTemplerPostionNumber++;
											audio.PlayOneShot(audioClipBatch);
										}
										else
										{
											GameObject objMsg = (GameObject)Resources.Load("msg_obj", typeof(GameObject));
											GameObject Msg = (GameObject)Object.Instantiate(objMsg, new Vector3(280f,352f,-150f), Quaternion.identity);
											Msg.SendMessage("OnMsg", GameVar.nothing);
										}
									}
								}
							}
							else
							{
								// With no deck card picked yet, or any string the chain above does
								// not name, the GameVar.alert message is shown and nothing is
								// placed.
								GameObject objMsg = (GameObject)Resources.Load("msg_obj", typeof(GameObject));
								GameObject Msg = (GameObject)Object.Instantiate(objMsg, new Vector3(280f,352f,-150f), Quaternion.identity);
								Msg.SendMessage("OnMsg",GameVar.alert);
								
							}
						}
					}
				}
			}
			else if(GameVar.BATTE_START)
			{
				// Battle input reacts on TouchPhase.Began, whereas placement waits for Ended.
				Touch aTouch = Input.GetTouch(i);
				if(aTouch.phase == TouchPhase.Began)
				{
					Ray a_Ray = MainCamera.camera.ScreenPointToRay(aTouch.position);
					
					RaycastHit rayHit;
					
					// A hit is ignored while a menu is open, until a menu button or OnGUI's
					// dead-unit reset clears MyTouchedUnit.
					if(Physics.Raycast(a_Ray, out rayHit, 1000f) && MyTouchedUnit == string.Empty)
					{
						if(GetTargetting() == string.Empty) // 타겟 지정하지 않은 상태
						{
							// The player's units are recognised by tag prefix. The length test
							// requires at least one character after the prefix, as in omarine0.
							// Tanks only get the select mark and open no menu.
							if(rayHit.transform.tag.Length > 7 && rayHit.transform.tag.Substring(0,7) == "omarine")
							{
								MyTouchedUnit = "omarine";
								rayHit.collider.gameObject.SendMessage("ShowSelectMark",0.01f);
							}
							else if(rayHit.transform.tag.Length > 6 && rayHit.transform.tag.Substring(0,6) == "oghost")
							{
								// Ghost and templar selections also store the hit object in
								// TargettingUnit. OnGUI reads its cooldown state from there, and
								// the ability branches below start the cooldown on it.
								MyTouchedUnit = "oghost";
								TargettingUnit = rayHit.collider.gameObject;
								rayHit.collider.gameObject.SendMessage("ShowSelectMark",0.01f);
							}
							else if(rayHit.transform.tag.Length > 5 && rayHit.transform.tag.Substring(0,5) == "otank")
							{
								rayHit.collider.gameObject.SendMessage("ShowSelectMark",0.01f);
							}
							else if(rayHit.transform.tag.Length > 5 && rayHit.transform.tag.Substring(0,5) == "otemp")
							{
								MyTouchedUnit = "otempler";
								TargettingUnit = rayHit.collider.gameObject;
								rayHit.collider.gameObject.SendMessage("ShowSelectMark",0.01f);
							}
						}
						else if(GetTargetting() == "LockDown")
						{
							#region HotKey Locktarget
							// Lockdown accepts only tags starting with dtank or dgoli, so the
							// planet 12 goliat tagged dboss0 is not a valid target. Outside
							// tutorial planets, a charge is spent.
							if(rayHit.transform.tag.Length > 5 && (rayHit.transform.tag.Substring(0,5) == "dtank"|| rayHit.transform.tag.Substring(0,5) == "dgoli"))
							{
								if(GameVar.EnterPlanet != 15 && GameVar.EnterPlanet != 16 && GameVar.EnterPlanet != 17 && GameVar.EnterPlanet != 18 ) GameVar.Lock_Amount--;
								// setIsMagic makes getIsMagic return true, which is the state in
								// which OnGUI shows the ghost's cooldown images.
								TargettingUnit.GetComponent<OGhost>().setIsMagic();
								
								TargetedUnit = rayHit.collider.gameObject;								
								// The ghost receives the target object through a LockDown message.
								// What happens to the target is decided by the ghost's handler.
								TargettingUnit.SendMessage("LockDown",TargetedUnit);
								SetTagetting(string.Empty);
								
								if(GameVar.EnterPlanet == 16)
								{
									// A lockdown landing on tutorial planet 16 triggers
									// Dialog.Victory(4) one second later.
									StartCoroutine("DelayPopUp",4);
								}
							}
							else
							{
								// After a miss, LockDown stays armed for 0.6 seconds before
								// GhoshMissTargetDelay clears it. MyTouchedUnit is already empty,
								// so a second touch within that window is still handled as a
								// lockdown attempt. The miss also plays the buzz and shows the
								// iron_text message.
								StartCoroutine(GhoshMissTargetDelay());
								GameObject objMsg = (GameObject)Resources.Load("msg_obj", typeof(GameObject));
								GameObject Msg = (GameObject)Object.Instantiate(objMsg, new Vector3(280f,352f,-150f), Quaternion.identity);
								Msg.SendMessage("OnMsg",GameVar.iron_text);
								audio.PlayOneShot(audioClipBuzz);
							}
							#endregion
						}
						else if(GetTargetting() == "Nuclear")
						{
							#region HotKey Nuclear
							// Nuclear needs no target tag: any raycast hit becomes the drop point,
							// and the Nuclear prefab appears 50 units above it at the same x and
							// z.
							if(GameVar.EnterPlanet != 15 && GameVar.EnterPlanet != 16 && GameVar.EnterPlanet != 17 && GameVar.EnterPlanet != 18 ) GameVar.Nuclear_Amount--;
							TargettingUnit.GetComponent<OGhost>().setIsMagic();
							
							pos = new Vector3(rayHit.point.x, 50f , rayHit.point.z);
							obj = (GameObject)Instantiate(Nuclear, pos, Nuclear.transform.rotation);

							audio.PlayOneShot(audioClipWarningNuclear);
							SetTagetting(string.Empty);
							// Tutorial planet 17 ends with Dialog.Victory(5) after the nuclear
							// drop.
							if(GameVar.EnterPlanet == 17)
							{
								StartCoroutine("DelayPopUp",5);
							}
							#endregion
						}
						else if(GetTargetting() == "CyonicStorm")
						{
							// A storm charge is spent only outside tutorial planets, and only
							// while the count is above zero.
							if(GameVar.EnterPlanet != 15 && GameVar.EnterPlanet != 16 && GameVar.EnterPlanet != 17 && GameVar.EnterPlanet != 18 && GameVar.Storm_Amount > 0 ) GameVar.Storm_Amount--;
							TargettingUnit.GetComponent<OTempler>().setIsMagic();
							
							#region HotKey Cyonic Storm
							pos = new Vector3(rayHit.point.x, 24f, rayHit.point.z);
							aEffectStormPref = (GameObject) Instantiate(effectCyonicStorm, pos, Quaternion.identity);
							Destroy(aEffectStormPref, 3);
							
							audio.PlayOneShot(audioClipCyonicStorm);
							// The templar is told through a CyonicStorm message. The visible
							// effect, placed at height 24 on the impact point, is removed after 3
							// seconds. The damage itself is dealt from here by the overlap test
							// below.
							TargettingUnit.SendMessage("CyonicStorm", 0.01f);
							SetTagetting(string.Empty);
							

							// Every collider within GameVar.Storm_Scope of the impact is checked.
							// Only those whose tag starts with dmari, dghos, dninj or dtemp
							// receive the damage message, so D tanks and goliats are not hit.
							Collider[] aHitColliders = Physics.OverlapSphere(pos, GameVar.Storm_Scope);
							
							// 사이로닉 스톰 데미지 이펙트 
							foreach(Collider hit in aHitColliders)
							{
								if(hit.transform.tag.Substring(0,5) == "dmari" || hit.transform.tag.Substring(0,5) == "dghos" || hit.transform.tag.Substring(0,5) == "dninj" || hit.transform.tag.Substring(0,5) == "dtemp")
								{
									hit.gameObject.SendMessage("CyonicStormDamegeTarget",0.01f);
								}
							}
							// Tutorial planet 18 ends with Dialog.Victory(6) after the storm.
							if(GameVar.EnterPlanet == 18)
							{
								StartCoroutine("DelayPopUp",6);
							}
							#endregion
						}
					}
				}
			}
		}
	}

	
	/// <summary>
	/// Starts the battle only when something has been placed, meaning AvalablePopul is above zero.
	/// Setting BATTE_START switches Controller from placement input to battle input. Otherwise the
	/// invade_w notice is shown.
	/// </summary>
	public void OnStartBattle()
	{
		if(GameVar.AvalablePopul > 0)
		{
			GameVar.BATTE_START = true;
			audio.PlayOneShot(audioClipStart);
		}
		else
		{
			//호출 안됨 팝업띄우기
			GameObject objNoti = (GameObject)Resources.Load("noti_popup_ctr", typeof(GameObject));
			GameObject NotiCtr = (GameObject)Object.Instantiate(objNoti, new Vector3(259f,352f,-150f), Quaternion.identity);
			
			// Here the notice controller is addressed through SendMessage, while Start calls
			// CtrNotiPopUp directly; both reach OnNotiPopUp.
			NotiCtr.SendMessage("OnNotiPopUp",GameVar.invade_w);
		}
	}
	
	/// <summary>
	/// Places a single elf at a fixed spot, using the same marker height and spawn height as normal
	/// placement. It works in any battle state. A second call in the same scene only shows the
	/// elf_already_useed message.
	/// </summary>
	public void OnElfInWar()
	{
		if(isElfUsed == false)
		{
			// GameVar.Elf is decremented with no stock check. The elf adds nothing to
			// AvalablePopul or Population.
			GameVar.Elf--;
			pos = new Vector3(94.7f, 28f,-18.84f);
			aEffectPref = (GameObject) Instantiate(effectShow, pos, Quaternion.identity);
			Destroy(aEffectPref, 1.5f);
			pos = new Vector3(94.7f, 24.76063f, -18.84f); // 유닛 소환 고도 좌표
			
			obj = (GameObject)Instantiate(OElf, pos, OElf.transform.rotation);
			
			isElfUsed = true;
		}
		else
		{
			GameObject objMsg = (GameObject)Resources.Load("msg_obj", typeof(GameObject));
			GameObject Msg = (GameObject)Object.Instantiate(objMsg, new Vector3(280f,352f,-150f), Quaternion.identity);
			
			Msg.SendMessage("OnMsg",GameVar.elf_already_useed);
			
		}
	}
	
	/// <summary>
	/// Deck pick: highlights only the marine card, records the choice for Controller and plays the
	/// button click. The five sibling methods below differ only in which highlight is on and which
	/// string is stored.
	/// </summary>
	public void OnMarinDeckSelect()
	{
		MarinV.SetActive(true);
		NinjaV.SetActive(false);
		GhostV.SetActive(false);
		TemplerV.SetActive(false);
		GoliathV.SetActive(false);
		TankV.SetActive(false);
		
		MySelectedUnit = "marine";
		audio.PlayOneShot(audioClipButton);
	}
	
	public void OnNinjaDeckSelect()
	{
		MarinV.SetActive(false);
		NinjaV.SetActive(true);
		GhostV.SetActive(false);
		TemplerV.SetActive(false);
		GoliathV.SetActive(false);
		TankV.SetActive(false);
		
		MySelectedUnit = "ninja";
		audio.PlayOneShot(audioClipButton);
	}
	public void OnghostDeckSelect()
	{
		MarinV.SetActive(false);
		NinjaV.SetActive(false);
		GhostV.SetActive(true);
		TemplerV.SetActive(false);
		GoliathV.SetActive(false);
		TankV.SetActive(false);
		
		MySelectedUnit = "ghost";
		audio.PlayOneShot(audioClipButton);
	}
	public void OnTemplerDeckSelect()
	{
		MarinV.SetActive(false);
		NinjaV.SetActive(false);
		GhostV.SetActive(false);
		TemplerV.SetActive(true);
		GoliathV.SetActive(false);
		TankV.SetActive(false);
		
		MySelectedUnit = "templer";
		audio.PlayOneShot(audioClipButton);
	}
	public void OnGoliathDeckSelect()
	{
		MarinV.SetActive(false);
		NinjaV.SetActive(false);
		GhostV.SetActive(false);
		TemplerV.SetActive(false);
		GoliathV.SetActive(true);
		TankV.SetActive(false);
		
		// The stored string is "goliat", matching the comparison in Controller.
		MySelectedUnit = "goliat";
		audio.PlayOneShot(audioClipButton);
	}
	public void OnTankDeckSelect()
	{
		MarinV.SetActive(false);
		NinjaV.SetActive(false);
		GhostV.SetActive(false);
		TemplerV.SetActive(false);
		GoliathV.SetActive(false);
		TankV.SetActive(true);
		
		MySelectedUnit = "tank";
		audio.PlayOneShot(audioClipButton);
	}
	
	#region Set Planet
	
	/// <summary>
	/// Spawns the D roster for the entered planet. Each unit's tag is its kind plus an index within
	/// the planet, and the prefix checks in Controller depend on those tags. Planets 1 to 18 are
	/// hand-placed layouts, planet 0 builds a random roster, and any other value spawns nothing.
	/// </summary>
	void SetEnemyForPlanet()
	{
		switch (GameVar.EnterPlanet)
		{
		case 1 :
			obj = (GameObject)Instantiate(DMarine, new Vector3(34.07f, 24.77f, -20.81f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine0";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34.07f, 24.77f, -16.26f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine1";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34.07f, 24.77f, -10.65822f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine2";
			break;
			
		case 2 :
			// Planets 1 and 2 spawn no mines. Mines first appear on planet 3, which is also where
			// isMinePlanet starts.
			obj = (GameObject)Instantiate(DMarine, new Vector3(44.07f, 24.77f, -8.7f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine0";
			obj = (GameObject)Instantiate(DMarine, new Vector3(44.07f, 24.77f, -0.32f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine1";
			obj = (GameObject)Instantiate(DMarine, new Vector3(39.07f, 24f, -20f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine2";
			obj = (GameObject)Instantiate(DMarine, new Vector3(39.07f, 24.77f, -15f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine3";
			obj = (GameObject)Instantiate(DMarine, new Vector3(39.07f, 24.77f, -10f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine4";
			obj = (GameObject)Instantiate(DMarine, new Vector3(39.07f, 24.77f, -5f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine5";
			obj = (GameObject)Instantiate(DMarine, new Vector3(39.07f, 24.77f, -1f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine6";
			obj = (GameObject)Instantiate(DMarine, new Vector3(39.07f, 24.77f, 4f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine7";
			obj = (GameObject)Instantiate(DNinja, new Vector3(28f, 25.7f, -4f),DNinja.transform.rotation);
			obj.gameObject.tag = "dninja1";
			obj = (GameObject)Instantiate(DTank, new Vector3(22f, 25f, -6f),DTank.transform.rotation);
			obj.gameObject.tag = "dtank0";
			break;
		case 3 :
			// Planets 3 to 8, 10 and 11 open with the same marine column at x 34, starting at z
			// -29. Each planet then adds its own rows, ninjas, tanks and other kinds.
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -29f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine0";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -24f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine1";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -20f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine2";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -15f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine3";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -10f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine4";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -6f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine5";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -1f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine6";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, 5f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine7";
			obj = (GameObject)Instantiate(DMarine, new Vector3(41f, 24.7f, -30f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine8";
			obj = (GameObject)Instantiate(DMarine, new Vector3(41f, 24.7f, -26f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine9";
			obj = (GameObject)Instantiate(DTank, new Vector3(22f, 25f, -16f),DTank.transform.rotation);
			obj.gameObject.tag = "dtank0";
			obj = (GameObject)Instantiate(DTank, new Vector3(22f, 25f, 1f),DTank.transform.rotation);
			obj.gameObject.tag = "dtank1";
			// Mines are given no tag here, so they keep the prefab's tag. They appear at height 30
			// with random x and z.
			obj = (GameObject)Instantiate(DMine, new Vector3(Random.Range(80f,67f), 30f, Random.Range(-44f,9f)), DMine.transform.rotation);
			obj = (GameObject)Instantiate(DMine, new Vector3(Random.Range(80f,67f), 30f, Random.Range(-44f,9f)), DMine.transform.rotation);
			break;
		case 4 :
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -29f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine0";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -24f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine1";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -20f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine2";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -15f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine3";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -10f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine4";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -6f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine5";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -1f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine6";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, 5f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine7";
			obj = (GameObject)Instantiate(DMarine, new Vector3(41f, 24.7f, -25f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine8";
			obj = (GameObject)Instantiate(DMarine, new Vector3(41f, 24.7f, -21f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine9";
			obj = (GameObject)Instantiate(DMarine, new Vector3(41f, 24.7f, -16f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine10";
			obj = (GameObject)Instantiate(DMarine, new Vector3(41f, 25.7f, -12f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine11";
			obj = (GameObject)Instantiate(DMarine, new Vector3(41f, 25.7f, -6f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine12";
			obj = (GameObject)Instantiate(DNinja, new Vector3(28f, 25.7f, -7f),DNinja.transform.rotation);
			obj.gameObject.tag = "dninja0";
			obj = (GameObject)Instantiate(DTank, new Vector3(22f, 25f, -16f),DTank.transform.rotation);
			obj.gameObject.tag = "dtank0";
			obj = (GameObject)Instantiate(DTank, new Vector3(22f, 25f, 1f),DTank.transform.rotation);
			obj.gameObject.tag = "dtank1";
			obj = (GameObject)Instantiate(DMine, new Vector3(Random.Range(80f,67f), 30f, Random.Range(-44f,9f)), DMine.transform.rotation);
			obj = (GameObject)Instantiate(DMine, new Vector3(Random.Range(80f,67f), 30f, Random.Range(-44f,9f)), DMine.transform.rotation);
			break;
		case 5 :
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -29f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine0";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -24f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine1";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -20f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine2";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -15f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine3";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -10f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine4";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -6f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine5";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -1f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine6";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, 5f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine7";
			obj = (GameObject)Instantiate(DMarine, new Vector3(41f, 24.7f, -20f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine8";
			obj = (GameObject)Instantiate(DMarine, new Vector3(41f, 24.7f, -16f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine9";
			obj = (GameObject)Instantiate(DNinja, new Vector3(28f, 25.7f, -9f),DNinja.transform.rotation);
			obj.gameObject.tag = "dninja0";
			obj = (GameObject)Instantiate(DNinja, new Vector3(28f, 25.7f, -4f),DNinja.transform.rotation);
			obj.gameObject.tag = "dninja1";
			obj = (GameObject)Instantiate(DTank, new Vector3(22f, 25f, -16f),DTank.transform.rotation);
			obj.gameObject.tag = "dtank0";
			obj = (GameObject)Instantiate(DTank, new Vector3(22f, 25f, 1f),DTank.transform.rotation);
			obj.gameObject.tag = "dtank1";
			obj = (GameObject)Instantiate(DMine, new Vector3(Random.Range(80f,67f), 30f, Random.Range(-44f,9f)), DMine.transform.rotation);
			obj = (GameObject)Instantiate(DMine, new Vector3(Random.Range(80f,67f), 30f, Random.Range(-44f,9f)), DMine.transform.rotation);
			break;
		case 6 :
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -29f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine0";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -24f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine1";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -20f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine2";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -15f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine3";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -10f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine4";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -6f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine5";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -1f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine6";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, 5f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine7";
			obj = (GameObject)Instantiate(DNinja, new Vector3(28f, 25.7f, -9f),DNinja.transform.rotation);
			obj.gameObject.tag = "dninja0";
			obj = (GameObject)Instantiate(DNinja, new Vector3(28f, 25.7f, -4f),DNinja.transform.rotation);
			obj.gameObject.tag = "dninja1";
			obj = (GameObject)Instantiate(DTank, new Vector3(22f, 25f, -16f),DTank.transform.rotation);
			obj.gameObject.tag = "dtank0";
			obj = (GameObject)Instantiate(DTank, new Vector3(22f, 25f, 1f),DTank.transform.rotation);
			obj.gameObject.tag = "dtank1";
			obj = (GameObject)Instantiate(DGoliat, new Vector3(47f, 25f, -8f), DGoliat.transform.rotation);
			obj.gameObject.tag = "dgoliat0";
			// This goliat is placed at random inside the x 14 to 40, z -33 to 18 box that later
			// planets use for all their random spawns.
			obj = (GameObject)Instantiate(DGoliat, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DGoliat.transform.rotation);
			obj.gameObject.tag = "dgoliat1";
			obj = (GameObject)Instantiate(DTempler, new Vector3(34.07f, 24.77f, 16.11f),DTempler.transform.rotation);
			obj.gameObject.tag = "dtempler0";
			obj = (GameObject)Instantiate(DMine, new Vector3(Random.Range(80f,67f), 30f, Random.Range(-44f,9f)), DMine.transform.rotation);
			obj = (GameObject)Instantiate(DMine, new Vector3(Random.Range(80f,67f), 30f, Random.Range(-44f,9f)), DMine.transform.rotation);
			break;
		case 7 :
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -29f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine0";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -24f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine1";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -20f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine2";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -15f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine3";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -10f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine4";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -6f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine5";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -1f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine6";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, 5f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine7";
			obj = (GameObject)Instantiate(DNinja, new Vector3(28f, 25.7f, -9f),DNinja.transform.rotation);
			obj.gameObject.tag = "dninja0";
			obj = (GameObject)Instantiate(DNinja, new Vector3(28f, 25.7f, -4f),DNinja.transform.rotation);
			obj.gameObject.tag = "dninja1";
			obj = (GameObject)Instantiate(DTank, new Vector3(22f, 25f, -16f),DTank.transform.rotation);
			obj.gameObject.tag = "dtank0";
			obj = (GameObject)Instantiate(DTank, new Vector3(22f, 25f, 1f),DTank.transform.rotation);
			obj.gameObject.tag = "dtank1";
			obj = (GameObject)Instantiate(DGoliat, new Vector3(47f, 25f, -15f), DGoliat.transform.rotation);
			obj.gameObject.tag = "dgoliat0";
			obj = (GameObject)Instantiate(DGoliat, new Vector3(47f, 25f, -4f), DGoliat.transform.rotation);
			obj.gameObject.tag = "dgoliat1";
			obj = (GameObject)Instantiate(DTempler, new Vector3(34.07f, 24.77f, 16.11f),DTempler.transform.rotation);
			obj.gameObject.tag = "dtempler0";
			obj = (GameObject)Instantiate(DTempler, new Vector3(34.07f, 24.77f, 19.11f),DTempler.transform.rotation);
			obj.gameObject.tag = "dtempler1";
			obj = (GameObject)Instantiate(DMine, new Vector3(Random.Range(80f,67f), 30f, Random.Range(-44f,9f)), DMine.transform.rotation);
			obj = (GameObject)Instantiate(DMine, new Vector3(Random.Range(80f,67f), 30f, Random.Range(-44f,9f)), DMine.transform.rotation);
			break;
		case 8 :
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -29f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine0";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -24f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine1";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -20f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine2";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -15f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine3";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -10f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine4";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -6f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine5";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -1f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine6";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, 5f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine7";
			obj = (GameObject)Instantiate(DMarine, new Vector3(41f, 24.7f, -30f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine8";
			obj = (GameObject)Instantiate(DMarine, new Vector3(41f, 24.7f, -26f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine9";
			obj = (GameObject)Instantiate(DMarine, new Vector3(41f, 24.7f, -21f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine10";
			obj = (GameObject)Instantiate(DMarine, new Vector3(41f, 25.7f, -17f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine11";
			obj = (GameObject)Instantiate(DMarine, new Vector3(41f, 25.7f, -11f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine12";
			obj = (GameObject)Instantiate(DMarine, new Vector3(41f, 25.7f, -6f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine13";
			obj = (GameObject)Instantiate(DMarine, new Vector3(41f, 25.7f, 0f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine14";
			obj = (GameObject)Instantiate(DMarine, new Vector3(41f, 25.7f, 6f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine15";
			obj = (GameObject)Instantiate(DNinja, new Vector3(29f, 25.7f, -21f),DNinja.transform.rotation);
			obj.gameObject.tag = "dninja0";
			obj = (GameObject)Instantiate(DNinja, new Vector3(29f, 25.7f, -16f),DNinja.transform.rotation);
			obj.gameObject.tag = "dninja1";
			obj = (GameObject)Instantiate(DNinja, new Vector3(29f, 25.7f, -11f),DNinja.transform.rotation);
			obj.gameObject.tag = "dninja2";
			obj = (GameObject)Instantiate(DNinja, new Vector3(29f, 25.7f, -6f),DNinja.transform.rotation);
			obj.gameObject.tag = "dninja3";
			obj = (GameObject)Instantiate(DNinja, new Vector3(29f, 25.7f, -1f),DNinja.transform.rotation);
			obj.gameObject.tag = "dninja4";
			obj = (GameObject)Instantiate(DGhost, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DGhost.transform.rotation);
			obj.gameObject.tag = "dghost0";
			obj = (GameObject)Instantiate(DGhost, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DGhost.transform.rotation);
			obj.gameObject.tag = "dghost1";
			obj = (GameObject)Instantiate(DMine, new Vector3(Random.Range(80f,67f), 30f, Random.Range(-44f,9f)), DMine.transform.rotation);
			obj = (GameObject)Instantiate(DMine, new Vector3(Random.Range(80f,67f), 30f, Random.Range(-44f,9f)), DMine.transform.rotation);
			break;
		case 9 :
			// Planet 9 has no marines: a line of five goliats at x 32, four tanks at x 17, and two
			// mines.
			obj = (GameObject)Instantiate(DGoliat, new Vector3(32f, 25f, -27f), DGoliat.transform.rotation);
			obj.gameObject.tag = "dgoliat0";
			obj = (GameObject)Instantiate(DGoliat, new Vector3(32f, 25f, -20f), DGoliat.transform.rotation);
			obj.gameObject.tag = "dgoliat1";
			obj = (GameObject)Instantiate(DGoliat, new Vector3(32f, 25f, -13f), DGoliat.transform.rotation);
			obj.gameObject.tag = "dgoliat2";
			obj = (GameObject)Instantiate(DGoliat, new Vector3(32f, 25f, -6f), DGoliat.transform.rotation);
			obj.gameObject.tag = "dgoliat3";
			obj = (GameObject)Instantiate(DGoliat, new Vector3(32f, 25f, 1f), DGoliat.transform.rotation);
			obj.gameObject.tag = "dgoliat4";
			obj = (GameObject)Instantiate(DTank, new Vector3(17f, 25f, -26f),DTank.transform.rotation);
			obj.gameObject.tag = "dtank0";
			obj = (GameObject)Instantiate(DTank, new Vector3(17f, 25f, -17f),DTank.transform.rotation);
			obj.gameObject.tag = "dtank1";
			obj = (GameObject)Instantiate(DTank, new Vector3(17f, 25f, -8f),DTank.transform.rotation);
			obj.gameObject.tag = "dtank2";
			obj = (GameObject)Instantiate(DTank, new Vector3(17f, 25f, 1f),DTank.transform.rotation);
			obj.gameObject.tag = "dtank3";
			obj = (GameObject)Instantiate(DMine, new Vector3(Random.Range(80f,67f), 30f, Random.Range(-44f,9f)), DMine.transform.rotation);
			obj = (GameObject)Instantiate(DMine, new Vector3(Random.Range(80f,67f), 30f, Random.Range(-44f,9f)), DMine.transform.rotation);
			break;
		case 10 :
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -29f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine0";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -24f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine1";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -20f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine2";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -15f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine3";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -10f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine4";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -6f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine5";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -1f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine6";
			obj = (GameObject)Instantiate(DNinja, new Vector3(28f, 25.7f, -9f),DNinja.transform.rotation);
			obj.gameObject.tag = "dninja0";
			obj = (GameObject)Instantiate(DNinja, new Vector3(28f, 25.7f, -4f),DNinja.transform.rotation);
			obj.gameObject.tag = "dninja1";
			obj = (GameObject)Instantiate(DTank, new Vector3(22f, 25f, -16f),DTank.transform.rotation);
			obj.gameObject.tag = "dtank0";
			obj = (GameObject)Instantiate(DTank, new Vector3(22f, 25f, 1f),DTank.transform.rotation);
			obj.gameObject.tag = "dtank1";
			obj = (GameObject)Instantiate(DTank, new Vector3(22f, 25f, 11f),DTank.transform.rotation);
			obj.gameObject.tag = "dtank2";
			obj = (GameObject)Instantiate(DGoliat, new Vector3(47f, 25f, -27f), DGoliat.transform.rotation);
			obj.gameObject.tag = "dgoliat0";
			obj = (GameObject)Instantiate(DGoliat, new Vector3(47f, 25f, -10f), DGoliat.transform.rotation);
			obj.gameObject.tag = "dgoliat1";
			obj = (GameObject)Instantiate(DGoliat, new Vector3(47f, 25f, 1f), DGoliat.transform.rotation);
			obj.gameObject.tag = "dgoliat2";
			obj = (GameObject)Instantiate(DGhost, new Vector3(47f, 25f, 20.11f),DMarine.transform.rotation);
			obj.gameObject.tag = "dghost0";
			obj = (GameObject)Instantiate(DGhost, new Vector3(47f, 25f, 23.11f),DMarine.transform.rotation);
			obj.gameObject.tag = "dghost1";
			obj = (GameObject)Instantiate(DMine, new Vector3(Random.Range(80f,67f), 30f, Random.Range(-44f,9f)), DMine.transform.rotation);
			obj = (GameObject)Instantiate(DMine, new Vector3(Random.Range(80f,67f), 30f, Random.Range(-44f,9f)), DMine.transform.rotation);
			break;
		// Planet 11 spawns no mines, unlike planets 3 to 10.
		case 11 :
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -29f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine0";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -24f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine1";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -20f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine2";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -15f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine3";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -10f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine4";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -6f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine5";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, -1f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine6";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, 5f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine7";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34f, 24.7f, 8f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine8";
			obj = (GameObject)Instantiate(DNinja, new Vector3(28f, 25.7f, -9f),DNinja.transform.rotation);
			obj.gameObject.tag = "dninja0";
			obj = (GameObject)Instantiate(DNinja, new Vector3(28f, 25.7f, -4f),DNinja.transform.rotation);
			obj.gameObject.tag = "dninja1";
			obj = (GameObject)Instantiate(DTank, new Vector3(22f, 25f, -16f),DTank.transform.rotation);
			obj.gameObject.tag = "dtank0";
			obj = (GameObject)Instantiate(DTank, new Vector3(22f, 25f, 1f),DTank.transform.rotation);
			obj.gameObject.tag = "dtank1";
			obj = (GameObject)Instantiate(DTank, new Vector3(22f, 25f, 11f),DTank.transform.rotation);
			obj.gameObject.tag = "dtank2";
			obj = (GameObject)Instantiate(DGoliat, new Vector3(47f, 25f, -17f), DGoliat.transform.rotation);
			obj.gameObject.tag = "dgoliat0";
			obj = (GameObject)Instantiate(DGoliat, new Vector3(47f, 25f, -4f), DGoliat.transform.rotation);
			obj.gameObject.tag = "dgoliat1";
			obj = (GameObject)Instantiate(DGoliat, new Vector3(47f, 25f, -29f), DGoliat.transform.rotation);
			obj.gameObject.tag = "dgoliat2";
			obj = (GameObject)Instantiate(DGoliat, new Vector3(47f, 25f, 9f), DGoliat.transform.rotation);
			obj.gameObject.tag = "dgoliat3";			
			obj = (GameObject)Instantiate(DGoliat, new Vector3(47f, 25f, 22f), DGoliat.transform.rotation);
			obj.gameObject.tag = "dgoliat4";
			obj = (GameObject)Instantiate(DTempler, new Vector3(47f, 25f, 26f),DTempler.transform.rotation);
			obj.gameObject.tag = "dtempler0";
			obj = (GameObject)Instantiate(DGhost, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DGhost.transform.rotation);
			obj.gameObject.tag = "dghost0";
			break;
		case 12 :
			obj = (GameObject)Instantiate(DMine, new Vector3(Random.Range(80f,67f), 30f, Random.Range(-44f,9f)), DMine.transform.rotation);
			obj = (GameObject)Instantiate(DMine, new Vector3(Random.Range(80f,67f), 30f, Random.Range(-44f,9f)), DMine.transform.rotation);
			obj = (GameObject)Instantiate(DMine, new Vector3(Random.Range(80f,67f), 30f, Random.Range(-44f,9f)), DMine.transform.rotation);
			obj = (GameObject)Instantiate(DMine, new Vector3(Random.Range(80f,67f), 30f, Random.Range(-44f,9f)), DMine.transform.rotation);
			obj = (GameObject)Instantiate(DMine, new Vector3(Random.Range(80f,67f), 30f, Random.Range(-44f,9f)), DMine.transform.rotation);
			obj = (GameObject)Instantiate(DMine, new Vector3(Random.Range(80f,67f), 30f, Random.Range(-44f,9f)), DMine.transform.rotation);
			// Planet 12: six random mines and one goliat scaled to 6x and tagged dboss0. Prefix
			// checks that look for dgoli therefore do not treat it as a goliat.
			obj = (GameObject)Instantiate(DGoliat, new Vector3(47f, 25f, -17f), DGoliat.transform.rotation);
			obj.transform.localScale = new Vector3(6,6,6);
			obj.gameObject.tag = "dboss0";
			break;
		case 13 :
			// Planets 13 and 14 place every unit at random in the shared box, so units can land on
			// top of each other.
			obj = (GameObject)Instantiate(DGoliat, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DGoliat.transform.rotation);
			obj.gameObject.tag = "dgoliat0";
			obj = (GameObject)Instantiate(DGoliat, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DGoliat.transform.rotation);
			obj.gameObject.tag = "dgoliat1";
			obj = (GameObject)Instantiate(DGoliat, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DGoliat.transform.rotation);
			obj.gameObject.tag = "dgoliat2";
			obj = (GameObject)Instantiate(DGoliat, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DGoliat.transform.rotation);
			obj.gameObject.tag = "dgoliat3";
			obj = (GameObject)Instantiate(DGoliat, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DGoliat.transform.rotation);
			obj.gameObject.tag = "dgoliat4";
			obj = (GameObject)Instantiate(DGoliat, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DGoliat.transform.rotation);
			obj.gameObject.tag = "dgoliat5";
			obj = (GameObject)Instantiate(DGoliat, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DGoliat.transform.rotation);
			obj.gameObject.tag = "dgoliat6";
			obj = (GameObject)Instantiate(DGoliat, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DGoliat.transform.rotation);
			obj.gameObject.tag = "dgoliat7";
			obj = (GameObject)Instantiate(DGoliat, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DGoliat.transform.rotation);
			obj.gameObject.tag = "dgoliat8";
			obj = (GameObject)Instantiate(DGoliat, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DGoliat.transform.rotation);
			obj.gameObject.tag = "dgoliat9";
			obj = (GameObject)Instantiate(DGoliat, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DGoliat.transform.rotation);
			obj.gameObject.tag = "dgoliat10";
			obj = (GameObject)Instantiate(DGhost, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DGhost.transform.rotation);
			obj.gameObject.tag = "dghost0";
			obj = (GameObject)Instantiate(DGhost, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DGhost.transform.rotation);
			obj.gameObject.tag = "dghost1";
			obj = (GameObject)Instantiate(DGhost, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DGhost.transform.rotation);
			obj.gameObject.tag = "dghost2";
			obj = (GameObject)Instantiate(DGhost, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DGhost.transform.rotation);
			obj.gameObject.tag = "dghost3";
			obj = (GameObject)Instantiate(DGhost, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DGhost.transform.rotation);
			obj.gameObject.tag = "dghost4";
			obj = (GameObject)Instantiate(DTempler, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DTempler.transform.rotation);
			obj.gameObject.tag = "dtempler0";
			break;
		case 14 :
			obj = (GameObject)Instantiate(DTank, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DTank.transform.rotation);
			obj.gameObject.tag = "dtank0";
			obj = (GameObject)Instantiate(DTank, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DTank.transform.rotation);
			obj.gameObject.tag = "dtank1";
			obj = (GameObject)Instantiate(DTank, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DTank.transform.rotation);
			obj.gameObject.tag = "dtank2";
			obj = (GameObject)Instantiate(DTank, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DTank.transform.rotation);
			obj.gameObject.tag = "dtank3";
			obj = (GameObject)Instantiate(DTank, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DTank.transform.rotation);
			obj.gameObject.tag = "dtank4";
			obj = (GameObject)Instantiate(DTank, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DTank.transform.rotation);
			obj.gameObject.tag = "dtank5";
			obj = (GameObject)Instantiate(DTank, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DTank.transform.rotation);
			obj.gameObject.tag = "dtank6";
			obj = (GameObject)Instantiate(DTank, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DTank.transform.rotation);
			obj.gameObject.tag = "dtank7";
			obj = (GameObject)Instantiate(DGhost, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DGhost.transform.rotation);
			obj.gameObject.tag = "dghost0";
			obj = (GameObject)Instantiate(DGhost, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DGhost.transform.rotation);
			obj.gameObject.tag = "dghost1";
			obj = (GameObject)Instantiate(DGhost, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DGhost.transform.rotation);
			obj.gameObject.tag = "dghost2";
			obj = (GameObject)Instantiate(DGhost, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DGhost.transform.rotation);
			obj.gameObject.tag = "dghost3";
			obj = (GameObject)Instantiate(DGhost, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DGhost.transform.rotation);
			obj.gameObject.tag = "dghost4";
			obj = (GameObject)Instantiate(DTempler, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DTempler.transform.rotation);
			obj.gameObject.tag = "dtempler0";
			break;
		case 15 :
			// Tutorial planet 15 has a single marine. Planets 17 and 18 have two marines each.
			obj = (GameObject)Instantiate(DMarine, new Vector3(34.07f, 24.77f, -20.81f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine1";
			break;
		case 16 :
			// Tutorial planet 16 has a single tank, which the lockdown lesson can target because
			// its tag starts with dtank.
			obj = (GameObject)Instantiate(DTank, new Vector3(22f, 25f, -16f),DTank.transform.rotation);
			obj.gameObject.tag = "dtank0";
			break;
		case 17 :
			obj = (GameObject)Instantiate(DMarine, new Vector3(34.07f, 24.77f, -20.81f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine1";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34.07f, 24.77f, -16.26f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine2";
			break;
		case 18 :
			obj = (GameObject)Instantiate(DMarine, new Vector3(34.07f, 24.77f, -20.81f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine1";
			obj = (GameObject)Instantiate(DMarine, new Vector3(34.07f, 24.77f, -16.26f),DMarine.transform.rotation);
			obj.gameObject.tag = "dmarine2";
			break;
		case 0 : // 상대 찾기 
			// Planet 0 hides the castle and picks one of two rosters. Random.Range(1,11) yields 1
			// to 10, so the fixed mixed roster comes up one time in ten.
			aCastle.SetActive(false);
			if(Random.Range(1,11) == 1)
			{
				// This roster is active at once, and its population is recorded as 19. Each of the
				// two closing picks adds a goliat or a ghost, and both use suffix 0, so two units
				// of the same kind share a tag.
				GameVar.pvp_total_popul = 19;
				obj = (GameObject)Instantiate(DMarine, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DMarine.transform.rotation); 
				obj.gameObject.tag = "dmarine0";
				obj = (GameObject)Instantiate(DMarine, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DMarine.transform.rotation); 
				obj.gameObject.tag = "dmarine1";
				obj = (GameObject)Instantiate(DMarine, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DMarine.transform.rotation); 
				obj.gameObject.tag = "dmarine2";
				obj = (GameObject)Instantiate(DMarine, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DMarine.transform.rotation); 
				obj.gameObject.tag = "dmarine3";
				obj = (GameObject)Instantiate(DMarine, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DMarine.transform.rotation); 
				obj.gameObject.tag = "dmarine4";
				obj = (GameObject)Instantiate(DMarine, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DMarine.transform.rotation); 
				obj.gameObject.tag = "dmarine5";
				obj = (GameObject)Instantiate(DMarine, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DMarine.transform.rotation); 
				obj.gameObject.tag = "dmarine6";
				obj = (GameObject)Instantiate(DNinja, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DNinja.transform.rotation); 
				obj.gameObject.tag = "dninja0";
				obj = (GameObject)Instantiate(DNinja, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DNinja.transform.rotation); 
				obj.gameObject.tag = "dninja1";
				obj = (GameObject)Instantiate(DTank, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DTank.transform.rotation); 
				obj.gameObject.tag = "dtank0";
				obj = (GameObject)Instantiate(DTank, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DTank.transform.rotation); 
				obj.gameObject.tag = "dtank1";
				switch(Random.Range(1,3))
				{
				case 1 :
					obj = (GameObject)Instantiate(DGoliat, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DGoliat.transform.rotation); 
					obj.gameObject.tag = "dgoliat0";
					break;
				case 2 :
					obj = (GameObject)Instantiate(DGhost, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DGhost.transform.rotation); 
					obj.gameObject.tag = "dghost0";
					break;
				}
				switch(Random.Range(1,3))
				{
				case 1 :
					obj = (GameObject)Instantiate(DGoliat, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DGoliat.transform.rotation); 
					obj.gameObject.tag = "dgoliat0";
					break;
				case 2 :
					obj = (GameObject)Instantiate(DGhost, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DGhost.transform.rotation); 
					obj.gameObject.tag = "dghost0";
					break;
				}
			}
			else
			{
				// Otherwise units are rolled into GameVar.PVP_Unit_obj and spawned inactive. Each
				// roll adds its population to pvp_total_popul: 1 for a marine, 2 for anything
				// else. The loop stops at 22 or more. Because every roll adds at least 1, it stops
				// by the 22nd roll, so slots 0 to 21 at most are written.
				GameVar.pvp_total_popul = 0;
				for( int i = 1 ; i<= 23 ; i ++)
				{
					GameObject unitPrefab;
					// Face odds out of ten: tank on 6, 8 and 9; goliat on 5 and 7, plus 4 once a
					// templar exists; ghost on 3 and 10; marine on 1; ninja on 2.
					switch(Random.Range(1,11))
					{
					case 1 :
						unitPrefab = DMarine;
						GameVar.PVP_Unit_obj[i-1] = (GameObject)Instantiate(DMarine, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DMarine.transform.rotation); 
						GameVar.PVP_Unit_obj[i-1].tag = "dmarine0";
						GameVar.PVP_Unit_obj[i-1].SetActive(false);
						GameVar.pvp_total_popul++;
						break;
					case 2 :
						unitPrefab = DNinja;
						GameVar.PVP_Unit_obj[i-1] = (GameObject)Instantiate(DNinja, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DNinja.transform.rotation); 
						GameVar.PVP_Unit_obj[i-1].tag = "dninja0";
						GameVar.PVP_Unit_obj[i-1].SetActive(false);
						GameVar.pvp_total_popul+=2;
						break;
					case 3 :
						unitPrefab = DGhost;
						GameVar.PVP_Unit_obj[i-1] = (GameObject)Instantiate(DGhost, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DGhost.transform.rotation); 
						GameVar.PVP_Unit_obj[i-1].tag = "dghost0";
						GameVar.PVP_Unit_obj[i-1].SetActive(false);
						GameVar.pvp_total_popul+=2;
						break;
					case 4 :
						// Only the first case-4 roll gives a templar. isTempler is a field, so it
						// stays set for the rest of the scene.
						if(!isTempler)
						{
							unitPrefab = DTempler;
							GameVar.PVP_Unit_obj[i-1] = (GameObject)Instantiate(DTempler, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DTempler.transform.rotation); 
							GameVar.PVP_Unit_obj[i-1].tag = "dtempler0";
							GameVar.PVP_Unit_obj[i-1].SetActive(false);
							GameVar.pvp_total_popul+=2;
							isTempler = true;
						}
						else
						{
							unitPrefab = DGoliat;
							GameVar.PVP_Unit_obj[i-1] = (GameObject)Instantiate(DGoliat, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DGoliat.transform.rotation); 
							GameVar.PVP_Unit_obj[i-1].tag = "dgoliat0";
							GameVar.PVP_Unit_obj[i-1].SetActive(false);
							GameVar.pvp_total_popul+=2;
						}
						break;
					case 5 :
						unitPrefab = DGoliat;
						GameVar.PVP_Unit_obj[i-1] = (GameObject)Instantiate(DGoliat, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DGoliat.transform.rotation); 
						GameVar.PVP_Unit_obj[i-1].tag = "dgoliat0";
						GameVar.PVP_Unit_obj[i-1].SetActive(false);
						GameVar.pvp_total_popul+=2;
						break;
					case 6 :
						unitPrefab = DTank;
						GameVar.PVP_Unit_obj[i-1] = (GameObject)Instantiate(DTank, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DTank.transform.rotation); 
						GameVar.PVP_Unit_obj[i-1].tag = "dtank0";
						GameVar.PVP_Unit_obj[i-1].SetActive(false);
						GameVar.pvp_total_popul+=2;
						break;
					case 7 :
						unitPrefab = DGoliat;
						GameVar.PVP_Unit_obj[i-1] = (GameObject)Instantiate(DGoliat, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DGoliat.transform.rotation); 
						GameVar.PVP_Unit_obj[i-1].tag = "dgoliat0";
						GameVar.PVP_Unit_obj[i-1].SetActive(false);
						GameVar.pvp_total_popul+=2;
						break;
					case 8 :
						unitPrefab = DTank;
						GameVar.PVP_Unit_obj[i-1] = (GameObject)Instantiate(DTank, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DTank.transform.rotation); 
						GameVar.PVP_Unit_obj[i-1].tag = "dtank0";
						GameVar.PVP_Unit_obj[i-1].SetActive(false);
						GameVar.pvp_total_popul+=2;
						break;
					case 9 :
						unitPrefab = DTank;
						GameVar.PVP_Unit_obj[i-1] = (GameObject)Instantiate(DTank, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DTank.transform.rotation); 
						GameVar.PVP_Unit_obj[i-1].tag = "dtank0";
						GameVar.PVP_Unit_obj[i-1].SetActive(false);
						GameVar.pvp_total_popul+=2;
						break;
					case 10 :
						unitPrefab = DGhost;
						GameVar.PVP_Unit_obj[i-1] = (GameObject)Instantiate(DGhost, new Vector3(Random.Range(14f,40f), 25f, Random.Range(-33f,18f)), DGhost.transform.rotation); 
						GameVar.PVP_Unit_obj[i-1].tag = "dghost0";
						GameVar.PVP_Unit_obj[i-1].SetActive(false);
						GameVar.pvp_total_popul+=2;
						break;
					}
					// Example: eleven 2-point units reach 22 and end the roster. Ten 2-point units
					// plus one marine give 21, so the loop rolls once more and ends at 22 or 23.
					if(GameVar.pvp_total_popul >= 22)
					{
						break;
					}
				}
				
				// Random.Range(1,51) yields 1 to 50, so values 43 to 50 spawn an inactive elf into
				// GameVar.PVP_DElf, a chance of 8 in 50.
				if(Random.Range(1,51) > 42) // Elf Randam 발생 
				{
					GameVar.PVP_DElf = (GameObject)Instantiate(DElf, new Vector3(15f, 25f, -5f),DElf.transform.rotation);
					GameVar.PVP_DElf.SetActive(false);
				}
			}
			break;
		}
		
		
	}
	#endregion
	
	/// <summary>
	/// Waits one second, then finds the object named DialogObj and passes the lesson value to its
	/// Dialog.Victory. Callers start it by name through StartCoroutine with one int argument.
	/// </summary>
	IEnumerator DelayPopUp(int value)
	{
		yield return new WaitForSeconds(1);
		GameObject.Find("DialogObj").GetComponent<Dialog>().Victory(value);
	}
	
	/// <summary>
	/// Every change to CurTarget after its initialiser goes through this setter.
	/// </summary>
	void SetTagetting(string target)
	{
		CurTarget = target;
	}
	
	string GetTargetting()
	{
		return CurTarget;
	}
	
	/// <summary>
	/// Clears the menu, the armed ability and the prompt 0.6 seconds after a lockdown miss.
	/// </summary>
	IEnumerator GhoshMissTargetDelay()
	{
		yield return new WaitForSeconds(0.6f);
		MyTouchedUnit = string.Empty;
		SetTagetting(string.Empty);
		WarningString = string.Empty;
	}
	
	
	/// <summary>
	/// Planets 15 to 18. On these, abilities spend no charges, skill buttons appear without
	/// upgrades or charges, and marine, ghost and templar placements skip stock.
	/// </summary>
	private bool isTutorial()
	{
		return GameVar.EnterPlanet == 15 || GameVar.EnterPlanet == 16 || GameVar.EnterPlanet == 17 || GameVar.EnterPlanet == 18;
	}
	/// <summary>
	/// Planets 3 to 10 inclusive.
	/// </summary>
	private bool isMinePlanet()
	{
		return GameVar.EnterPlanet == 3 || GameVar.EnterPlanet == 4 || GameVar.EnterPlanet == 5 || GameVar.EnterPlanet == 6 || GameVar.EnterPlanet == 7 || GameVar.EnterPlanet == 8 || GameVar.EnterPlanet == 9 || GameVar.EnterPlanet == 10;
	}
	
	//모바일
		IEnumerator OnApplicationPause()
		{
			// Acts only on planet 0. On Android it asks AndroidManager to check the network. It
			// then waits 0.3 seconds and reads isNetWork. If that holds the string "false", it
			// shows the net notice for 3 seconds and then loads MenuScene. On other platforms the
			// check is not requested, but isNetWork is still read.
			if(GameVar.EnterPlanet == 0)
			{
				if(GameVar.ANDROID)
				{
					AndroidManager.Instance.checkNetwork();			
				}
				
				yield return new WaitForSeconds(0.3f);

				if(AndroidManager.Instance.isNetWork == "false")
				{
					GameObject NotiObj = (GameObject)Resources.Load("noti_popup_ctr", typeof(GameObject));
					GameObject N = (GameObject)Object.Instantiate(NotiObj, new Vector3(259f,352f,-150f), Quaternion.identity);
					CtrNotiPopUp aCtrNotiPopUp = N.GetComponent<CtrNotiPopUp>();
					aCtrNotiPopUp.OnNotiPopUp(GameVar.net);
					yield return new WaitForSeconds(3);
					// Application.LoadLevel replaces the scene, so this component and the notice
					// go with it.
					Application.LoadLevel ("MenuScene");				
				}
			}
		}
}
