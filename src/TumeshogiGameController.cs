/// <summary>
/// The tsume-shogi game: the problem tumeshogiData set up from kifuData, played by the user
/// against CheckmateAI, solved or failed, and the stage's progress recorded.
/// </summary>
public class TumeshogiGameController : GameMoveController
{
    /// <summary>
    /// A stage is being played (not a game against the computer).
    /// </summary>
    public static bool TumeshogiMode { get; set; }

    /// <summary>
    /// The built-in tutorial problem is being played.
    /// </summary>
    public static bool Tutorial { get; set; }

    public static int StageNumber { get; set; }
    public static TumeshogiData tumeshogiData { get; set; }
    public static KifuData kifuData { get; set; }
    public static bool RandomModeFlg { get; set; }
    public static bool DailyModeFlg { get; set; }

    /// <summary>
    /// How many daily problems have been solved today.
    /// </summary>
    public static int DailyNowTurn { get; set; }

    public static void ResetDailyTsume()
    {
        throw new System.NotImplementedException("GAP #6");
    }

    protected override void Start()
    {
        throw new System.NotImplementedException("GAP #6");
    }
}
