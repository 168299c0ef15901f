/// <summary>
/// Sends this side's state and moves to the opponent of the online game.
/// </summary>
public static class NetworkPlayer
{
    public static void SetReady(bool ready)
    {
        NetworkManagerCustom.ready = ready;
        NetworkManagerCustom.Send("ready", ready ? 1 : 0);
    }

    public static void SetRetry(bool retry)
    {
        NetworkManagerCustom.retry = retry;
        NetworkManagerCustom.Send("retry", retry ? 1 : 0);
    }

    public static void SetUserName(string name)
    {
        NetworkManagerCustom.Send("name", name);
    }

    /// <summary>
    /// The profile fields OnlineGameController joins for the opponent.
    /// </summary>
    public static void SetOtherData(string data)
    {
        NetworkManagerCustom.Send("other", data);
    }

    public static void SetEnemyRank(int rank)
    {
        NetworkManagerCustom.Send("rank", rank);
    }

    public static void SetEnemyForceResult(int result)
    {
        NetworkManagerCustom.Send("force", result);
    }

    public static void SetGreeting(int greeting)
    {
        NetworkManagerCustom.Send("greeting", greeting);
    }

    public static void SetIncreaseTime(int time)
    {
        NetworkManagerCustom.Send("time", time);
    }

    public static void SetMove(GameProgram.Te te, int time, bool myTurn)
    {
        // Called for the opponent's moves too, as they land: only this side's own moves are sent.
        if (!myTurn)
        {
            return;
        }
        NetworkManagerCustom.Send("move", te._from.dan + "," + te._from.suji + "," + te._to.dan + "," + te._to.suji + "," + (int)te.koma + "," + (te.promote ? 1 : 0));
    }

    /// <summary>
    /// The square (or hand slot when isHand is 1) this side selected, shown on the opponent's board.
    /// </summary>
    public static void SetEnemyKomaSelect(int isHand, int dan, int suji)
    {
        NetworkManagerCustom.Send("select", isHand + "," + dan + "," + suji);
    }

    public static void Resign()
    {
        // Offline (no matched game) there is no opponent to tell.
        if (!NetworkManagerCustom.IsMatching)
        {
            return;
        }
        NetworkManagerCustom.Send("resign", 1);
    }
}
