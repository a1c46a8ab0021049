/*
 * Shows the flash renderer for the last 0.1 seconds of each countdown, then waits a random 7 to 14
 * seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class Thunderstorm : MonoBehaviour
{
	public float timer;

	public Renderer r;

	public virtual void Update()
	{
		timer -= Time.deltaTime;
		r.enabled = timer < 0.1f;
		if (!(timer > 0))
		{
			timer = UnityEngine.Random.Range(7, 15);
		}
	}
}
