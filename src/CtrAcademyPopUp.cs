/*
 * Shows an academy popup whose buy handlers spend GameVar minerals and gas, then start a build
 * timer on the BuildingProcess of the object last passed to OnAcademyButton, so that call must
 * come before any purchase. Closing clears GameVar.isPopUp 0.2 seconds later through delay. A
 * purchase the player cannot afford plays MenuManager's not-enough sound and leaves the popup
 * open.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Academy popup: endorphin (once, 500 minerals 200 gas) and storm (200 minerals 100 gas).
/// </summary>
public class CtrAcademyPopUp : MonoBehaviour {

	GameObject aNormalPopup;
	GameObject obj;
	
	void Start () 
	{
		aNormalPopup = gameObject.transform.FindChild("normal").gameObject;
	}
	
	public void OnAcademyButton(GameObject obj)
	{
		this.obj = obj;
		aNormalPopup.SetActive(true);
		GameVar.isPopUp = true;
	}
	
	public void OnCloseButton()
	{
		aNormalPopup.SetActive(false);
		StartCoroutine(delay ());
	}
	
	public void OnBuySteamPec()
	{
		// An upgrade already marked done only shows a toast: nothing is charged and the popup
		// stays open.
		if(GameVar.SteamPec_Upgrade)
		{
			AndroidManager.Instance.showToast(GameVar.endorphin_done_text);
		}
		else if(GameVar.Mineral >= 500 && GameVar.Gas >= 200)
		{
			GameVar.Mineral -= 500;
			GameVar.Gas -= 200;
			obj.GetComponent<BuildingProcess>().StartBuildTimer(GameVar.endorphin_job);
			aNormalPopup.SetActive(false);
			StartCoroutine(delay ());
		}
		else
		{
			GameObject.Find("MenuManager").GetComponent<MenuManager>().NotEnougthSound(1);
		}
	}
	
	public void OnBuyStorm()
	{
		if(GameVar.Mineral >= 200 && GameVar.Gas >= 100)
		{
			GameVar.Mineral -= 200;
			GameVar.Gas -= 100;
			obj.GetComponent<BuildingProcess>().StartBuildTimer(GameVar.storm_job);
			aNormalPopup.SetActive(false);
			StartCoroutine(delay ());
		}
		else
		{
			GameObject.Find("MenuManager").GetComponent<MenuManager>().NotEnougthSound(1);
		}
	}
	
	IEnumerator delay()
	{
		yield return new WaitForSeconds(0.2f);
		GameVar.isPopUp = false;
	}
}
