/*
 * Short-lived message box: OnMsg shows the text and destroys the whole object 1.2 seconds later,
 * whether or not the close button, which only hides the panel, was pressed.
 */
using UnityEngine;
using System.Collections;

public class CtrMsg : MonoBehaviour {
	
	GameObject aNormalPopup;
	public TextMesh txt;
	
	void Awake () 
	{
		aNormalPopup = gameObject.transform.FindChild("normal").gameObject;
	}
	
	public void OnMsg(string content)
	{
		aNormalPopup.SetActive(true);
		txt.text = content;
		StartCoroutine(TimeOver());
	}
	
	public void OnCloseButton()
	{
		aNormalPopup.SetActive(false);
	}
	
	IEnumerator TimeOver()
	{
		yield return new WaitForSeconds(1.2f);
		Destroy(gameObject);
	}
}
