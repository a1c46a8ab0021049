/*
 * Copies the player's x scale onto this object each frame, keeping its own y and z.
 */
using UnityEngine;

[System.Serializable]
public class PlayerTitle : MonoBehaviour
{
    public Transform player;

    void Start()
    {}

    void Update()
    {
        transform.localScale = new Vector3(player.localScale.x, transform.localScale.y, transform.localScale.z);
    }
};
