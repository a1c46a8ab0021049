// Stand-in for the iTween package: MoveTo/RotateTo move or turn the object to the target over the given time.
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from, to;
	bool rotate;
	float t, length;

	public static void MoveTo(GameObject target, Vector3 position, float time) { Add(target, position, time, false); }
	public static void RotateTo(GameObject target, Vector3 rotation, float time) { Add(target, rotation, time, true); }

	static void Add(GameObject target, Vector3 to, float time, bool rotate)
	{
		// a new tween of the same kind replaces the running one
		foreach (iTween old in FindObjectsOfType(typeof(iTween)))
			if (old.gameObject == target && old.rotate == rotate) Destroy(old);
		var tw = target.AddComponent<iTween>();
		tw.rotate = rotate;
		tw.from = rotate ? target.transform.eulerAngles : target.transform.position;
		tw.to = to;
		tw.length = time;
	}

	void Update()
	{
		t += Time.deltaTime;
		float k = length <= 0 ? 1 : Mathf.Clamp01(t / length);
		Vector3 v = from + (to - from) * k;
		if (rotate) transform.eulerAngles = v; else transform.position = v;
		if (k >= 1) Destroy(this);
	}
}
