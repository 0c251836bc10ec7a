/*
 * Drives one row of the arena grid, in one of three modes recorded in m_tag. Mode 0 is a prestige
 * shop item bought through the arena model. Mode 1 is an arena reward and mode 2 is an elite
 * reward; both are claimed with request 12-9. Before the claim is sent, the row's list index is
 * handed to the matching screen model, so that model can mark the right row once the reply
 * arrives.
 */
using UnityEngine;
using SimpleJSON;

public class M_ArenaExchange : ModelBase {
	/// @ViewerType.C V_ArenaExchange
	public V_ArenaExchange Viewer;
	
	/// @ControlerType.C C_ArenaExchange
	public C_ArenaExchange Controler;
	
	/// <summary>
	/// The item's required level, kept so the level tip can name it.
	/// </summary>
	int needlevel;
	bool canExchange;
	JSONNode info;
	Goods good;
	/// <summary>
	/// True when the item's counts value is above zero; checked before the level check on exchange.
	/// </summary>
	bool isEnouth;
	int m_index;
	/// <summary>
	/// Row mode: 0 shop item, 1 arena reward, 2 elite reward.
	/// </summary>
	int m_tag;
	public int id;
		
	public void init() {
		Viewer.ExchangeBtn.onClick.Add(new EventDelegate(this, "on_ExchangeBtn_click", new EventData(this, null)));
		Viewer.GetRewardBtn.onClick.Add(new EventDelegate(this, "on_GetRewardBtn_click", new EventData(this, null)));
	}
	
	public void Destroy() {
	}
	
	public void setInfo(JSONNode mInfo, int level) {
		m_tag = 0;
		Viewer.ExchangePartObj.SetActive(true);
		info = mInfo;
		string temId = info["itemid"].Value;
		good = _root.BagDataInc.LoadSampleById(temId);
		id = info["id"].AsInt;
		// The looked-up item name is written into the row data, so the buy window opened through
		// propExchangeClick can read it.
		info["name"] = good.getName();
		Viewer.Name.text = HeroUtil.getTextColorBgStar (good.getColor()) + good.getName();
		
		setCostIcon (info["cost"].Value);
		Viewer.Content.text = good.getIntro();
		
		int temStar = good.getStars();
		int temType = good.getType();
		// Builds the reward string itemtype|itemid|nums, for example "1|60018|5", for the icon.
		string temReward = (mInfo["itemtype"].Value+'|'+mInfo["itemid"].Value+'|'+mInfo["nums"].Value);
		C_CommonIcon temControl = new C_CommonIcon();
		temControl.Build(Viewer.CommonIconTrsf.gameObject, this.transform);
		temControl.Modeler.setRewardInfo(temReward);
		
		needlevel = info["level"].AsInt;
		// An item whose required level is above the player's shows that level and blocks exchange.
		// If the required level equals the player's, exchange is allowed.
		if(needlevel > level) {
			canExchange = false;
			Viewer.LevelLimit.text = needlevel.ToString();
		} else {
			canExchange = true;
			Viewer.LevelLimit.gameObject.SetActive(false);
		}
		
		int exchangeType = info["exchangetype"].AsInt;
		string tempTips;
		string numStr = (string)info["counts"];
		if(exchangeType == 1) {
			tempTips = _root.getLanguageByCode(10045);
		} else {
			tempTips = _root.getLanguageByCode(10046);
		}
		
		// counts must be an integer string; for example "0" marks the item unavailable and "3"
		// marks it available.
		isEnouth = int.Parse(numStr) > 0;
		
		
		Viewer.NumTips.text = tempTips.Replace("$X$", numStr);
	}
	
	/// <summary>
	/// The first row's third field is the prestige cost. A second row, when present, supplies the
	/// second cost shown in the essence slot; otherwise that slot is hidden.
	/// </summary>
	private void setCostIcon (string cost)
	{
		string[][] strArray = StringUtil.str2Array (cost);
		Viewer.Prestige.text = strArray [0] [2];
		if (strArray.Length > 1) {
			Viewer.EssenceObj.SetActive (true);
			Viewer.Essence.text = strArray [1] [2];
		} else {			
			Viewer.EssenceObj.SetActive (false);
		}
	}
	
	public void on_ExchangeBtn_click(EventData e) {
		if(!isEnouth) {
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(2834));
			return;
		}
		
