/*
 * On a click, when no shop is open and the GUI is on, this starts eating or, for coffee, event 3.
 */
using System;
using UnityEngine;

[Serializable]
public class eat : MonoBehaviour
{
	public bool coffee;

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
}
