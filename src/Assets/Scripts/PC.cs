/*
 * Runs the computer object and its shop. When the player's current action turns to 2, Update
 * activates the selected PC model, plays its start animation and fills the action texts, and Work,
 * Internet or Games swap the screen slideshow; leaving the action plays the end animation. While
 * c.shop is set, OnGUI draws a scrolling row of shop slots through ShopRenderer, sharing
 * openMainItem and openItem (1-based, 0 meaning none), openOrder and the scroll value line.
 * Buying, order texts and events go through ShopExitWithText, which closes the shop and sets
 * hideShop so Update reopens it later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PC : MonoBehaviour 
{
	public ClickObject co;
	public bool startPC;
	/// <summary>
	/// Indexed by c.data.pcUpg; the texts show its reciprocal, so a value of 0.5 reads as 2.
	/// </summary>
	public float[] upgradeCoof;
	public Animation[] anim;
	/// <summary>
	/// One slideshow per PC model, indexed by pcNum like anim, objs and win.
	/// </summary>
	public slideshow[] ss;
	public Light pcLight;
	public Texture[] code, internet, games;
	public GUISkin skin;
	/// <summary>
	/// Shop artwork by index: 0 goes on the screen while shopping, 1 behind prices, 2 is the side
	/// menu panel and 3 the scroll hint.
	/// </summary>
	public Texture[] shop;
	/// <summary>
	/// Shop groups; UseItem treats index 0 as pillows, 1 as posters, 2 as PC models and 3 as
	/// figures, and c.data.shop keeps the saved state at the same indices.
	/// </summary>
	public MainItem[] item;
	public Action[] cheat;
	public Texture[] win;
	public Texture blank;
	/// <summary>
	/// Read from c.data.shop[2].cUse, which UseItem stores as item index plus one, so choosing PC
	/// item k selects model k+1.
	/// </summary>
	public int pcNum;
	public GameObject[] objs;
	public Cont c;
	float line;
	int openMainItem, openItem;
	/// <summary>
	/// Set when the shop closes for a message or event, so Update can reopen it.
	/// </summary>
	bool hideShop;
	/// <summary>
	/// Progress through the button sequence checked by CheatActivate; at 11 the cheat list replaces
	/// the shop.
	/// </summary>
	int ch;
	/// <summary>
	/// Flat list built by GetOrder, each entry carrying the group and item indices it was copied
	/// from.
	/// </summary>
	public OrderItem[] cOrders;
	bool openOrder;
	/// <summary>
	/// Largest scroll value for the shown list, set to its length minus 2 in ShopRenderer.
	/// </summary>
	float lineLimit;
	
	/// <summary>
	/// Runs one frame after ActivatePC. If the player is already in action 2, startPC is set here
	/// so Update does not replay the start animation, the model material's alpha is set to 0 and
	/// the slideshow matching cAction2 resumes.
	/// </summary>
	public virtual IEnumerator Start ()
	{
		ActivatePC();
		yield return new WaitForEndOfFrame();
		if (c.player.cAction == 2)
		{
			Color col = (anim[pcNum].GetComponent(typeof(MeshRenderer)) as MeshRenderer).material.color;
			col.a = 0;
			(anim[pcNum].GetComponent(typeof(MeshRenderer)) as MeshRenderer).material.color = col;
			startPC = true;
			if (c.player.cAction2 == 1) Work();
			else if (c.player.cAction2 == 2) Internet();
			else if (c.player.cAction2 == 4) Games();
		}
		// Pillow texts are built from c.pillowCoof and copied onto the PillowsGroup's actions at
		// the same index, so that ClickObject needs at least as many actions as group 0 has items.
		ClickObject tco = (FindObjectOfType(typeof(PillowsGroup)) as PillowsGroup).co;
		for (int i = 0; i < item[0].item.Length; i++)
		{
			item[0].item[i].about = string.Format(Localization.GetText(124), c.pillowCoof[i]);
			tco.actions[i].about = item[0].item[i].about;
		}
	}
	
	public virtual void ActivatePC ()
	{
		pcNum = c.data.shop[2].cUse;
		// Only objs[pcNum] stays active; every other model is hidden.
		for (int i = 0; i < objs.Length; i++) objs[i].SetActive(pcNum == i);
		item[2].item[0].about = string.Format(Localization.GetText(211), 2) + "\n" + Localization.GetText(259);
		item[2].item[1].about = string.Format(Localization.GetText(211), 2) + "\n" + Localization.GetText(260);
		item[2].item[2].about = string.Format(Localization.GetText(211), 4) + "\n" + Localization.GetText(259);
		// Clearing startPC makes Update run the start sequence again while action 2 is active,
		// which is how a model chosen through UseItem takes over.
		startPC = false;
	}
	
	public virtual void ObjectAnswer ()
	{
		// With the eat item's s flag set, the bag object is hidden and the object for c.data.cEat
		// is shown.
		if (c.data.eat.s) {c.eatBag.SetActive(false); c.eatObj[c.data.cEat].SetActive(true);}
	}
	
	public virtual void Work ()
	{
		// The slideshow is disabled while its textures and interval change and re-enabled after;
		// Internet and Games follow the same order.
		ss[pcNum].enabled = false;
		ss[pcNum].tex = code;
		ss[pcNum].interval = 0.2f;
		ss[pcNum].enabled = true;
	}
	
	public virtual void Internet ()
	{
		ss[pcNum].enabled = false;
		ss[pcNum].tex = internet;
		ss[pcNum].interval = 1.5f;
		ss[pcNum].enabled = true;
	}
	
	public virtual void Games ()
	{
		ss[pcNum].enabled = false;
		// Models 1 and 3 get no game slideshow and show their idle screen from win instead.
		if (pcNum != 1 && pcNum != 3)
		{
			ss[pcNum].tex = games;
			ss[pcNum].interval = 0.06f;
			ss[pcNum].enabled = true;
		}
		else ResetScreen();
	}
	
	public virtual void ResetScreen () {ss[pcNum].mat.SetTexture("_MainTex", win[pcNum]);}
	
	public virtual void Shop ()
	{
		ss[pcNum].enabled = false;
		ss[pcNum].mat.SetTexture("_MainTex", shop[0]);
	}
	
	public virtual void Update ()
	{
		if (startPC)
		{
			// With an item open in a group or order list, line slides at 5 slots per second to
			// openItem - 0.65, so opening item 3 targets 2.35 and parks it left of centre;
			// otherwise, in the shop, the player scrolls between 0 and lineLimit.
			if (openItem != 0 && (openMainItem != 0 || openOrder)) line = Mathf.MoveTowards(line, openItem - 0.65f, 5 * Time.deltaTime);
			else if (c.shop) line = CameraCont.use.Scroll(0, line, new Vector2(0, lineLimit), 7, false);
			// Sub-actions 2 and 4 are mirrored into action 0's num; sub-action 1 refreshes the
			// current action text from action 1.
			if (c.player.cAction2 == 2 || c.player.cAction2 == 4) co.actions[0].num = c.player.cAction2;
			else if (c.player.cAction2 == 1) c.SetAction(Localization.GetText(co.actions[1].nameNum), co.actions[1].about);
			co.actions[2].enabled = true;
			// The eat action leads to selection step 1 only when the eat item has neither the s
			// nor the o flag; in the other case its message becomes EatSelect below.
			if (!c.data.eat.s && !c.data.eat.o) co.actions[2].nextSelect = 1; else co.actions[2].nextSelect = 0;
			co.actions[3].hide = !c.data.spice;
			if (c.data.events[6] == 2) c.player.playerSettings[2].guiCurrect.y = 0.25f;
			else c.player.playerSettings[2].guiCurrect.y = 0.75f;
			// Each eat choice stays enabled only while money covers the c.eatPrices entry at the
			// same index.
			for (int i = 0; i < c.eatPrices.Length; i++) co.actions[2].actions[i].enabled = c.data.money >= c.eatPrices[i];
			if (co.actions[2].nextSelect != 0) co.actions[2].message = string.Empty;
			else co.actions[2].message = "EatSelect";
			// Green with the chosen eat entry's description when s is set, yellow with no
			// description when o is set, white otherwise.
			if (c.data.eat.s)
			{
				co.actions[2].textColor = new Color(0.1f, 0.9f, 0.1f, 1);
				co.actions[2].about = Localization.GetText(co.actions[2].actions[c.data.cEat].aboutNum);
			}
			else if (c.data.eat.o) {co.actions[2].about = string.Empty; co.actions[2].textColor = Color.yellow;}
			else co.actions[2].textColor = Color.white;
		}
		// Entering action 2: f holds the two numbers for action 1's text, starting at 30 and 5;
		// speedTime above 0 makes x 15, and y is 1.25 on model 3, 2.5 on models 1 and 2 and 5 on
		// model 0.
		if(c.player.cAction == 2 && !startPC)
		{
			ActivatePC();
			startPC = true;
			Vector2 f = new Vector2(30, 5);
			if (c.data.speedTime > 0) f.x = 15;
			if (pcNum == 3) f.y = 1.25f;
			else if (pcNum > 0) f.y = 2.5f;
			co.actions[1].about = string.Format(Localization.GetText(40), f.x, f.y);
			// Models 1 and 3 disable the third sub-action of action 0; the others reuse f.x for
			// its text: 4 on model 0, and on model 2 the reciprocal of the upgrade value, e.g.
			// 0.25 gives 4.
			if (pcNum == 1 || pcNum == 3)
			{
				co.actions[0].actions[2].enabled = false;
				co.actions[0].actions[2].aboutNum = 259;
			}
			else 
			{
				if (pcNum == 2) f.x = 1 / upgradeCoof[c.data.pcUpg];
				else f.x = 4;
				co.actions[0].actions[2].aboutNum = 0;
				co.actions[0].actions[2].about = string.Format(Localization.GetText(36), f.x);
			}
			// Start order: idle screen, light on, then the startPC animation on the active model.
			ResetScreen();
			pcLight.enabled = true;
			anim[pcNum].Play("startPC");
		}
		else if(c.player.cAction != 2 && startPC)
		{
			// Leaving action 2 stops the slideshow, turns the light off and plays endPC.
			startPC = false;
			ss[pcNum].enabled = false;
			pcLight.enabled = false;
			anim[pcNum].Play("endPC");
		}
		// Reopens the shop after a ShopExitWithText once helpText[0] is emptied and c.cClothes is
		// -1.
		if (hideShop && c.helpText[0] == string.Empty && c.cClothes == -1)
		{
			c.player.Shop(true);
			hideShop = false;
		}
	}
	
	/// <summary>
	/// Draws one row of slots, main being true for the group list. Slots are 1.25 guiX square and
	/// 1.3 guiX apart, starting one guiX left of centre and shifted left by line slots.
	/// </summary>
	public virtual void ShopRenderer (ShopItem[] v, bool main)
	{
		float x;
		Rect r = new Rect(Screen.width/2 - Cont.guiX - line * Cont.guiX * 1.3f, Screen.height/2 - Cont.guiX * 0.875f, Cont.guiX * 1.25f, Cont.guiX * 1.25f);
		// Width of the side menu panel drawn at the end: 0.675 guiX on model 0, 1 guiX on the
		// others.
		float coof = 0.675f;
		if (pcNum > 0) coof = 1f;
		if (openItem == 0)
		{
			// With more than two entries the row can scroll up to length - 2 and a scroll hint is
			// drawn; otherwise scrolling goes back to 0.
			if (v.Length > 2)
			{
				lineLimit = v.Length - 2;
				GUI.DrawTexture(new Rect(Screen.width/2 - Cont.guiX * 0.5f * 0.25f, Screen.height/2 + Cont.guiX * 1.1f, Cont.guiX * 0.75f, Cont.guiX * 0.75f), shop[3]); // scroll
			}
			else line = 0;
		}
		// i is 1-based to match openItem and openMainItem; null entries draw nothing but still
		// take a slot, because r.x advances for every index.
		for (int i = 1; i <= v.Length; i++)
		{
			Item it = null;
			if (v[i - 1] != null) 
			{
				// Outside the group list, it is the saved shop state behind the slot; in the group
				// list it stays null.
				if (!main) it = GetContItem(i);
				// Once an item is open, every other slot is skipped.
				if (openItem == 0 || openItem == i)
				{
					// x is the picture's inset on each side, texDiff times guiX.
					x = v[i - 1].texDiff * Cont.guiX;
					// Slots starting more than 1.675 guiX left of centre are not drawn, except the
					// open one.
					if (openItem == i || !(r.x < Screen.width/2 - Cont.guiX * 1.675f)) // may be render
					{
						bool o = false;
						// Name and price appear only for slots starting no more than 0.6 guiX
						// right of centre.
						if (r.x <= Screen.width/2 + Cont.guiX * 0.6f)
						{
							GUI.Label(new Rect(r.x, r.y + Cont.guiX * 1.275f, r.width, r.height - Cont.guiX * 0.5f), Localization.GetText(v[i - 1].nameNum));
							// A price row is shown for saved items or priced entries: text 131
							// when s is set, 132 when o is set, else the price with the ₽ sign.
							if (it != null || v[i - 1].price != 0) // is price or buy
							{
								skin.label.normal.textColor = new Color(1f, 0.45f, 0f);
								string s = string.Empty;
								if (it != null)
								{
									if (it.s) s = Localization.GetText(131);
									else if (it.o) s = Localization.GetText(132);
								}
								if (s == string.Empty) s = v[i - 1].price + " ₽";
								GUI.Label(new Rect(r.x, r.y + Cont.guiX * 1.45f, r.width, r.height - Cont.guiX * 0.5f), s);
								GUI.DrawTexture(new Rect(r.x, r.y + Cont.guiX * 1.2f, r.width, r.height - Cont.guiX * 0.2f), shop[1]);
							}
							// The orange price colour is set on the shared skin, so it goes back
							// to black for later labels.
							skin.label.normal.textColor = Color.black;
						}
						// Up to 0.3 guiX right of centre the slot is a full button with its
						// picture; further right, up to 1.7 guiX, it is drawn clipped below.
						if (r.x <= Screen.width/2 + Cont.guiX * 0.3f) // full label
						{
							o = GUI.Button(new Rect(r.x, r.y, r.width, r.height), string.Empty);
							GUI.DrawTexture(new Rect(r.x + x, r.y, r.width - x * 2, r.height), v[i - 1].tex); // texture
							// The detail panel shows only after the slide in Update has moved the
							// open slot at least 1.4 guiX left of centre; with line at 2.35, item
							// 3 sits 1.455 guiX left of centre and qualifies.
							if (openItem == i && !(r.x > Screen.width/2 - Cont.guiX * 1.4f)) // open menu
							{
								// A nonzero aboutNum replaces the description with its localized
								// text.
								if (v[i - 1].aboutNum != 0) v[i - 1].about = Localization.GetText(v[i - 1].aboutNum);
								GUI.Label(new Rect(r.x + Cont.guiX * 1.25f, r.y, r.width + Cont.guiX * 0.5f, r.height + Cont.guiX * 0.5f), v[i - 1].about);
								int n = 0, m = 0;
								int index = i;
								// In an order list the entry is mapped back to its group and item,
								// both made 1-based, and openMainItem is overwritten so the code
								// below and ShopBack act on the real shop item.
								if (openOrder)
								{
									openMainItem = cOrders[i - 1].groupNum + 1;
									index = cOrders[i - 1].itemNum + 1;
								}
								// it is not null here, as items open only in non-group lists,
								// where GetContItem finds saved state. n is a label text and m a
								// button text, 0 meaning none: s on an item not in use (cUse and
								// index both 1-based) offers use, s on the in-use item 2 of group
								// 3 offers the upgrade, o shows order status, neither offers
								// buying.
								if (it.s)
								{
									if (c.data.shop[openMainItem - 1].cUse != index)
									{
										n = 105;
										m = 82;
									}
									else if (openMainItem == 3 && index == 2) m = 312;
								}
								else if (it.o)
								{
									n = 112;
									m = 106;
								}
								else m = 129;
								if (n != 0) GUI.Label(new Rect(r.x + Cont.guiX * 1.25f, r.y + Cont.guiX * 0.85f, r.width + Cont.guiX * 0.5f, r.height), Localization.GetText(n));
								// The button follows the same cases as its label, passing 0-based
								// indices to UseItem and Buy.
								if (m != 0 && GUI.Button(new Rect(r.x + Cont.guiX * 1.25f, r.y + Cont.guiX * 1.25f, r.width + Cont.guiX * 0.5f, r.height / 2), Localization.GetText(m)))
								{
									if (it.s)
									{
										if (c.data.shop[openMainItem - 1].cUse != index) UseItem(openMainItem - 1, index - 1);
										else if (openMainItem == 3 && index == 2) UpgradeEvent();
									}
									else if (it.o) ShopExitWithText(Localization.GetText(106), OrderText(v[i - 1].nameNum, (float)it.t));
									else Buy(openMainItem - 1, index - 1);
								}
							}
						}
						else if (r.x < Screen.width/2 + Cont.guiX * 1.7f)
						{
							// The clipped width ends 1.6 guiX right of centre and never exceeds
							// the full picture width.
							float newWidth = Screen.width/2 + Cont.guiX * 1.6f - (r.x + x);
							if (newWidth > r.width - x * 2) newWidth = r.width - x * 2;
							if (newWidth > 0)
							{
								o = GUI.Button(new Rect(r.x, r.y, newWidth, r.height), string.Empty);
								// Texture coordinates cover the same share of the picture: with
								// texDiff 0.125 the picture is 1 guiX wide, so a 0.5 guiX clip
								// draws its left half.
								GUI.DrawTextureWithTexCoords(new Rect(r.x + x, r.y, newWidth, r.height), v[i - 1].tex, new Rect(0, 0, newWidth / Cont.guiX / (1.25f - v[i - 1].texDiff * 2), 1));
							}
						}
						// A click with no message opens a group, scrolling back to the start, or
						// an item; with eventNum set it closes the shop and starts that event. A
						// message is instead sent with SendMessage to this GameObject.
						if (o) // check to open
						{
							if (v[i - 1].message == string.Empty)
							{
								if (v[i - 1].eventNum == 0)
								{
									if (main)
									{
										openMainItem = i;
										line = 0;
									}
									else openItem = i;
								}
								else
								{
									if (v[i - 1].price != 0)
									{
										// For priced entries the event's first answer shows text
										// 131 or 132 from the saved state of the first item in
										// group i-1, or else the buy text with the price.
										if (c.data.shop[i - 1].items[0].s) c.actionEvents[v[i - 1].eventNum].@event.answer[0].name = Localization.GetText(131);
										else if (c.data.shop[i - 1].items[0].o) c.actionEvents[v[i - 1].eventNum].@event.answer[0].name = Localization.GetText(132);
										else c.actionEvents[v[i - 1].eventNum].@event.answer[0].name = Localization.GetText(129) + c.Space() + "(" + v[i - 1].price + c.Space() + Localization.GetText(234) + ")";
									}
									ShopExitWithText(v[i - 1].eventNum);
								}
							}
							else SendMessage(v[i - 1].message);
						}
					}
				}
			}
			r.x += Cont.guiX * 1.3f;
		}
		if (v.Length == 0) GUI.Label(new Rect(r.x + Cont.guiX * 0.25f, r.y + Cont.guiX * 0.75f, r.width + Cont.guiX, r.height + Cont.guiX * 0.5f), Localization.GetText(130));
		// The side menu panel sits left of the first slot while no item is open.
		if (openItem == 0) GUI.DrawTexture(new Rect(Screen.width/2 - Cont.guiX * (0.975f + coof), r.y, Cont.guiX * coof, Cont.guiX * 1.95f), shop[2]); // menu
	}
	
	/// <summary>
	/// Starts action event 16 showing the current factor 1/upgradeCoof; below the last level its
	/// first answer offers the next factor and that factor times 500, e.g. a next value of 0.25
	/// gives 4 and 2000, and at the last level it uses text 315.
	/// </summary>
	public virtual void UpgradeEvent ()
	{
		StartCoroutine(c.ResetText(1));
		c.actionEvents[16].@event.text = string.Format(Localization.GetText(313), 1 / upgradeCoof[c.data.pcUpg]);
		if (c.data.pcUpg < upgradeCoof.Length - 1) c.actionEvents[16].@event.answer[0].name = Localization.GetText(129) + c.Space() + string.Format(Localization.GetText(314), 1 / upgradeCoof[c.data.pcUpg + 1], 1 / upgradeCoof[c.data.pcUpg + 1] * 500);
		else c.actionEvents[16].@event.answer[0].nameNum = 315;
		ShopExitWithText(16);
	}
	
	/// <summary>
	/// v is the remaining order time: at 0 or below, text 108 with the item name is followed by
	/// text 69; otherwise text 107 shows the name with the formatted timer.
	/// </summary>
	public virtual string OrderText (int n, float v)
	{
		string s = Localization.GetText(108);
		if (v <= 0) s = string.Format(s, Localization.GetText(n)) + "\n" + string.Format(Localization.GetText(69), string.Empty);
		else s = string.Format(Localization.GetText(107), Localization.GetText(n), c.TextTimer(v));
		return s;
	}
	
	/// <summary>
	/// i is 1-based; order lists resolve through cOrders, an open group through openMainItem, and
	/// the group list gets null.
	/// </summary>
	public virtual Item GetContItem (int i)
	{
		return (openMainItem != 0 || openOrder) ? openOrder ? c.data.shop[cOrders[i - 1].groupNum].items[cOrders[i - 1].itemNum] : c.data.shop[openMainItem - 1].items[i - 1] : null;
	}
	
	/// <summary>
	/// mi and i are 0-based. When c.Purchase accepts the price, the item gets the o flag and t is
	/// set to the group's leadTime, then a message with the timer is shown; otherwise the shop
	/// closes and reopens through hideShop, since event 0 is not started.
	/// </summary>
	public virtual void Buy(int mi, int i)
	{
		ShopItem v = item[mi].item[i];
		if (c.Purchase(v.price))
		{
			c.data.shop[mi].items[i].o = true;
			c.data.shop[mi].items[i].t = item[mi].leadTime;
			ShopExitWithText(Localization.GetText(109), string.Format(Localization.GetText(110), Localization.GetText(v.nameNum)) + "\n" + Localization.GetText(111) + " " + c.TextTimer(item[mi].leadTime));
		}
		else ShopExitWithText(0);
	}
	
	/// <summary>
	/// Closes the shop without setting hideShop, so it stays closed. Groups 0 and 2 store the
	/// choice as i + 1 in cUse; for group 2, ActivatePC then picks model i + 1 and clears startPC
	/// so Update restarts the screen.
	/// </summary>
	public virtual void UseItem(int g, int i)
	{
		c.shop = false;
		c.player.Shop(false);
		if (g == 0)
		{
			c.data.shop[0].cUse = i + 1;
			c.data.pillowBack = false;
			c.PillowReset();
		}
		else if (g == 1) c.Posters(i, true);
		else if (g == 2)
		{
			c.data.shop[g].cUse = i + 1;
			ActivatePC();
		}
		else if (g == 3) c.FiguresMode(i);
	}
	
	/// <summary>
	/// Closes the shop, hands both texts to c.helpText and lets Update reopen the shop once
	/// helpText[0] is emptied.
	/// </summary>
	public virtual void ShopExitWithText(string v, string v2)
	{
		c.player.Shop(false);
		c.helpText[0] = v;
		c.helpText[1] = v2;
		hideShop = true;
	}
	
	/// <summary>
	/// Event 0 means no event is started; the shop still reopens through hideShop.
	/// </summary>
	public virtual void ShopExitWithText(int v)
	{
		c.player.Shop(false);
		if (v != 0) c.EventStart(v);
		hideShop = true;
	}
	
	public virtual void OnGUI ()
	{
		if (c.shop)
		{
			GUI.skin = skin;
			// Font sizes scale with guiX at 14 per 100, so guiX 200 gives 28; slot buttons use 20
			// per 100.
			skin.label.fontSize = (int)(14 * Cont.guiX / 100);
			skin.button.fontSize = (int)(14 * Cont.guiX / 100);
			if (ch != 11)
			{
				// The two top buttons build the s list (1) or the o list (2), feed the button
				// sequence and show the order list from the start.
				if (GUI.Button(new Rect(Screen.width/2 - Cont.guiX * 0.4f, Screen.height/2 - Cont.guiX * 1.425f, Cont.guiX, Cont.guiX * 0.3f), Localization.GetText(131)))
				{
					GetOrder(1);
					CheatActivate(true);
					openMainItem = 0; openItem = 0; openOrder = true;
				}
				if (GUI.Button(new Rect(Screen.width/2 + Cont.guiX * 0.7f, Screen.height/2 - Cont.guiX * 1.425f, Cont.guiX, Cont.guiX * 0.3f), Localization.GetText(132)))
				{
					GetOrder(2);
					CheatActivate(false);
					openMainItem = 0; openItem = 0; openOrder = true;
				}
				skin.button.fontSize = (int)(20 * Cont.guiX / 100);
				// The group view is drawn only when openMainItem - 1 is a valid index into both
				// item and c.data.shop.
				if (openOrder) ShopRenderer(cOrders, false);
				else if (openMainItem == 0) ShopRenderer(item, true);
				else if (openMainItem - 1 < item.Length && openMainItem - 1 < c.data.shop.Length) ShopRenderer(item[openMainItem - 1].item, false);
			}
			else
			{
				// Cheat Sheet
				GUI.Label(new Rect(Screen.width/2 - Cont.guiX, Screen.height/2 - Cont.guiX * 1.35f, Cont.guiX * 2, Cont.guiX * 0.5f), "Cheats:");
				// Each cheat button sends its message to the Cont object.
				for (int i = 0; i < cheat.Length ; i++)
				if (GUI.Button(new Rect(Screen.width/2 - Cont.guiX, Screen.height/2 - Cont.guiX + Cont.guiX * 0.45f * i, Cont.guiX * 2, Cont.guiX * 0.4f), cheat[i].name)) c.SendMessage(cheat[i].message);
			}
			// The back button uses the Cont skin.
			GUI.skin = c.skin;
			if (GUI.Button(new Rect(Screen.width - Cont.guiX * 1.025f, Screen.height - Cont.guiX * 0.525f, Cont.guiX, Cont.guiX / 2), Localization.GetText(81))) ShopBack();
		}
	}
	
	/// <summary>
	/// True is the first top button, false the second; a wrong press restarts at 0. The sequence
	/// first, first, second, first, first, second, first, second, first, second, second reaches 11.
	/// </summary>
	public virtual void CheatActivate(bool v)
	{
		if (v && (ch == 0 || ch == 1 || ch == 3 || ch == 4 || ch == 6 || ch == 8) || !v && (ch == 2 || ch == 5 || ch == 7 || ch == 9 || ch == 10)) ch++;
		else ch = 0;
	}
	
	/// <summary>
	/// Two passes over the same filter, counting and then filling: v 1 keeps items with s, v 2
	/// items with o. Each copy is a JSON round trip of the ShopItem into a new OrderItem tagged
	/// with its 0-based group and item indices; c.data.shop[it] needs at least as many items as
	/// item[it].
	/// </summary>
	public virtual void GetOrder (int v)
	{
		int i = 0;
		for (int it = 0; it < item.Length; it++)
		for (int o = 0; o < item[it].item.Length; o++)
		if (c.data.shop[it].items[o].s && v == 1 || c.data.shop[it].items[o].o && v == 2) i++;
		if (i != 0)
		{
			cOrders = new OrderItem[i];
			i = 0;
			for (int it = 0; it < item.Length; it++)
			for (int o = 0; o < item[it].item.Length; o++)
			if (c.data.shop[it].items[o].s && v == 1 || c.data.shop[it].items[o].o && v == 2)
			{
				cOrders[i] = JsonUtility.FromJson(JsonUtility.ToJson(item[it].item[o]), typeof(OrderItem)) as OrderItem;
				cOrders[i].groupNum = it;
				cOrders[i].itemNum = o;
				i++;
			}
		}
		else cOrders = new OrderItem[0];
	}
	
	/// <summary>
	/// Steps back one level per call: open item, open group, order list, then closes the shop;
	/// while the cheat list shows, it only resets ch.
	/// </summary>
	public virtual void ShopBack ()
	{
		if (ch != 11)
		{
			if (openItem != 0)
			{
				// Leaving an item scrolls to keep it in view; an order list also clears the
				// openMainItem that ShopRenderer set from the entry.
				if (openMainItem != 0 && !openOrder) BackCurrect(openItem, item[openMainItem - 1].item.Length - 2);
				else if (openOrder) { BackCurrect(openItem, cOrders.Length - 2); openMainItem = 0; }
				openItem = 0;
			}
			else if (openMainItem != 0)
			{
				BackCurrect(openMainItem, item.Length - 2);
				openMainItem = 0;
			}
			else if (openOrder) openOrder = false;
			else c.player.Shop(false);
		}
		else ch = 0;
	}
	
	/// <summary>
	/// Closes the shop and starts c.ClothesAction as a coroutine on this component.
	/// </summary>
	public virtual void Clothes () {c.player.Shop(false); StartCoroutine(c.ClothesAction());}
	
	public virtual void BackCurrect (int v, int l)
	{
		line = v - 1;
		if (line > l) line = l;
	}
}
