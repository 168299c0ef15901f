/*
 * Runs the stage-select screen: it builds a grid of StageNode cells for one page of 100 stages in
 * the current difficulty, pages through them, and starts a game scene when a cell is tapped.
 * OnEnable applies the saved difficulty through DifficultChange, opens the page holding stage
 * StageClear + 1, then builds the grid with StageSelectButtonCreate. Changing difficulty or page
 * rebuilds the same cells. A tap is split across frames: ButtonDown records the press and the
 * pointer position, and ButtonUpCheck, run from Update, cancels the press once the pointer moves
 * more than 30 units or otherwise starts the stage on release. Game parameters reach the next
 * scene through static fields on TumeshogiGameController, set before SceneChanger is called.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using GameSceneCommon;
public class StageSelectManager : MonoBehaviour {
    
    [SerializeField]
    private StageNode stageNodePrefab;

    [SerializeField]
    private Transform content;

    [SerializeField]
    private RectTransform scrollField;
    
    /// <summary>
    /// Filled with cells on the first build and reused on later builds. Update walks this list
    /// every frame.
    /// </summary>
    private List<StageNode> stageNodeList = new List<StageNode>();

    private int stageLength = 5;

    /// <summary>
    /// Spacing between cells in local units, used for both columns and rows.
    /// </summary>
    private float interbal = 97;

    /// <summary>
    /// Per-stage height factor for the scroll field; 24.85 × 100 gives a height of 2485.
    /// </summary>
    private float scrollInter = 24.85f;

    private bool buttonDownFlg = false;

    private Image chooseButtonStageImage;

    [SerializeField]
    private Sprite buttonSprite1;

    [SerializeField]
    private Sprite buttonSprite2;

    [SerializeField]
    private GameObject topObject;
    [SerializeField]
    private GameObject bottomObject;

    [SerializeField]
    private GameObject rightButton;
    [SerializeField]
    private GameObject leftButton;
    [SerializeField]
    private Text stageRangeText;

    /// <summary>
    /// Indexed by the int value of Language.NowLanguage, so the order of entries has to match that
    /// enum.
    /// </summary>
    private string[] stageString = new string[]{"ステージ" , "stage" , "关卡"};

    /// <summary>
    /// Pointer positions at press and at release. Vector3.zero means no press is recorded, and
    /// ButtonUpCheck checks for it before starting a stage.
    /// </summary>
    private Vector3 downPositin = Vector3.zero;
    private Vector3 upPositin = Vector3.zero;

    /// <summary>
    /// Shown next to the difficulty name and indexed by the Difficulty value; every entry is 1
    /// here.
    /// </summary>
    public static int[] DifficultGetStarArray = new int[]{1 , 1 , 1 , 1};

    /// <summary>
    /// Stages per page. All page arithmetic divides stage numbers or stage counts by this value.
    /// </summary>
    private const int SplitNumber = 100;

    private int chooseButtonStageNumber = 1;

    /// <summary>
    /// nowPage is 1-based, while maxPage holds (STAGE_MAX - 1) / SplitNumber, the 0-based index of
    /// the last page. So nowPage &gt; maxPage means the last page is shown.
    /// </summary>
    private int nowPage = 1;
    private int maxPage = 1;

    [SerializeField]
    private Text starNumText;

    /// <summary>
    /// Static so the selected tier survives leaving and re-entering this screen, and so
    /// StageManager.DifficulteChange can read it.
    /// </summary>
    public static Difficulty NowDifficulty;

    [SerializeField]
    private List<GameObject> difficultChangeButtonList;

    [SerializeField]
    private Text difficultNameText;

    [SerializeField]
    private Text difficultNumText;

    /// <summary>
    /// Stays false until the first DifficultChange finishes, which lets that first call skip the
    /// grid build that OnEnable performs right after it.
    /// </summary>
    private bool difficultSetFlg = false;

    [SerializeField]
    private Image normalRockImage;
    [SerializeField]
    private Image hardRockImage;
    [SerializeField]
    private Image masterRockImage;
    [SerializeField]
    private Sprite starSprite;
    [SerializeField]
    private Sprite rockSprite;

    /// <summary>
    /// Total stars (SaveData.StarSum) needed before each tier's lock icon turns into a star.
    /// </summary>
    public const int NormalReleaseStarNum = 2;
    public const int HardReleaseStarNum = 30;
    public const int MasterReleaseStarNum = 100;

    [SerializeField]
    private GameObject noMoreNormalDialog;
    [SerializeField]
    private GameObject noMoreHardDialog;
    [SerializeField]
    private GameObject noMoreMasterDialog;

    private void OnEnable() {
        this.DifficultChange((int)NowDifficulty);	//表示されていた難易度が切り替わっていたら置き換える（一回戻らないとリセットされない）
		// Example: StageClear 150 gives page 150 / 100 + 1 = 2, the page holding stage 151.
		this.nowPage = SaveData.StageClear / SplitNumber + 1;
		// Clamps to the last page the stage count allows; with 250 stages, 249 / 100 + 1 = 3.
		if(nowPage > (ShogiSingleton.instance.stageManager.STAGE_MAX - 1) / SplitNumber + 1){
			this.nowPage = (ShogiSingleton.instance.stageManager.STAGE_MAX - 1) / SplitNumber + 1;
		}
        this.StageSelectButtonCreate();
        
        // With multi-touch disabled, only one touch feeds the mouse-position tap check.
        Input.multiTouchEnabled = false;

        // The handler is added on every enable and removed again in OnDisable.
        EscapeManager.instance.escapeAction += Home;

        // Entering this screen clears any daily mode left from an earlier game; DailyTumeshogi
        // sets it again just before leaving.
        TumeshogiGameController.DailyModeFlg = false;
        TumeshogiGameController.ResetDailyTsume();
    }

    private void OnDisable() {
        if(EscapeManager.instance != null){
            EscapeManager.instance.escapeAction -= Home;
        }
    }

    private void Update() {
        // Runs every frame, before the visibility pass, so a press is resolved even when no cell
        // is under the pointer.
        this.ButtonUpCheck();
        
        if(this.stageNodeList != null && this.stageNodeList.Count > 0){
            for(int i = 0, n = this.stageNodeList.Count;i < n;i++){
                if(this.stageNodeList[i] == null){continue;}
                // Cells above topObject or below bottomObject are deactivated. Once they scroll
                // back between the two markers they are reactivated, unless overFlg is set.
                if(stageNodeList[i].transform.position.y > topObject.transform.position.y || stageNodeList[i].transform.position.y < bottomObject.transform.position.y){
                    this.stageNodeList[i].gameObject.SetActive(false);                   
                }else{
                    if(!this.stageNodeList[i].gameObject.activeSelf && !this.stageNodeList[i].overFlg){
                        this.stageNodeList[i].gameObject.SetActive(true);
                    }
                }
            }
        }
        
    }
    
    public enum Difficulty{      
        Easy,
        Normal,
        Hard,
        Master
    }

    //ステージスタート！
    public void StageStart(int stageNum){
        // stageNum is 1-based and indexes the tier last chosen with DifficultChange, so stage 1 is
        // stageData[0].
        TumeshogiGameController.StageNumber = stageNum;
        TumeshogiData tmpTumeshogiData = ShogiSingleton.instance.stageManager.stageData[stageNum - 1];
        TumeshogiGameController.tumeshogiData = tmpTumeshogiData;
        // The problem's move string is parsed into the kifu list here, before the scene change.
        TumeshogiGameController.kifuData = new KifuData(){
				kifu = TaikyokuLogManager.StringToKifu(tmpTumeshogiData.kifu)
                  
        };
        TumeshogiGameController.Tutorial = false;
        SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.TumeshogiGame.ToString());
    }

    public void Home(){       
        SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.Title.ToString());
    }

    //ボタンを押したとき
    public void ButtonDown(int stageNum , Image image){
        // Only records the press; the stage starts in ButtonUpCheck, so a drag that scrolls the
        // list does not start a stage.
        this.buttonDownFlg = true;
        this.chooseButtonStageNumber = stageNum;
        this.chooseButtonStageImage = image;

        if(this.chooseButtonStageImage != null){
            // Swaps in the pressed sprite. ButtonUpCheck restores buttonSprite1 on release or on
            // drag.
            this.chooseButtonStageImage.sprite = this.buttonSprite2;
        }
        this.downPositin = Input.mousePosition;
    }

    //ボタンを放したとき
    public void ButtonUpCheck(){
        // Screen units of pointer travel allowed between press and release for the press still to
        // count as a tap.
        float distanceTolerance = 30;
        if(buttonDownFlg){
            Vector3 tmpVec = Input.mousePosition;
            // Moving beyond the tolerance cancels the press for good, since buttonDownFlg stays
            // false even if the pointer comes back. Example: a press at (100,200) with the pointer
            // now at (100,240) is 40 away, so the press is dropped.
            if(Vector3.Distance(downPositin , tmpVec) > distanceTolerance){
                this.buttonDownFlg = false;
                if(this.chooseButtonStageImage != null){
                    this.chooseButtonStageImage.sprite = this.buttonSprite1;
                }
            }
        }

        if(Input.GetMouseButtonUp(0)){
            this.upPositin = Input.mousePosition;
            if(this.chooseButtonStageImage != null){
                this.chooseButtonStageImage.sprite = this.buttonSprite1;
            }
            // Three conditions must hold: a live press, a recorded press position, and a release
            // within 30 units. For example, a release 20 units away starts the stage, while any
            // other release resets both positions.
            if(this.buttonDownFlg && this.downPositin != Vector3.zero && Vector3.Distance(this.downPositin,upPositin) <= distanceTolerance){
                this.buttonDownFlg = false;
                TumeshogiGameController.RandomModeFlg = false;
                StageStart(chooseButtonStageNumber);
                
            }else{
                this.downPositin = Vector3.zero;
                this.upPositin = Vector3.zero;
                this.buttonDownFlg = false;
                
            }
        }
    }

    //ステージ選択ボタンを生成
    private void StageSelectButtonCreate(){

		// maxPage is the 0-based index of the last page. nodeCount is this page's stage offset;
		// page 3, for example, starts after stage 200.
		this.maxPage = (ShogiSingleton.instance.stageManager.STAGE_MAX - 1) / SplitNumber;
		int nodeCount = (this.nowPage - 1) * SplitNumber;
        int yokoCount = 4;
        // The math is in float, so 24.85 * 100 / 4 * 4 stays 2485 and the field is sized for a
        // full page whatever the stage count.
        scrollField.sizeDelta = new Vector2(100,scrollInter * SplitNumber / yokoCount * yokoCount);
        // Each build puts the grid container back at a fixed starting position.
        content.localPosition = new Vector3(-154 , -55 , 0);
        int stageClear = SaveData.StageClear;

        this.stageLength = SplitNumber;
        bool createOverFlg = false;

        // A non-empty list means the cells already exist, so this build reuses them by index
        // instead of instantiating new ones.
        if(this.stageNodeList != null && this.stageNodeList.Count > 0){
            createOverFlg = true;
        }


        //生成
        for(int i = 0;i < this.stageLength;i++){
            GameObject tmpObj = null;
            StageNode stageNode = null;
            if(!createOverFlg){
                tmpObj = Instantiate(this.stageNodePrefab.gameObject);
                stageNode = tmpObj.GetComponent<StageNode>();    
            }else{
                stageNode = this.stageNodeList[i];
            }

            if(stageNode){
                this.stageNodeList.Add(stageNode);

                // With stageNo = i + 1 + nodeCount, a cell is covered when stageNo > StageClear +
                // 1 and starred when stageNo <= StageClear. Example: StageClear 5 stars stages
                // 1–5, leaves 6 open and covers 7 onward. SetStar runs before SetInfo because
                // SetInfo reads the star's active state.
                stageNode.SetCover(stageClear < i + nodeCount);
                stageNode.SetStar(stageClear > i + nodeCount);
                stageNode.SetInfo(i + 1 + nodeCount , this);
                // Debug mode uncovers every cell but keeps the star state.
                if(GameController.DebugMode){
                    stageNode.SetCover(false);
                }

                stageNode.transform.SetParent(content);
                stageNode.transform.localScale = Vector3.one;
                // Cells fill rows of four from left to right; despite the names, yTmp is the
                // column and xTmp is the row. Example: i = 6 lands at (194, -97).
                float yTmp = i % yokoCount;
                float xTmp = i / yokoCount;
                stageNode.transform.localPosition = new Vector3(this.interbal * yTmp,this.interbal * xTmp *-1,0);

                // Cells past the last stage are marked and hidden; the per-frame check in Update
                // leaves them hidden.
                if(ShogiSingleton.instance.stageManager.STAGE_MAX < i + nodeCount + 1){
                    stageNode.overFlg = true;
                    stageNode.gameObject.SetActive(false);
                }else{
                    stageNode.overFlg = false;
                    // An in-range cell is activated here only if it currently sits between the
                    // markers; otherwise Update's pass decides later.
                    if(this.stageNodeList[i].transform.position.y <= topObject.transform.position.y){
                        if(this.stageNodeList[i].transform.position.y >= bottomObject.transform.position.y){
                            stageNode.gameObject.SetActive(true);
                        }
                    }
                }
            }
       }


        this.maxPage = (ShogiSingleton.instance.stageManager.STAGE_MAX - 1) / SplitNumber;
        
        // Example with 250 stages: maxPage is 2, so the right button shows on pages 1 and 2 and
        // hides on page 3. The left button hides only on page 1.
        if(nowPage > this.maxPage){
            rightButton.gameObject.SetActive(false);
        }else{
            rightButton.gameObject.SetActive(true);
        }

        if(nowPage <= 1){
            leftButton.gameObject.SetActive(false);
        }else{
            leftButton.gameObject.SetActive(true);
        }


        string tmpStageString = string.Empty;
        tmpStageString = stageString[(int)Language.NowLanguage];
        // Shows only the first stage number of the page; page 2, for example, gives the localized
        // word followed by 101～.
        stageRangeText.text = tmpStageString + ((1 + (this.nowPage - 1) * SplitNumber)).ToString() + "～" ;

        this.starNumText.text = SaveData.StarSum.ToString();


    }

    public void RightButton(){
        // These guards match the button visibility set in StageSelectButtonCreate, so a call past
        // the last or first page does nothing.
        if(nowPage > maxPage){
            return;
        }else{
            nowPage++;
            StageSelectButtonCreate();
        }
    }
    public void LeftButton(){
        if(nowPage <= 1){
            return;
        }else{
            nowPage--;
            StageSelectButtonCreate();
        }
    }


    public void DifficultChange(int dif){
        // NowDifficulty must be set before DifficulteChange, which reads it to pick the tier.
        NowDifficulty = (Difficulty)dif;
		ShogiSingleton.instance.stageManager.DifficulteChange();

        string difNameSting = "Easy";
        switch((Difficulty)dif){
            case Difficulty.Easy:
                difNameSting = "Easy";
                break;
            case Difficulty.Normal:
                difNameSting = "Normal";
                break;
            case Difficulty.Hard:
                difNameSting = "Hard";
                break;
            case Difficulty.Master:
                difNameSting = "Master";
                break;
        }
        this.difficultNameText.text = difNameSting;
        // dif indexes DifficultGetStarArray directly, so it must be between 0 and 3.
        this.difficultNumText.text = "x " + DifficultGetStarArray[dif];

        // Lock icons depend only on the total star count. Example: 35 stars shows stars for Normal
        // and Hard and a lock for Master.
        if(SaveData.StarSum >= NormalReleaseStarNum){
            normalRockImage.sprite = starSprite;
        }else{
            normalRockImage.sprite = rockSprite;
        }

        if(SaveData.StarSum >= HardReleaseStarNum){
            hardRockImage.sprite = starSprite;
        }else{
            hardRockImage.sprite = rockSprite;
        }

        if(SaveData.StarSum >= MasterReleaseStarNum){
            masterRockImage.sprite = starSprite;
        }else{
            masterRockImage.sprite = rockSprite;
        }

        // The button for the tier already shown is hidden, so the list order must follow the
        // Difficulty enum.
        for(int i = 0, n = difficultChangeButtonList.Count;i < n;i++){
            if(difficultChangeButtonList[i] == null){continue;}
            if(i == (int)NowDifficulty){
                difficultChangeButtonList[i].gameObject.SetActive(false);
            }else{
                difficultChangeButtonList[i].gameObject.SetActive(true);
            }
        }

        // Switching tier always goes back to page 1; when called from OnEnable, the saved page
        // replaces this afterward.
        this.nowPage = 1;
        if(this.difficultSetFlg){
            this.StageSelectButtonCreate();
        }
        this.scrollField.localPosition = new Vector3(0,0,0);
        
        this.difficultSetFlg = true;
    }

    //選択しているページのステージ数
    private int NowPageNodeCount(){
        if(nowPage >= this.maxPage){
            return ShogiSingleton.instance.stageManager.STAGE_MAX % SplitNumber;
        }else{
            return SplitNumber;
        }
    }

    public void TutorialTumeshogi(){
        TumeshogiGameController.RandomModeFlg = false;
        // StageNumber -1 matches no list stage, since stage numbers start at 1. The problem comes
        // from GetTutorialTumeshogiData rather than from stageData.
        TumeshogiGameController.StageNumber = -1;
        TumeshogiData tmpTumeshogiData = ShogiSingleton.instance.stageManager.GetTutorialTumeshogiData();
        TumeshogiGameController.tumeshogiData = tmpTumeshogiData;
        TumeshogiGameController.kifuData = new KifuData(){
            kifu = TaikyokuLogManager.StringToKifu(tmpTumeshogiData.kifu)
        };
        TumeshogiGameController.Tutorial = true;
        SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.TumeshogiGame.ToString());
    }

    //毎日詰将棋スタート（問題は日付で選ばれる）
    public void DailyTumeshogi(){
        TumeshogiGameController.RandomModeFlg = false;
        // Only sets mode flags; unlike StageStart and TutorialTumeshogi, no problem data is
        // passed.
        TumeshogiGameController.DailyModeFlg = true;
        TumeshogiGameController.Tutorial = false;
        SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.TumeshogiGame.ToString());
    }

    public void RandomModeButton(){
    }
}
