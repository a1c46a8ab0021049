/*
 * Gives a clickable object one action per entry of pc.item[0], and on click hides the pillows that
 * are not owned or already in use before the ClickObject menu opens. Reset builds the actions, and
 * choosing one sends SetPillow with the item index, which is stored one-based as the current
 * pillow.
 */
using System;
using UnityEngine;


[Serializable]
public class PillowsGroup : MonoBehaviour
{
	public ClickObject co;
	public PC pc;
	public Transform targetGUI;

	public virtual void Reset()
	{
        co = (ClickObject)GetComponent(typeof(ClickObject));
        pc = (PC)FindObjectOfType(typeof(PC));
        co.actions = new MainActions[pc.item[0].item.Length];
        for (int i = 0; i < co.actions.Length; i++)
        {
            co.actions[i] = new MainActions();
            co.actions[i].name = pc.item[0].item[i].name;
            co.actions[i].nameNum = pc.item[0].item[i].nameNum;
            co.actions[i].controller = gameObject;
            co.actions[i].textColor = Color.white;
            co.actions[i].message = "SetPillow";
            co.actions[i].messageNum = i;
        }
	}
						
	public virtual void Update()
	{
		if (co.enabled) co.customGUIPosition = targetGUI.position;
	}

	public virtual void OnMouseDown()
	{
		if (!co.enabled) ObjectAnswer();
	}

	public virtual void ObjectAnswer()
	{
		Debug.Log(name);
        int free = 0;
        for (int i = 0; i < co.actions.Length; i++)
        {
            // cUse is one-based, so cUse 3 hides index 2, the pillow already in use.
            co.actions[i].hide = !Cont.use.data.shop[0].items[i].s || Cont.use.data.shop[0].cUse - 1 == i;
            if (!co.actions[i].hide) free++;
        }

        co.enabled = !(free == 0);
        // Past seven visible entries the anchor moves down 0.9 per extra; nine gives y = -0.5 - 2
        // * 0.9 = -2.3.
        if (free > 7) targetGUI.position = new Vector3(targetGUI.position.x, -0.5f - (free - 7) * 0.9f, targetGUI.position.z);
    }

	public virtual void SetPillow(int v)
	{
		Cont.use.data.shop[0].cUse = v + 1;
		Cont.use.data.pillowBack = false;
		Cont.use.PillowReset();
	}
}
