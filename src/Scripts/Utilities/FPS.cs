using System;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class fps : MonoBehaviour
{
	public int lr;

	private float currentTime;

	public float[] fpss;

	[NonSerialized]
	public static fps use;

	public bool showFPS;

	private float fpsSum;

	public fps()
	{
		currentTime = 0.1f;
		showFPS = true;
	}

	public virtual void Start()
	{
		use = this;
	}

	public virtual void OnEnable()
	{
		fpsSum = 0;
		if (((Array)fpss).Length != 0)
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
		for (int i = 0; i < ((Array)fpss).Length; i++)
		{
			fpss[i] = Time.timeScale / Time.deltaTime;
			fpsSum += fpss[i];
			yield return new WaitForSeconds(Time.deltaTime);
		}
		lr = (int)Mathf.Round(fpsSum / ((Array)fpss).Length);
		OnEnable();
	}

	public virtual void OnGUI()
	{
		if (showFPS && lr != 0)
		{
			GUI.Label(new Rect((float)10, (float)(Screen.height - 30), (float)200, (float)50), RuntimeServices.op_Addition("FPS: ", (object)lr));
		}
	}

	public virtual void Main()
	{
	}
}
