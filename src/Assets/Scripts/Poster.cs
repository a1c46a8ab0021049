/*
 * A poster slot whose highlight sprite fades toward colorTarget each frame. Enabled switches it
 * into active mode, where a click applies Cont.use.cPoster's picture and reports num to Cont.use;
 * while inactive, holding Fire1 on it for over a second passes its image to Cont.use.Posters.
 * OtherClick restores the saved picture.
 */
using UnityEngine;

[System.Serializable]
public class Poster : MonoBehaviour 
{
	public MeshRenderer r;
	public int num;
	public int imageNum = -1;
	public SpriteRenderer lightObj;
	public bool active;
	/// <summary>
	/// -1 means no hold in progress; otherwise the seconds held so far.
	/// </summary>
	float press = -1;
	Color colorTarget;
	
	public virtual void Update ()
	{
		lightObj.color = Color.Lerp(lightObj.color, colorTarget, Time.deltaTime * 5);
		// A hold counts only while guiStat is set and the slot shows an image; releasing the
		// button or leaving the slot resets it.
		if (!active && press >= 0 && imageNum != -1 && Cont.use.guiStat)
		{
			if (Input.GetButton("Fire1"))
			{
				press += Time.deltaTime;
				if (press > 1) {Cont.use.Posters(imageNum, true); press = -1;}
			}
			else press = -1;
		}
	}
	
	public virtual void OnMouseDown ()
	{
		if (active)
		{
			if (Cont.use.cPoster != -1)
			{
				SetTexture(Cont.use.pc.item[1].item[Cont.use.cPoster].tex);
				imageNum = Cont.use.cPoster;
			}
			colorTarget = Color.green;
			Cont.use.PosterClick(num);
		}
		else press = 0;
	}
	
	public virtual void OnMouseExit () {press = -1;}
	
	public virtual void SetTexture (Texture v)
	{
		r.enabled = v != null;
		r.material.SetTexture("_MainTex", v);
	}
	
	public virtual void ResetColor ()
	{
		colorTarget = Color.yellow;
		colorTarget.a = 0.1f;
	}
	
	public virtual void Enabled (bool v)
	{
		if (v)
		{
			lightObj.enabled = true;
			ResetColor();
			var color = lightObj.color;
			color.a = 0f;
			lightObj.color = color;
			active = true;
		}
		else
		{
			colorTarget.a = 0;
			var color = lightObj.color;
			color.a = 0f;
			lightObj.color = color;
			active = false;
		}
	}
	
	public virtual void OtherClick ()
	{
		// data.posters is 1-based with 0 meaning empty, so 3 gives item 2; a saved picture equal
		// to the current selection shows as empty.
		int i = Cont.use.data.posters[num] - 1;
		if (i == Cont.use.cPoster) i = -1;
		if (i >= 0) SetTexture(Cont.use.pc.item[1].item[i].tex);
		else
		{
			r.enabled = false;
			r.material.SetTexture("_MainTex", null);
		}
		imageNum = i;
		ResetColor();
	}
}
