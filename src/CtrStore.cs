/*
 * Store screen: most product buttons pass a product id to AndroidManager.Buy and do nothing on
 * other platforms, while Product03 trades gas for thunder locally. Leaving by the back button or
 * the Escape key saves GameVar and then loads MenuScene.
 */
using UnityEngine;
using System.Collections;

public class CtrStore : MonoBehaviour 
{
	void Start () 
	{
	}
	
	void Update () 
	{
		// 하드웨어 메뉴 버튼키 입력 처리
		if( Input.GetKeyDown(KeyCode.Escape)  ){
			// Unity reports the Android back key as Escape, so this is the same path as
			// OnBackButton.
			StartCoroutine(SaveRoutin());
		}
	}
	
	public void Product01()
	{
		if( GameVar.ANDROID ){
			AndroidManager.Instance.Buy("product01");
		}
	}
	
	public void Product02()
	{
		if( GameVar.ANDROID ){
			AndroidManager.Instance.Buy("product02");
		}
	}
	
	public void Product03()
	{
		// Costs 500 gas and gives 500 thunder, and the result is saved at once. Either outcome is
		// reported through a notice popup loaded from Resources and opened with the one-argument
		// overload, so closing it only destroys it.
		if( GameVar.Gas >= 500 )
		{
			GameVar.Gas -= 500;
			GameVar.Thunder += 500;
			GameObject go = (GameObject)Resources.Load("noti_popup_ctr", typeof(GameObject));
			GameObject n = (GameObject)Instantiate(go, new Vector3(259.0f,352.0f,-150.0f), Quaternion.identity);
			CtrNotiPopUp ctrNotiPopUp = n.GetComponent<CtrNotiPopUp>();
			ctrNotiPopUp.OnNotiPopUp("Bought 500 thunder.");
			
			GameVar.Save();
		}
		else
		{
			GameObject go = (GameObject)Resources.Load("noti_popup_ctr", typeof(GameObject));
			GameObject n = (GameObject)Instantiate(go, new Vector3(259.0f,352.0f,-150.0f), Quaternion.identity);
			CtrNotiPopUp ctrNotiPopUp = n.GetComponent<CtrNotiPopUp>();
			ctrNotiPopUp.OnNotiPopUp("Not enough Resources.");
		}
	}
	
	public void Product04()
	{
		if( GameVar.ANDROID ){
			AndroidManager.Instance.Buy("product04");
		}
	}
	
	public void Product05()
	{
		if( GameVar.ANDROID ){
			AndroidManager.Instance.Buy("product05");
		}
	}
	
	public void Product06()
	{
		if( GameVar.ANDROID ){
			AndroidManager.Instance.Buy("product06");
		}
	}
	
	public void Product07()
	{
		if( GameVar.ANDROID ){
			AndroidManager.Instance.Buy("product07");
		}
	}
	
	public void Product08()
	{
		if( GameVar.ANDROID ){
			AndroidManager.Instance.Buy("product08");
		}
	}
	
	public void OnBackButton()
	{
		StartCoroutine(SaveRoutin());
	}
	
	IEnumerator SaveRoutin()
	{
		yield return StartCoroutine(Save());
		
		Application.LoadLevel("MenuScene");
	}
	
	IEnumerator Save()
	{
		GameVar.Save();
		yield return null;
	}
}
