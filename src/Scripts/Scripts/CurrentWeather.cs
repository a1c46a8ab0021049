/*
 * Serializable pairing of a weather name with an hour, defaulting to 0.
 */
using System;
using UnityEngine;

[Serializable]
public class CurrentWeather : System.Object
{
	public	string	name;
	public	int		hour = 0;
}
