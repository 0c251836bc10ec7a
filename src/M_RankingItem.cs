/*
 * Fills one ranking row from a server JSON entry and opens a profile when the row's icon is
 * clicked. The list builder calls init, then setInfo. setInfo picks a rank badge from the row's
 * zero-based position and passes the entry to a setter chosen by ranking type. Most setters keep
 * the entry's userinfo node and call setIcon, which writes headpic and color into that node, so
 * the node later given to a profile window carries them.
 */
using UnityEngine;
using SimpleJSON;

public class M_RankingItem : ModelBase {
	public V_RankingItem Viewer = null;
	public C_RankingItem Controler = null;
	/// <summary>
	/// Colour grade used for the nickname prefix and the icon background. It stays 0 unless setIcon
	/// finds a colour for the hero.
	/// </summary>
	private int nameColor = 0;
	/// <summary>
	/// Every setter except setGuildInfo stores it here; setIcon and on_IconClick read it.
	/// </summary>
	private JSONNode userinfo;
	public M_RankingItem () {
	}
	
	public void init() {
		// The click trigger is optional on a row template, so the handler is added only when the
		// view has one.
		if(this.Viewer.IconClick != null) {
			this.Viewer.IconClick.onClick.Add(new EventDelegate(this,"on_IconClick",new EventData(this,null)));
		}
	}

	public void on_IconClick(EventData e) {

		// User ids are compared as integers. The player's own row opens their profile; any other
		// row opens an info window with this row's userinfo.
		if(this.userinfo["user_id"].AsInt == _root.UserInfo["user_id"].AsInt) {
			C_UserInfo userInfo = new C_UserInfo();
			_root.MVCManagerInc.add_control("C_UserInfo", userInfo);
		}
	   else {
		   C_IconInfo iconinfo = new C_IconInfo();
		   _root.MVCManagerInc.add_control("C_IconInfo", iconinfo);
		   iconinfo.Modeler.setInfo(this.userinfo);
		}
	   
	}
	/// <summary>
	/// mIndex is the zero-based list position. Positions 0 to 2 get their own badge; from 3 on, the
	/// generic badge shows and the number label is switched on. The per-type setter then overwrites
	/// that label: types 1 to 3 show the entry's rank, types 4 to 8 show mIndex + 1, so position 4
	/// ends showing 5. An unknown type sets only the badge.
	/// </summary>
	public void setInfo(JSONNode info,int mType, int mIndex)
	{
		switch(mIndex) {
		case 0:
			this.Viewer.RankIcon.spriteName = "tubiao01";
			break;
		case 1:
			this.Viewer.RankIcon.spriteName = "tubiao02";
			break;
		case 2:
			this.Viewer.RankIcon.spriteName = "tubiao03";
			break;
		default:
			this.Viewer.RankIcon.spriteName = "tubiao04";
			this.Viewer.Ranking.gameObject.SetActive(true);
			this.Viewer.Ranking.text = mIndex+"";
			break;
		}
		switch(mType) {
		case 1:
			setFightInfo(info);
			break;
		case 2:
			setLevelInfo(info);
			break;
		case 3:
			setGuildInfo(info);
			break;
		case 4:
			setCopyInfo(info,mIndex);
			break;
		case 5:
			setTowerInfo(info,mIndex);
			break;
		case 6:
			setArenaInfo(info,mIndex);
			break;
		case 7:
			setPetInfo(info,mIndex);
			break;
		case 8:
			setContestInfo(info,mIndex);
			break;
		}
	}

	/// <summary>
	/// setIcon runs before the nickname is written, so the colour prefix reflects the hero's grade.
	/// </summary>
	private void setFightInfo(JSONNode info) {
		this.userinfo = info["userinfo"];
		this.Viewer.Ranking.text = (string)info["rank"];
		this.Viewer.MidLabel1.text = (string)info["userinfo"]["level"];
		this.Viewer.RightLabel1.text = (string)info["userinfo"]["strength"];
		int gender = info["userinfo"]["gender"].AsInt;
		int heroid = info["userinfo"]["hero_id"].AsInt;
		setIcon(gender,heroid);
		this.Viewer.MidLabel2.text =  HeroUtil.getTextColorBgStar(nameColor) + (string)info["userinfo"]["nickname"];	
		
		userinfo["user_id"] = info["userinfo"]["user_id"];
	}

	private void setLevelInfo(JSONNode info) {
		this.userinfo = info["userinfo"];
		this.Viewer.Ranking.text = (string)info["rank"];
		this.Viewer.MidLabel1.text = (string)info["userinfo"]["level"];		
		int gender = info["userinfo"]["gender"].AsInt;
		int heroid = info["userinfo"]["hero_id"].AsInt;
		setIcon(gender,heroid);
		this.Viewer.MidLabel2.text =  HeroUtil.getTextColorBgStar(nameColor) + (string)info["userinfo"]["nickname"];		
		userinfo["user_id"] = info["userinfo"]["user_id"];
	}

	/// <summary>
	/// Guild rows read level, name and strength from the entry itself; they neither store userinfo
	/// nor set an icon.
	/// </summary>
	private void setGuildInfo(JSONNode info) {
		this.Viewer.Ranking.text = (string)info["rank"];
		this.Viewer.MidLabel1.text = (string)info["level"];
		this.Viewer.MidLabel2.text = (string)info["name"];
		this.Viewer.MidLabel3.text = (string)info["userinfo"]["nickname"];
		this.Viewer.RightLabel1.text =(string)info["strength"];
	}

