using System;
using UnityScript.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Thunderstorm : MonoBehaviour
{
	public float timer;

	public Renderer r;

	public Thunderstorm()
	{
	}

	public virtual void Update()
	{
		timer -= Time.deltaTime;
		r.enabled = timer < 0.1f;
		if (!(timer > 0))
		{
			timer = UnityEngine.Random.Range(7, 15);
		}
	}

	public virtual void Main()
	{
	}
}
