/*
 * Drives one cell in the stage grid. StageSelectManager positions the cell, sets its cover and
 * star state, then calls SetInfo to fill the number and best-time labels. A press, forwarded by
 * StageSelectStartButton through StartStage, hands the stage number and this cell's background
 * image back to the manager. The manager swaps that image's sprite while the press lasts.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class StageNode : MonoBehaviour {

    [SerializeField]
    private Text mainText;

    [SerializeField]
    private Image cover;

    private StageSelectManager _stageSelectManager;

    private int _stageNum;

    [SerializeField]
    private Image backImage;

    [SerializeField]
    private Image starIcon;

    /// <summary>
    /// Set by StageSelectManager for cells past the last stage, so its per-frame visibility pass
    /// never reactivates them.
    /// </summary>
    [HideInInspector]
    public bool overFlg = false;


    [SerializeField]
    private Text bestTimeText;

    public void SetInfo(int stageNum , StageSelectManager stageSelectManager){
        this.mainText.text = stageNum.ToString();
        this._stageNum = stageNum;
        this._stageSelectManager = stageSelectManager;
        // Numbers of four digits or more, such as 1000, get a smaller font.
        if(stageNum >= 1000){
            this.mainText.fontSize = 30;
        }

		// Relies on SetStar having run first. With no saved best score, a starred cell shows
		// "00:01" and an unstarred one shows nothing.
		if(SaveData.BestScoreLoad(stageNum) == 0){
            if(this.starIcon.gameObject.activeSelf){
                this.bestTimeText.text = "00:01";
            }else{
                this.bestTimeText.text = string.Empty;
            }
			
		}else{
			// The saved score is read as whole seconds; for example, 754 is shown as 12:34.
			var ts = new System.TimeSpan(0, 0, SaveData.BestScoreLoad(stageNum));
			this.bestTimeText.text = string.Empty;
			if(ts.Hours > 1){
				this.bestTimeText.text = ts.Hours.ToString("00") + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00");
			}else{
				this.bestTimeText.text = ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00");
			}
		}
    }

    public void SetCover(bool active){
        this.cover.gameObject.SetActive(active);
    }

    public void SetStar(bool active){
        this.starIcon.gameObject.SetActive(active);
    }

    public void StartStage(){
        this._stageSelectManager.ButtonDown(this._stageNum,this.backImage);
    }


}
