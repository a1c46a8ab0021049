/*
 * Cycles the material's main texture through tex every interval seconds and restarts while enabled
 * and active.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class slideshow : MonoBehaviour
{
	public Texture[] tex;

	public float interval = 0.03f;

	private int eventNum;

	public Material mat;

	public virtual void OnEnable()
	{
		// Each coroutine keeps the number it started with and stops once a newer OnEnable raises
		// it, so only one loop changes textures.
		eventNum++;
		StartCoroutine_Auto(Slide());
	}

	public virtual IEnumerator Slide()
	{
		int cEvent = eventNum;
		for (int i = 0; i < tex.Length; i++)
		{
			if (tex.Length > i && eventNum == cEvent && tex[i] != null && enabled)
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
}
