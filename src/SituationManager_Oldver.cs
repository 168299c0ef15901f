/*
 * Shows the CPU evaluation of the current position as a filled bar and keeps a per-turn log of
 * scores for a graph dialog. SituationWrite scores the position with the controller's
 * forSituationAI, stores the score at the current turn index, and maps it onto the bar.
 * SituationGraphDialogOpen shows the dialog and passes it the log along with the current turn.
 */
using UnityEngine;
using UnityEngine.UI;
//検討中の局面に対するCPUの評価値を示すスクリプト
public class SituationManager_Oldver : MonoBehaviour
{
    [SerializeField]
    private GameControllerBase gameControllerBase;
    [SerializeField]
    private SituationGraphDialog situationGraphDialog;
    [SerializeField]
    private Image situationBar;
    private int[] situationPointLog;
    private int situationPointMax = 6000;
    private int situationPointLogMax = 5000;
    // Start is called before the first frame update
    void Start()
    {
        situationPointLog = new int[situationPointLogMax];
    }

    public void SituationWrite()
    {
        if(situationBar != null)
        {
            float maxPoint = situationPointMax;
            int point = gameControllerBase.forSituationAI.Evaluate(gameControllerBase.gameProgram.gameSengo, gameControllerBase.gameProgram.kyokumen);
            
            // The log uses one fixed sign convention: the score is negated when gameSengo is not
            // 0. gameTurn must stay below 5000 to index the log.
            situationPointLog[gameControllerBase.gameTurn] = gameControllerBase.gameProgram.gameSengo == 0 ? point : -point;
            // The bar offset is the score divided by 6000, with its sign set by gameSengo. For
            // example, a score of 1500 with gameSengo 0 gives -0.25 and a fill of 0.25. Scores
            // beyond ±3000 give a fill outside 0..1, which Image clamps.
            float point2 = gameControllerBase.gameProgram.gameSengo == 0 ? -((float)point / maxPoint) : ((float)point / maxPoint);

            // Any boardVector other than Vector3.one counts as a flipped board and inverts the
            // bar.
            if (gameControllerBase.boardVector != Vector3.one)
            {
                point2 *= -1;
            }

            situationBar.fillAmount = point2 + 0.5f;
        }
    }

    public void SituationGraphDialogOpen()
    {
        situationGraphDialog.gameObject.SetActive(true);
        SituationGraphWrite();
    }
    public void SituationGraphWrite()
    {
        int point = gameControllerBase.gameTurn;
        if (point < situationPointLogMax)
        {
            situationGraphDialog.Print(situationPointLog,point);
        }
    }
}
