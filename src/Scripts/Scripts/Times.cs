/*
 * Serializable time-of-day period: an hour range, lights and intensities, directional light,
 * window and GUI colors, and objects that appear.
 */
using System;
using UnityEngine;

[Serializable]
public class Times
{
	public   string     name;
	public   Light[]   lights;
	public   Vector2[] intensity;
	public   Vector2     hours;
	public	 Color    dirLight;
	public   GameObject[] objs;	//list of objects that appear
	public   Color    winColor;
	public	 Material winMaterial;
	public	 Color guiColor;
}
