/*
 * SetClothes(v) copies outfit v's sprites into the renderers at the same index, up to the shorter
 * array and skipping nulls, then activates only outfit v's additional object.
 */
using UnityEngine;

[System.Serializable]
public class PlayerPos 
{
	public string name;
	public GameObject @object;
	public SpriteRenderer[] sprites;
	public Clothes[] clothes;
	
	public virtual void SetClothes (int v)
	{
		for (int i = 0; i < sprites.Length && i < clothes[v].tex.Length; i++)
		if (sprites[i] != null && clothes[v].tex[i] != null) sprites[i].sprite = clothes[v].tex[i];
		for (int i = 0; i < clothes.Length; i++)
		if (clothes[i].additional != null) clothes[i].additional.SetActive(i == v);
	}
}
