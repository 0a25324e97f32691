/*
 * Shows a rising score label that removes itself: waking starts a 1.7 second timer that destroys
 * the object, and each frame lifts it. Callers pick the text through the SetPoint methods, and all
 * but SetPoint01 also turn it red.
 */
using UnityEngine;
using System.Collections;

public class GetGText : MonoBehaviour
{

	Transform t;
	Vector3 temp;
	
	TextMesh PointText;
	
	void Awake()
	{
		t = transform;
		PointText = t.GetComponent<TextMesh> ();

		StartCoroutine (DTime ());
		
	}

	void Update()
	{
		// Rises about 0.5 units per second using the smoothed frame time, with x and z left
		// unchanged.
		temp.y = t.position.y + 0.5f * Time.smoothDeltaTime;
		temp.x = t.position.x;
		temp.z = t.position.z;
		t.position = temp;
	}
	
	public void SetPoint01()
	{
		t.GetComponent<TextMesh>().text = "+1";
	}
	public void SetPoint02()
	{
		t.GetComponent<TextMesh>().text = "+2";
		t.GetComponent<TextMesh>().color = Color.red;
	}
	public void SetPoint03()
	{
		t.GetComponent<TextMesh>().text = "+3";
		t.GetComponent<TextMesh>().color = Color.red;
	}
	public void SetPoint04()
	{
		t.GetComponent<TextMesh>().text = "+4";
		t.GetComponent<TextMesh>().color = Color.red;
	}

	IEnumerator DTime()
	{
		yield return new WaitForSeconds(1.7f);
		Destroy(t.gameObject);
	}
}
