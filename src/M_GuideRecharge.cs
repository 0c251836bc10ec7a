/*
 * Shows the VIP recharge prompt. init wires the close and recharge buttons, then fills the panel
 * from the player's VIP level: current and next level sprites, the diamonds still needed for the
 * next level, and the next level's gift items. Level data comes from the local SQLite tables
 * sg_vip and sg_item, and each gift entry becomes a C_CommonIcon inside the grid. Closing or
 * recharging removes this panel through the MVC manager under the key "C_GuideRecharge".
 */
using UnityEngine;
using System;
using SimpleJSON;

public class M_GuideRecharge : ModelBase
{
	public V_GuideRecharge Viewer;
	public C_GuideRecharge Controler;

	public void init(){
		Viewer.CloseBtn.onClick.Add (new EventDelegate(this, "on_close_click", new EventData(this, null)));
		Viewer.RechargeBtn.onClick.Add (new EventDelegate(this, "on_RechargeBtn_click", new EventData(this, null)));
		setVipInfo ();
	}
	public void Destroy(){

	}
	
	//VIP等级特权关闭按钮
	public void on_close_click(EventData e){
		// The key must match the one the panel was registered under, or this panel stays open.
		_root.MVCManagerInc.del_control("C_GuideRecharge");
	}

	//VIP等级特权充值按钮
	public void on_RechargeBtn_click(EventData e){
		//检测创角是否屏蔽功能
		if ( !_root.Modules[ "recharge" ].AsBool ){ //充值功能
			// With recharge disabled, the player gets the message for language code 10071 and this
			// panel stays open.
			SceneConfig.instance ().show_systemTips ( _root.getLanguageByCode ( 10071) );
			return;
		}
		// This panel is removed before the recharge panel is added.
		_root.MVCManagerInc.del_control("C_GuideRecharge");
		C_Recharge recharge = new C_Recharge ();
		_root.MVCManagerInc.add_control ("C_Recharge", recharge);
	}

	//设置VIP信息
	private void setVipInfo(){
		
		int currentlevel = _root.UserInfo ["vip"].AsInt;
		setVipLevel (Viewer.CurrentVipLevel, currentlevel);
		
		int nextLevel = currentlevel + 1;
		// Level 14 is the cap: a player at 14 sees the level-14 gift and title, and the tip label
		// is hidden below.
		if (nextLevel > 14) {
			nextLevel = 14;
		}
		setGift (nextLevel);
		if (currentlevel > 0) {
			string dnText = "VIP$X$尊享礼包";
			Viewer.TitleTips.text = dnText.Replace ("$X$", nextLevel.ToString());
		}
		if (currentlevel == 14) {
			Viewer.VipTips.gameObject.SetActive(false);
		}else{
			string sql = "SELECT golds FROM sg_vip WHERE id = " + (currentlevel + 1);
			SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB, sql);
			// The next-level sprite and tip are set only when sg_vip has a row; the query is
			// released either way.
			if (query.Step()){
				int golds = _root.UserInfo ["golds"].AsInt;
				int inputGold = query.GetInteger("golds");
				setVipLevel (Viewer.NextVipLevel, nextLevel);
				string upgradeText = "再充值[ffff00]$X$钻石,[ffffff]您将成为";
				// Shows the golds column for the next level minus the player's golds: 500 and 200
				// give 300.
				Viewer.VipTips.text = upgradeText.Replace ("$X$", (inputGold - golds).ToString());
			}
			query.Release ();
		}
		
	}
	private void setVipLevel(UISprite vipSprite,int level){
		vipSprite.spriteName = StringUtil.getVipBigSpriteNameByVipLevel2 (level);
	}
	private void setGift(int viplevel){
		string sql = "SELECT G FROM sg_vip WHERE id = " + viplevel;
		SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB, sql);
		string gstring = string.Empty;
		if (query.Step ()) {
			gstring = query.GetString("G");
		}
		query.Release ();
		// Only the text before the first '|' is the gift item id: "12|3" gives item 12. A
		// non-numeric or missing value leaves itemId at 0.
		string id = gstring.Split('|')[0];
		int itemId;
		int.TryParse (id, out itemId);
		sql = "SELECT rewarddata FROM sg_item WHERE id = " + itemId;
		query = new SQLiteQuery (_root.ConnDBInc.DB, sql);
		// Each comma-separated entry of rewarddata becomes one icon, so "a,b,c" makes three.
		while (query.Step()) {
			string rewardstring = query.GetString("rewarddata");
			string[] giftstr = rewardstring.Split(',');
			int n = giftstr.Length;
			for(int i = 0; i < n; i ++){
				string reward = giftstr[i];
				Transform giftGrid = Instantiate(Viewer.GiftItem) as Transform;
				giftGrid.parent = Viewer.Grid.transform;
				// Reparenting keeps the world transform, so local position and scale are reset to
				// sit correctly inside the grid.
				giftGrid.localPosition = Vector3.zero;
				giftGrid.localScale = Vector3.one;
				C_CommonIcon giftIcon = new C_CommonIcon();
				giftIcon.Build(giftGrid.gameObject,this.transform);
				giftIcon.Modeler.setRewardInfo(reward);
			}
			// Lays the grid out again after each item row's icons are added.
			Viewer.Grid.Reposition();
		}
		query.Release ();
	}
}
