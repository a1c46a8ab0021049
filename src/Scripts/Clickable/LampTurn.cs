/*
 * Switches the light and mesh to the opposite of the saved lamp flag, then stores it, waiting a
 * frame if the controller is missing.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class lampTurn : MonoBehaviour
{
	public GameObject lightObj;

	public GameObject lampMesh;

	public virtual void ObjectAnswer()
	{
		StartCoroutine_Auto(Lamp(!Cont.use.data.lamp));
	}

	public virtual IEnumerator Lamp(bool v)
	{
		lightObj.SetActive(v);
		lampMesh.SetActive(v);
		if (Cont.use == null)
		{
			yield return new WaitForEndOfFrame();
		}
		Cont.use.data.lamp = v;
	}
}
