/*
 * A popup in which the player picks one of two fighters in a bracket match and confirms the pick
 * with request 47-4. setInfo stores both players, makes the right player the default guess and
 * fills the labels; the two choice buttons swap the radio sprites and set guessID; confirm sends
 * the match id, race and guess and then removes the popup.
 */
using UnityEngine;
using SimpleJSON;

public class M_CrossServerFightCheer : ModelBase
{
	public V_CrossServerFightCheer Viewer;
	public C_CrossServerFightCheer Controler;
	private JSONNode JsonData;
	private int typeValue;
	private int winner;
	private int reportType;
	private int detailPage;
	private JSONNode tmpLeft;
	private JSONNode tmpRight;
	private string fightType;
	private string match_id;
	private string guessID;

	public M_CrossServerFightCheer()
	{
	}

	public void init()
	{
		// Close and cancel share one handler, which removes the popup without sending anything.
		Viewer.close.onClick.Add (new EventDelegate (this, "on_close_click", new EventData (this, null)));
		Viewer.cancel.onClick.Add (new EventDelegate (this, "on_close_click", new EventData (this, null)));
		Viewer.confirm.onClick.Add (new EventDelegate (this, "on_Confirm_click", new EventData (this, null)));
		for (int i = 0; i < 2; i++) {
			Viewer.choicePoint [i].onClick.Add (new EventDelegate (this, "on_choicePoint_click", new EventData (this, i.ToString())));
		}
		EventCenter.instance ().asyn_add (this, "Php_47_4");
	}

	public void Destroy()
	{
		EventCenter.instance().remove(this, "Php_47_4");
	}

	public void Php_47_4(EventData e)
	{
		JSONNode data = (e.Data as JSONNode)["content"];
	}

	public void on_close_click(EventData e)
	{
		_root.MVCManagerInc.del_control ("C_CrossServerFightCheer");
	}

	public void on_Confirm_click(EventData e)
	{
		JSONNode data = new JSONClass ();
		data ["code"] = "47-4";
		// The request carries the match id and race from setInfo and the chosen user_id; the popup
		// closes right after sending, without waiting for the reply.
		data ["data"] ["match_id"] = match_id;
		data ["data"] ["race"] = fightType;
		data ["data"] ["guesswinner"] = guessID;
		_root.NetProxyInc.send_to_socket_php(data, true);
		_root.MVCManagerInc.del_control ("C_CrossServerFightCheer");
	}

	public void on_choicePoint_click(EventData e)
	{
		// Name "0" selects the left player; any other name selects the right one.
		if (e.Name == "0") {
			Viewer.choicePoint [0].gameObject.GetComponent<UISprite> ().spriteName = "radio_s";
			Viewer.choicePoint [1].gameObject.GetComponent<UISprite> ().spriteName = "radio_n";
			guessID = tmpLeft ["user_id"];
		} else {
			Viewer.choicePoint [1].gameObject.GetComponent<UISprite> ().spriteName = "radio_s";
			Viewer.choicePoint [0].gameObject.GetComponent<UISprite> ().spriteName = "radio_n";
			guessID = tmpRight ["user_id"];
		}
	}

	public void setInfo(JSONNode leftInfo, JSONNode rightInfo, string rece, string _match_id)
	{
		tmpLeft = leftInfo;
		tmpRight = rightInfo;
		fightType = rece;
		match_id = _match_id;
		// The right player is the guess when confirm is pressed before either choice button.
		guessID = rightInfo ["user_id"];
		// The labels are filled only when both players are JSON objects; otherwise the guess is
		// still set but the labels keep their earlier text.
		if (leftInfo.AsObject != null && rightInfo.AsObject != null) {
            Viewer.headPic [0].spriteName = LoadHeadPicByHeroID(leftInfo["hero_id"].AsInt);
            Viewer.headPic [1].spriteName = LoadHeadPicByHeroID(rightInfo["hero_id"].AsInt);
			Viewer.name [0].text = leftInfo ["nickname"];
			Viewer.name [1].text = rightInfo ["nickname"];
			Viewer.level [0].text = "lv." + leftInfo ["level"];
			Viewer.level [1].text = "lv." + rightInfo ["level"];
			Viewer.strength [0].text = leftInfo ["strength"];
			Viewer.strength [1].text = rightInfo ["strength"];
			Viewer.serverID [0].text = leftInfo ["areaname"];
			Viewer.serverID [1].text = rightInfo ["areaname"];
			// The shown amounts scale with the user's level: at level 30 the win shows 1,500,000
			// and the cost 75,000, while getShengwang is fixed at 1000.
			Viewer.getMoney.text = (_root.UserInfo ["level"].AsInt * 50000).ToString();
			Viewer.getShengwang.text = 1000.ToString ();
			Viewer.costMoney.text = (_root.UserInfo ["level"].AsInt * 2500).ToString ();
		}
	}

	//根据伙伴ID加载伙伴头像
	public string LoadHeadPicByHeroID (int hero_id)
	{
		// Returns the headpic of the last matching sg_hero row, or an empty string when there is
		// no row.
		string headPic = string.Empty;
		string sql = "SELECT * FROM sg_hero WHERE id = " + hero_id;
		SQLiteQuery qLoadHeadPicHeroID = new SQLiteQuery (_root.ConnDBInc.DB, sql);
		while (qLoadHeadPicHeroID.Step ()) {
			headPic = qLoadHeadPicHeroID.GetString ("headpic");
		}
		qLoadHeadPicHeroID.Release ();
		return headPic;
	}

}
