/*
 * Serializable holder for a single city name.
 */
using System;
using UnityEngine;

[Serializable]
public class LoadCity : System.Object
{
	public		string		city;
}
