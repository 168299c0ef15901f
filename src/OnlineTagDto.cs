using System;

/// <summary>
/// A tag put on a move of an online game, with its owner and the two players; the fields are
/// named as the server's keys.
/// </summary>
[Serializable]
public class OnlineTagDto
{
    public int id;
    public int platform;
    public int order_id;
    public string play_id;
    public string owner_id;
    public string owner_rank;
    public string name;
    public string player1_name;
    public string player1_rank;
    public string player2_name;
    public string player2_rank;
    public int tag_trun;
    public string tag_process;
    public string tag_comment;
    public int like_count;
    public string update_datetime;
}
