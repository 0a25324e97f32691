/*
 * Research panel for a building: OnScienceButton stores the building and opens the panel. Each buy
 * handler takes 200 mineral and 100 gas and starts a lock or nuclear job on that building's
 * BuildingProcess.
 */
using UnityEngine;
using System.Collections;

public class CtrSciencePopUp : MonoBehaviour {

	GameObject aNormalPopup;
	GameObject obj;
	
	void Start () 
	{
		aNormalPopup = gameObject.transform.FindChild("normal").gameObject;
	}
	
	public void OnScienceButton(GameObject obj)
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
	
	public void OnBuyLockDown()
	{
		
		// Unlike the upgrade panels there is no level cap here, so the job can be bought again
		// whenever funds allow. With too little, nothing is charged and only the sound plays.
		if(GameVar.Mineral >= 200 && GameVar.Gas >= 100 )
		{
			GameVar.Mineral -= 200;
			GameVar.Gas -= 100;
			
			
			
			obj.GetComponent<BuildingProcess>().StartBuildTimer(GameVar.lockdown_job);
			aNormalPopup.SetActive(false);
			
			
			StartCoroutine(delay ());
		}
		else
		{
			GameObject.Find("MenuManager").GetComponent<MenuManager>().NotEnougthSound(1);
			
		}
	}
	
	public void OnBuyNuclear()
	{
		
		if(GameVar.Mineral >= 200 && GameVar.Gas >= 100 )
		{
			GameVar.Mineral-=200;
			GameVar.Gas -= 100;
			
			obj.GetComponent<BuildingProcess>().StartBuildTimer(GameVar.nuclear_job);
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
