/*
 * Shows one online tag in the list that TagSelectManager builds. Initialize keeps the DTO and
 * fills the names, rank labels, date, like count, a new badge and the NG icon. Its two buttons
 * pass that kept DTO back to the manager, which either opens the NG dialog or loads the linked
 * record.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TagSelectItem : MonoBehaviour {

    [SerializeField]
    private TagSelectManager tagSelectManager;

    [SerializeField]
    private Text ownerNameText;

    [SerializeField]
    private Text ownerRankText;

    [SerializeField]
    private Text player1NameText;

    [SerializeField]
    private Text player1RankText;

    [SerializeField]
    private Text player2NameText;
    
    [SerializeField]
    private Text player2RankText;

    [SerializeField]
    private Text dateText;

    [SerializeField]
    private Text likeText;

    [SerializeField]
    private Text newText;

    [SerializeField]
    private GameObject ngIcon;

    public OnlineTagDto onlineTagDto;

    public void Initialize(OnlineTagDto dto){
        this.onlineTagDto = dto;

        int ownerRankInt = 0;
        int player1RankInt = 0;
        int player2RankInt = 0;
        // A rank that fails to parse stays 0, so the entry RankMaster[0] is shown.
        int.TryParse(dto.owner_rank,out ownerRankInt);
        int.TryParse(dto.player1_rank,out player1RankInt);
        int.TryParse(dto.player2_rank,out player2RankInt);
        ownerNameText.text = dto.name;
        // Japanese uses rankString; every other language uses rankStringEN.
        ownerRankText.text = (Language.NowLanguage == Language.LANGUAGE.Japanese) ? MyPageData.RankMaster[ownerRankInt].rankString : MyPageData.RankMaster[ownerRankInt].rankStringEN;
        player1NameText.text = dto.player1_name;
        player1RankText.text = (Language.NowLanguage == Language.LANGUAGE.Japanese) ? MyPageData.RankMaster[player1RankInt].rankString : MyPageData.RankMaster[player1RankInt].rankStringEN;
        player2NameText.text = dto.player2_name;
        player2RankText.text = (Language.NowLanguage == Language.LANGUAGE.Japanese) ? MyPageData.RankMaster[player2RankInt].rankString : MyPageData.RankMaster[player2RankInt].rankStringEN;
        // The server time string is parsed and shown again as yyyy/MM/dd HH:mm:ss; a string that
        // cannot be parsed throws FormatException.
        dateText.text = DateTime.Parse(dto.update_datetime).ToString("yyyy/MM/dd HH:mm:ss");
        likeText.text = dto.like_count.ToString();

        if(OnlineKansouGameController.IsNew(dto.id,dto.owner_id)){
            newText.gameObject.SetActive(true);
        }else{
            newText.gameObject.SetActive(false);
        }
        // The NG icon is hidden on the player's own tags. On other tags it keeps whatever state
        // the template had.
        if(dto.owner_id == SaveData.GenerateId){
            this.ngIcon.gameObject.SetActive(false);
        }
    }

    public void NGSendButton(){
        this.tagSelectManager.NGSend(onlineTagDto);
    }

    public void RecordShowButton(){
        this.tagSelectManager.RecordShow(onlineTagDto);
    }
}
