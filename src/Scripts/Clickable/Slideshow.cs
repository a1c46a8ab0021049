using System;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class slideshow : MonoBehaviour
{
	public Texture[] tex;

	public float interval;

	private int eventNum;

	public Material mat;

	public slideshow()
	{
		interval = 0.03f;
	}

	public virtual void OnEnable()
	{
		eventNum++;
		StartCoroutine_Auto(Slide());
	}

	public virtual IEnumerator Slide()
	{
		int cEvent = eventNum;
		for (int i = 0; i < ((Array)tex).Length; i++)
		{
			if (((Array)tex).Length > i && eventNum == cEvent && tex[i] != null && enabled)
			{
				if (mat == null)
				{
					mat = GetComponent<Renderer>().material;
				}
				mat.SetTexture("_MainTex", tex[i]);
				yield return new WaitForSeconds(interval);
			}
		}
		yield return new WaitForSeconds(interval);
		if (enabled && eventNum == cEvent && gameObject.activeInHierarchy)
		{
			OnEnable();
		}
	}

	public virtual void Main()
	{
	}
}
