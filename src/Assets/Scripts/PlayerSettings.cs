/*
 * Serializable settings record: animation clips, a position index and vector, a minimum distance
 * and GUI offsets.
 */
using UnityEngine;

[System.Serializable]
public class PlayerSetting
{
	public string name;
	public AnimationClip[] anim;
	public int pos;
	public bool once;
	public Vector3 staticPos;
	public float minDist = 2;
	public Vector2 guiCurrect;
	public float coofGShift = 1;
}
