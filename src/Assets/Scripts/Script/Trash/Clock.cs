/*
 * Each frame, sets three hand objects from TimeCont seconds since midnight, each offset by 90
 * degrees. The hour hand turns t/120 degrees (two turns a day), the minute hand t/10 and the
 * second hand t*6 plus 6 per timer unit. At 03:00:00, t=10800, so the hour hand reads 180 and the
 * minute hand 1170. Clicking shows the padded time.
 */
using UnityEngine;

[System.Serializable]
public class clock : MonoBehaviour
{
	public GameObject[] obj;	// Деталь циферблата
	public double time;
	public Texture earth;
	float secondTarget;

	public virtual void Start()
	{
		// On day 112 of the year, the face swaps to the earth texture.
		if (TimeCont.use.time.DayOfYear == 112)
			((MeshRenderer)GetComponent(typeof(MeshRenderer))).material.SetTexture("_MainTex", earth);
	}
	
	public virtual void Update()
    {
        // Устанавливаем стрелки в положение
        time = TimeCont.use.time.Hour * 60 * 60 + TimeCont.use.time.Minute * 60 + TimeCont.use.time.Second;

		double h = time / 120 + 90;
        Vector3 r = obj[0].transform.eulerAngles;
        r.z = (float)h;
        obj[0].transform.eulerAngles = r;

		double m = time / 10 + 90;
        Vector3 s = obj[1].transform.eulerAngles;
        s.z = (float)m;
        obj[1].transform.eulerAngles = s;
		
		double c = time * 6 + 90 + TimeCont.use.timer * 6;
        Vector3 v = obj[2].transform.eulerAngles;
        v.z = (float)c;
        obj[2].transform.eulerAngles = v;
	}

	// Нажатие на часы
	public virtual void OnMouseDown()
	{
		// Clicks are ignored while Cont.use.blockButton is set.
		if (!Cont.use.blockButton)
		{
			StartCoroutine(Cont.use.ResetText(1));
			Cont.use.helpText[0] = Localization.GetText(63);
			Cont.use.helpText[1] = Localization.GetText(64) + Cont.use.Space() + ZeroTime(TimeCont.use.time.Hour) + ":" + ZeroTime(TimeCont.use.time.Minute) + ":" + ZeroTime(TimeCont.use.time.Second);

			if (TimeCont.use.time.DayOfYear == 112 && Localization.use.saveName == "Русский")
				Cont.use.helpText[1] += "\nС Днем Земли!";
		}
	}

	public virtual string ZeroTime(int v)
	{
		// Pads single digits, so 7 becomes "07".
		return v >= 10 ? v.ToString() : "0" + v;
	}
}
