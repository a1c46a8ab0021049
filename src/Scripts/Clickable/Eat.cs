using System;
using UnityScript.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class eat : MonoBehaviour
{
	public bool coffee;

	public eat()
	{
	}

	public virtual void OnMouseDown()
	{
		if (!Cont.use.shop && Cont.use.guiStat)
		{
			if (!coffee)
			{
				Cont.use.EatSelect(0);
			}
			else
			{
				Cont.use.EventStart(3);
			}
		}
	}

	public virtual void Main()
	{
	}
}
