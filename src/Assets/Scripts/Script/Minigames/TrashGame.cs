using UnityEngine;

// The part of GameCont that starts and ends a mini-game
public partial class GameCont
{
    // Запуск или окончание игры
    public virtual void TrashGame(int v)
    {
        bool start = cGame == -1;

        if (StartGames(v, start) && start)
            games[v].move = true;

        for (int i = 0; i < gObjs.Length; i++)
            gObjs[i].SetActive(cGame == v);
    }
}
