/*
 * A notice popup whose close behaviour depends on how it was opened. The one-argument OnNotiPopUp
 * leaves scene_name empty, so closing hides it and destroys the object after 0.5 seconds. The
 * scene overload makes closing save GameVar and then load that scene.
 */
using UnityEngine;
using System.Collections;

public class CtrNotiPopUp : MonoBehaviour {

	GameObject aNormalPopup;
	public TextMesh txt;
	public GameObject aCircle;
	private string scene_name = string.Empty;
	
	void Awake () 
	{
		aNormalPopup = gameObject.transform.FindChild("normal").gameObject;
	}
	
	public void OnNotiPopUp(string content)
	{
		
		aNormalPopup.SetActive(true);
		this.txt.text =content;
		GameVar.isPopUp = true;
	}
	
	public void OnNotiPopUp(string content, string scene_name,bool circle)
	{
		
		aNormalPopup.SetActive(true);
		this.txt.text =content;
		this.scene_name = scene_name;
		GameVar.isPopUp = true;
		this.aCircle.SetActive(circle);
	}
	
	public void OnCloseButton()
	{
		if( this.scene_name.Equals(string.Empty) )
		{
			GameVar.isPopUp = false;
			aNormalPopup.SetActive(false);
			Destroy(gameObject,0.5f);
			return;
		}
		
		StartCoroutine (SaveRoutin());
	}
	
	IEnumerator delay()
	{
		yield return new WaitForSeconds(0.2f);
		GameVar.isPopUp = false;
	}
	
	IEnumerator SaveRoutin()
	{
		// Save calls GameVar.Save and yields one frame, so the scene loads only after the save
		// call has returned.
		yield return StartCoroutine(Save());

		Application.LoadLevel( this.scene_name );
	}

	IEnumerator Save()
	{
		
		GameVar.Save();
		yield return null;
	}
}
