/// <summary>
/// Sends this side's state and moves to the opponent of the online game.
/// </summary>
public static class NetworkPlayer
{
    public static void SetReady(bool ready)
    {
        throw new System.NotImplementedException("GAP #9");
    }

    public static void SetRetry(bool retry)
    {
        throw new System.NotImplementedException("GAP #9");
    }

    public static void SetUserName(string name)
    {
        throw new System.NotImplementedException("GAP #9");
    }

    /// <summary>
    /// The profile fields OnlineGameController joins for the opponent.
    /// </summary>
    public static void SetOtherData(string data)
    {
        throw new System.NotImplementedException("GAP #9");
    }

    public static void SetEnemyRank(int rank)
    {
        throw new System.NotImplementedException("GAP #9");
    }

    public static void SetEnemyForceResult(int result)
    {
        throw new System.NotImplementedException("GAP #9");
    }

    public static void SetGreeting(int greeting)
    {
        throw new System.NotImplementedException("GAP #9");
    }

    public static void SetIncreaseTime(int time)
    {
        throw new System.NotImplementedException("GAP #9");
    }

    public static void SetMove(GameProgram.Te te, int time, bool myTurn)
    {
        throw new System.NotImplementedException("GAP #9");
    }

    /// <summary>
    /// The square (or hand slot when isHand is 1) this side selected, shown on the opponent's board.
    /// </summary>
    public static void SetEnemyKomaSelect(int isHand, int dan, int suji)
    {
        throw new System.NotImplementedException("GAP #9");
    }

    public static void Resign()
    {
        // Offline (no matched game) there is no opponent to tell.
        if (!NetworkManagerCustom.IsMatching)
        {
            return;
        }
        throw new System.NotImplementedException("GAP #9");
    }
}
