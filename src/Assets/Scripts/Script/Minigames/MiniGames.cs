/*
 * Holds the minigame list together with each game's saved score, attempts and day in c.data.games,
 * and drives entering and leaving a game. UpdateStat marks a game playable and mirrors that flag
 * onto a ClickObject action. StartGames moves the camera in or out, refills attempts and, once
 * attempts run out, stamps the day and grants mood. Thrown papers call Attempt, Hit and
 * EndDropPaper; EndDropPaper either re-enables throwing or ends the game.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameClass
{
    public string name;		// Система
    public int nameNum;		// Номер
    public int aboutNum;	// Описание
    public float speed;		// Скорость
    public bool move;		// Разрешить двигаться
    public Vector3 camPos;	// Позиция камеры
    public Vector3 camRot;	// Поворот камеры
    public ClickObject bo;	// Объект для выключения
    public int[] bn;		// Номер действия
    public bool stat;		// Доступность
}

[System.Serializable]
public class GameSave
{
    public int p = 0;	// Очки
    public int a = 0;	// Попытки
    public int d = 0;	// День
}

[System.Serializable]
public partial class GameCont : MonoBehaviour
{
    [System.NonSerialized] public static GameCont use;

    public Cont c;					// Контроллер
    public int cGame = -1;			// Текущая игра
    public GameClass[] games;		// Система игр
    public GameObject[] gObjs;		// Объекты

    /// <summary>
    /// If Cont.use is not yet assigned, Start waits one end of frame and then computes availability
    /// for every game.
    /// </summary>
    public virtual IEnumerator Start()
    {
        use = this;

        if (Cont.use == null)
            yield return new WaitForEndOfFrame();

        for (int i = 0; i < games.Length; i++)
            UpdateStat(i);
    }

    public virtual void UpdateStat(int v)
    {
        if (c.data.games != null && v < c.data.games.Length && TimeCont.use.time != null)
        {
            if (c.data.games[v] == null)
                c.data.games[v] = new GameSave();

            // A game is playable if it was last finished on another day or still has attempts;
            // with d=100 on day 100 it is closed when a=0 and open when a=3.
            games[v].stat = c.data.games[v].d != TimeCont.use.time.DayOfYear || (c.data.games[v].d == TimeCont.use.time.DayOfYear && c.data.games[v].a != 0);

            if (games[v].bo != null && games[v].bn.Length > 0)
            {
                // One index addresses a top-level action and two address a nested one; any other
                // length is ignored.
                if (games[v].bn.Length == 1)
                    games[v].bo.actions[games[v].bn[0]].enabled = games[v].stat;
                else if (games[v].bn.Length == 2)
                    games[v].bo.actions[games[v].bn[0]].actions[games[v].bn[1]].enabled = games[v].stat;
            }
        }
    }

    /// <summary>
    /// Returns true when the game was entered or when leaving, and false when the game was
    /// unavailable.
    /// </summary>
    public virtual bool StartGames(int v, bool stat)
    {
        if (stat)
        {
            if (games[v].stat)
            {
                cGame = v;
                CameraCont.use.CustomPos(games[cGame].camPos, games[cGame].camRot);

                // Zero attempts marks a fresh session, which gets 10 attempts and a score reset to
                // 0.
                if (c.data.games[v].a == 0)
                {
                    c.data.games[v].a = 10;
                    c.data.games[v].p = 0;
                }

                c.helpText[0] = Localization.GetText(games[cGame].nameNum);
                c.helpText[1] = Localization.GetText(games[cGame].aboutNum);

                c.SetAction(games[v].nameNum, 0);
            }
            else c.Error(Localization.GetText(294));
        }
        else
        {
            games[cGame].move = false;

            // The day is stamped only once attempts are used up, so leaving early keeps the game
            // open today.
            if (c.data.games[v].a == 0)
            {
                c.data.games[cGame].d = TimeCont.use.time.DayOfYear;
                c.helpText[0] = Localization.GetText(games[cGame].nameNum);
                c.helpText[1] = string.Format(Localization.GetText(295), c.data.games[cGame].p + c.Space() + c.TextCase(c.data.games[cGame].p, Localization.GetArray(291, ";")), "10") + "\n" + string.Format(Localization.GetText(192), Localization.GetText(16), (c.data.games[cGame].p * 2) + "%");

                // Each hit is worth 2 mood, so 7 hits give 14, shown above as 14%.
                int pMood = c.data.games[cGame].p * 2;
                StartCoroutine(c.player.PlusStates(2, pMood));
                UpdateStat(cGame);
            }

            c.helpText[2] = string.Empty;
            // Resetting cGame to -1 stops OnGUI drawing the speed label.
            cGame = -1;
            CameraCont.use.CustomPos(Vector3.zero, Vector3.zero);
            c.SetAction(0, 0);
            DeleteMGObjects();
        }

        return cGame == v || !stat;
    }

    // Попадания
    public virtual void Hit()
    {
        c.data.games[cGame].p += 1;
        UpdatePText();
    }

    // Попытки
    public virtual void Attempt()
    {
        c.data.games[cGame].a -= 1;
        UpdatePText();
    }

    public virtual IEnumerator EndDropPaper()
    {
        // The int overload yields 10–29, so speed is 1.0–2.9, and the ventilator clip runs at
        // speed/1.5, e.g. 2.4 gives 1.6.
        games[0].speed = Random.Range(10, 30) / 10f;
        gObjs[2].GetComponent<Animation>()["ventilator"].speed = games[0].speed / 1.5f;

        // With attempts left, move is re-enabled after a frame; otherwise TrashGame(0) runs after
        // one second.
        if (c.data.games[cGame].a != 0)
        {
            yield return new WaitForEndOfFrame();
            games[0].move = true;
        }
        else
        {
            yield return new WaitForSeconds(1);
            TrashGame(0);
        }
    }

    public virtual void DeleteMGObjects()
    {
        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("MGObject");
        foreach (GameObject i in gameObjects)
            Destroy(i);
    }

    public virtual void UpdatePText()
    {
        // Builds "<b>hits</b>/attempts left", with each word inflected for its count by TextCase.
        c.helpText[2] = "<b>" + c.data.games[cGame].p + c.Space() + c.TextCase(c.data.games[cGame].p, Localization.GetArray(291, ";")) + "</b>/" +
            c.data.games[cGame].a + c.Space() + c.TextCase(c.data.games[cGame].a, Localization.GetArray(292, ";"));
    }

    public virtual void OnGUI()
    {
        // The label is drawn only while a game is active and its intro text has been dismissed.
        if (cGame != -1 && c.helpText[0] == string.Empty)
        {
            c.GUICurrent(gObjs[2].transform.position, new Vector2(-Cont.guiX * 0.25f, Cont.guiX * 0.1f));
            GUI.Label(new Rect(c.cCurrect.x, Screen.height - c.cCurrect.y, Cont.guiX * 1.65f, Cont.guiX * 0.55f), " ⇒ " + games[cGame].speed, c.TextStyle);
        }
    }
}
