/*
 * One row of the battle ranking. It shows a head icon and a name coloured by gender, the rank as
 * "NO." plus the ranking, totalgeste and strength. The lineup button opens the player's own Squad
 * if that system is open; for another player it sends request 18-20 with that user's id. The head
 * icon opens C_UserInfo for the player's own row, or C_IconInfo with the stored userinfo for
 * anyone else.
 */
using UnityEngine;
using SimpleJSON;

public class RebelBossRankItem : MonoBehaviour {
	
	public UISprite HeadIcon;
	
	public UISprite IconBg;
	
	public UILabel RankNum;
	
	public UILabel Name;
	
	public UILabel BattleValue;
	
	public UILabel FightValue;
	
	public MVCEventTrigger ShowLineupBtn;
	
	public MVCEventTrigger HeadIconBtn;
	
	private MainCore _root;
	
	private string userId;
	
	private JSONNode m_userInfo;
	
	private void init()
	{
		ShowLineupBtn.onClick.Add(new EventDelegate(this, "on_ShowLineupBtn_click", new EventData(this, null)));
		HeadIconBtn.onClick.Add(new EventDelegate(this, "on_HeadIconBtn_click", new EventData(this, null)));
		_root = SceneConfig.instance()._root;
	}
	
	public void setInfo(JSONNode jsonData, int index)
	{
		init();
		
		m_userInfo = jsonData["userinfo"];
		int gender = m_userInfo["gender"].AsInt;
		
		userId = jsonData["user_id"].Value;
		
		HeadIcon.spriteName = HeroUtil.getUserIconSpriteName(gender);
		IconBg.spriteName = HeroUtil.getUserIconBgColor(gender);
		
		RankNum.text = "NO." + jsonData["ranking"].Value;
		Name.text = HeroUtil.getUserNameColor(gender) + m_userInfo["nickname"].Value;
		
		BattleValue.text = jsonData["totalgeste"].Value;
		FightValue.text = m_userInfo["strength"].Value;
	}
	
	private void send_to_Php_18_20() {
		JSONNode jn = new JSONClass();
		jn["code"]			= "18-20";
		jn["data"]          = new JSONClass();
		jn["data"]["user_id"]                = userId;
		_root.NetProxyInc.send_to_socket_php(jn, true);
	}
	
	private void on_ShowLineupBtn_click()
	{

		// The player's own row is detected by comparing user_id strings. Opening the own squad
		// also sends checkNextNode.
		if(userId == _root.UserInfo["user_id"].Value)
		{
			if(SceneConfig.instance().checkSystemOpen(SystemType.Squads, true))
			{
				_root.MVCManagerInc.add_control_json(_root.MVCConfig["Squad"]);
				EventCenter.instance().asyn_send(this,"checkNextNode", null);
			}
		}
		else
		{
			send_to_Php_18_20();
		}
	}
	
	private void on_HeadIconBtn_click()
	{
		if(userId == _root.UserInfo["user_id"].Value)
		{
			C_UserInfo controller 	= new C_UserInfo();
			_root.MVCManagerInc.add_control("C_UserInfo",controller);
		}
		else
		{
			C_IconInfo controller = new C_IconInfo();
			_root.MVCManagerInc.add_control("C_IconInfo",controller);
			controller.Modeler.setInfo(m_userInfo);
		}
	}
}
