/*
 * Loads the problem sets for four difficulty tiers from text resources once, when the object is
 * constructed, and hands the active tier to callers. LoadStage parses each resource into two
 * parallel arrays: the problem data and a category number for each line. DifficulteChange copies
 * the tier picked by the static StageSelectManager.NowDifficulty into stageData, so STAGE_MAX and
 * any index into stageData follow the last selected tier. GetStageDirect and GetCategoryDirect
 * instead read a tier by argument and leave stageData alone. TacticsGameSetting keeps two player
 * options in PlayerPrefs rather than in fields, so every get reads the stored value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class StageManager{
    /// <summary>
    /// Each tier array is filled once by the constructor. Assigning it to stageData or returning it
    /// from GetStageDirect hands out the same array reference, not a copy.
    /// </summary>
    private TumeshogiData[] stageDataEasy;
    private TumeshogiData[] stageDataNormal;
    private TumeshogiData[] stageDataHard;
    private TumeshogiData[] stageDataMaster;

    /// <summary>
    /// Category arrays run parallel to the tier arrays: stageCategoryEasy[i] belongs to
    /// stageDataEasy[i].
    /// </summary>
    private int[] stageCategoryEasy;
    private int[] stageCategoryNormal;
    private int[] stageCategoryHard;

    /// <summary>
    /// Fills the tiers from the stage files Resources/Tsume/Easy..Master, one problem a line:
    /// id,startTurn,te_num,category,kifu.
    /// </summary>
    public StageManager(){
        this.stageDataEasy = LoadStage("Easy", out this.stageCategoryEasy);
        this.stageDataNormal = LoadStage("Normal", out this.stageCategoryNormal);
        this.stageDataHard = LoadStage("Hard", out this.stageCategoryHard);
        int[] masterCategory;
        this.stageDataMaster = LoadStage("Master", out masterCategory);
    }

    private static TumeshogiData[] LoadStage(string difficulty, out int[] category){
        // Splitting on '\n' with RemoveEmptyEntries drops blank lines, so a trailing newline adds
        // no problem. A '\r' from CRLF files stays on each line until the Trim below. A missing
        // resource or a malformed line throws during construction.
        string[] lines = Resources.Load<TextAsset>("Tsume/" + difficulty).text.Split(new char[]{'\n'}, System.StringSplitOptions.RemoveEmptyEntries);
        TumeshogiData[] stages = new TumeshogiData[lines.Length];
        category = new int[lines.Length];
        for(int i = 0;i < lines.Length;i++){
            string[] data = lines[i].Trim().Split(',');
            // Fields are read by position: columns 0, 1, 2 and 4 go to the TumeshogiData
            // constructor and column 3 goes to the category array. A line with fewer than five
            // comma-separated columns throws IndexOutOfRangeException.
            stages[i] = new TumeshogiData(int.Parse(data[0]), int.Parse(data[1]), int.Parse(data[2]), data[4]);
            category[i] = int.Parse(data[3]);
        }
        return stages;
    }
    
    /// <summary>
    /// Counts the tier currently held in stageData, so its value changes after each
    /// DifficulteChange. The page arithmetic in StageSelectManager is built on it.
    /// </summary>
    public int STAGE_MAX{
        get {
            return this.stageData.Length;
        }
    }

    public void DifficulteChange(){
        // Reads the static difficulty rather than a parameter, so
        // StageSelectManager.DifficultChange sets NowDifficulty before calling this. A value
        // outside the four cases leaves stageData unchanged.
        switch (StageSelectManager.NowDifficulty)
        {
            case StageSelectManager.Difficulty.Easy:
                this.stageData = this.stageDataEasy;
                break;
            case StageSelectManager.Difficulty.Normal:
                this.stageData = this.stageDataNormal;
                break;
            case StageSelectManager.Difficulty.Hard:
                this.stageData = this.stageDataHard;
                break;
            case StageSelectManager.Difficulty.Master:
                this.stageData = this.stageDataMaster;
                break;
        }
    }

    public TumeshogiData[] GetStageDirect(StageSelectManager.Difficulty dif){
        switch (dif)
        {
            case StageSelectManager.Difficulty.Easy:
                return this.stageDataEasy;
            case StageSelectManager.Difficulty.Normal:
                return this.stageDataNormal;
            case StageSelectManager.Difficulty.Hard:
                return this.stageDataHard;
            case StageSelectManager.Difficulty.Master:
                return this.stageDataMaster;
        }

        // Any value outside the four enum members falls back to the Easy tier.
        return this.stageDataEasy;
    }

    public int[] GetCategoryDirect(StageSelectManager.Difficulty dif){
        switch (dif)
        {
            case StageSelectManager.Difficulty.Easy:
                return this.stageCategoryEasy;
            case StageSelectManager.Difficulty.Normal:
                return this.stageCategoryNormal;                
            case StageSelectManager.Difficulty.Hard:
                return this.stageCategoryHard;
        }

        // Values without a case above fall back to the Easy categories.
        return this.stageCategoryEasy;
    }


    public TumeshogiData GetTutorialTumeshogiData(){
        // Builds a new instance on every call from a fixed embedded record.
        // StageSelectManager.TutorialTumeshogi passes the last argument through
        // TaikyokuLogManager.StringToKifu.
        return new TumeshogiData(130015,104,3,"7776FU5142OU6766FU7162GI8877KA4232OU7968GI7374FU6867GI7475FU7675FU6152KI6958KI5354FU4746FU3334FU5847KI6253GI2858HI2233KA5948OU3222OU3938GI4344FU2726FU3132GI3827GI8173KE4938KI7385KE7795KA8384FU4839OU9394FU9568KA5243KI8786FU8597NK9997KY8485FU8685FU8285HI0086FU8575HI0076FU7574HI8977KE0087FU7765KE5364GI5756FU8788TO5655FU5455FU0053KE6453GI6553NK4353KI5855HI5354KI5575HI7475HI7675FU0089HI0049GI8969RY6857KA6967RY5748KA6797RY0071HI9799RY7191RY0076FU7574FU9495FU7473TO0055KE4757KI7677TO7362TO7776TO6251TO3351KA0052FU5133KA0056KY7686TO9182RY8676TO5655KY5455KI0053KE0056FU5341NK5657TO4857KA0056FU5748KA3241GI8271RY5657TO7141RY0056FU0031GI2212OU4132RY0022KY3122NG3322KA0031KI9949RY3949OU5748TO3848KI5546KI3221RY");
    }
}

[System.Serializable]
public class TacticsGameSetting{
    //--------------   キー定義 ----------------
    private const string alwaysHintKey = "alwaysHint";
    private const string cpuTacticsKey = "cpuTactics";


    //--------------   プロパティ ----------------
    //--------------------------------------------
    public bool alwaysHint {
        get{
            // The stored int is inverted: 0 means true, and 0 is also the default when the key is
            // absent. The option therefore reads as on until it is set to false.
            return (PlayerPrefs.GetInt(alwaysHintKey,0) == 0) ? true : false;
        }
        set{
            PlayerPrefs.SetInt(alwaysHintKey,value ? 0 : 1);
        }
    }

    public CpuTacticsType cpuTactics {
        get{
            // The enum is stored as its int value. With no saved key the default 0 is cast, giving
            // whichever CpuTacticsType member has value 0.
            return (CpuTacticsType)PlayerPrefs.GetInt(cpuTacticsKey, 0);
        }
        set{
            PlayerPrefs.SetInt(cpuTacticsKey,(int)value);
        }
    }
}
