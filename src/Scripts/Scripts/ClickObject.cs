/*
 * Turns a click on a scene object into a walk of the player, a started action, or a nested action
 * menu drawn with immediate-mode GUI. Click chooses between walking and calling ObjectAnswer,
 * which opens the menu when the player is within maxDist. GUIStat sets the menu flag and target
 * alpha, and Update fades colorA toward it and closes the menu once the player leaves range. OnGUI
 * draws up to three nested lists, whose open indices are set by NextList and reset by GUIStat. The
 * lists share layout state through c.cCurrect, whose y each render shifts and then restores.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ClickObject : MonoBehaviour
{
	public   string                       objName;
	public   int                        objNameNum;
	public   bool                           plane;
	public   bool                              go= true;      //walk or not?
	public   int                        actionNum;
	public   int                  ignoreActionNum;      //ignore the perfomance of the action
	public   float                         maxDist;
	public   Vector3                  customTarget;
	public   float                            guiX;
	public   int                        nootropNum;
	public   MainActions[]                 actions;
	public   Cont c;
	public   bool                       limitBorder;   //do not allow the interface to fall behind the left border of the screen
	public   Vector3              customGUIPosition;
	
	private  bool                             menu;
	private  bool                            tMenu;
	private  float                          colorA;
	private  float                         tColorA;
	/// <summary>
	/// -1 means no first-level submenu is open; otherwise it indexes actions.
	/// </summary>
	private  int                      cChildAction = -1;
	/// <summary>
	/// -1 means no second-level submenu is open; otherwise it indexes the children of
	/// actions[cChildAction].
	/// </summary>
	private  int                     cChildAction2 = -1;
	private  float                          targetX;
	/// <summary>
	/// True only while OnGUI renders the top-level list, so speed buttons appear in that list
	/// alone.
	/// </summary>
	private  bool                      speedRenderer;
	
	public virtual void Update()
	{
		// Displaces the gui relative to the current character movement and gui's position
		if (targetX != 0)
			c.player.playerSettings[actionNum].guiCurrect.x = Mathf.MoveTowards(c.player.playerSettings[actionNum].guiCurrect.x,
			                                                                           targetX, Time.deltaTime*5);
		// Updates the alpha on the gui
		if (menu)
		{
			// Converts the bool to 1 or 0, so the menu fades in when opened and out when closed,
			// at 5 alpha per second (a 0.2 s fade).
			tColorA = System.Convert.ToInt32(tMenu);
			colorA = Mathf.MoveTowards(colorA, tColorA, Time.deltaTime*5);
			
			// The range check runs only while the menu is up; GUIStat(false, false) also hides the
			// shared GUI.
			if (!CheckDist())
				StartCoroutine(GUIStat(false, false));
		}
	}

	/// <summary>
	/// Performs the currect action on the gameobject if it meets certain requirements.
	/// </summary>
	public virtual void Click(Vector3 v)
	{
		// The nested ifs need this component enabled and a player action other than
		// ignoreActionNum, where 0 means nothing is ignored.
		if (enabled)
		// Check if the player is not performing action and if there is an action currently selected.
		if (c.player.cAction != ignoreActionNum || ignoreActionNum == 0)
		{
			// Closes all click objects used for displaying the gui for the player.
			Cont.use.CloseAllClickObjects();
			
			// Checks to make sure the player isn't already performing the given action or that the action is 0.
			if (c.player.cAction != actionNum || actionNum == 0)
			{
				// The If statment checks for 'plane' which is a collider that can be clicked on to walk to that desinated location.
				// 'go' is to check if the Player should go or not.
				if ((plane || customTarget != Vector3.zero) && go)
				{
					// Checks if a custom target is assigned.
					if (customTarget != Vector3.zero) v = customTarget;
					
					// Clamps the x coordinate within the world bounds.
					if (!(v.x <= 4)) v.x = 4;
					else if (!(v.x >= -4)) v.x = -4;
					
					// Sets the player's destination to walk to relative to the location of the current item.
					c.player.Go(v, gameObject);
				} else if (!go) SendMessage("ObjectAnswer");
				// Finally, performs the desired action if conditions of an action are met.
				if (actionNum != 0) StartCoroutine(c.player.Action(actionNum, gameObject));
			} else SendMessage("ObjectAnswer");
		}
	}

	// GUI function for performing actions
	public virtual void ObjectAnswer()
	{
		// With an empty actions array nothing is shown.
		if (actions.Length > 0)
		{
			// Displays the GUI with an animation.
			if (!c.player.guiStat && customGUIPosition == Vector3.zero && go)
				StartCoroutine(c.GUIStat(true));
			
			// Checks to see if character is within the given range or not.
			if (!menu || go)
			{
				// Opens with v2 true, so GUIStat leaves the shared GUI as it is rather than hiding
				// it.
				if (CheckDist())
					StartCoroutine(GUIStat(true, true));
			} else StartCoroutine(GUIStat(false, false));
		}
	}

	/// <summary>
	/// Check if the player is within range of the object for interaction with GUI.
	/// </summary>
	/// <returns><c>true</c>, if the player dist to the object is acceptable, <c>false</c> otherwise.</returns>
	public virtual bool CheckDist()
	{
		// A maxDist of 0 turns the check off; a negative value makes the object never in range.
		if (maxDist != 0)
		{
			// The bound is exclusive: with maxDist 2, a distance of exactly 2 returns false.
			if (!(maxDist > 0) || Vector3.Distance(transform.position, Cont.use.player.transform.position) >= maxDist) {
				return false;
			}
			else return true;
		} return true;
	}
	
	/// <summary>
	/// Draws only while this menu is active and the shared GUI is on, and closes the menu once the
	/// player runs an action other than actionNum.
	/// </summary>
	public virtual void OnGUI()
	{
		if (menu && c.guiStat)
		{
			GUI.skin = c.skin;
			if (c.player.cAction == actionNum || actionNum == 0)
			{
				if (customGUIPosition != Vector3.zero)
					c.GUICurrent(customGUIPosition, Vector2.zero);
				else
					c.player.GUICurrent();
				
				// Keeps the menu from starting left of the screen edge unless the camera is
				// scrolling.
				if (limitBorder  && !CameraCont.use.scrollStat && !(c.cCurrect.x >= 0))
					c.cCurrect.x = 0;
				
				// nootropNum is 1-based: 3 marks actions[2] for the speed buttons, and 0 marks
				// none.
				speedRenderer = !(nootropNum == 0);
				// A nonzero objNameNum replaces objName with localized text on every GUI pass.
				if (objNameNum != 0)
					objName = Localization.GetText(objNameNum);
				RenderSelectAction(actions, objName, false);
				speedRenderer = false;
				
				if (guiX!=0 && cChildAction==-1)
					targetX = guiX;
				
				if (cChildAction != -1)
				{
					if (actions[cChildAction].guiX!=0) targetX = actions[cChildAction].guiX;
					// a is the open entry's row shifted by its childActionYSide; b is true when a
					// is below 2 and a plus the child count is above -2. Example: cChildAction 1,
					// side 0, three children gives a 1, b true, customGUI 2; cChildAction 2 gives
					// customGUI 1.
					int a = cChildAction + actions[cChildAction].childActionYSide;
					bool b = (a + actions[cChildAction].actions.Length > -2 && a < 2);
					if (b)
						c.customGUI = 2;
					else c.customGUI = 1;
					
					// The sign of the current action's coofGShift picks the side submenus open on:
					// positive moves two guiX right, zero or negative two guiX left.
					if (!(c.player.playerSettings[c.player.cAction].coofGShift <= 0))
						c.cCurrect.x += Cont.guiX*2;
					else c.cCurrect.x -= Cont.guiX*2;
					
					// Moves y down to the opened entry's row, then by childActionYSide rows, so
					// the submenu lines up with that entry.
					AddYCCurrect(actions, cChildAction);
					c.cCurrect.y += actions[cChildAction].childActionYSide*Cont.guiX*0.525f;
					
					RenderSelectAction(actions[cChildAction].actions,
					                   Localization.GetText(actions[cChildAction].nameNum),
					                   actions[cChildAction].childActionYSide != 0);
					
					if (cChildAction2 != -1)
					{
						if (actions[cChildAction].actions[cChildAction2].guiX!=0) targetX = actions[cChildAction].actions[cChildAction2].guiX;
						// a accumulates: the second level adds the selected child's row, its
						// childActionYSide and one, and customGUI reaches 3 only when both span
						// checks pass.
						a += cChildAction2 + actions[cChildAction].actions[cChildAction2].childActionYSide + 1;
						if (b)
						{
							if (a + actions[cChildAction].actions[cChildAction2].actions.Length > -2 && a < 2)
								c.customGUI = 3;
							else c.customGUI = 2;
						}
						
						if (!(c.player.playerSettings[c.player.cAction].coofGShift <= 0))
							c.cCurrect.x += Cont.guiX*2;
						else c.cCurrect.x -= Cont.guiX*2;
						
						AddYCCurrect(actions[cChildAction].actions, cChildAction2);
						c.cCurrect.y += actions[cChildAction].actions[cChildAction2].childActionYSide*Cont.guiX*0.525f;
						
						RenderSelectAction(actions[cChildAction].actions[cChildAction2].actions,
						                   Localization.GetText(actions[cChildAction].actions[cChildAction2].nameNum),
						                   actions[cChildAction].actions[cChildAction2].childActionYSide != 0);
					}
				}
			}
			else StartCoroutine(GUIStat(false, false));
		}
	}
	/// <summary>
	/// Draws one list window at c.cCurrect with a button row per visible entry, skipping lists that
	/// lie wholly off screen horizontally. Pressing a name runs Action; the small side button opens
	/// a submenu or shows help text.
	/// </summary>
	public virtual void RenderSelectAction(ObjectAction[] v, string title, bool ySideStat)
	{
		int i;
		// Counts the title row plus entries, then drops hidden ones. Example: 4 entries with 1
		// hidden gives length 4 and a window 4*0.55*guiX tall.
		int length = v.Length+1;

		// Skips the list when its left edge is at or past the screen width, or its right edge,
		// 1.65*guiX further, is at or left of 0.
		if (!(c.cCurrect.x >= Screen.width) && !(c.cCurrect.x + Cont.guiX*1.65f <= 0))
		{
			for (i=0;i<v.Length;i++)
				if (v[i].hide) length--;
			c.RenderWindow(c.cCurrect, new Vector2(Cont.guiX*1.65f, Cont.guiX*length*0.55f), colorA, title + ":");
			
			float interval = 0;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, colorA);
			for (i=0;i<v.Length;i++)
				if (!v[i].hide)
			{
				c.cCurrect.y += Cont.guiX*0.525f;
				// coof is a local copy whose sign is flipped for vertical or nested rows to choose
				// the arrow direction and side.
				float coof = c.player.playerSettings[c.player.cAction].coofGShift;
				if (v[i].enabled || v[i].nextSelect > 0)
				{
					// nextsel marks the entry whose submenu is open at its level; selected marks
					// the entry matching the player's cAction2, and num 0 is never selected.
					bool nextsel = ((v[i].nextSelect == 1 && cChildAction == i) || (v[i].nextSelect == 2 && cChildAction2 == i));
					bool selected = (c.player.cAction2 == v[i].num && v[i].num != 0);
					
					if (selected || nextsel)
					{
						if (selected)
						{
							// Selected entries turn green, becoming (0.2, 0.85, 0.2) when they
							// also open a submenu.
							GUI.skin.button.normal.textColor = new Color(0.1f, 0.9f, 0.1f, 1);
							if (v[i].nextSelect != 0) GUI.skin.button.normal.textColor -= new Color(-0.1f, 0.05f, -0.1f, 0);
							if (!nextsel)
								if (ySideStat) coof *= -1;

						} else GUI.skin.button.normal.textColor = Color.white;
						
						if (selected || nextsel)
						{
							Texture arrow = null;
							if (!nextsel)
							{
								// A selected plain entry gets texture 1 or 2 by the sign of coof;
								// an entry with an open submenu gets texture 5 or 4 and flips
								// coof, which is flipped back after drawing.
								if (v[i].nextSelect == 0)
									if (!(coof >= 0)) arrow = c.guiTex[1];
									else arrow = c.guiTex[2];
							} else
							{
								if(!(coof >= 0)) arrow = c.guiTex[5];
								else arrow = c.guiTex[4];
								coof *= -1;
							}
							
							if (arrow != null)
							{
								Rect arrowRect = new Rect();
								
								// When c.cTime is 0 the arrow is darkened and its alpha raised by
								// half.
								if (c.cTime == 0) GUI.color = new Color(0.2f, 0.2f, 0.2f, GUI.color.a*1.5f);
								
								if (v[i].childActionYSide == 0) arrowRect = new Rect(c.cCurrect.x + Cont.guiX*0.65f - Cont.guiX*coof,
						                   		c.cCurrect.y -Cont.guiX*0.025f, Cont.guiX*0.4f, Cont.guiX*0.4f);
								else
								{
									// For a submenu opening above or below, ySide and plus turn
									// the signed offset into a tile count and step direction;
									// leftShift nudges the pieces when coof is negative.
									float leftShift = 0;
									int plus = -1;
									int ySide = v[i].childActionYSide;
									if (!(coof >= 0)) leftShift = 0.1f;
									if (ySide < 0)
									{
										ySide *= -1;
										plus=1;
									}
									arrowRect = new Rect(c.cCurrect.x + Cont.guiX*(0.65f+leftShift) - Cont.guiX*coof,
											c.cCurrect.y -Cont.guiX*0.025f + v[i].childActionYSide*Cont.guiX*0.525f,
											Cont.guiX*0.3f, Cont.guiX*0.4f);
									
									// Example: childActionYSide -2 gives ySide 2 and plus 1, so
									// tiles sit at row offsets -2 and -1; +2 gives plus -1 and
									// offsets 1 and 0.
									for (int index=0;index < ySide; index++)
										GUI.DrawTexture(new Rect(c.cCurrect.x + Cont.guiX*(0.665f-leftShift*1.4f) - Cont.guiX*coof,
												c.cCurrect.y +Cont.guiX*0.175f + (v[i].childActionYSide+(plus-1)*0.5f+index*plus)*Cont.guiX*0.525f,
												Cont.guiX*0.525f, Cont.guiX*0.525f), c.guiTex[18]);
									
									GUI.DrawTexture(new Rect(c.cCurrect.x + Cont.guiX*(0.93f-leftShift*3) - Cont.guiX*coof,
										c.cCurrect.y -Cont.guiX*0.082f, Cont.guiX*0.15f, Cont.guiX*0.5f), c.guiTex[19]);
								}
								GUI.DrawTexture(arrowRect, arrow);
								
								GUI.color = new Color(1, 1, 1, GUI.color.a);
							}
							if (nextsel) coof *= -1;
						}
					} else if (v[i].num == 0) GUI.skin.button.normal.textColor = v[i].textColor;
					else GUI.skin.button.normal.textColor = Color.white;
				} else GUI.skin.button.normal.textColor = new Color(0.7f, 0.7f, 0.7f);
				
				// Every row's text color is then scaled by the shared c.currectColor tint.
				GUI.skin.button.normal.textColor = GUI.skin.button.normal.textColor*c.currectColor;
				
				if (v[i].aboutNum!=0) 
					v[i].about = Localization.GetText(v[i].aboutNum);
				// Rows with no help text and no submenu get a wider name button, 1.45*guiX, since
				// no side button is drawn.
				if (v[i].about == string.Empty && v[i].nextSelect==0) interval = 1.45f;
				else {
					interval = 1.15f;
					string text;
					// Submenu entries show > when coof is positive and < otherwise; other entries
					// show ?.
					if (v[i].nextSelect > 0)
						if (!(coof <= 0))
							text = ">";
						else text = "<";
					else text = "?";
					
					if (GUI.Button(new Rect(c.cCurrect.x + Cont.guiX*1.25f, c.cCurrect.y -Cont.guiX*0.025f, Cont.guiX*0.3f, Cont.guiX*0.5f), text))
					{
						StartCoroutine(c.ButtonClick());
						
						// When the entry opens no submenu, its name and help go to c.helpText, and
						// the marked speed entry also creates speed buttons while speedTime is not
						// positive.
						if (!NextList(v[i], i)) {
							c.helpText[0] = Localization.GetText(v[i].nameNum);
							c.helpText[1] = v[i].about;
							
							if (speedRenderer && nootropNum-1 == i && !(c.data.speedTime > 0)) c.CreateSpeedButtons();
						}
					}
				}
				
				if (GUI.Button(new Rect(c.cCurrect.x + Cont.guiX*0.1f,c.cCurrect.y -Cont.guiX*0.025f, Cont.guiX*interval, Cont.guiX*0.5f), Localization.GetText(v[i].nameNum)))
					Action(v[i], i);
				
				if (speedRenderer && nootropNum-1 == i)
				{
					c.DoubleButton(new Vector2(c.cCurrect.x + Cont.guiX*1.6f, c.cCurrect.y));
					GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, colorA);
				}
			}
			
			// Undoes the per-row y advance, returning cCurrect.y to the title row for the caller.
			c.cCurrect.y -= Cont.guiX*0.525f*(length-1);
		
			GUI.skin.button.normal.textColor = Color.white;
			if (c.cTime == 1) GUI.skin.button.normal.textColor *= new Color(0.75f, 0.75f, 0.75f);
			
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
		}
	}

	/// <summary>
	/// Adds one row height per visible entry from index 0 through limit, or nothing if limit is out
	/// of range. Example: limit 2 with entry 1 hidden adds two rows.
	/// </summary>
	public virtual void AddYCCurrect(Action[] v, int limit)
	{
		for (int i=0;i<=limit;i++) if (v.Length>limit && !v[i].hide) c.cCurrect.y += Cont.guiX*0.525f;
	}
	
	/// <summary>
	/// Sends the named message with n as its argument, or with true when n is -1.
	/// </summary>
	public virtual void Message(GameObject g, string v, int n)
	{
		if (n != -1) g.SendMessage(v, n);
		else g.SendMessage(v, true);
	}
	
	/// <summary>
	/// Handles a press on an entry name: opens its submenu if it has one, else closes the menu
	/// while keeping the shared GUI; then it may disable the player's action and send the entry's
	/// messages.
	/// </summary>
	public virtual void Action(ObjectAction v, int i)
	{
		StartCoroutine(c.ButtonClick());
		
		if (!NextList(v, i)) StartCoroutine(GUIStat(false, true));

		if (v.disableAction) c.player.DisableAction();
		
		if (v.message != string.Empty) Message(v.controller, v.message, v.messageNum);
		if (v.messageHimself != string.Empty) Message(gameObject, v.messageHimself, -1);
	}
	
	/// <summary>
	/// Only enabled entries with nextSelect 1 or 2 open submenus, and opening a first-level one
	/// clears the second level. Returns false otherwise, so callers treat the entry as a plain
	/// action.
	/// </summary>
	public virtual bool NextList(ObjectAction v, int i)
	{
		if (v.nextSelect == 1 && v.enabled)
		{
			cChildAction = i;
			cChildAction2 = -1;
			return true;
		} else if (v.nextSelect == 2 && v.enabled)
		{
			cChildAction2 = i;
			return true;
		} else return false;
	}
	/// <summary>
	/// Resets selections and starts the fade toward v; menu is set first so Update keeps fading
	/// even when closing. On close it waits until colorA reaches 0 before clearing menu, and unless
	/// v2 is true the shared GUI is then hidden. customGUI changes only when no custom position is
	/// set.
	/// </summary>
	public virtual IEnumerator GUIStat(bool v, bool v2)
	{
		menu = true;
		if (customGUIPosition == Vector3.zero)
			c.customGUI = 1;
		tMenu = v;
		targetX = guiX;
		cChildAction = -1;
		cChildAction2 = -1;
		
		if (!v)
		{
			while(colorA != 0)
				yield return new WaitForEndOfFrame();
			menu = false;
			if (customGUIPosition == Vector3.zero)
				c.customGUI = 0;
		}
		
		if (!v2 && customGUIPosition == Vector3.zero)
			StartCoroutine(c.GUIStat(false));
	}
	/// <summary>
	/// Also true while a closing menu is still fading out.
	/// </summary>
	public virtual bool MenuStat()
	{
		return menu;
	}
}
