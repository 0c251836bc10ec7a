/*
 * Fills one reward-list row from a JSON record. When that row's share button is clicked, it sends
 * a share request carrying the row's player id.
 */
using UnityEngine;
using SimpleJSON;

public class M_GangFightRewardItem : ModelBase 
{
    public V_GangFightRewardItem Viewer;//界面引用
    public C_GangFightRewardItem Controller;//控制器引用
    private string userId;
	
	public void init(JSONNode _json,int i)
    {
        // The handler is bound by method name, so renaming on_ShareBtn_click breaks the click.
        Viewer.ShareBtn.onClick.Add(new EventDelegate(this, "on_ShareBtn_click", new EventData(this, null)));
        Viewer.Name.text = _json["nickname"];
        Viewer.RankNum.text = i + "";
        // Kept so the click handler can send it later.
        userId = _json["id"];
    }

	public void Destroy()
    {
    }

    //点击分享按钮
    public void on_ShareBtn_click(EventData e)
    {
      
        JSONNode send_data = new JSONClass();
        send_data["code"] = "46-7";
        send_data["data"] = new JSONClass();
        send_data["data"]["user_id"] = userId;
        _root.NetProxyInc.send_to_socket_php(send_data, true);
    }

}
