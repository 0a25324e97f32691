/*
 * Upgrade panel for a building. OnIronUpButton stores the building object and opens the "normal"
 * child. The two buy handlers each charge 1500 mineral and 500 gas to start an offence or defence
 * timer on that building's BuildingProcess. GameVar.isPopUp is set on open and cleared 0.2 seconds
 * after the panel closes.
 */
using UnityEngine;
using System.Collections;

public class CtrIronUpPopUp : MonoBehaviour {
	
	GameObject aNormalPopup;
	GameObject obj;
	void Start () 
	{
		aNormalPopup = gameObject.transform.FindChild("normal").gameObject;
	}
	
	public void OnIronUpButton(GameObject obj)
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
	
	public void OnBuyGongUpDown()
	{
		if(GameVar.Mineral >= 1500 && GameVar.Gas >= 500 )
		{
			// At a level of 3 or more nothing is charged and the panel stays open; the toast
			// appears only on Android. This method does not raise the level itself.
			if(GameVar.IronUnit_Opence_Upgrade >= 3 )
			{
				if(GameVar.ANDROID)
				{
					AndroidManager.Instance.showToast(GameVar.iron_offence_full_text);
				}
			}
			else
			{
				GameVar.Mineral -= 1500;
				GameVar.Gas -= 500;
				
				obj.GetComponent<BuildingProcess>().StartBuildTimer(GameVar.iron_offence_job);
				aNormalPopup.SetActive(false);
				StartCoroutine(delay ());
			}
			
		}
		else
		{
			GameObject.Find("MenuManager").GetComponent<MenuManager>().NotEnougthSound(1);
		}
	}
	
	public void OnBuyBangUpDown()
	{
		
		if(GameVar.Mineral >= 1500 && GameVar.Gas >= 500 )
		{
			if(GameVar.IronUnit_Depence_Upgrade >= 3 )
			{
				if(GameVar.ANDROID)
				{
					AndroidManager.Instance.showToast(GameVar.iron_defence_full_text);
				}
			}
			else
			{
				GameVar.Mineral -= 1500;
				GameVar.Gas -= 500;
				
				obj.GetComponent<BuildingProcess>().StartBuildTimer(GameVar.iron_defence_job);
				aNormalPopup.SetActive(false);
				StartCoroutine(delay ());
			}
			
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
