/*
 * Saved per-shop state: name, cUse and an item list that starts as an empty array.
 */
using UnityEngine;

[System.Serializable]
public class ShopSave
{
    public string name;
    public int cUse;
    public Item[] items = new Item[0];
}
