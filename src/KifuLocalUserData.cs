/// <summary>
/// Carries one saved-game record as public fields, filled by the full constructor, by a shorter
/// eight-value one, or field by field after the parameterless one.
/// </summary>
public class KifuLocalUserData
{
    public int id;//:14,
    public string generateId;//:"aaa",
    public string kifu;//:"棋譜じゃ棋譜じゃ",
    public int level;//:1,
    public int result;//:1,
    public int playType;//:1,
    public int time;//:300,
    public int count;//:93,
    public int order;//:1,
    public int unique;//:1,
    public int outeCount;//:15,
    public string appVer;//:"0.0.0",
    public int int01;//:11,
    public int int02;//:12,
    public int int03;//:13,
    public string string01;//:"04",
    public string string02;//:"05",
    public string string03;//:"06",
    public string insertDatetime;//:"2014-01-01 12:00:00",
    public string insertDate;	//"2015-10-10"
    public int teai;

    /// <summary>
    /// Leaves every field at its default: 0 for numbers, null for strings.
    /// </summary>
    public KifuLocalUserData() { }

    /// <summary>
    /// Copies every argument into the field of the same name; _teai is optional, so callers that
    /// omit it get 0 in teai.
    /// </summary>
    public KifuLocalUserData(int id, string generateId, string kifu, int level, int result, int playType, int time, int count, int order, int unique,
    int outeCount, string appVer, int int01, int int02, int int03, string string01, string string02, string string03, string insertDatetime,string insertDate,int _teai = 0)
    {
        this.id = id;
        this.generateId = generateId;
        this.kifu = kifu;
        this.level = level;
        this.result = result;
        this.playType = playType;
        this.time = time;
        this.count = count;
        this.order = order;
        this.unique = unique;
        this.outeCount = outeCount;
        this.appVer = appVer;
        this.int01 = int01;
        this.int02 = int02;
        this.int03 = int03;
        this.string01 = string01;
        this.string02 = string02;
        this.string03 = string03;
        this.insertDatetime = insertDatetime;
		this.insertDate = insertDate;
		this.teai = _teai;
    }

    /// <summary>
    /// Sets only id, kifu, playType, count, int01 and the three strings; every other field keeps
    /// its default, for example level 0, teai 0 and insertDatetime null.
    /// </summary>
    public KifuLocalUserData(int id,string kifu,int playType,int count,int int01,string string01,string string02,string string03)
    {
        this.id = id;
        this.kifu = kifu;
        this.playType = playType;
        this.count = count;
        this.int01 = int01;
        this.string01 = string01;
        this.string02 = string02;
        this.string03 = string03;
    }

    public void Init()
    {
        
    }
}
