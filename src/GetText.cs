/*
 * Shows a score label that starts at one of four random spots, rises each frame, and destroys
 * itself 1.7 seconds after waking. Callers set its text through the SetPoint methods, and values
 * above one also turn it red.
 */
using UnityEngine;
using System.Collections;

public class GetText : MonoBehaviour
{
	Transform t;
	Vector3 temp;

	TextMesh PointText;

	void Awake()
	{
		t = transform;
		PointText = t.GetComponent<TextMesh> ();
		StartCoroutine (DTime ());
		// The integer overload excludes the upper bound, so this returns 0 to 3 and every case is
		// reachable. All four cases share the same z.
		switch (Random.Range (0, 4))
		{
		case 0:
			temp.y = 1.4f; 
			temp.x = -1.2f; 
			temp.z = -9.25f;
			t.position = temp;
			break;
		case 1:
			temp.y = 1.16f; 
			temp.x = -2.1f; 
			temp.z = -9.25f;
			t.position = temp;
			break;
		case 2:
			temp.y = 1.3f; 
			temp.x = -1.6f; 
			temp.z = -9.25f;
			t.position = temp;
			break;
		case 3:
			temp.y = 1.12f; 
			temp.x = -1.1f; 
			temp.z = -9.25f;
			t.position = temp;
			break;
		}
	}
	
	void Update()
	{
		// Builds on the position chosen in Awake, so the label rises from its random start spot.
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
		// The timer starts in Awake, so the label disappears 1.7 seconds after it appears,
		// whatever SetPoint is called.
		yield return new WaitForSeconds(1.7f);
		Destroy(t.gameObject);
	}
}
