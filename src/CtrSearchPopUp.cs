/*
 * Shows a search popup whose text blinks every 0.7 seconds, then after a random wait either
 * reports failure or resets the planet entry, saves and fades into another scene.
 */
using UnityEngine;
using System.Collections;

public class CtrSearchPopUp : MonoBehaviour {
	
	public TextMesh txt;
	bool isSearch = false;
	
	void OnEnable(){
		StartCoroutine(Search());
		StartCoroutine(SearchTiem());
	}
	
	IEnumerator Search(){
		while(!isSearch){
			yield return new WaitForSeconds(0.7f);
			txt.renderer.enabled = txt.renderer.enabled == true ? false : true;
		}
	}
	
	IEnumerator SearchTiem(){
		// Draws from 3.2 to 22 seconds; a draw above 20 (for example 21.5) means failure after
		// exactly 20 seconds, while a draw such as 10 succeeds after 10 seconds.
		float time = Random.Range(3.2f,22f);
		if(time > 20f){
			yield return new WaitForSeconds(20f);
			gameObject.SetActive(false);
			GameObject NotiObj = (GameObject)Resources.Load ("noti_popup_ctr", typeof(GameObject));
			GameObject N = (GameObject)Instantiate(NotiObj, new Vector3(259f,352f,-150f), Quaternion.identity);
			CtrNotiPopUp aCtrNotiPopUp = N.GetComponent<CtrNotiPopUp>();
			aCtrNotiPopUp.OnNotiPopUp("Fail Searching.\nTry again");
		}else{
			yield return new WaitForSeconds(time);
			GameVar.EnterPlanet = 0;
			StartCoroutine(SaveRoutin());			
		}
	}
	
	public void OnCloseButton(){
		gameObject.SetActive(false);
	}
	
	IEnumerator SaveRoutin(){
		// Waits for Save to finish so the scene loads only after GameVar.Save has run.
		yield return StartCoroutine(Save());
		AutoFade.LoadLevel("Example1",0.5f,0f,Color.black);
	}
	
	IEnumerator Save(){
		GameVar.Save();
		yield return null;
	}
}
