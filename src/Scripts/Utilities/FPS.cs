/*
 * Fills fpss with one frame-rate sample per wait, stores their rounded average in lr, then starts
 * again. While showFPS is set, it draws lr near the bottom-left corner.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class fps : MonoBehaviour
{
	public int lr;

	private float currentTime = 0.1f;

	public float[] fpss;

	[NonSerialized]
	public static fps use;

	public bool showFPS = true;

	private float fpsSum;

	public virtual void Start()
	{
		use = this;
	}

	public virtual void OnEnable()
	{
		fpsSum = 0;
		// With an empty array there is nothing to average, so it logs an error and turns itself
		// off.
		if (fpss.Length != 0)
		{
			StartCoroutine_Auto(FPS());
		}
		else
		{
			Debug.LogError("FPS FAIL", gameObject);
			enabled = false;
		}
	}

	public virtual IEnumerator FPS()
	{
		for (int i = 0; i < fpss.Length; i++)
		{
			// Each sample is timeScale over deltaTime; for example, 1 / 0.02 gives 50.
			fpss[i] = Time.timeScale / Time.deltaTime;
			fpsSum += fpss[i];
			yield return new WaitForSeconds(Time.deltaTime);
		}
		lr = (int)Mathf.Round(fpsSum / fpss.Length);
		OnEnable();
	}

	public virtual void OnGUI()
	{
		if (showFPS && lr != 0)
		{
			GUI.Label(new Rect(10, Screen.height - 30, 200, 50), "FPS: " + lr);
		}
	}
}
