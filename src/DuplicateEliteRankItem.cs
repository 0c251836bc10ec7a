/*
 * Fills one row of the elite copy ranking from a server entry and opens a player detail window
 * when the head icon is clicked. Awake wires the click and caches the root; setInfo stores the
 * entry's userinfo, which the click handler later reads.
 */
using UnityEngine;
using SimpleJSON;

public class DuplicateEliteRankItem : MonoBehaviour {
	public UILabel RankNum;
	public UISprite RankPic;

	public UISprite HeadIcon;
	public UISprite IconBg;
	public UILabel Name;
	public UILabel Level;
	public UILabel FightValue;
	public UILabel Progress;
	public UILabel Time;
	public MVCEventTrigger HeadIconBtn;
	
	MainCore _root;
	JSONNode m_userInfo;

	void Awake() 
	{
		HeadIconBtn.onClick.Add(new EventDelegate(this,"on_HeadIconBtn_click",new EventData(this,(string)null)));
		_root = SceneConfig.instance ()._root;
	}

	/// <summary>
	/// rankNum is expected from 1 upward: ranks 1 to 3 pick a medal sprite by name, so rank 2 gives
	/// "tubiao02", and any higher rank shows its number over "tubiao04".
	/// </summary>
	public void setInfo(JSONNode jsonData,int rankNum) 
	{
		JSONNode userinfo = jsonData["userinfo"];
		m_userInfo = userinfo;
		int gender = userinfo["gender"].AsInt;
		
		if(rankNum <= 3)
		{
			RankPic.spriteName = "tubiao0" + rankNum;
		}
		else
		{
			RankNum.gameObject.SetActive(true);
			RankNum.text = rankNum + "";
			RankPic.spriteName = "tubiao04";
		}
		HeadIcon.spriteName = HeroUtil.getUserIconSpriteName(gender);
		IconBg.spriteName = HeroUtil.getUserIconBgColor(gender);
		Name.text = HeroUtil.getUserNameColor(gender) + userinfo["nickname"].Value;
		Level.text = userinfo["level"].Value;
		FightValue.text = userinfo["strength"].Value;

		// The shown progress name comes from the elite copy record of
		// max_elitecopy_id.
		Progress.text = getEliteCopyNameBgId(jsonData["max_elitecopy_id"].Value);					
		Time.text = StringUtil.getFormatTimeCN3(jsonData["passtime"].AsInt);
	}

	private string getEliteCopyNameBgId(string id)
	{
		// The record is looked up by the given elite copy id.
		return _root.getData("sg_elitecopy",id)["name"].Value;
	}


	/// <summary>
	/// Must run after setInfo, since it compares the stored userinfo id with the logged-in user:
	/// the same id opens the user's own info window, and any other id opens the icon info window
	/// filled with this row's userinfo.
	/// </summary>
	void on_HeadIconBtn_click()
	{
		Debug.Log("111");
		if(m_userInfo["user_id"].AsInt == _root.UserInfo["user_id"].AsInt)
		{
			C_UserInfo userInfoControler_inc = new C_UserInfo();
			_root.MVCManagerInc.add_control("C_UserInfo", userInfoControler_inc);
		}
		else
		{
			C_IconInfo icon = new C_IconInfo();
			_root.MVCManagerInc.add_control("C_IconInfo", icon);
			icon.Modeler.setInfo(m_userInfo);
		}
	}
}
