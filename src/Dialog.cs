/*
 * Ends a battle. Victory maps an outcome code to one of eight coroutines. Each coroutine waits,
 * sets GameVar.GameEnd, plays the victory or fail clip and spawns a result or notice popup prefab
 * from Resources that leads to another scene. Some outcomes also change GameVar resources,
 * tutorial flags or a saved win count. Outcomes 1, 2 and 8 set isADTime, which lets Update show
 * the interstitial loaded in Start unless GameVar.SUPER_VERSION or GameVar.ads_hide is set.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;

public class Dialog : MonoBehaviour {

	public AudioClip audioClipVictory;
	public AudioClip audioClipFail;
	/// <summary>
	/// Created and loaded once in Start. Update dereferences it every frame, which works because
	/// Unity runs Start before the first Update.
	/// </summary>
	InterstitialAd interstitial;
	/// <summary>
	/// Only the coroutines for outcomes 1, 2 and 8 set this, and nothing here resets it to false.
	/// </summary>
	bool isADTime = false;
	
	void Start(){
		interstitial = new InterstitialAd("YOUR_INTERSTITIAL_AD_UNIT_ID");
		AdRequest request = new AdRequest.Builder().Build ();
		interstitial.LoadAd (request);
	}

	void Update(){
		// The ad shows only when all four conditions hold. Because && short-circuits, IsLoaded is
		// not queried while either GameVar flag hides ads.
		if (!GameVar.SUPER_VERSION && !GameVar.ads_hide && interstitial.IsLoaded () && isADTime){
			interstitial.Show ();
				}
	}

	/// <summary>
	/// Outcome 1 is a victory, 2 a defeat, 3 to 6 tutorial results that set Tutorial01 to
	/// Tutorial04, 7 a failure and 8 a rewarded victory. Any other value starts no coroutine, so
	/// the game never ends from that call.
	/// </summary>
	public void Victory(int i){
		switch(i){
		case 1:
			StartCoroutine(GotDelay ());
			break;
		case 2:
			StartCoroutine(GotDelay01 ());
			break;
		case 3:
			StartCoroutine(GotDelay02 ());
			break;
		case 4:
			StartCoroutine(GotDelay03 ());
			break;
		case 5:
			StartCoroutine(GotDelay04 ());
			break;
		case 6:
			StartCoroutine(GotDelay05 ());
			break;
		case 7:
			StartCoroutine(GotDelay06 ());
			break;
		case 8:
			StartCoroutine(GotDelay07 ());
			break;
				}
		}
	
	/// <summary>
	/// Waits 2.5 s. When EnterPlanet is 14 it shows a notice leading to MenuScene with no resource
	/// change. Otherwise it grants resources and shows the result popup leading to SearchScene.
	/// </summary>
	IEnumerator GotDelay() {
		yield return new WaitForSeconds(2.5f);
		GameVar.GameEnd = true;
		isADTime = true;
		audio.PlayOneShot (audioClipVictory);
		
		if(GameVar.EnterPlanet == 14)
		{
		
		GameObject NotiObj = Resources.Load("noti_popup_ctr", typeof(GameObject)) as GameObject;
		GameObject N = Instantiate(NotiObj, new Vector3(259, 352, -150), Quaternion.identity) as GameObject;
		CtrNotiPopUp aCtrNotiPopUp = N.GetComponent<CtrNotiPopUp>();
		aCtrNotiPopUp.OnNotiPopUp("Victory. All Mission Completed.\nFederal district is peaceful again", "MenuScene", true);
		
		}
		else
		{
		// The +200 mineral and +100 gas are added before the popup. The popup then displays
		// GameVar.victory_mineral and GameVar.victory_gas.
		GameVar.Mineral = GameVar.Mineral + 200;
		GameVar.Gas = GameVar.Gas + 100;
		
		GameObject ResultObj = Resources.Load("result_popup_ctr", typeof(GameObject)) as GameObject;
		GameObject R = Instantiate(ResultObj, new Vector3(259, 352, -150), Quaternion.identity) as GameObject;
		CtrResultPopUp aCtrResultPopUp = R.GetComponent<CtrResultPopUp>();
		aCtrResultPopUp.Show_ResultPopUp(GameVar.victory_mineral, GameVar.victory_gas, "SearchScene");
		}
	}
	IEnumerator GotDelay01() {
		// Saves before the 3 s wait, so the stored state is the one at the moment of defeat. No
		// resources are deducted in this class; the text only reports the loss.
		GameVar.Save ();
		yield return new WaitForSeconds(3.0f);
		GameVar.GameEnd = true;
		isADTime = true;
		audio.PlayOneShot (audioClipFail);
		GameObject NotiObj = Resources.Load("noti_popup_ctr", typeof(GameObject)) as GameObject;
		GameObject N = Instantiate(NotiObj, new Vector3(259, 352, -150), Quaternion.identity) as GameObject;
		CtrNotiPopUp aCtrNotiPopUp = N.GetComponent<CtrNotiPopUp>();
		
		// EnterPlanet 0 sends the player to MenuScene, and every other planet sends them to
		// SearchScene.
		if(GameVar.EnterPlanet == 0)
		{
		aCtrNotiPopUp.OnNotiPopUp("Defeat!\nLost 500M and 250G for loot to enemy", "MenuScene", false);
		}
		else
		{
		aCtrNotiPopUp.OnNotiPopUp("Defeat!\nLost 200M and 100G for loot", "SearchScene", false);
		}
	}
	
	IEnumerator GotDelay02() {
		// This is the only tutorial outcome with an 8 s wait. Tutorial01 is set only after the
		// popup has been created.
		yield return new WaitForSeconds(8f);
		GameVar.GameEnd = true;
		audio.PlayOneShot (audioClipVictory);
		
		GameObject ResultObj = Resources.Load("result_popup_ctr", typeof(GameObject)) as GameObject;
		GameObject R = Instantiate(ResultObj, new Vector3(259, 352, -150), Quaternion.identity) as GameObject;
		CtrResultPopUp aCtrResultPopUp = R.GetComponent<CtrResultPopUp>();
		
		aCtrResultPopUp.Show_ResultPopUp(GameVar.tutorial_mineral, GameVar.tutorial_gas, "SearchScene");
		GameVar.Tutorial01 = true;
	}
	IEnumerator GotDelay03() {
		yield return new WaitForSeconds(3f);
		GameVar.GameEnd = true;
		audio.PlayOneShot (audioClipVictory);
		
		GameObject ResultObj = Resources.Load("result_popup_ctr", typeof(GameObject)) as GameObject;
		GameObject R = Instantiate(ResultObj, new Vector3(259, 352, -150), Quaternion.identity) as GameObject;
		CtrResultPopUp aCtrResultPopUp = R.GetComponent<CtrResultPopUp>();
		
		aCtrResultPopUp.Show_ResultPopUp(GameVar.tutorial_mineral, GameVar.tutorial_gas, "SearchScene");
		GameVar.Tutorial02 = true;
	}
	IEnumerator GotDelay04() {
		yield return new WaitForSeconds(3f);
		GameVar.GameEnd = true;
		audio.PlayOneShot (audioClipVictory);
		
		GameObject ResultObj = Resources.Load("result_popup_ctr", typeof(GameObject)) as GameObject;
		GameObject R = Instantiate(ResultObj, new Vector3(259, 352, -150), Quaternion.identity) as GameObject;
		CtrResultPopUp aCtrResultPopUp = R.GetComponent<CtrResultPopUp>();
		
		aCtrResultPopUp.Show_ResultPopUp(GameVar.tutorial_mineral, GameVar.tutorial_gas, "SearchScene");
		GameVar.Tutorial03 = true;
	}
	IEnumerator GotDelay05() {
		yield return new WaitForSeconds(3f);
		GameVar.GameEnd = true;
		audio.PlayOneShot (audioClipVictory);
		GameObject ResultObj = Resources.Load("result_popup_ctr", typeof(GameObject)) as GameObject;
		GameObject R = Instantiate(ResultObj, new Vector3(259, 352, -150), Quaternion.identity) as GameObject;
		CtrResultPopUp aCtrResultPopUp = R.GetComponent<CtrResultPopUp>();
		aCtrResultPopUp.Show_ResultPopUp(GameVar.tutorial_mineral, GameVar.tutorial_gas, "SearchScene");
		GameVar.Tutorial04 = true;
	}
	IEnumerator GotDelay06() {
		yield return new WaitForSeconds(3f);
		GameVar.GameEnd = true;
		// This failure sets no tutorial flag, changes no resources and never enables the ad.
		audio.PlayOneShot (audioClipFail);
		GameObject NotiObj = Resources.Load("noti_popup_ctr", typeof(GameObject)) as GameObject;
		GameObject N = Instantiate(NotiObj, new Vector3(259, 352, -150), Quaternion.identity) as GameObject;
		CtrNotiPopUp aCtrNotiPopUp = N.GetComponent<CtrNotiPopUp>();
		aCtrNotiPopUp.OnNotiPopUp("튜토리얼 실패!\n아쉽네요 다시 도전하세요", "SearchScene", false);
	}
	IEnumerator GotDelay07() {
		// These rewards are added at once, before the 3 s wait, so they are already in GameVar
		// when the popup appears.
		GameVar.Mineral = GameVar.Mineral + 2500;
		GameVar.Gas = GameVar.Gas + 1000;
		GameVar.Thunder = GameVar.Thunder + 200;
		yield return new WaitForSeconds(3f);
		GameVar.GameEnd = true;
		isADTime = true;
		audio.PlayOneShot (audioClipVictory);
		GameObject NotiObj = Resources.Load("noti_popup_ctr", typeof(GameObject)) as GameObject;
		GameObject N = Instantiate(NotiObj, new Vector3(259, 352, -150), Quaternion.identity) as GameObject;
		CtrNotiPopUp aCtrNotiPopUp = N.GetComponent<CtrNotiPopUp>();
		aCtrNotiPopUp.OnNotiPopUp("Victory!\nDeprive 500M 250G of enemy.\nplus victory reward 1500M 500G 200thunder", "MenuScene", true);
		// Counts these victories persistently under the key "victorysu". A missing key starts at
		// 0, and a stored value of 4 becomes 5.
		int victorysu = PlayerPrefs.GetInt("victorysu", 0);
		victorysu++;
		PlayerPrefs.SetInt("victorysu", victorysu);
	}
	

}
