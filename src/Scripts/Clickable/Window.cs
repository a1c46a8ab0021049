using System;
using UnityScript.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class window : MonoBehaviour
{
	public Transform curtain;

	private float curtainSize;

	public Color closeWindowColor;

	private Color cColor;

	public ClickObject co;

	public Cont c;

	public window()
	{
		curtainSize = 1;
	}

	public virtual void Start()
	{
		cColor = c.times[0].dirLight;
		GetWindowSetting();
		float num = curtainSize;
		Vector3 vector = curtain.localScale;
		float num2;
		vector.x = num2 = num;
		Vector3 vector2;
		curtain.localScale = vector2 = vector;
	}

	public virtual void Update()
	{
		int i;
		float num = Mathf.MoveTowards(curtain.localScale.x, curtainSize, (float)2 * Time.deltaTime);
		Vector3 vector = curtain.localScale;
		float num2;
		Vector3 vector2;
		float num3;
		vector.x = num3 = num;
		Vector3 vector3;
		curtain.localScale = vector3 = vector;
		num2 = (1 - curtain.localScale.x) / (float)2;
		vector2 = curtain.localPosition;
		float num4;
		vector2.x = num4 = num2;
		Vector3 vector4;
		curtain.localPosition = vector4 = vector2;
		if (c.cTime == 0)
		{
			if (c.data.windowOpen)
			{
				cColor = c.times[0].dirLight;
			}
			RenderSettings.ambientLight = Color.Lerp(RenderSettings.ambientLight, cColor, Time.deltaTime * (float)5);
			for (i = 0; i < ((Array)c.times[0].lights).Length && i < ((Array)c.times[0].intensity).Length; i++)
			{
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

	public virtual void Main()
	{
	}
}
