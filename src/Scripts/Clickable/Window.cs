/*
 * Animates a curtain toward open (0.15) or closed (1) width as the saved windowOpen flag says. At
 * time slot 0 the curtain also fades the ambient color and scales the lights, so less light comes
 * in when closed.
 */
using System;
using UnityEngine;

[Serializable]
public class window : MonoBehaviour
{
	public Transform curtain;

	private float curtainSize = 1;

	public Color closeWindowColor;

	private Color cColor;

	public ClickObject co;

	public Cont c;

	public virtual void Start()
	{
		cColor = c.times[0].dirLight;
		GetWindowSetting();
		Vector3 scale = curtain.localScale;
		scale.x = curtainSize;
		curtain.localScale = scale;
	}

	public virtual void Update()
	{
		Vector3 scale = curtain.localScale;
		// At 2 units per second, going from 1 to 0.15 takes about 0.425 seconds.
		scale.x = Mathf.MoveTowards(curtain.localScale.x, curtainSize, 2 * Time.deltaTime);
		curtain.localScale = scale;
		Vector3 position = curtain.localPosition;
		// Keeps one edge in place as the width shrinks; at width 0.15 the x position is 0.425.
		position.x = (1 - curtain.localScale.x) / 2;
		curtain.localPosition = position;
		if (c.cTime == 0)
		{
			if (c.data.windowOpen)
			{
				cColor = c.times[0].dirLight;
			}
			RenderSettings.ambientLight = Color.Lerp(RenderSettings.ambientLight, cColor, Time.deltaTime * 5);
			for (int i = 0; i < c.times[0].lights.Length && i < c.times[0].intensity.Length; i++)
			{
				// The factor is 1 - width + 0.15: fully closed gives 0.15 of the range above x,
				// and fully open gives exactly y.
				c.times[0].lights[i].intensity = (c.times[0].intensity[i].y - c.times[0].intensity[i].x) * (1 - curtain.localScale.x + 0.15f) + c.times[0].intensity[i].x;
			}
		}
	}

	public virtual void ObjectAnswer()
	{
		c.data.windowOpen = !c.data.windowOpen;
		GetWindowSetting();
	}

	public virtual void GetWindowSetting()
	{
		if (c.data.windowOpen)
		{
			curtainSize = 0.15f;
			cColor = c.times[0].dirLight;
		}
		else
		{
			curtainSize = 1;
			cColor = closeWindowColor;
		}
	}
}
