/*
 * Simulates a character whose needs (the states array) drain over time, including the offline gap
 * reported by TimeCont at startup, and whose drain rates are scaled as activities start and stop.
 * Start waits for the Cont singleton, restores saved needs, pays offline earnings and resumes the
 * saved activity through SetAction2. Update drains needs each frame, calls Dead when one reaches
 * zero, walks the character toward target and forwards taps. Each activity toggle multiplies rates
 * when switched on and applies the inverse factor when switched off, so toggles must be paired,
 * and DisableAction switches them all off. OnGUI draws the need bars and help text.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour {
	public PlayerSetting[] playerSettings;
	public PlayerState[] states;
	public PlayerPos[] pos;
	public Animation a;
	public Cont c;
	public int cAction;
	public int cAction2;
	public GameObject[] arm;
	public SpriteRenderer eatSprite;
	public Sprite spice;
	private Vector3 target;
	private float buttonTimer;
	private GameObject objAnswer;
	public bool guiStat;
	private int clickCount;
	public bool dead;
	private float shX;
	private bool work;
	private float wTimer;
	private bool internet;
	private bool games;
	private bool sleep;
	private bool darkness;
	private bool knockKnock;
	private bool cat;
	private int aquariumStat;
	/// <summary>
	/// Per need, the steps of a PlusStates change not yet applied; ForcePlusStates applies the
	/// remainder at once.
	/// </summary>
	private int[] cPlusStates;


	/// <summary>
	/// A coroutine so it can wait frames until Cont.use exists; c is null before that, and other
	/// members rely on it.
	/// </summary>
	public virtual IEnumerator Start () {
		cPlusStates = new int[states.Length];
		while (Cont.use==null)
			yield return new WaitForEndOfFrame();
		c = Cont.use;
		float cDead=0;
		int deadReason=0;
		bool deadBefore=false;
		SetAction2(c.data.action);
		if (c.sleepStat)
			Darkness(true);
		for (int i=0;i<states.Length;i++)
		{
			// Converts days to seconds, e.g. 2 days gives 172800.
			states[i].SetLimit(states[i].limitDays*60*60*24);
			if (c.loaded)
			{
				states[i].current=c.data.states[i];
				if (states[i].current <= 0)
					deadBefore=true;
				// Offline drain is the elapsed seconds times coof; during a door event need 2 uses
				// 100 times the absolute rate.
				if (TimeCont.use.diffInSeconds > 0)
				{
					if (c.data.doorEvent > 0 && i == 2)
						states[i].current-=TimeCont.use.diffInSeconds * Mathf.Abs(states[i].coof * 100);
					else
						states[i].current-=TimeCont.use.diffInSeconds * states[i].coof;
					// cDead keeps the most negative current/coof, meaning seconds spent past zero,
					// e.g. current -300 at coof 2 gives -150, and that need becomes the death
					// reason.
					if (states[i].current < 0 && states[i].current / states[i].coof < cDead)
					{
						cDead = (float) (states[i].current / states[i].coof);
						states[i].current=0;
						deadReason=i;
					}
				}
			}
		}
		// Offline pay while working is one unit per 30 s actually survived, plus a bonus for the
		// overlap with speedTime, e.g. 600 s offline, cDead 0, speedTime 300 gives 20 + 10 = 30.
		if (cAction2 == 1 && TimeCont.use.diffInSeconds > 0)
		{
			int pMoney=(int) Mathf.Round((TimeCont.use.diffInSeconds + cDead) / 30);
			if (c.data.speedTime > 0)
			{
				int sEffect=TimeCont.use.diffInSeconds;
				if (sEffect > c.data.speedTime)
					sEffect=(int) c.data.speedTime;
				pMoney+=(int) Mathf.Round(sEffect / 30f);
			}
			if (pMoney > 0)
				c.data.money+=pMoney;
		}
		// Offline time uses up speedTime, clamped at zero.
		if (c.data.speedTime > 0)
		{
			c.data.speedTime-=TimeCont.use.diffInSeconds;
			if (c.data.speedTime < 0)
				c.data.speedTime=0;
		}
		// Playtime only grows if the character was not already dead when saved.
		if (!deadBefore)
			c.data.allTime+=(TimeCont.use.diffInSeconds + cDead);
		// Died offline during an activity: return to pose 0 and undo the activity multipliers
		// before Dead.
		if (cDead < 0 && cAction2 > 0)
		{
			StartCoroutine(Action(0, null));
			DisableAction();
		}
		if (cDead < 0 || deadBefore)
			Dead(deadReason, true);
		// Runs the tap handler once so the panel toggles on load.
		StartCoroutine(OnMouseDown());
		// A nonzero selection in shop slot 5 is applied as clothes.
		if (c.data.shop[5].cUse > 0)
			SetClothes(c.data.shop[5].cUse);
	}

	/// <summary>
	/// Values 1, 2 and 4 share pose 2 and start work, internet or games; 3 uses pose 3 for sleep; 5
	/// to 7 place the character at a fixed spot and pass 1 to 3 to the cat object. cAction2 records
	/// v in every case.
	/// </summary>
	public virtual void SetAction2 (int v) {
		if (v == 1 || v == 2 || v == 4)
		{
			StartCoroutine(Action(2, null));
			if (v == 1)
				Work(true);
			else if (v == 2)
				Internet(true);
			else if (v == 4)
				StartCoroutine(Games(true));
		}
		else if (v == 3)
		{
			StartCoroutine(Action(3, null));
			if (v == 3)
				Sleep(true);
		}
		else if (v > 4 && v < 8)
		{
			Vector3 position=transform.position;
			position.x=2;
			position.z=-5.5f;
			transform.position=position;
			StartCoroutine(c.catObject.PlayerAction(v - 4));
		}
		cAction2=v;
	}

	public virtual void Update () {
		if (!dead && Cont.use != null)
		{
			c.data.allTime+=Time.deltaTime;
			for (int i=0;i<states.Length;i++)
			{
				if (states[i].current > 0)
				{
					if (c.data.doorEvent > 0 && i == 2)
						states[i].current-=Time.deltaTime * Mathf.Abs(states[i].coof * 100);
					else
						states[i].current-=Time.deltaTime * states[i].coof;
					// Only matters while coof is negative (the need is refilling); a limit of 0
					// leaves it unclamped.
					if (states[i].current > states[i].GetLimit() && states[i].GetLimit() != 0)
						states[i].current=states[i].GetLimit();
				}
				else
				{
					// Pose 4 is what Dead switches to, so a need at zero does not call Dead again
					// once that pose is set.
					if (cAction != 4)
						Dead(i, false);
					states[i].current=0;
				}
			}
			if (work)
			{
				wTimer+=Time.deltaTime;
				// One coin per 30 s of work, or per 15 s while speedTime is positive.
				if (wTimer > 30 || (c.data.speedTime > 0 && wTimer > 15))
				{
					c.data.money+=1;
					wTimer=0;
				}
			}
			// Keeps the darkness multiplier in step with c.sleepStat.
			if (darkness != c.sleepStat)
				Darkness(!darkness);
			if (c.guiStat && !c.GetButtonClick())
			{
				if (Input.GetButton("Fire1"))
					buttonTimer+=Time.deltaTime;
				if (Input.GetButtonUp("Fire1") && c.cPoster == -1 && c.cFigure == -1)
				{
					// A tap is a press under 0.2 s released above guiX/2 from the bottom with no
					// poster or figure selected; it sends Click with the hit point to a collider
					// tagged "Click".
					if (buttonTimer < 0.2f && Input.mousePosition.y > Cont.guiX / 2)
					{
						Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
						Debug.DrawRay(ray.origin, ray.direction * 10, Color.yellow);
						RaycastHit hit=new RaycastHit();
						if (Physics.Raycast(ray, out hit) && hit.collider.CompareTag("Click"))
							hit.collider.SendMessage("Click", hit.point);
					}
					buttonTimer=0;
				}
			}
			// A zero target means no walk is in progress.
			if (target != Vector3.zero)
			{
				if (target != transform.position)
				{
					transform.position=Vector3.MoveTowards(transform.position, target, 5 * Time.deltaTime);
					// Facing is set by scale.x, -1 when moving right; each flip also shifts x by
					// 0.75 the other way.
					if (transform.position.x < target.x)
					{
						if (transform.localScale.x != -1)
						{
							Vector3 scale=transform.localScale;
							scale.x=-1;
							transform.localScale=scale;
							Vector3 position=transform.position;
							position.x-=0.75f;
							transform.position=position;
						}
					}
					else if (transform.position.x != target.x && transform.localScale.x != 1)
					{
						Vector3 scale=transform.localScale;
						scale.x=1;
						transform.localScale=scale;
						Vector3 position=transform.position;
						position.x+=0.75f;
						transform.position=position;
					}
				}
				else
				{
					// On arrival notify the object that asked for the walk, return to pose 0 and
					// stop walking.
					if (objAnswer != null)
						objAnswer.SendMessage("ObjectAnswer");
					StartCoroutine(Action(0, null));
					target=Vector3.zero;
				}
			}
		}
		// shX slides the stats panel sideways: toward 2*coofGShift*customGUI while a custom GUI is
		// open, back to 0 while the panel shows, and straight to 0 otherwise.
		if (c.customGUI > 0)
			shX=Mathf.MoveTowards(shX, 2 * playerSettings[cAction].coofGShift * c.customGUI, 10 * Time.deltaTime);
		else if (guiStat)
			shX=Mathf.MoveTowards(shX, 0, 20 * Time.deltaTime);
		else
			shX=0;
	}

	/// <summary>
	/// Each tap toggles the panel; five seconds later it is closed only if no newer tap changed
	/// clickCount and no custom GUI is open.
	/// </summary>
	public virtual IEnumerator OnMouseDown () {
		if (!dead)
		{
			clickCount++;
			int cClickCount=clickCount;
			StartCoroutine(c.GUIStat(!guiStat));
			yield return new WaitForSeconds(5);
			if (guiStat && cClickCount == clickCount && c.customGUI == 0)
				StartCoroutine(c.GUIStat(false));
		}
	}

	public virtual void Go (Vector3 v, GameObject g) {
		// Walking is only accepted while c.helpText[0] holds no text.
		if (c.helpText[0] == string.Empty)
		{
			if (cAction != 1)
				Currect(v);
			else
				Anim(1, 0);
			objAnswer=g;
			target=v;
			target.y=0.97f;
		}
	}

	/// <summary>
	/// Switches to pose v. With a static position it sets target so Update walks there, waits until
	/// within minDist, then snaps. During the first 0.5 s after level load the wait is skipped,
	/// DisableAction is not called and animations play without cross-fade.
	/// </summary>
	public virtual IEnumerator Action(int v, GameObject g) {
		if (cAction != v)
		{
			if (playerSettings[v].staticPos != Vector3.zero)
			{
				if (cAction > 1)
					Currect(playerSettings[v].staticPos);
				else
					Anim(1, 0);
				target=playerSettings[v].staticPos;
				target.y=0.97f;
				while (Vector3.Distance(transform.position, target) > playerSettings[v].minDist && Time.timeSinceLevelLoad > 0.5f)
					yield return new WaitForEndOfFrame();
				transform.position=playerSettings[v].staticPos;
				target=Vector3.zero;
				if (g != null)
					g.SendMessage("ObjectAnswer");
			}
			if (v > 1)
			{
				Vector3 scale=transform.localScale;
				scale.x=1;
				transform.localScale=scale;
			}
			// Only the pos object whose index matches the pose setting stays active.
			for (int i=0;i<pos.Length;i++)
				pos[i].@object.SetActive(playerSettings[v].pos == i);
			if (Time.timeSinceLevelLoad > 0.5f)
				DisableAction();
			Anim(v, 0);
			cAction=v;
		}
	}

	public virtual void Anim (int v, int n) {
		// An animation index past the array stops playback.
		if (playerSettings[v].anim.Length > n)
		{
			if (playerSettings[v].anim[n] != null)
			{
				if (Time.timeSinceLevelLoad > 0.5f)
					a.CrossFade(playerSettings[v].anim[n].name, 0.3f);
				else
					a.Play(playerSettings[v].anim[n].name);
			}
		}
		else
		{
			a.Stop();
		}
	}

	/// <summary>
	/// Outside pose 0, steps one unit toward v on z and on x, but steps x down only while z is
	/// above -5, then starts the walking pose 1.
	/// </summary>
	public virtual void Currect (Vector3 v) {
		Vector3 position=transform.position;
		if (cAction != 0)
		{
			if (v.z > position.z)
			{
				position.z+=1;
			}
			else
			{
				position.z-=1;
			}
			if (v.x > position.x)
			{
				position.x+=1;
			}
			else if (position.z > -5)
			{
				position.x-=1;
			}
		}
		position.y=0.97f;
		transform.position=position;
		StartCoroutine(Action(1, null));
	}

	public virtual void OnGUI () {
		GUICurrent();
		if (guiStat && c.guiStat)
		{
			float singleX=c.cCurrect.x + shX * Cont.guiX;
			// Draws only when the 1.6*guiX wide panel overlaps the screen horizontally.
			if (singleX + Cont.guiX * 1.6f > 0 && singleX < Screen.width)
			{
				c.ResetGUIColor();
				c.RenderWindow(new Vector2(singleX, c.cCurrect.y), new Vector2(Cont.guiX * 1.6f, Cont.guiX * (0.4f * (states.Length + 1))), c.guiColor.a * 0.8f, c.data.name);
				GUI.skin=c.skinTr;
				for (int i=0;i<states.Length;i++)
				{
					// c.cCurrect.y moves down 0.375*guiX per row, so GUICurrent is called again
					// after the rows.
					c.cCurrect.y+=Cont.guiX * 0.375f;
					// Above half the limit green is full and red goes from 0.5 at full to 1 at
					// half; below half red is full and green falls, e.g. 25% gives green 0.5.
					if (states[i].current > states[i].GetLimit() / 2)
					{
						c.guiColor.r=(float)(1 - states[i].current / states[i].GetLimit() + 0.5f);
						c.guiColor.g=1;
					}
					else
					{
						c.guiColor.r=1;
						c.guiColor.g=(float)(states[i].current / (states[i].GetLimit() / 2));
					}
					c.guiColor=c.guiColor * c.currectColor;
					GUI.color=c.guiColor;
					// The texture is offset by the emptied fraction, e.g. 75% full gives an offset
					// of 0.25.
					GUI.DrawTextureWithTexCoords(new Rect(singleX + Cont.guiX * 0.365f, c.cCurrect.y, Cont.guiX * 1.1f, Cont.guiX * 0.3f), c.guiTex[0], new Rect((float)(1 - states[i].current / states[i].GetLimit()), 0, 1, 1));
					GUI.color=c.currectColor;
					Color color=GUI.color;
					color.a=c.guiColor.a;
					GUI.color=color;
					// Arrow 1 is normal drain; a negative coof shows 2, or 4 when faster than
					// speedCoof; 3 marks an accelerated drain. A door event draws a second arrow.
					int arrow=1;
					if (states[i].coof < 0)
					{
						if (states[i].coof > -states[i].speedCoof)
							arrow=2;
						else
							arrow=4;
					}
					else if ((work && c.pc.pcNum != 3) || ((darkness || games) && i == 1) || (c.data.doorEvent > 0 && i == 2))
						arrow=3;
					GUI.DrawTexture(new Rect(singleX + Cont.guiX * 0.375f, c.cCurrect.y - Cont.guiX * 0.025f, Cont.guiX * 0.35f, Cont.guiX * 0.35f), c.guiTex[arrow]);
					if (c.data.doorEvent > 0 && i == 2)
						GUI.DrawTexture(new Rect(singleX + Cont.guiX * 0.65f, c.cCurrect.y - Cont.guiX * 0.025f, Cont.guiX * 0.35f, Cont.guiX * 0.35f), c.guiTex[arrow]);
					// Pressing a need's icon fills the help text with its percent and time to
					// empty, current/coof, or time to full, (limit-current)/-coof; e.g. current
					// 3600 at coof 2 gives 1800 s.
					if (GUI.Button(new Rect(singleX + Cont.guiX * 0.075f, c.cCurrect.y - Cont.guiX * 0.025f, Cont.guiX * 0.35f, Cont.guiX * 0.35f), states[i].tex))
					{
						c.helpText[0]=Localization.GetText(states[i].nameNum);
						states[i].about=Percent(states[i]) + "%\n";
						if (i == 2 && c.data.doorEvent > 0)
						{
							states[i].about+=Localization.GetText(17) + c.Space() + c.TextTimer((float)(states[i].current / Mathf.Abs(states[i].coof * 100)));
							states[i].about+="\n" + Localization.GetText(26);
						}
						else if (states[i].coof > 0)
						{
							states[i].about+=Localization.GetText(17) + c.Space() + c.TextTimer((float)(states[i].current / states[i].coof));
							if (i == 1 && darkness)
							{
								states[i].about+="\n" + Localization.GetText(18);
								if (c.cTime == 0)
									states[i].about+="\n" + Localization.GetText(19);
								else
									states[i].about+="\n" + Localization.GetText(20);
							}
						}
						else if (states[i].current < states[i].GetLimit())
						{
							states[i].about+=Localization.GetText(21) + "\n" + c.TextTimer((float)((states[i].GetLimit() - states[i].current) / -states[i].coof));
							if (i == 1 && !darkness)
							{
								states[i].about+="\n" + Localization.GetText(22);
								if (c.cTime == 0)
									states[i].about+="\n" + Localization.GetText(23);
								else
									states[i].about+="\n" + Localization.GetText(24);
							}
						}
						else
							states[i].about+=Localization.GetText(25);
						c.helpText[1]=states[i].about;
						if (!(c.data.speedTime > 0) && i == 1)
							c.CreateSpeedButtons();
					}
				}
				GUICurrent();
			}
		}
	}

	public virtual int Percent (PlayerState v) {
		// Divides by one percent of the limit, e.g. current 50 with limit 200 gives 25.
		return (int) Mathf.Round((float)(v.current / (v.GetLimit() / 100)));
	}

	public virtual void GUICurrent () {
		// Places the panel relative to the character, shifted by the pose's guiCurrect and by
		// depth z.
		c.GUICurrent(transform.position, new Vector2((playerSettings[cAction].guiCurrect.x - 0.85f) * Cont.guiX, (transform.position.z + 2) * Cont.guiX * 0.1f + playerSettings[cAction].guiCurrect.y * Cont.guiX - Cont.guiX * 2));
	}

	/// <summary>
	/// Falls back to clothes 0 on any pos that has no textures for v.
	/// </summary>
	public virtual void SetClothes (int v) {
		for (int i=0;i<pos.Length;i++)
			if (i < pos.Length && v < pos[i].clothes.Length && pos[i].clothes[v].tex.Length > 0)
				pos[i].SetClothes(v);
			else
				pos[i].SetClothes(0);
	}

	/// <summary>
	/// s is passed on to c.Dead; Start passes true for a death found on load.
	/// </summary>
	public virtual void Dead (int v, bool s) {
		Vector3 position=transform.position;
		position.y=0.97f;
		transform.position=position;
		StartCoroutine(Action(4, null));
		dead=true;
		c.Dead(v, s);
	}

	/// <summary>
	/// The on and off factors are inverse pairs, 5/0.2, 2.5/0.4 and 1.25/0.8, on needs 0 to 2, so
	/// they cancel only if pcNum is the same at both calls.
	/// </summary>
	public virtual void Work (bool v) {
		if (work != v)
		{
			float coof=0;
			if (v)
			{
				if (c.pc.pcNum == 0)
					coof=5;
				else if (c.pc.pcNum != 3)
					coof=2.5f;
				else
					coof=1.25f;
				Anim(2, 1);
				c.SetAction(c.pc.co.actions[1]);
				cAction2=1;
				Aquarium(1);
			}
			else
			{
				if (c.pc.pcNum == 0)
					coof=0.2f;
				else if (c.pc.pcNum != 3)
					coof=0.4f;
				else
					coof=0.8f;
				Aquarium(0);
			}
			states[0].coof*=coof;
			states[1].coof*=coof;
			states[2].coof*=coof;
			work=v;
		}
	}

	/// <summary>
	/// Multiplying need 2 by -2 and later by -0.5 flips its sign and restores it exactly.
	/// </summary>
	public virtual void Internet (bool v) {
		if (internet != v)
		{
			if (v)
			{
				states[2].coof*=-2;
				Anim(2, 2);
				c.SetAction(c.pc.co.actions[0].actions[1]);
				cAction2=2;
				Aquarium(2);
			}
			else
			{
				states[2].coof*=-0.5f;
				Aquarium(0);
			}
			internet=v;
		}
	}

	/// <summary>
	/// pcNum 1 and 3 refuse with an error and leave games false, so a later off call does nothing.
	/// On pcNum 2 the factor is 2/upgradeCoof, undone by upgradeCoof/2; others use 8 and 0.125.
	/// </summary>
	public virtual IEnumerator Games(bool v) {
		if (games != v)
		{
			float coof=8;
			if (v)
			{
				if (c.pc.pcNum != 1 && c.pc.pcNum != 3)
				{
					states[1].coof*=2;
					if (c.pc.pcNum == 2)
						coof=1 / c.pc.upgradeCoof[c.data.pcUpg] * 2;
					states[2].coof*=-coof;
					Anim(2, 1);
					cAction2=4;
					Aquarium(2);
					games=v;
					yield return new WaitForEndOfFrame();
					c.SetAction(c.pc.co.actions[0].actions[2]);
				}
				else
				{
					Anim(2, 0);
					c.Error(Localization.GetText(259));
				}
			}
			else
			{
				if (c.pc.pcNum == 2)
					coof=c.pc.upgradeCoof[c.data.pcUpg] / 2;
				else
					coof=0.125f;
				states[1].coof*=0.5f;
				states[2].coof*=-coof;
				Aquarium(0);
				games=v;
			}
		}
	}

	/// <summary>
	/// Sleep flips need 1 by -5 and back by -0.2; an owned pillow scales need 2 by its factor and
	/// its inverse.
	/// </summary>
	public virtual void Sleep (bool v) {
		if (sleep != v)
		{
			if (v)
			{
				states[1].coof*=-5;
				if (c.data.shop[0].cUse > 0)
					states[2].coof*=-c.pillowCoof[c.data.shop[0].cUse - 1];
				c.SetAction(c.bed.co.actions[1]);
				cAction2=3;
			}
			else
			{
				states[1].coof*=-0.2f;
				if (c.data.shop[0].cUse > 0)
					states[2].coof*=-(1 / c.pillowCoof[c.data.shop[0].cUse - 1]);
			}
			sleep=v;
		}
	}

	/// <summary>
	/// 1.25 and 0.8 are inverses, so toggling restores the rate.
	/// </summary>
	public virtual void Darkness (bool v) {
		if (darkness != v)
		{
			if (v)
				states[1].coof*=1.25f;
			else
				states[1].coof*=0.8f;
			darkness=v;
		}
	}

	/// <summary>
	/// Need 2 is flipped by -16 and back by -0.0625; cAction2 becomes 4+s as in SetAction2.
	/// </summary>
	public virtual void Cat (bool v, int s) {
		if (cat != v)
		{
			if (v)
			{
				states[2].coof*=-16;
				StartCoroutine(Action(5, null));
				Anim(5, s);
				c.SetAction(183, 199);
				cAction2=4 + s;
			}
			else
				states[2].coof*=-0.0625f;
			cat=v;
		}
	}

	public virtual void Shop (bool v) {
		Anim(2, 0);
		StartCoroutine(c.GUIStat(false));
		StartCoroutine(CameraCont.use.Shop(v));
	}

	/// <summary>
	/// Remembers the current activity, stops it, plays the eat animation and after one second
	/// applies need changes for food type cEat. Type 1 adds or removes 10 on need 2 at random and
	/// waits for that to finish before setting help text. The activity is then resumed and data
	/// synced.
	/// </summary>
	public virtual IEnumerator Eat() {
		int ccAction2=cAction2;
		DisableAction();
		Anim(2, 3);
		yield return new WaitForSeconds(1);
		if (c.data.cEat == 0)
		{
			StartCoroutine(PlusStates(0, 15));
			StartCoroutine(PlusStates(2, -20));
		}
		else if (c.data.cEat == 1)
		{
			StartCoroutine(PlusStates(0, 20));
			if (Random.Range(0, 2) == 1)
			{
				yield return StartCoroutine(PlusStates(2, 10));
				c.helpText[1]=Localization.GetText(94);
			}
			else
			{
				yield return StartCoroutine(PlusStates(2, -10));
				c.helpText[1]=Localization.GetText(95);
			}
			c.helpText[0]=Localization.GetText(93);
		}
		else if (c.data.cEat == 2)
		{
			StartCoroutine(PlusStates(0, 25));
			StartCoroutine(PlusStates(2, 20));
		}
		else if (c.data.cEat == 3)
		{
			StartCoroutine(PlusStates(0, 50));
			StartCoroutine(PlusStates(2, 20));
		}
		else if (c.data.cEat == 4)
		{
			StartCoroutine(PlusStates(0, 80));
			StartCoroutine(PlusStates(2, 60));
		}
		c.data.cEat=0;
		if (ccAction2 != 0)
			SetAction2(ccAction2);
		else
			Anim(2, 0);
		StartCoroutine(c.Sync(0));
	}

	/// <summary>
	/// Waits a frame, then applies n steps of 2592, one per frame, e.g. n 15 adds 38880 over 15
	/// frames; a new call for the same need overwrites the remaining count.
	/// </summary>
	public virtual IEnumerator PlusStates(int s, int n) {
		yield return new WaitForEndOfFrame();
		int i=0;
		cPlusStates[s]=n;
		if (cPlusStates[s] > 0)
		{
			for (i=0;i<n;i++)
			{
				states[s].current+=2592;
				cPlusStates[s]-=1;
				yield return new WaitForEndOfFrame();
			}
		}
		else
		{
			for (i=0;i>n;i--)
			{
				states[s].current-=2592;
				cPlusStates[s]+=1;
				yield return new WaitForEndOfFrame();
			}
		}
	}

	public virtual void Aquarium (int v) {
		// Only with the shop item owned: undoes the old mode's factor, then applies the new one,
		// 0.8 for mode 1 and 1.25 for mode 2.
		if (c.data.shop[4].items[0].s && aquariumStat != v)
		{
			if (aquariumStat == 1)
				states[2].coof*=1.25f;
			else if (aquariumStat == 2)
				states[2].coof*=0.8f;
			if (v == 1)
				states[2].coof*=0.8f;
			else if (v == 2)
				states[2].coof*=1.25f;
			aquariumStat=v;
		}
	}

	public virtual void ForcePlusStates () {
		for (int i=0;i<cPlusStates.Length;i++)
			if (cPlusStates[i] != 0)
			{
				states[i].current+=cPlusStates[i] * 2592;
				cPlusStates[i]=0;
			}
	}

	public virtual void PlusStateFromCurrent (float v, int s) {
		// Steps equal v percent of the current percent, e.g. v 50 at 40% gives 20 steps.
		StartCoroutine(PlusStates(s, (int)(v / 100 * Percent(states[s]))));
	}

	/// <summary>
	/// Each toggle does nothing if its activity is already off, so calling this repeatedly is
	/// harmless.
	/// </summary>
	public virtual void DisableAction () {
		Work(false);
		Internet(false);
		Sleep(false);
		StartCoroutine(Games(false));
		Cat(false, 0);
		Aquarium(0);
		c.SetAction(null);
		cAction2=0;
	}
}