	/// <summary>
	/// copy_id passes through AsInt, so only a number enters the SQL. If no sg_copy row matches,
	/// RightLabel2 keeps the template's text.
	/// </summary>
	private void setCopyInfo(JSONNode info,int mIndex) {
		this.userinfo = info["userinfo"];
		this.Viewer.Ranking.text = (mIndex+1).ToString();
		int gender = info["userinfo"]["gender"].AsInt;
		int heroid = info["userinfo"]["hero_id"].AsInt;
		setIcon(gender,heroid);
		this.Viewer.MidLabel1.text = (string)info["userinfo"]["level"];
		this.Viewer.MidLabel2.text =  HeroUtil.getTextColorBgStar(nameColor) + (string)info["userinfo"]["nickname"];
		this.Viewer.MidLabel3.text = (string)info["userinfo"]["strength"];
		this.Viewer.RightLabel1.text =(string)info["stars"];
		string sql = "SELECT name FROM sg_copy WHERE id = " + info["copy_id"].AsInt.ToString();
		
		SQLiteQuery qr = new SQLiteQuery (_root.ConnDBInc.DB, sql);
		
		if (qr.Step()) {
			this.Viewer.RightLabel2.text = qr.GetString("name");
		}
		
		qr.Release();
	}
	private void setTowerInfo(JSONNode info,int mIndex) {
		this.userinfo = info["userinfo"];
		this.Viewer.Ranking.text = (mIndex+1).ToString();
		int gender = info["userinfo"]["gender"].AsInt;
		int heroid = info["userinfo"]["hero_id"].AsInt;
		setIcon(gender,heroid);
		this.Viewer.MidLabel1.text = (string)info["userinfo"]["level"];
		this.Viewer.MidLabel2.text =  HeroUtil.getTextColorBgStar(nameColor) + (string)info["userinfo"]["nickname"];
		this.Viewer.RightLabel1.text =(string)info["max_tower_id"] + _root.getLanguageByCode(10431);
	}
	private void setArenaInfo(JSONNode info,int mIndex) {
		this.userinfo = info["userinfo"];
		this.Viewer.Ranking.text = (mIndex+1).ToString();
		this.Viewer.MidLabel1.text = (string)info["userinfo"]["level"];
		int gender = info["userinfo"]["gender"].AsInt;
		int heroid = info["userinfo"]["hero_id"].AsInt;
		setIcon(gender,heroid);
		this.Viewer.MidLabel2.text =  HeroUtil.getTextColorBgStar(nameColor) + (string)info["userinfo"]["nickname"];		
		this.Viewer.RightLabel1.text =(string)info["userinfo"]["strength"];
		userinfo["user_id"] = info["userinfo"]["user_id"];
	}
	/// <summary>
	/// Pet rows show the nickname on the right without a colour prefix. The pet's name, looked up
	/// in sg_pet by its numeric pet_id, goes in the middle.
	/// </summary>
	private void setPetInfo(JSONNode info,int mIndex) {
		this.userinfo = info["userinfo"];
		this.Viewer.Ranking.text = (mIndex+1).ToString();
		this.Viewer.MidLabel1.text = (string)info["userinfo"]["level"];
		this.Viewer.RightLabel2.text = (string)info["userinfo"]["nickname"];
		string id = info["pet_id"].AsInt.ToString();
		string sql = "SELECT name FROM sg_pet WHERE id = " + id;
		
		SQLiteQuery qr = new SQLiteQuery (_root.ConnDBInc.DB, sql);
		
		if (qr.Step()) {
			this.Viewer.MidLabel2.text = qr.GetString("name");
		}
		
		qr.Release();
		this.Viewer.MidLabel3.text = (string)info["strength"];
		int gender = info["userinfo"]["gender"].AsInt;
		int heroid = info["userinfo"]["hero_id"].AsInt;
		setIcon(gender,heroid);
		userinfo["user_id"] = info["userinfo"]["user_id"];
	}
	private void setContestInfo(JSONNode info,int mIndex) {
		this.userinfo = info["userinfo"];
		this.Viewer.Ranking.text = (mIndex+1).ToString();
		int gender = info["userinfo"]["gender"].AsInt;
		int heroid = info["userinfo"]["hero_id"].AsInt;
		setIcon(gender,heroid);
		this.Viewer.MidLabel1.text = (string)info["userinfo"]["level"];
		this.Viewer.MidLabel2.text =  HeroUtil.getTextColorBgStar(nameColor) + (string)info["userinfo"]["nickname"];
		this.Viewer.RightLabel1.text =(string)info["score"];
	}
	/// <summary>
	/// The gender alone picks the head sprite. A colour in the hero record becomes nameColor and
	/// picks the icon background; otherwise nameColor is unchanged, 0 on a new row. The stored
	/// color is then replaced by nameColor as text, so a hero without a colour is saved as "0".
	/// </summary>
	private void setIcon(int gender,int heroid)
	{
		JSONNode heroInfo = HeroUtil.getRoleUserInfoByHeroId(heroid);
		this.userinfo["headpic"] = HeroUtil.getUserIconSpriteName(gender);
		this.userinfo["color"] = heroInfo["color"];
		this.Viewer.Icon.spriteName = (string)this.userinfo["headpic"];
		if( heroInfo["color"] != null) {
			this.nameColor = heroInfo["color"].AsInt;
			this.Viewer.IconBg.spriteName =  HeroUtil.getEquipIconBgSprite(this.nameColor);
		}
		this.userinfo["color"] = this.nameColor.ToString();
		
	}

}
