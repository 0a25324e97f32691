// Stand-in for iTween: ScaleTo scales an object to a size over the given time.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from, to;
	float duration, elapsed;

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.from = target.transform.localScale;
		tween.to = scale;
		tween.duration = time;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float k = duration <= 0 ? 1f : Mathf.Clamp(elapsed / duration, 0f, 1f);
		transform.localScale = from + (to - from) * k;
		if (k >= 1f) Destroy(this);
	}
}
