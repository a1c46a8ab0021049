/*
 * Shows a figure sprite picked by index from Cont.use.figureSprites, -1 meaning none, with a
 * one-step undo: SetFigure saves the prior index, CancelFigure restores it and ResetOld commits
 * the current one. CameraRotation runs only while a sprite shows.
 */
using UnityEngine;

[System.Serializable]
public class Figure : MonoBehaviour
{
	public int num = -1;
	public SpriteRenderer r;
	public CameraRotation cm;
	int oldFigure = -1;
	
	public virtual void SetFigure (int v)
	{
		oldFigure = num;
		if (v != -1) r.sprite = Cont.use.figureSprites[v];
		else r.sprite = null;
		cm.enabled = r.sprite != null;
		num = v;
	}
	
	public virtual void CancelFigure (int v)
	{
		if (oldFigure != -1 && oldFigure != v)
		{
			r.sprite = Cont.use.figureSprites[oldFigure];
			num = oldFigure;
		}
		else
		{
			r.sprite = null;
			num = -1;
		}
		cm.enabled = r.sprite != null;
	}
	
	public virtual void ResetOld () {oldFigure = num;}
}
