/*
 * Runs the popup showing another player's profile. setInfo stores the user's id and nickname and
 * fills the view; the buttons then use that id to send add friend (14-2), blacklist (14-4), leave
 * a message (21-3) or view squad (18-20) requests. The matching Php handlers show a confirmation
 * tip. The chat button opens or switches the chat window to a private chat with this user and
 * closes the popup.
 */
using UnityEngine;

public class M_IconInfo : ModelBase{
	public V_IconInfo Viewer;
	public C_IconInfo Controler;
	
	int user_id;
	string name;
	/// <summary>
	/// Set only by the check info button, so a 18-20 reply opens one squad view only when this
	/// popup asked for it.
	/// </summary>
	private bool viewOtherSquadListen;
	
	public M_IconInfo(){
	}
	
	public void init(){
		EventCenter.instance().asyn_add(this, "Php_18_20");
		EventCenter.instance().asyn_add(this, "Php_14_2");
		EventCenter.instance().asyn_add(this, "Php_14_4");
		EventCenter.instance().asyn_add(this, "Php_21_3");
		
		Viewer.CloseBtn.onClick.Add(new EventDelegate (this, "on_CloseBtn_click", new EventData(this,null)));
		
		Viewer.BackBtn.onClick.Add(new EventDelegate (this, "on_CloseBtn_click", new EventData(this,null)));
		
		Viewer.CheckInfoBtn.onClick.Add(new EventDelegate (this, "on_CheckInfoBtn_click", new EventData(this,null)));
		
		Viewer.AddFriendBtn.onClick.Add(new EventDelegate (this, "on_AddFriendBtn_click", new EventData(this,null)));
		
		Viewer.ChatBtn.onClick.Add(new EventDelegate (this, "on_ChatBtn_click", new EventData(this,null)));
		
		Viewer.AddBlackBtn.onClick.Add(new EventDelegate (this, "on_AddBlackBtn_click", new EventData(this,null)));
		
		Viewer.LeaverMsgBtn.onClick.Add(new EventDelegate (this, "on_LeaverMsgBtn_click", new EventData(this,null)));
		Viewer.LeaveMsgCloseBtn.onClick.Add(new EventDelegate (this, "on_LeaverMsgClose_click", new EventData(this,null)));
		Viewer.LeaveMsgClose1Btn.onClick.Add(new EventDelegate (this, "on_LeaverMsgClose_click", new EventData(this,null)));
		Viewer.LeaveMsgSendBtn.onClick.Add(new EventDelegate (this, "on_LeaveMsgSendBtn_click", new EventData(this,null)));
	}

	public void Destroy(){
		EventCenter.instance().@remove(this, "Php_18_20");
		EventCenter.instance().@remove(this, "Php_14_2");
		EventCenter.instance().@remove(this, "Php_14_4");
		EventCenter.instance().@remove(this, "Php_21_3");
	}
	
	public void on_CloseBtn_click(EventData e){
		_root.MVCManagerInc.del_control ("C_IconInfo");
	}
	
	public void on_AddFriendBtn_click(EventData e){
		SimpleJSON.JSONNode _jd = new SimpleJSON.JSONClass ();
		_jd ["code"] = "14-2";
		_jd ["data"] = new SimpleJSON.JSONClass ();
		_jd ["data"] ["friend_user_id"].AsInt = user_id;
		_jd ["data"] ["content"] = _root.getLanguageByCode(10089);
		_root.NetProxyInc.send_to_socket_php (_jd);
	}
	
	public void Php_14_2(EventData e){
		SceneConfig.instance().show_systemTips (_root.getLanguageByCode(10090));
	}

	public void on_ChatBtn_click(EventData e){
		// Without an open chat window, one is created and the private tab is queued until its
		// history arrives; an existing window switches at once.
		M_Chat _modeler = _root.MVCManagerInc.get_model ("C_Chat") as M_Chat;
		if(_modeler == null){
			C_Chat _control = new C_Chat ();
			_root.MVCManagerInc.add_control ("C_Chat", _control);
			_control.Modeler.setTabTemp(1, name);
		}else{
			_modeler.setTabTemp(1, name, true);
		}
		_root.MVCManagerInc.del_control ("C_IconInfo");
	}
	
