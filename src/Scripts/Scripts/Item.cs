using System;
using UnityEngine;

/// <summary>
/// Used both as the saved food entry and as each saved shop item.
/// </summary>
[Serializable]
public class Item : System.Object
{
	public bool s;
	public bool o;	//Selected and Opened
	public double t;
}
