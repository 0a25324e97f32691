/*
 * Handles a unit purchase popup for a building. OnUnitButton stores the building object, opens the
 * "normal" child panel and raises GameVar.isPopUp. Each buy handler checks mineral and gas, then
 * free population. Only if both pass does it deduct the cost and start a build timer on the stored
 * object's BuildingProcess. Closing the popup, or any purchase attempt that passes the resource
 * check, hides the panel and clears isPopUp 0.2 seconds later through delay.
 */
using UnityEngine;
using System.Collections;

public class CtrUnitPopUp : MonoBehaviour {

	private GameObject aNormalPopup;
	
	private GameObject obj;

	// Use this for initialization
	void Start () {
		// The panel is found once in Start, so OnUnitButton relies on Start having run first.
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
	public void OnBuyMarin(){
		if(GameVar.Mineral >= 50){
			// Population room check. With TotalPupul 10 and Population 9, a marine fits (10 >=
			// 10), but a two-slot unit below would need 11 and be refused.
			if(GameVar.TotalPupul >= GameVar.Population + 1){
				GameVar.Mineral -= 50;
				GameVar.Population ++;
				obj.GetComponent<BuildingProcess>().StartBuildTimer(GameVar.marine_job);
			}else if(GameVar.ANDROID){
				AndroidManager.Instance.showDialogCustomOneButton (GameVar.full_population_text);
			}
			// The panel closes even when population is full, but it stays open when resources are
			// short.
			aNormalPopup.SetActive(false);
			StartCoroutine(delay());
		}else{
			GameObject.Find("MenuManager").GetComponent<MenuManager>().NotEnougthSound(1);
		}
	}
	public void OnBuyNinja(){
		if(GameVar.Mineral >= 80 && GameVar.Gas >= 40){
			if(GameVar.TotalPupul >= GameVar.Population + 2){
				GameVar.Mineral -= 80;
				GameVar.Gas -= 40;
				GameVar.Population += 2;
				obj.GetComponent<BuildingProcess>().StartBuildTimer(GameVar.ninja_job);
			}else if(GameVar.ANDROID){
				AndroidManager.Instance.showDialogCustomOneButton (GameVar.full_population_text);
			}
			aNormalPopup.SetActive(false);
			StartCoroutine(delay());
		}else{
			GameObject.Find("MenuManager").GetComponent<MenuManager>().NotEnougthSound(1);
		}
	}
	public void OnBuyGhost(){
		if(GameVar.Mineral >= 80 && GameVar.Gas >= 40){
			if(GameVar.TotalPupul >= GameVar.Population + 2){
				GameVar.Mineral -= 80;
				GameVar.Gas -= 40;
				GameVar.Population += 2;
				obj.GetComponent<BuildingProcess>().StartBuildTimer(GameVar.ghost_job);
			}else if(GameVar.ANDROID){
				AndroidManager.Instance.showDialogCustomOneButton (GameVar.full_population_text);
			}
			aNormalPopup.SetActive(false);
			StartCoroutine(delay());
		}else{GameObject.Find("MenuManager").GetComponent<MenuManager>().NotEnougthSound(1);}
	}
	public void OnBuyTempler(){
		if(GameVar.Mineral >= 80 && GameVar.Gas >= 40){
			if(GameVar.TotalPupul >= GameVar.Population + 2){
				GameVar.Mineral -= 80;
				GameVar.Gas -= 40;
				GameVar.Population += 2;
				obj.GetComponent<BuildingProcess>().StartBuildTimer(GameVar.templer_job);
			}else if(GameVar.ANDROID){
				AndroidManager.Instance.showDialogCustomOneButton (GameVar.full_population_text);
			}
			aNormalPopup.SetActive(false);
			StartCoroutine(delay());
		}else{
			GameObject.Find("MenuManager").GetComponent<MenuManager>().NotEnougthSound(1);
		}
	}


	/// <summary>
	/// Keeps isPopUp true for 0.2 seconds after the panel hides, then clears it.
	/// </summary>
	IEnumerator delay() {
    yield return new WaitForSeconds(0.2f);
    GameVar.isPopUp = false;
	}
}
