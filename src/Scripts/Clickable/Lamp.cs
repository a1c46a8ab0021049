/*
 * Toggles the lamp object lv and shows its state in a click action's text color, green when lit.
 * With saveNum -1 the state is neither restored nor saved.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class lamp : MonoBehaviour
{
	public ClickObject co;

	public int actionNum = 2;

	public int actionNum2 = -1;

	public GameObject lv;

	public int saveNum = -1;

	public virtual IEnumerator Start()
	{
		if (saveNum != -1)
		{
			// Waits only one frame for the controller to exist before reading the saved state.
			if (Cont.use == null)
			{
				yield return new WaitForEndOfFrame();
			}
			lv.SetActive(Cont.use.data.lampStat[saveNum]);
			ButtonColor();
		}
	}

	public virtual void LampTurn()
	{
		lv.SetActive(!lv.activeInHierarchy);
		if (saveNum != -1)
		{
			Cont.use.data.lampStat[saveNum] = lv.activeInHierarchy;
		}
		ButtonColor();
	}

	public virtual void ButtonColor()
	{
		if (lv.activeInHierarchy)
		{
			GetAction().textColor = Color.green;
		}
		else
		{
			GetAction().textColor = Color.white;
		}
	}

	public virtual Action GetAction()
	{
		// actionNum2 -1 selects the top-level action; otherwise it selects a nested one.
		return (actionNum2 != -1) ? co.actions[actionNum].actions[actionNum2] : co.actions[actionNum];
	}
}
