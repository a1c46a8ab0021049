/*
 * Each frame, turns this object to face its target, then subtracts the currect Euler offset. The
 * target is the Player-tagged object found at start, or the main camera when CameraRotate is set.
 */
using UnityEngine;

[System.Serializable]
public class CameraRotation : MonoBehaviour
{
    public GameObject target;

    public bool FindPlayer;
    public bool CameraRotate;

    Vector3 relativePos;
    Quaternion rotation;

    public Vector3 currect;

    public virtual void Start()
    {
        if(FindPlayer == true)
            target = GameObject.FindWithTag("Player");
    }

    public virtual void Update()
    {
        if (CameraRotate == true && Camera.main != null)
            target = Camera.main.gameObject;

        if (target != null)
        {
            relativePos = target.transform.position - transform.position;
            rotation = Quaternion.LookRotation(relativePos);
            transform.rotation = rotation;

            transform.eulerAngles -= currect;
        }
    }
};
