/*
 * Drives one chat bubble. setInfo fills the avatar, name tags, content and VIP label from a
 * message node and returns the vertical space the bubble needs. An icon click opens your own
 * profile or asks the chat model to show the sender, and a recruit message's content button sends
 * a request to join that message's team.
 */
using UnityEngine;

public class M_ChatItem : ModelBase{
	public V_ChatItem Viewer;
	public C_ChatItem Controler;
	
	int index;
	bool isUserSelf;
	int color;
	int guildId;
	
	public M_ChatItem (){
	}
	
	public void init(){
		Viewer.IconBtn.onClick.Add(new EventDelegate (this, "on_IconBtn_click", new EventData(this, null)));
	}

	/// <summary>
	/// The icon sprite and stars are also written into info's userinfo, because M_IconInfo.setInfo
	/// later reads headpic and stars from that node.
	/// </summary>
	public int setInfo(SimpleJSON.JSONNode info, bool isUser,int mIndex, string _teamId, string _teamName){
		index = mIndex;
		isUserSelf = isUser;
		int gender = info["userinfo"]["gender"].AsInt;
		int heroId = info["userinfo"]["hero_id"].AsInt;
		SimpleJSON.JSONNode roleInfo = HeroUtil.getRoleUserInfoByHeroId(heroId);
		info["userinfo"]["headpic"] = HeroUtil.getUserIconSpriteName(gender);
		info["userinfo"]["stars"] = roleInfo["stars"];

		Viewer.Icon.spriteName = info["userinfo"]["headpic"];
		int starNum = roleInfo["stars"].AsInt;
		color = roleInfo["color"].AsInt;
		Viewer.IconBg.spriteName = HeroUtil.getEquipIconBgSprite(color);
		string _name = HeroUtil.getUserNameColor(color) + info["userinfo"]["nickname"];
		string _teamStr = string.Empty;
		string _guildStr = string.Empty;
		SimpleJSON.JSONNode _t = info["userinfo"]["teaminfo"];
		// The team and guild tags appear only when the sender's team id equals the champion team
		// id from the chat history.
		if(_t != null && !_root.json_is_null(_t) && _t["id"].Value == _teamId){
			_teamStr = "[ffff00]["+_teamName+"]";
			_guildStr = "[ffffff]["+_t["name"].Value+"]";
		}
		guildId = info["team_id"].AsInt;
		if(info["msgtype"].Value == "recruit"){
			Viewer.ContentBtn.onClick.Add(new EventDelegate (this, "on_ContentBtn_click", new EventData(this, null)));
			Viewer.Content.color = new Color(1,1,1);
			Viewer.Content.text = "[1E1E1E]" + info["content"];
		}else{
			Viewer.Content.text = info["content"];
		}
		// Your own bubbles put the champion tag before the name; others get the name, then the
		// guild name, then the champion tag.
		if(isUser){
			_name = _teamStr + _name;
		}else{
			_name = _name + _guildStr + _teamStr;
		}
		Viewer.Name.text = _name;
		// Names wider than 106 are anchored at their outer edge, 50 units from the centre, so they
		// grow away from the icon.
		if(Viewer.Name.width > 106){
			Vector3 _tmpPos = Viewer.Name.transform.localPosition;
			if(isUser){
				Viewer.Name.pivot = UIWidget.Pivot.Right;
				_tmpPos.x = 50;
			}else{
				Viewer.Name.pivot = UIWidget.Pivot.Left;
				_tmpPos.x = -50;
			}
			Viewer.Name.transform.localPosition = _tmpPos;
		}

		// Short content of 28 or less keeps its background fitted to the printed text width plus
		// 33; your own messages are also right-aligned.
		if(Viewer.Content.height <= 28){
			if(isUser){
				Viewer.Content.alignment = NGUIText.Alignment.Right;
			}
			Viewer.ContentBg.width = (int)(Viewer.Content.printedSize.x+33);
		}
		
		int vip = info["userinfo"]["vip"].AsInt;
		if(vip > 0){
			Viewer.Vip.text = "VIP"+vip;
		}
		
		// Background height is the content height plus 26; the bubble then takes 50 more, with a
		// minimum of 130; for example, content 28 gives 54, then 104, so 130 is returned, and
		// content 100 returns 176.
		int _h = Viewer.Content.height + 26; //内容高度
		Viewer.ContentBg.height = _h;
		_h += 50;//上下间距

		return Mathf.Max(_h, 130);
	}

	public void on_IconBtn_click(EventData e){
		if(isUserSelf){
			C_UserInfo _control = new C_UserInfo ();
			_root.MVCManagerInc.add_control ("C_UserInfo", _control);
		}else{
			M_Chat _model = _root.MVCManagerInc.get_model ("C_Chat") as M_Chat;
			// The chat model looks up the message by index and opens the sender's profile.
			_model.iconClick(index, color);
		}
	}

	/// <summary>
	/// Sends a 36-5 "apply" request for the message's team_id, through the _root of a new
	/// C_GuildCreate.
	/// </summary>
	public void on_ContentBtn_click(EventData e){
		C_GuildCreate control = new C_GuildCreate();
		SimpleJSON.JSONNode _jsonData = new SimpleJSON.JSONClass();
		
		_jsonData["code"]="36-5";
		_jsonData["data"]=new SimpleJSON.JSONClass();
		_jsonData["data"]["type"]="apply";
		_jsonData["data"]["team_id"].AsInt=guildId;
		control._root.NetProxyInc.send_to_socket_php(_jsonData);
	}
}
