using UnityEngine;
using System.Collections;

/// <summary>
/// Covers the screen in a colour, loads the level behind it, then clears. It survives the load and
/// removes itself afterwards; a call while a fade is running is ignored.
/// </summary>
public class AutoFade : MonoBehaviour {

	static AutoFade instance;
	Color color;
	float alpha = 0f;

	public static void LoadLevel(string level, float fadeOutTime, float fadeInTime, Color color) {
		if (instance != null) return;
		instance = new GameObject("AutoFade").AddComponent<AutoFade>();
		instance.color = color;
		DontDestroyOnLoad(instance.gameObject);
		instance.StartCoroutine(instance.Fade(level, fadeOutTime, fadeInTime));
	}

	IEnumerator Fade(string level, float fadeOutTime, float fadeInTime) {
		float time = 0f;
		while (time < fadeOutTime) {
			time += Time.deltaTime;
			alpha = Mathf.Clamp(time / fadeOutTime, 0f, 1f);
			yield return null;
		}
		alpha = 1f;
		Application.LoadLevel(level);
		yield return null;

		time = 0f;
		while (time < fadeInTime) {
			time += Time.deltaTime;
			alpha = 1f - Mathf.Clamp(time / fadeInTime, 0f, 1f);
			yield return null;
		}
		Destroy(gameObject);
	}

	void OnGUI () {
		GUI.color = new Color(color.r, color.g, color.b, alpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Texture2D.whiteTexture);
		GUI.color = Color.white;
	}
}
