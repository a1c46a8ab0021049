/// <summary>
/// Serializable bundle of per-player values, where the private limit is read and written only
/// through two overridable accessor methods.
/// </summary>
[System.Serializable]
public class PlayerState {
	public string name;
	public int nameNum;
	public string about;
	public float limitDays = 0;
	public float speedCoof = 5;
	private float limit = 0F;
	public double current = 0;
	public float coof = 1;
	public UnityEngine.Texture tex;
	public int endAction;
	
	public virtual float GetLimit () { return limit; }
	
	public virtual void SetLimit ( float v) {limit = v; }
}
