/*
 * While the player is inside this trigger and its cAction is 1, keeps it out of the area where x
 * and z both pass the set bounds. The first Update only caches the player transform from Cont.use.
 */
using UnityEngine;

[System.Serializable]
public class PlayerBypass : MonoBehaviour
{
    public float x = -2,z = -4;

    bool stat = false;

    Transform player;

    void Update()
    {
        if (player != null)
        {
            if (stat == true)
            {
                if (player.position.z > z)
                {
                    if (player.position.x > x)
                    {
                        if (Cont.use.player.cAction == 1)
                        {
                            // The player is pushed back along the axis with the smaller overshoot.
                            // Example: bounds (-2, -4) and player at (-1.5, -3) give 1 - 0.5 > 0,
                            // so x snaps to -2.
                            if (player.position.z - z - (player.position.x - x) > 0)
                                player.position = new Vector3(x, player.position.y, player.position.z);
                            else
                                player.position = new Vector3(player.position.x, player.position.y, z);
                        }
                    }
                }
            }
        }
        else
            player = Cont.use.player.transform;
    }

    void OnTriggerEnter(Collider c)
    {
        if (c.CompareTag("Player") == true)
            stat = true;
    }

    void OnTriggerExit(Collider c)
    {
        if(c.CompareTag("Player") == true)
            stat = false;
    }
};
