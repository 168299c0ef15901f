/// <summary>
/// Data row for one event reward, whose constructor copies all eleven arguments into the same-named
/// public fields. UserEventRewardItem reads item_id to pick the display: 0 means diamonds, -1 means
/// densho, and any other value is an avatar id. It shows item_num as the count and one condition
/// text per language.
/// </summary>
public class UserEventRewardMaster
{
    // user_event_reward_master
    public int id; // 内部ID番号
    public string event_name;
    public int event_id;
    public int event_sub_id;
    public int event_sub_count; // 必要数
    public int item_id;
    public int item_num;
    public string item_name;
    public string condition_jp;
    public string condition_en;
    public string condition_cn;

    public UserEventRewardMaster(int id, string event_name, int event_id, int event_sub_id, int event_sub_count, int item_id, int item_num, string item_name, string condition_jp, string condition_en, string condition_cn)
    {
        this.id = id;
        this.event_name = event_name;
        this.event_id = event_id;
        this.event_sub_id = event_sub_id;
        this.event_sub_count = event_sub_count;
        this.item_id = item_id;
        this.item_num = item_num;
        this.item_name = item_name;
        this.condition_jp = condition_jp;
        this.condition_en = condition_en;
        this.condition_cn = condition_cn;
    }
}
