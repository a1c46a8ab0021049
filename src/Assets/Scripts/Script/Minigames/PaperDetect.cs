using UnityEngine;

[System.Serializable]
public class PaperDetect : MonoBehaviour
{
	// Use this for initialization
	public virtual void Start() {}
	
	// Update is called once per frame
	public virtual void Update() {}

    // Столкновение с бумагой
    public virtual void OnTriggerEnter(Collider c)
    {
        // The body and collider are removed so the same paper cannot score twice.
        if (c.CompareTag("MGObject"))
        {
            Destroy((Rigidbody)c.GetComponent(typeof(Rigidbody)));
            ((BoxCollider)c.GetComponent(typeof(BoxCollider))).enabled = false;

            GameCont.use.Hit();
        }
    }
}
