/*
 * Fills a pool of 100 user icon items from a server list of user profiles, either the latest or a
 * random set. Start requests the latest list. Both request methods first make sure the pool
 * exists. They then copy each returned profile into an OnlineDto and pass it, with the avatar
 * template from myPageData, to the item at the same index.
 */
using System.Collections.Generic;
using UnityEngine;
using JALNEDOR.Json;

public class UserServerIconManager : MonoBehaviour
{
    [SerializeField]
    private UserServerIconItem userServerIconItem;

    [SerializeField]
    private MyPageData myPageData;

    List<UserServerIconItem> userServerIconItemList;
    // Start is called before the first frame update
    void Start() {
        GetLatest();
    }
    // Update is called once per frame
    void Update() {
    }

    protected virtual void AvatarGenerate()
    {
        // The pool is built only when the list is missing or empty, so repeated requests reuse the
        // same 100 items.
        if (userServerIconItemList == null || userServerIconItemList.Count == 0) {
            userServerIconItemList = new List<UserServerIconItem>();
            // The template is hidden first, so it stays out of view while the clones are shown
            // beside it under the same parent.
            userServerIconItem.gameObject.SetActive(false);
            for (int i = 0; i < 100; i++)
            {
                UserServerIconItem ssa = Instantiate(userServerIconItem);
                ssa.transform.parent = userServerIconItem.transform.parent;
                ssa.transform.localScale = userServerIconItem.transform.localScale;
                ssa.transform.localPosition = Vector3.zero;
                ssa.gameObject.SetActive(true);
                userServerIconItemList.Add(ssa);
            }
        }
    }
    //ランダムで閲覧
    public void GetRandom(){
        AvatarGenerate();
        // Both requests pass the same two fixed strings as ignore_string1 and ignore_string2.
        JALNEDOR.Ranking.GetUserIconProfileListRandom("11_2_6_5_0_0_1_1_1_", "1_1_1_1_0_0_1_1_1_",(json) => {
            // An empty list, or a null first entry, leaves every item as it was.
            if (json.userList == null || json.userList.Count == 0 || json.userList[0] == null) { return; }
            // Only the first userList.Count items are refreshed, and later items keep what they
            // showed before.
            for (int i = 0; i < json.userList.Count; i++)
            {
                OnlineDto od = new OnlineDto();
                JALNEDOR.RankingCustomUserDto rcd = json.userList[i];
                
                od.id = rcd.id;
                od.generate_id = rcd.generate_id;
                od.name = rcd.name;
                od.rank = rcd.rank;
                od.rate = rcd.rate;
                od.count_all = rcd.count_all;
                od.count_win = rcd.count_win;
                od.win_consective = rcd.win_consective;
                od.tactics = rcd.tactics;
                od.log_battle = rcd.log_battle;
                od.icon = rcd.icon;
                // Of the copied fields, UserServerIconItem.Initialize reads only name, generate_id
                // and icon.
                userServerIconItemList[i].Initialize(od, myPageData.avatarItem);
            }
        },
        () => {
            Debug.LogError("エラー");
        });
    }
    //新着ユーザーリスト閲覧
    public void GetLatest(){
        AvatarGenerate();
        // Handled the same way as GetRandom, against the latest-users endpoint.
        JALNEDOR.Ranking.GetUserIconProfileListLatest("11_2_6_5_0_0_1_1_1_", "1_1_1_1_0_0_1_1_1_",(json) => {
            if (json.userList == null || json.userList.Count == 0 || json.userList[0] == null) { return; }
            for (int i = 0; i < json.userList.Count; i++)
            {
                OnlineDto od = new OnlineDto();
                JALNEDOR.RankingCustomUserDto rcd = json.userList[i];
                
                od.id = rcd.id;
                od.generate_id = rcd.generate_id;
                od.name = rcd.name;
                od.rank = rcd.rank;
                od.rate = rcd.rate;
                od.count_all = rcd.count_all;
                od.count_win = rcd.count_win;
                od.win_consective = rcd.win_consective;
                od.tactics = rcd.tactics;
                od.log_battle = rcd.log_battle;
                od.icon = rcd.icon;
                userServerIconItemList[i].Initialize(od, myPageData.avatarItem);
            }
        },
        () => {
            Debug.LogError("エラー");
        });
    }
}