	public void on_AddBlackBtn_click(EventData e){
		SimpleJSON.JSONNode _jd = new SimpleJSON.JSONClass ();
		_jd ["code"] = "14-4";
		_jd ["data"] = new SimpleJSON.JSONClass ();
		_jd ["data"] ["friend_user_id"].AsInt = user_id;
		_root.NetProxyInc.send_to_socket_php (_jd);
	}
	
	public void Php_14_4(EventData e){
		SceneConfig.instance().show_systemTips (_root.getLanguageByCode(10091));
	}

	public void on_LeaverMsgBtn_click(EventData e){
		Viewer.LeaveMsgObj.SetActive(true);
	}
	
	public void on_LeaverMsgClose_click(EventData e){
		Viewer.LeaveMsgObj.SetActive(false);
		Viewer.LeaveMsgInput.value = string.Empty;
	}
	
	public void on_LeaveMsgSendBtn_click(EventData e){
		string _content = Viewer.LeaveMsgInput.value;
		// Only an exactly empty string is rejected.
		if(_content == string.Empty){
			SceneConfig.instance().show_systemTips (_root.getLanguageByCode(10092));
			return;
		}
		SimpleJSON.JSONNode _jd = new SimpleJSON.JSONClass ();
		_jd ["code"] = "21-3";
		_jd ["data"] = new SimpleJSON.JSONClass ();
		_jd ["data"] ["user_id"].AsInt = user_id;
		_jd ["data"] ["title"] = _root.getLanguageByCode(10093);
		_jd ["data"] ["content"] = _content;
		_root.NetProxyInc.send_to_socket_php (_jd);
	}
	
	public void Php_21_3(EventData e){
		SceneConfig.instance().show_systemTips (_root.getLanguageByCode(10094));
		// Closing the panel also clears the input; the handler does not read its argument, so null
		// is passed.
		on_LeaverMsgClose_click (null);
	}

	void on_CheckInfoBtn_click(){
		this.viewOtherSquadListen = true;
		SimpleJSON.JSONNode j = new SimpleJSON.JSONClass();
		j["code"] = "18-20";
		j["data"] = new SimpleJSON.JSONClass();
		j["data"]["user_id"] = this.user_id.ToString();
		this._root.NetProxyInc.send_to_socket_php(j);
	}
	private void Php_18_20(EventData _v){
		if(!this.viewOtherSquadListen) return;
		// The flag is cleared before the view opens, so a second reply does nothing.
		this.viewOtherSquadListen = false;
		
		C_Squad _c = new C_Squad();
		_c.BuildViewOtherSquad();
		_c.ViewOtherModeler.initData(_v.Data as SimpleJSON.JSONNode);
		_c.ViewOtherModeler.confirm = this.onVieweOtherSquadClose;
	}
	private void onVieweOtherSquadClose(){
	}

	public void setInfo(SimpleJSON.JSONNode info){
		user_id = info["user_id"].AsInt;
		name = info["nickname"];
		int gender = info["gender"].AsInt;
		// A missing headpic falls back to the gender default icon.
		if(info["headpic"] == null){
			Viewer.Icon.spriteName = HeroUtil.getUserIconSpriteName(gender);
		}else{
			Viewer.Icon.spriteName = info["headpic"].Value;
		}

		string _textColor = string.Empty;
		string _iconBgSprite = string.Empty;
		int starNum = info["stars"].AsInt;
		// A color from the chat icon click picks the color-based helpers; otherwise the background
		// comes from the star count and the name color from the gender.
		if(!string.IsNullOrEmpty(info["color"])){
			int color = info["color"].AsInt;
			_textColor = HeroUtil.getTextColorBgStar(color);
			_iconBgSprite = HeroUtil.getIconBgByStar(color);
		}else{
			_iconBgSprite = HeroUtil.getEquipIconBgSprite(starNum);
			_textColor = HeroUtil.getUserNameColor(gender);
		}
		Viewer.IconBg.spriteName = _iconBgSprite;
		Viewer.Name.text = _textColor + name;
		Viewer.Level.text = info["level"];
		Viewer.Power.text = info["strength"];
	}
}
