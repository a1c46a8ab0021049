/*
 * Two menu entry levels extending Action, each with a submenu of the next level down.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuAction : Action
{
	public	MenuAction2[] submenu;
}

[Serializable]
public class MenuAction2 : Action
{
	public	Action[] submenu;
}
