/*
 * Serializable outfit entry: a name, an optional extra object and a sprite set.
 */
using UnityEngine;

[System.Serializable]
public class Clothes 
{
	public string name;
	public GameObject additional;
	public Sprite[] tex;
}
