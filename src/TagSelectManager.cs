/*
 * Lists online tags fetched from the server as TagSelectItem clones and handles their NG and view
 * actions. SetItem clears earlier clones, shows a shared loading object, and requests either the
 * player's own tags or all tags; GenerateItem builds clones from the reply. NGSend and NGConfirm
 * run in that order: the first stores the chosen DTO and opens a dialog, the second reports the
 * tag and reloads the list. RecordShow fetches the game record behind a tag and passes it through
 * static fields to the OnlineKansouGame scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class TagSelectManager : MonoBehaviour {

    [SerializeField]
    [Header("----- 付箋 -----")]
	private TagSelectItem tagSelectItemOriginal;
	private List<TagSelectItem> tagSelectItemList;

    [SerializeField]
    private GameObject tagSelectNGDialog;

    /// <summary>
    /// Set by NGSend and read by NGConfirm. It stays null until a tag is chosen, and while null
    /// NGConfirm returns at once.
    /// </summary>
    private OnlineTagDto nowDto;

    public void SetItem(int selectType){
        tagSelectItemOriginal.gameObject.SetActive(false);

        if(this.tagSelectItemList != null && this.tagSelectItemList.Count > 0){
            for(int i = 0; i < this.tagSelectItemList.Count;i++){
                if(this.tagSelectItemList[i] != null){
                    // Destroyed immediately so the old items are gone before new ones are made in
                    // the same frame.
                    DestroyImmediate(this.tagSelectItemList[i].gameObject);
                    this.tagSelectItemList[i] = null;
                }
            }
        }
        this.tagSelectItemList = new List<TagSelectItem>();


        // Both the success callback and the failure callback hide the loading object again, so
        // every request turns it off.
        MainManager.Instance.loadingObject.SetActive(true);

        // selectType 2 loads only tags whose owner is this device's GenerateId. Any other value
        // loads all tags and sends SaveData.OnlineTagNGLog with the request.
        if(selectType == 2){
            OnlineTag.GetOnlineTagOwnerList(SaveData.GenerateId,(json) => {
                // A missing or empty list leaves the screen with no items.
                if(json.onlineTagList != null && json.onlineTagList.Count != 0){
                    this.GenerateItem(json.onlineTagList);
                }
                MainManager.Instance.loadingObject.SetActive(false);
            },() => {
                MainManager.Instance.loadingObject.SetActive(false);
            });
        }else{
            OnlineTag.GetOnlineTagAllList(SaveData.OnlineTagNGLog,(json) => {
                if(json.onlineTagList != null && json.onlineTagList.Count != 0){
                    this.GenerateItem(json.onlineTagList);
                }
                MainManager.Instance.loadingObject.SetActive(false);
            },() => {
                MainManager.Instance.loadingObject.SetActive(false);
            });
        }
    }

    private void GenerateItem(List<OnlineTagDto> list){
        this.tagSelectItemList = new List<TagSelectItem>();

        for(int i = 0;i < list.Count;i++){
            var tmpDto = list[i];
            if(tmpDto == null){continue;}
            // Null entries, and tags that IsNGTarget reports, are skipped without creating a
            // clone.
            if(OnlineKansouGameController.IsNGTarget(tmpDto.id)){continue;}
            TagSelectItem resultItem = Instantiate(tagSelectItemOriginal);
            resultItem.transform.parent = this.tagSelectItemOriginal.transform.parent;
            resultItem.transform.localScale = this.tagSelectItemOriginal.transform.localScale;
            resultItem.transform.localPosition = new Vector3(this.tagSelectItemOriginal.transform.localPosition.x,
                                                                this.tagSelectItemOriginal.transform.localPosition.y,
                                                                this.tagSelectItemOriginal.transform.localPosition.z);

            resultItem.Initialize(tmpDto);
            resultItem.gameObject.SetActive(true);
            // Clones are named by their index in the received list, so skipped entries leave gaps
            // in the names.
            resultItem.name = i.ToString();
            this.tagSelectItemList.Add(resultItem);

        }
    }

	public void NGSend(OnlineTagDto dto){
        nowDto = dto;

        tagSelectNGDialog.SetActive(true);
	}

    public void NGConfirm(){
        if(nowDto == null){return;}
        // The tag is marked locally before the server update. The list reload below does not wait
        // for that update's reply.
        OnlineKansouGameController.SetNG(nowDto.id);

        OnlineTag.UpdateOnlineTagNG(nowDto.id,nowDto.play_id,(json) => {
            MainManager.Instance.loadingObject.SetActive(false);
        },() => {
            MainManager.Instance.loadingObject.SetActive(false);
        });
        tagSelectNGDialog.SetActive(false);

        // Reloads using OnOffLineKifuManager's current tab number as the selectType.
        this.SetItem(OnOffLineKifuManager.TabNumber);
    }

    public void RecordShow(OnlineTagDto dto){
        MainManager.Instance.loadingObject.SetActive(true);
        // Only the first record returned is used. An empty reply hides the loading object and
        // stays on this screen.
        OnlineRecord.GetOnlineRecordPlayIDOnlyList(dto.play_id,dto.platform,dto.order_id,(json) => {
            if(json.onlineRecordList == null || json.onlineRecordList.Count == 0){
                MainManager.Instance.loadingObject.SetActive(false);
                return;
            }
            OnlineRecordDto onlineRecordDto = json.onlineRecordList[0];
            OnlineKansouGameController.kifuData = new KifuData(){
                kifu = TaikyokuLogManager.StringToKifu(onlineRecordDto.kifu),
                order = onlineRecordDto.play_order,
                level =  onlineRecordDto.rank_enemy,
                result = onlineRecordDto.result,
                time = onlineRecordDto.play_time,
                unique = 0,
                insertDataTtime = onlineRecordDto.insert_datetime,
                player1Name = onlineRecordDto.name,
                player2Name = onlineRecordDto.name_enemy,
                player1level = onlineRecordDto.rank,
                player2level = onlineRecordDto.rank_enemy
            };

            // The viewer starts at turn 0 of the record.
            OnlineKansouGameController.kifuStartTurn = 0;
            OnlineKansouGameController.OnlineRecordDto = onlineRecordDto;

            if(OnlineKansouGameController.kifuData != null){
                // Removes the newest entry of opendRireki, if there is one, before switching
                // scenes.
                if(OnlineRecordManager.opendRireki != null && OnlineRecordManager.opendRireki.Count >= 1){
                    var index = OnlineRecordManager.opendRireki.Count - 1;
                    OnlineRecordManager.opendRireki.RemoveAt(index);
                }
                OnlineKansouGameController.NowTagDto = dto;
                // NowTagDto and TagShowForce pass the tag itself to the next scene along with the
                // record.
                OnlineKansouGameController.TagShowForce = true;
                SceneChanger.SceneChangeStart(ShogiSingleton.SceneName.OnlineKansouGame.ToString());
            }
            MainManager.Instance.loadingObject.SetActive(false);
        },() => {
            MainManager.Instance.loadingObject.SetActive(false);
        });
    }

}
