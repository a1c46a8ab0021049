/*
 * Serializable clothes shop entry: name, localization number, price, donate index defaulting to
 * -1.
 */
using System;
using UnityEngine;

[Serializable]
public class ClothesShop : System.Object
{
	public	string name;
	public	int nameNum;
	public	int price;
	public	int donateNum = -1;
}
