/*
 * Serializable weather preset: textures, alpha, cloud tiling, light factor, dirMinus, speed and an
 * object; tiling and light factor default to 1.
 */
using UnityEngine;

[System.Serializable]
public class Weather : System.Object
{
    public string name;
    public string altName;
    public Texture[] tex;
    public float aChannel;
    public Vector2 tilingCloud = new Vector2(1, 1); //by default
    public float lightCoof = 1;                     //by default
    public float dirMinus;
    public Vector2 speed;
    public GameObject obj;
}
