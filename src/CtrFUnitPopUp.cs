/*
 * Shows a factory popup for the object passed to OnUnitButton; both buy buttons go through OnBuy,
 * which charges GameVar resources, reserves two population and starts that object's build timer.
 * Closing clears GameVar.isPopUp 0.2 seconds later.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Factory unit popup; each unit costs 200 minerals, 150 gas and two slots.
/// </summary>
public class CtrFUnitPopUp : MonoBehaviour {

	private GameObject aNormalPopup;
	
	private GameObject obj;

	void Start () {
		aNormalPopup = gameObject.transform.FindChild("normal").gameObject;
	}
	
	public void OnUnitButton(GameObject obj){
		this.obj = obj;
		aNormalPopup.SetActive(true);
		GameVar.isPopUp = true;
	}
	
	public void OnCloseButton(){
		aNormalPopup.SetActive(false);
		StartCoroutine(delay());
	}

	public void OnBuyTank(){
		OnBuy(GameVar.tank_job);
	}

	public void OnBuyGoliath(){
		OnBuy(GameVar.goliath_job);
	}

	void OnBuy(string unit){
		if(GameVar.Mineral >= 200 && GameVar.Gas >= 150){
			// With TotalPupul 10 and Population 8 the unit is bought; at Population 9 nothing is
			// charged, Android shows the full-population dialog, and the popup still closes.
			if(GameVar.TotalPupul >= GameVar.Population + 2){
				GameVar.Mineral -= 200;
				GameVar.Gas -= 150;
				GameVar.Population += 2;
				obj.GetComponent<BuildingProcess>().StartBuildTimer(unit);
			}else if(GameVar.ANDROID){
				AndroidManager.Instance.showDialogCustomOneButton (GameVar.full_population_text);
			}
			aNormalPopup.SetActive(false);
			StartCoroutine(delay());
		}else{
			GameObject.Find("MenuManager").GetComponent<MenuManager>().NotEnougthSound(1);
		}
	}

	IEnumerator delay() {
		yield return new WaitForSeconds(0.2f);
		GameVar.isPopUp = false;
	}
}
