/*
 * Same flow as the iron upgrade panel, but for living units. OnLiveUpButton must run first to
 * store the building whose BuildingProcess receives the job, and each buy handler costs 1500
 * mineral and 500 gas. GameVar.isPopUp goes true on open and false 0.2 seconds after any close
 * path.
 */
using UnityEngine;
using System.Collections;

public class CtrLiveUpPopUp : MonoBehaviour {

	GameObject aNormalPopup;
	GameObject obj;
	void Start () 
	{
		aNormalPopup = gameObject.transform.FindChild("normal").gameObject;
	}
	
	public void OnLiveUpButton(GameObject obj)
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
			// The funds check comes before the cap check, so a player at the cap with too little
			// money hears the not-enough sound rather than seeing the full toast.
			if(GameVar.LiveUnit_Opence_Upgrade >= 3 )
			{
				if(GameVar.ANDROID)
				{
					AndroidManager.Instance.showToast(GameVar.live_offence_full_text);
				}
			}
			else
			{
				GameVar.Mineral -= 1500;
				GameVar.Gas -= 500;
				
				obj.GetComponent<BuildingProcess>().StartBuildTimer(GameVar.live_offence_job);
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
			if(GameVar.LiveUnit_Depence_Upgrade >= 3 )
			{
				if(GameVar.ANDROID)
				{
					AndroidManager.Instance.showToast(GameVar.live_defence_full_text);
				}
			}
			else
			{
				GameVar.Mineral -= 1500;
				GameVar.Gas -= 500;
				
				obj.GetComponent<BuildingProcess>().StartBuildTimer(GameVar.live_defence_job);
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