		if(canExchange) {
			M_Arena tempModeler = _root.MVCManagerInc.get_model("C_Arena") as M_Arena;
			tempModeler.propExchangeClick(info);
		} else {
			string tempTips = _root.getLanguageByCode(10047);
			SceneConfig.instance().show_systemTips(tempTips.Replace("$X$", needlevel.ToString()));
		}
	}
	
	public void setArenaRewardListInfo(JSONNode jsonData, int index) {
		m_tag = 1;
		Viewer.ExchangePartObj.SetActive(false);
		info = jsonData;
		m_index = index;
		C_CommonIcon temControl = new C_CommonIcon();
		temControl.Build(Viewer.CommonIconTrsf.gameObject, this.transform);
		temControl.Modeler.setRewardInfo(jsonData["item"].Value);
		
		int color = temControl.Modeler.color;
		Viewer.Name.text = HeroUtil.getTextColorBgStar (color) + temControl.Modeler.name;
		Viewer.Content.text = StringUtil.formatString(11073, new object[]{jsonData["complete"].Value});
		// Shows the third field of the cost, for example "1|0|200" shows 200.
		Viewer.Prestige.text = jsonData["cost"].Value.Split(new char[]{'|'})[2];
		int temRebate = jsonData["rebate"].AsInt;
		// The discount picture is shown only for a positive rebate, chosen by rebate minus one, so
		// a rebate of 3 passes 2.
		if(temRebate > 0) {
			Viewer.DiscountPic.spriteName = StringUtil.getDiscountPicByCount(jsonData["rebate"].AsInt - 1);
			Viewer.DiscountPic.gameObject.SetActive(true);
		}
		
		refreshBtnStatus(jsonData["status"].Value);
	}
	
	public void setEliteRewardListInfo(JSONNode jsonData, int index) {
		m_tag = 2;
		Viewer.ExchangePartObj.SetActive(false);
		info = jsonData;
		m_index = index;
		C_CommonIcon temControl = new C_CommonIcon();
		temControl.Build(Viewer.CommonIconTrsf.gameObject, this.transform);
		temControl.Modeler.setRewardInfo(jsonData["item"].Value);
		
		int color = temControl.Modeler.color;
		Viewer.Name.text = HeroUtil.getTextColorBgStar (color) + temControl.Modeler.name;
		Viewer.Content.text = StringUtil.formatString(11074, new object[]{jsonData["complete"].Value});
		Viewer.MainCostPic.spriteName = "button_2_002";
		Viewer.Prestige.text = jsonData["cost"].Value.Split(new char[]{'|'})[2];
		// Unlike arena rewards, elite rewards always show the discount picture, again chosen by
		// rebate minus one.
		Viewer.DiscountPic.spriteName = StringUtil.getDiscountPicByCount(jsonData["rebate"].AsInt - 1);
		Viewer.DiscountPic.gameObject.SetActive(true);
		refreshBtnStatus(jsonData["status"].Value);
	}

	/// <summary>
	/// inprogress shows the first status picture, completed shows the claim button, and finished
	/// shows the second picture. Any other status leaves the row as it was.
	/// </summary>
	public void refreshBtnStatus(string status) {
		if(status == "inprogress") { 
			Viewer.GetRewardBtn.gameObject.SetActive(false);
			Viewer.StatusPic[0].SetActive(true);
			Viewer.StatusPic[1].SetActive(false);
		} else if(status == "completed") {
			Viewer.GetRewardBtn.gameObject.SetActive(true);
			Viewer.StatusPic[0].SetActive(false);
			Viewer.StatusPic[1].SetActive(false);
		} else if(status == "finished") {
			Viewer.GetRewardBtn.gameObject.SetActive(false);
			Viewer.StatusPic[0].SetActive(false);
			Viewer.StatusPic[1].SetActive(true);
		}
	}
	
	void on_GetRewardBtn_click() {
		JSONNode temReq = new JSONClass();
		temReq["code"] = "12-9";
		temReq["data"]["shopreward_id"] = info["id"].Value;
		
		// Tells the owning screen which row is being claimed before the request goes out, so that
		// screen's reward reply handler can update this row by index.
		if(m_tag == 1) {
			(_root.MVCManagerInc.get_model("C_Arena") as M_Arena).setGetRewardIndex(m_index);
		} else if(m_tag == 2) {
			(_root.MVCManagerInc.get_model("C_DuplicateElite_Shop") as M_DuplicateElite_Shop).setSelectGoodIndex(m_index);
		}
		_root.NetProxyInc.send_to_socket_php(temReq, true);
	}
}
