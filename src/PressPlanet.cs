/*
 * Runs the planet-select screen. A tap on a planet is turned into a raycast and checked against
 * the clear flags in GameVar and an entry fee. A paid entry records the planet in
 * GameVar.EnterPlanet, saves, tears down the banner ad and loads the play scene asynchronously,
 * while OnGUI draws a progress readout. Start shows a marker for each cleared planet and a
 * one-time hand hint, and Awake and Start set up Unity Ads and a Google Mobile Ads banner. Escape
 * or OnBackMenu saves and fades back to the menu. LOADING and SOUND are the shared flags that turn
 * away a second tap or a second load.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

using GoogleMobileAds.Api;

public class PressPlanet : MonoBehaviour {

	/// <summary>
	/// Assigned only in Start under the test !SUPER_VERSION &amp;&amp; !ads_hide; each Hide and
	/// Destroy below checks the same test before using it.
	/// </summary>
	private BannerView bannerView;

	public int planet = 1;

	/// <summary>
	/// Set when StartLoad begins the asynchronous scene load; it both shows the loading overlay in
	/// OnGUI and stops StartLoad from starting a second load.
	/// </summary>
	bool LOADING = false;
	/// <summary>
	/// Set by SaveAndGameStart once a planet is being entered, so the !SOUND guards below turn
	/// away further taps before the load starts instead of charging the fee again.
	/// </summary>
	bool SOUND= false;
	/// <summary>
	/// Drawn behind the percentage text while LOADING is true.
	/// </summary>
	public Texture LTexture;
	public AudioClip audioClipButton;
	/// <summary>
	/// Played once when a planet is entered and the fee has been paid.
	/// </summary>
	public AudioClip audioClipWelcome;

	//퍼센트 표시
	int pRounded = 0;
	/// <summary>
	/// Built by SetFont in Start; OnGUI uses it only once LOADING turns true, which happens later.
	/// </summary>
	GUIStyle myStyle;
	public Font myFont; // Reference type to use somewhere else (public)
	int myFontSize = 0;
	
	/// <summary>
	/// One marker per planet 1 to 12; Start activates each one whose clear flag is set, and nothing
	/// here switches them off.
	/// </summary>
	public GameObject D_01;
	public GameObject D_02;
	public GameObject D_03;
	public GameObject D_04;
	public GameObject D_05;
	public GameObject D_06;
	public GameObject D_07;
	public GameObject D_08;
	public GameObject D_09;
	public GameObject D_10;
	public GameObject D_11;
	public GameObject D_12;
	
	private bool Dialog; //r버튼클릭시 다이얼로그 온오프 변수
	/// <summary>
	/// Camera whose screen-to-world ray is used to find which planet a touch landed on.
	/// </summary>
	public Camera MainCamera;

	/// <summary>
	/// Hint object activated only on the first visit, which is tracked by the first_search key in
	/// PlayerPrefs.
	/// </summary>
	public GameObject aHand;
	
	/// <summary>
	/// Runs before Start, so Unity Ads is initialised with precaching on and test mode off (the
	/// second argument) before the rest of the scene runs; on unsupported platforms it only logs.
	/// </summary>
	void Awake()
	{
		if(Advertisement.isSupported){			
			Advertisement.allowPrecache = true;
			Advertisement.Initialize ("38623", false);
			
		} else { 
			Debug.Log("Platform not supported");
		}
	}

	// Use this for initialization
	void Start () {

		// The banner is created, requested and shown only when neither SUPER_VERSION nor ads_hide
		// is set; the same test guards every later teardown.
		if (!GameVar.SUPER_VERSION && !GameVar.ads_hide){
			bannerView = new BannerView(
				"ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX",
				AdSize.Banner, AdPosition.Top);			
			// Create an empty ad request.
			AdRequest request = new AdRequest.Builder().Build();
			// Load the banner with the request.
			bannerView.LoadAd(request);

			bannerView.Show();
		}

		// Builds myStyle now so the loading text can be drawn as soon as a load starts.
		SetFont();
	
		if(GameVar.P1_Clear) D_01.SetActive(true);
		if(GameVar.P2_Clear) D_02.SetActive(true);
		if(GameVar.P3_Clear) D_03.SetActive(true);
		if(GameVar.P4_Clear) D_04.SetActive(true);
		if(GameVar.P5_Clear) D_05.SetActive(true);
		if(GameVar.P6_Clear) D_06.SetActive(true);
		if(GameVar.P7_Clear) D_07.SetActive(true);
		if(GameVar.P8_Clear) D_08.SetActive(true);
		if(GameVar.P9_Clear) D_09.SetActive(true);
		if(GameVar.P10_Clear) D_10.SetActive(true);
		if(GameVar.P11_Clear) D_11.SetActive(true);
		if(GameVar.P12_Clear) D_12.SetActive(true);

		// The default of 0 means the key was never written. Setting it to 1 before showing the
		// hand makes the hint appear on the first visit only, even if the scene is left straight
		// away.
		if(PlayerPrefs.GetInt("first_search",0)==0){
			PlayerPrefs.SetInt("first_search",1);
			aHand.SetActive(true);
		}

	}

	void Update()
	{
		// Acts on touch release. The ray is cast from the lifted finger's own position.
		for (int index = 0; index < Input.touchCount; index++) {
			Touch touch = Input.GetTouch(index);
			if (touch.phase == TouchPhase.Ended) {
				Ray ray = MainCamera.ScreenPointToRay (touch.position);
				RaycastHit hit;
				
				// Only colliders within 100 units of the camera along the ray count; a miss does
				// nothing.
				if (Physics.Raycast (ray, out hit, 100.0f)) {

					// Planet 1 has no prerequisite: the two halves of the test reduce to the tag
					// alone, so it can be entered whether or not it is cleared.
					if(hit.transform.tag == "planet01" && !GameVar.P1_Clear || hit.transform.tag == "planet01" && GameVar.P1_Clear){
						if(!SOUND){
							// Entry needs both 200 minerals and 100 gas. For example, 250 and 150
							// leave 50 and 50, while 199 minerals with any amount of gas opens the
							// refusal popup and charges nothing.
							if(GameVar.Mineral >= 200 && GameVar.Gas >= 100){
								GameVar.Mineral -= 200;
								GameVar.Gas -= 100;

								// EnterPlanet carries the chosen planet number through GameVar; it
								// is set before SaveAndGameStart calls GameVar.Save.
								GameVar.EnterPlanet = 1;
								// PlayOneShot on this object's AudioSource lets the clip overlap
								// any other sound already playing.
								audio.PlayOneShot(audioClipWelcome);
								// Plays the smoke effect on the child of the tapped planet with
								// this exact name, so the child in the scene must carry that name.
								hit.transform.FindChild("Toon Smoke 04 PS").gameObject.GetComponent<ParticleSystem>().Play();
								// Starts the save-and-load chain; its first step sets SOUND, so a
								// tap in a later frame is ignored and not charged again.
								StartCoroutine(SaveAndGameStart());
							} else {
								// The refusal popup is loaded from Resources by name, placed at a
								// fixed world position, and given its message through
								// CtrNotiPopUp.
								GameObject prefabObj = (GameObject)Resources.Load("noti_popup_ctr", typeof(GameObject));
								GameObject i = (GameObject)Instantiate(prefabObj, new Vector3(259,352,-150), Quaternion.identity);
								CtrNotiPopUp popup = i.GetComponent<CtrNotiPopUp>();
							
								popup.OnNotiPopUp("If Don't have 200M 100G for loot,\nyou can't enter");
							}
						}
					}
					else if(hit.transform.tag == "planet02" && !GameVar.P2_Clear && GameVar.P1_Clear || hit.transform.tag == "planet02" && GameVar.P2_Clear){
						if(!SOUND){
							if(GameVar.Mineral >= 200 && GameVar.Gas >= 100){
								GameVar.Mineral -= 200;
								GameVar.Gas -= 100;
								
								GameVar.EnterPlanet = 2;
								audio.PlayOneShot(audioClipWelcome);
								hit.transform.FindChild("Toon Smoke 04 PS").gameObject.GetComponent<ParticleSystem>().Play();
								StartCoroutine(SaveAndGameStart());
							} else {
								GameObject prefabObj = (GameObject)Resources.Load("noti_popup_ctr", typeof(GameObject));
								GameObject i = (GameObject)Instantiate(prefabObj, new Vector3(259,352,-150), Quaternion.identity);
								CtrNotiPopUp popup = i.GetComponent<CtrNotiPopUp>();
								
								popup.OnNotiPopUp("If Don't have 200M 100G for loot,\nyou can't enter");
							}
							
						}
					}
					
					else if(hit.transform.tag == "planet03" && !GameVar.P3_Clear && GameVar.P1_Clear && GameVar.P2_Clear || hit.transform.tag == "planet03" && GameVar.P3_Clear){
						if(!SOUND){
							if(GameVar.Mineral >= 200 && GameVar.Gas >= 100){
								GameVar.Mineral -= 200;
								GameVar.Gas -= 100;
								
								GameVar.EnterPlanet = 3;
								audio.PlayOneShot(audioClipWelcome);
								hit.transform.FindChild("Toon Smoke 04 PS").gameObject.GetComponent<ParticleSystem>().Play();
								StartCoroutine(SaveAndGameStart());
							} else {
								GameObject prefabObj = (GameObject)Resources.Load("noti_popup_ctr", typeof(GameObject));
								GameObject i = (GameObject)Instantiate(prefabObj, new Vector3(259,352,-150), Quaternion.identity);
								CtrNotiPopUp popup = i.GetComponent<CtrNotiPopUp>();
								
								popup.OnNotiPopUp("If Don't have 200M 100G for loot,\nyou can't enter");
							}
							
						}
					}		
					
					else if(hit.transform.tag == "planet04" && !GameVar.P4_Clear && GameVar.P1_Clear && GameVar.P2_Clear && GameVar.P3_Clear || hit.transform.tag == "planet04" && GameVar.P4_Clear){
						if(!SOUND){
							if(GameVar.Mineral >= 200 && GameVar.Gas >= 100){
								GameVar.Mineral -= 200;
								GameVar.Gas -= 100;
								
								GameVar.EnterPlanet = 4;
								audio.PlayOneShot(audioClipWelcome);
								hit.transform.FindChild("Toon Smoke 04 PS").gameObject.GetComponent<ParticleSystem>().Play();
								StartCoroutine(SaveAndGameStart());
							} else {
								GameObject prefabObj = (GameObject)Resources.Load("noti_popup_ctr", typeof(GameObject));
								GameObject i = (GameObject)Instantiate(prefabObj, new Vector3(259,352,-150), Quaternion.identity);
								CtrNotiPopUp popup = i.GetComponent<CtrNotiPopUp>();
								
								popup.OnNotiPopUp("If Don't have 200M 100G for loot,\nyou can't enter");
							}
							
						}
					}	
					
					else if(hit.transform.tag == "planet05" && !GameVar.P5_Clear && GameVar.P1_Clear && GameVar.P2_Clear && GameVar.P3_Clear && GameVar.P4_Clear || hit.transform.tag == "planet05" && GameVar.P5_Clear){
						if(!SOUND){
							if(GameVar.Mineral >= 200 && GameVar.Gas >= 100){
								GameVar.Mineral -= 200;
								GameVar.Gas -= 100;
								
								GameVar.EnterPlanet = 5;
								audio.PlayOneShot(audioClipWelcome);
								hit.transform.FindChild("Toon Smoke 04 PS").gameObject.GetComponent<ParticleSystem>().Play();
								StartCoroutine(SaveAndGameStart());
							} else {
								GameObject prefabObj = (GameObject)Resources.Load("noti_popup_ctr", typeof(GameObject));
								GameObject i = (GameObject)Instantiate(prefabObj, new Vector3(259,352,-150), Quaternion.identity);
								CtrNotiPopUp popup = i.GetComponent<CtrNotiPopUp>();
								
								popup.OnNotiPopUp("If Don't have 200M 100G for loot,\nyou can't enter");
							}
							
						}
					}	
					
					else if(hit.transform.tag == "planet06" && !GameVar.P6_Clear && GameVar.P1_Clear && GameVar.P2_Clear && GameVar.P3_Clear && GameVar.P4_Clear && GameVar.P5_Clear || hit.transform.tag == "planet06" && GameVar.P6_Clear){
						if(!SOUND){
							if(GameVar.Mineral >= 200 && GameVar.Gas >= 100){
								GameVar.Mineral -= 200;
								GameVar.Gas -= 100;
								
								GameVar.EnterPlanet = 6;
								audio.PlayOneShot(audioClipWelcome);
								hit.transform.FindChild("Toon Smoke 04 PS").gameObject.GetComponent<ParticleSystem>().Play();
								StartCoroutine(SaveAndGameStart());
							} else {
								GameObject prefabObj = (GameObject)Resources.Load("noti_popup_ctr", typeof(GameObject));
								GameObject i = (GameObject)Instantiate(prefabObj, new Vector3(259,352,-150), Quaternion.identity);
								CtrNotiPopUp popup = i.GetComponent<CtrNotiPopUp>();
								
								popup.OnNotiPopUp("If Don't have 200M 100G for loot,\nyou can't enter");
							}

						}
					}	
					
					else if(hit.transform.tag == "planet07" && !GameVar.P7_Clear && GameVar.P1_Clear && GameVar.P2_Clear && GameVar.P3_Clear && GameVar.P4_Clear && GameVar.P5_Clear && GameVar.P6_Clear || hit.transform.tag == "planet07" && GameVar.P7_Clear){
						if(!SOUND){
							if(GameVar.Mineral >= 200 && GameVar.Gas >= 100){
								GameVar.Mineral -= 200;
								GameVar.Gas -= 100;
								
								GameVar.EnterPlanet = 7;
								audio.PlayOneShot(audioClipWelcome);
								hit.transform.FindChild("Toon Smoke 04 PS").gameObject.GetComponent<ParticleSystem>().Play();
								StartCoroutine(SaveAndGameStart());
							} else {
								GameObject prefabObj = (GameObject)Resources.Load("noti_popup_ctr", typeof(GameObject));
								GameObject i = (GameObject)Instantiate(prefabObj, new Vector3(259,352,-150), Quaternion.identity);
								CtrNotiPopUp popup = i.GetComponent<CtrNotiPopUp>();
								
								popup.OnNotiPopUp("If Don't have 200M 100G for loot,\nyou can't enter");
							}
							
						}
					}	
					
					else if(hit.transform.tag == "planet08" && !GameVar.P8_Clear && GameVar.P1_Clear && GameVar.P2_Clear && GameVar.P3_Clear && GameVar.P4_Clear && GameVar.P5_Clear && GameVar.P6_Clear && GameVar.P7_Clear || hit.transform.tag == "planet08" && GameVar.P8_Clear){
						if(!SOUND){
							if(GameVar.Mineral >= 200 && GameVar.Gas >= 100){
								GameVar.Mineral -= 200;
								GameVar.Gas -= 100;
								
								GameVar.EnterPlanet = 8;
								audio.PlayOneShot(audioClipWelcome);
								hit.transform.FindChild("Toon Smoke 04 PS").gameObject.GetComponent<ParticleSystem>().Play();
								StartCoroutine(SaveAndGameStart());
							} else {
								GameObject prefabObj = (GameObject)Resources.Load("noti_popup_ctr", typeof(GameObject));
								GameObject i = (GameObject)Instantiate(prefabObj, new Vector3(259,352,-150), Quaternion.identity);
								CtrNotiPopUp popup = i.GetComponent<CtrNotiPopUp>();
								
								popup.OnNotiPopUp("If Don't have 200M 100G for loot,\nyou can't enter");
							}
							
						}
					}	
					
					else if(hit.transform.tag == "planet09" && !GameVar.P9_Clear && GameVar.P1_Clear && GameVar.P2_Clear && GameVar.P3_Clear && GameVar.P4_Clear && GameVar.P5_Clear && GameVar.P6_Clear && GameVar.P7_Clear && GameVar.P8_Clear || hit.transform.tag == "planet09" && GameVar.P9_Clear){
						if(!SOUND){
							if(GameVar.Mineral >= 200 && GameVar.Gas >= 100){
								GameVar.Mineral -= 200;
								GameVar.Gas -= 100;
								
								GameVar.EnterPlanet = 9;
								audio.PlayOneShot(audioClipWelcome);
								hit.transform.FindChild("Toon Smoke 04 PS").gameObject.GetComponent<ParticleSystem>().Play();
								StartCoroutine(SaveAndGameStart());
							} else {
								GameObject prefabObj = (GameObject)Resources.Load("noti_popup_ctr", typeof(GameObject));
								GameObject i = (GameObject)Instantiate(prefabObj, new Vector3(259,352,-150), Quaternion.identity);
								CtrNotiPopUp popup = i.GetComponent<CtrNotiPopUp>();
								
								popup.OnNotiPopUp("If Don't have 200M 100G for loot,\nyou can't enter");
							}
							
						}
					}	
					
					else if(hit.transform.tag == "planet10" && !GameVar.P10_Clear && GameVar.P1_Clear && GameVar.P2_Clear && GameVar.P3_Clear && GameVar.P4_Clear && GameVar.P5_Clear && GameVar.P6_Clear && GameVar.P7_Clear && GameVar.P8_Clear && GameVar.P9_Clear || hit.transform.tag == "planet10" && GameVar.P10_Clear){
						if(!SOUND){
							if(GameVar.Mineral >= 200 && GameVar.Gas >= 100){
								GameVar.Mineral -= 200;
								GameVar.Gas -= 100;
								
								GameVar.EnterPlanet = 10;
								audio.PlayOneShot(audioClipWelcome);
								hit.transform.FindChild("Toon Smoke 04 PS").gameObject.GetComponent<ParticleSystem>().Play();
								StartCoroutine(SaveAndGameStart());
							} else {
								GameObject prefabObj = (GameObject)Resources.Load("noti_popup_ctr", typeof(GameObject));
								GameObject i = (GameObject)Instantiate(prefabObj, new Vector3(259,352,-150), Quaternion.identity);
								CtrNotiPopUp popup = i.GetComponent<CtrNotiPopUp>();
								
								popup.OnNotiPopUp("If Don't have 200M 100G for loot,\nyou can't enter");
							}
							
						}
					}	
					
					else if(hit.transform.tag == "planet11" && !GameVar.P11_Clear && GameVar.P1_Clear && GameVar.P2_Clear && GameVar.P3_Clear && GameVar.P4_Clear && GameVar.P5_Clear && GameVar.P6_Clear && GameVar.P7_Clear && GameVar.P8_Clear && GameVar.P9_Clear && GameVar.P10_Clear || hit.transform.tag == "planet11" && GameVar.P11_Clear){
						if(!SOUND){
							if(GameVar.Mineral >= 200 && GameVar.Gas >= 100){
								GameVar.Mineral -= 200;
								GameVar.Gas -= 100;
								
								GameVar.EnterPlanet = 11;
								audio.PlayOneShot(audioClipWelcome);
								hit.transform.FindChild("Toon Smoke 04 PS").gameObject.GetComponent<ParticleSystem>().Play();
								StartCoroutine(SaveAndGameStart());
							} else {
								GameObject prefabObj = (GameObject)Resources.Load("noti_popup_ctr", typeof(GameObject));
								GameObject i = (GameObject)Instantiate(prefabObj, new Vector3(259,352,-150), Quaternion.identity);
								CtrNotiPopUp popup = i.GetComponent<CtrNotiPopUp>();
								
								popup.OnNotiPopUp("If Don't have 200M 100G for loot,\nyou can't enter");
							}
							
						}
					}	
					
					else if(hit.transform.tag == "planet12" && !GameVar.P12_Clear && GameVar.P1_Clear && GameVar.P2_Clear && GameVar.P3_Clear && GameVar.P4_Clear && GameVar.P5_Clear && GameVar.P6_Clear && GameVar.P7_Clear && GameVar.P8_Clear && GameVar.P9_Clear && GameVar.P10_Clear && GameVar.P11_Clear || hit.transform.tag == "planet12" && GameVar.P12_Clear){
						if(!SOUND){
							if(GameVar.Mineral >= 200 && GameVar.Gas >= 100){
								GameVar.Mineral -= 200;
								GameVar.Gas -= 100;
								
								GameVar.EnterPlanet = 12;
								audio.PlayOneShot(audioClipWelcome);
								hit.transform.FindChild("Toon Smoke 04 PS").gameObject.GetComponent<ParticleSystem>().Play();
								StartCoroutine(SaveAndGameStart());
							} else {
								GameObject prefabObj = (GameObject)Resources.Load("noti_popup_ctr", typeof(GameObject));
								GameObject i = (GameObject)Instantiate(prefabObj, new Vector3(259,352,-150), Quaternion.identity);
								CtrNotiPopUp popup = i.GetComponent<CtrNotiPopUp>();
								
								popup.OnNotiPopUp("If Don't have 200M 100G for loot,\nyou can't enter");
							}
							
						}
					}	
					
					else if(hit.transform.tag == "planet13" && !GameVar.P13_Clear && GameVar.P1_Clear && GameVar.P2_Clear && GameVar.P3_Clear && GameVar.P4_Clear && GameVar.P5_Clear && GameVar.P6_Clear && GameVar.P7_Clear && GameVar.P8_Clear && GameVar.P9_Clear && GameVar.P10_Clear && GameVar.P11_Clear && GameVar.P12_Clear || hit.transform.tag == "planet13" && GameVar.P13_Clear){
						if(!SOUND){
							if(GameVar.Mineral >= 200 && GameVar.Gas >= 100){
								GameVar.Mineral -= 200;
								GameVar.Gas -= 100;
								
								GameVar.EnterPlanet = 13;
								audio.PlayOneShot(audioClipWelcome);
								hit.transform.FindChild("Toon Smoke 04 PS").gameObject.GetComponent<ParticleSystem>().Play();
								StartCoroutine(SaveAndGameStart());
							} else {
								GameObject prefabObj = (GameObject)Resources.Load("noti_popup_ctr", typeof(GameObject));
								GameObject i = (GameObject)Instantiate(prefabObj, new Vector3(259,352,-150), Quaternion.identity);
								CtrNotiPopUp popup = i.GetComponent<CtrNotiPopUp>();
								
								popup.OnNotiPopUp("If Don't have 200M 100G for loot,\nyou can't enter");
							}
							
						}
					}			
					
					else if(hit.transform.tag == "planet14" && !GameVar.P14_Clear && GameVar.P1_Clear && GameVar.P2_Clear && GameVar.P3_Clear && GameVar.P4_Clear && GameVar.P5_Clear && GameVar.P6_Clear && GameVar.P7_Clear && GameVar.P8_Clear && GameVar.P9_Clear && GameVar.P10_Clear && GameVar.P11_Clear && GameVar.P12_Clear && GameVar.P13_Clear || hit.transform.tag == "planet14" && GameVar.P14_Clear){
						if(!SOUND){
							if(GameVar.Mineral >= 200 && GameVar.Gas >= 100){
								GameVar.Mineral -= 200;
								GameVar.Gas -= 100;
								
								GameVar.EnterPlanet = 14;
								audio.PlayOneShot(audioClipWelcome);
								hit.transform.FindChild("Toon Smoke 04 PS").gameObject.GetComponent<ParticleSystem>().Play();
								StartCoroutine(SaveAndGameStart());
							} else {
								GameObject prefabObj = (GameObject)Resources.Load("noti_popup_ctr", typeof(GameObject));
								GameObject i = (GameObject)Instantiate(prefabObj, new Vector3(259,352,-150), Quaternion.identity);
								CtrNotiPopUp popup = i.GetComponent<CtrNotiPopUp>();
								
								popup.OnNotiPopUp("If Don't have 200M 100G for loot,\nyou can't enter");
							}
							
						}
					}				
					
					else if(hit.transform.tag.Substring(0,6) == "planet" ){
						GameObject prefabObj = (GameObject)Resources.Load("noti_popup_ctr", typeof(GameObject));
						GameObject i = (GameObject)Instantiate(prefabObj, new Vector3(259,352,-150), Quaternion.identity);
						
						i.SendMessage("OnNotiPopUp","attack planet in turn!");
							
					}

				}
			}
		}	
		// GetKeyDown is true only in the frame the key goes down, so a held key goes back once.
		if (Input.GetKeyDown(KeyCode.Escape)){
			OnBackMenu();
		}
	}

	/// <summary>
	/// Draws only while a load is running. Every rectangle is scaled from a 1920x1080 layout with
	/// integer math; for example, on a 1280x720 screen the texture's x is 1280*710/1920 = 473 after
	/// truncation.
	/// </summary>
	void OnGUI(){
		if(LOADING){
			GUI.DrawTexture(new Rect(Screen.width*710/1920,Screen.height*400/1080, Screen.width*430/1920, Screen.height*150/1080), LTexture );
			// StartLoad updates pRounded each frame, so the label follows the load progress.
			GUI.Label (new Rect(Screen.width*95/1920,Screen.height*50/1080, Screen.width*1920/1920, Screen.height*250/1080), "entering  " + pRounded + "%",myStyle);
		}
	}

	/// <summary>
	/// Makes a white style with the assigned font; the size comes from DisplayMetricsUtil, given
	/// the screen DPI truncated to an int and a base size of 60.
	/// </summary>
	public void SetFont() {
		myStyle = new GUIStyle();
		myStyle.normal.textColor = Color.white;
		myStyle.font = myFont;
		
		int dpi = (int)Screen.dpi;
		myFontSize = DisplayMetricsUtil.setFontSizeForResolution(dpi, 60);
		myStyle.fontSize = myFontSize;
		
	}	

	/// <summary>
	/// This overload takes a scene name and is started as a coroutine by SaveAndGameStart. It waits
	/// one second, so the welcome sound and smoke play before loading begins, and then starts
	/// StartLoad.
	/// </summary>
	public IEnumerator Start (string name){		
		yield return new WaitForSeconds(1.0f);
		StartCoroutine(StartLoad(name));
		yield return null;
	}
	
	/// <summary>
	/// LOADING guards it, so a second call while a load runs returns at once. The progress value
	/// runs from 0 to 1 and is scaled to a whole percentage: for example, 0.456 becomes 45.6 and
	/// rounds to 46. Yielding a non-null value waits one frame between readings until isDone.
	/// </summary>
	public IEnumerator StartLoad(string strSceneName){
		if(!LOADING){
			LOADING = true;
			AsyncOperation async = Application.LoadLevelAsync(strSceneName);
			
			while (!async.isDone){			
				var p = async.progress * 100f;
				pRounded = Mathf.RoundToInt(p);
				yield return true;
			}
		}
	}
	
	/// <summary>
	/// Clears Dialog after half a second.
	/// </summary>
	public IEnumerator delay(){
		yield return new WaitForSeconds(0.5f);
		Dialog = false;
	}
	
	/// <summary>
	/// Opens the tutorial dialog only when GameVar.ANDROID is set, then removes the banner under
	/// the same ad test used when it was created.
	/// </summary>
	public void OnTutorial(){
		if(GameVar.ANDROID) AndroidManager.Instance.showMenuDialog_Tutorial("Tutorial");
		
		if (!GameVar.SUPER_VERSION && !GameVar.ads_hide){
			bannerView.Hide ();
			bannerView.Destroy ();
		}
	}
	
	/// <summary>
	/// Opens the achievements view of the active social platform.
	/// </summary>
	public void OnMission(){
		
		Social.ShowAchievementsUI ();
	}
	
	/// <summary>
	/// Tears down the banner first, then saves and fades to the menu through SaveRoutin.
	/// </summary>
	public void OnBackMenu() {
		if (!GameVar.SUPER_VERSION && !GameVar.ads_hide){
			bannerView.Hide ();
			bannerView.Destroy ();
		}
		StartCoroutine(SaveRoutin());
	}
	
	/// <summary>
	/// Waiting on Save lets GameVar.Save and one frame finish before the half-second black fade to
	/// MenuScene begins.
	/// </summary>
	IEnumerator SaveRoutin(){
		yield return StartCoroutine(Save());
		AutoFade.LoadLevel("MenuScene", 0.5f, 0.0f, Color.black);
	}
	
	/// <summary>
	/// Calls GameVar.Save at once, then yields a frame so callers waiting on it resume in the next
	/// frame.
	/// </summary>
	IEnumerator Save(){
		GameVar.Save();
		yield return null;
	}
	
	/// <summary>
	/// Sets SOUND, waits for the save, removes the banner under the ad test, then hands off to
	/// Start("example1"), which waits a second and loads that scene.
	/// </summary>
	IEnumerator SaveAndGameStart(){
		SOUND = true;
		yield return StartCoroutine(Save());

		if (!GameVar.SUPER_VERSION && !GameVar.ads_hide){
			bannerView.Hide ();
			bannerView.Destroy ();
		}

		StartCoroutine(Start("example1"));
		
	}

}
