/*
 * When the bed is chosen, it puts back a pillow held in the arm and shows both arms, then makes
 * the player sleep one frame later. Each frame it hides the first action unless a shop item is in
 * use.
 */
using System;
using System.Collections;

[Serializable]
public class bed : UnityEngine.MonoBehaviour
{
	public ClickObject co;

	public virtual IEnumerator ObjectAnswer()
	{
		if (Cont.use.pillowArm.activeInHierarchy)
		{
			Cont.use.data.pillowBack = false;
			Cont.use.PillowReset();
			Cont.use.pillowArm.SetActive(false);
			Cont.use.player.arm[0].SetActive(true);
			Cont.use.player.arm[1].SetActive(true);
		}
		yield return new UnityEngine.WaitForEndOfFrame();
		Cont.use.player.Sleep(true);
	}

	public virtual void Update()
	{
		co.actions[0].hide = Cont.use.data.shop[0].cUse == 0;
		if (!co.actions[0].hide)
		{
			// cUse counts from 1, so entry cUse - 1 is read, and the action is enabled only after
			// 86400 seconds.
			co.actions[0].actions[0].enabled = Cont.use.data.pillowTimer[Cont.use.data.shop[0].cUse - 1] > 86400;
			Cont.use.player.playerSettings[3].guiCurrect.y = 1.5f;
		}
		else
		{
			Cont.use.player.playerSettings[3].guiCurrect.y = 2;
		}
	}
}
