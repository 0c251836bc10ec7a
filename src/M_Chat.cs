/*
 * Runs the chat window, with world, private and team tabs, plus a fourth tab for player feedback.
 * On init it wires buttons, subscribes to server events and requests the chat history (15-1).
 * Php_15_1 stores one JSON list per tab, Socket_15_2 appends pushed messages, and setChatList
 * rebuilds the bubbles for the current tab. Feedback goes over HTTP, and the one http_response
 * handler tells a submit reply from a list reply by the feedback sub-tab shown. tabTemp holds a
 * tab requested before the history has arrived.
 */
using UnityEngine;
using System.Collections.Generic;

public class M_Chat : ModelBase{
	public V_Chat Viewer;
	public C_Chat Controler;

	public int msgTypeNum;

	int currentTab;
	/// <summary>
	/// One message list per chat tab, indexed like tabTypeStr: 0 world, 1 private, 2 team.
	/// </summary>
	SimpleJSON.JSONArray[] chatList;
	List<C_ChatItem> controlList;
	string[] tabTypeStr = new string[]{"world", "private", "team"};
	string[] msgType = new string[]{"normal", "recruit"};
	/// <summary>
	/// -1 means no pending tab request; otherwise the tab to switch to when the history arrives.
	/// </summary>
	int tabTemp = -1;

	/// <summary>
	/// 0 is the feedback submit form; any other value is a list of past feedback fetched over HTTP.
	/// </summary>
	int feedCurrentTab;
	/// <summary>
	/// Index into feedTypeStr for the category sent with new feedback.
	/// </summary>
	int feedType;
	string[] feedTypeStr;

	string champion_team_id;	//战场胜利阵营的组队Id
	string champion_nickname;	//战场胜利者名字

	string nameColor;

	/// <summary>
	/// Feedback entry objects currently shown, kept so setFeedItems can destroy them before a
	/// redraw.
	/// </summary>
	List<Transform> feedItems = new List<Transform>();

	public M_Chat (){
	}

	public void init(){
		currentTab = 0;
		feedCurrentTab = 0;
		chatList = new SimpleJSON.JSONArray[3];
		feedTypeStr = new string[]{"ask","bug","complaint","advice"};
		controlList = new List<C_ChatItem>();
		for(int i=0; i<Viewer.TabBtns.Length; i++){
			// Each tab button carries its own index i in the EventData, which the click handler
			// reads back as e.Data.
			Viewer.TabBtns[i].onClick.Add(new EventDelegate (this, "on_TabBtn_click", new EventData(this,null,i)));
		}
		for(int i=0; i<Viewer.FeedTabBtn.Length; i++){
			Viewer.FeedTabBtn[i].onClick.Add(new EventDelegate (this, "on_FeedTab_click", new EventData(this,null,i)));
		}
		for(int i=0; i<Viewer.FeedTypeBtn.Length; i++){
			Viewer.FeedTypeBtn[i].onClick.Add(new EventDelegate (this, "on_FeedTypeBtn_click", new EventData(this,null,i)));
		}
		Viewer.CloseBtn.onClick.Add(new EventDelegate (this, "on_CloseBtn_click", new EventData(this,null)));
		Viewer.SendBtn.onClick.Add(new EventDelegate (this, "on_SendBtn_click", new EventData(this,null)));
		// The feedback send button calls the HTTP submit directly, without a separate click
		// handler.
		Viewer.FeedSend.onClick.Add(new EventDelegate (this, "http_request_add", new EventData(this,null)));
		Viewer.FeedCloseBtn.onClick.Add(new EventDelegate (this, "on_CloseBtn_click", new EventData(this,null)));
		Viewer.FeedSuccessClose.onClick.Add(new EventDelegate (this, "on_feedsuccessClose_click", new EventData(this,null)));
		Viewer.FeedSuccessConfirm.onClick.Add(new EventDelegate (this, "on_feedsuccessClose_click", new EventData(this,null)));

		EventCenter.instance().asyn_add(this, "Php_15_1");
		EventCenter.instance().asyn_add(this, "Php_15_2");
		EventCenter.instance().asyn_add(this, "Socket_15_2");
		EventCenter.instance().@add(this, "http_response");
		
		get_chat_list();
	}
	
	public void Destroy(){
		// Unregisters the same four events init registered, so a closed window receives no further
		// updates.
		EventCenter.instance().@remove(this, "Php_15_1");
		EventCenter.instance().@remove(this, "Php_15_2");
		EventCenter.instance().@remove(this, "Socket_15_2");
		EventCenter.instance().@remove(this, "http_response");
	}
	
	void get_chat_list() {
		SimpleJSON.JSONNode _jd = new SimpleJSON.JSONClass();
		_jd["code"] = "15-1";
		_jd["data"] = "";
		_root.NetProxyInc.send_to_socket_php(_jd);
	}
	
	public void Php_15_1(EventData e){
		SimpleJSON.JSONNode data = e.Data as SimpleJSON.JSONNode;
		SimpleJSON.JSONNode _content = data["content"];
		
		//分类
		chatList[0] = _content["worldlist"] as SimpleJSON.JSONArray;
		chatList[1] = _content["privatelist"] as SimpleJSON.JSONArray;
		chatList[2] = _content["teamlist"] as SimpleJSON.JSONArray;

		// The champion team id and name are passed to every bubble, which tags members of that
		// team.
		champion_team_id = _content["champion_team_id"].Value;
		champion_nickname = _content["champion_nickname"].Value;
		
		// A tab requested earlier through setTabTemp is applied now that the lists exist;
		// otherwise the current tab is redrawn.
		if(tabTemp != -1){
			setTab(tabTemp);
		}else{
			setChatList();
		}
	}
	
	public void Php_15_2(EventData e){
		// A confirmed send clears the input field.
		Viewer.SendMsg.value = string.Empty;
	}

	public void Socket_15_2(EventData e){
		SimpleJSON.JSONNode data = e.Data as SimpleJSON.JSONNode;
		SimpleJSON.JSONArray content = data["content"] as SimpleJSON.JSONArray;
		int count = content.Count;
		for(int i=0; i<count; i++){
			SimpleJSON.JSONNode _jsonnode = content[i];
			string tp = (string)_jsonnode["type"];

			// Each pushed message is appended to the list whose type name matches; other types are
			// dropped.
			for(int j=0; j<3; j++){
				if(tp == tabTypeStr[j]){
					(chatList[j] as SimpleJSON.JSONNode).Add(_jsonnode);
					// Each list keeps at most 30 messages: when a 31st is appended, the oldest at
					// index 0 is removed.
					if(chatList[j].Count > 30){
						chatList[j].Remove(0);
					}
				}
			}
		}

		setChatList();
	}

	public void on_SendBtn_click(EventData e){

		// Empty input shows a tip and sends nothing.
		if(string.IsNullOrEmpty(Viewer.SendMsg.value)){
			SceneConfig.instance().show_systemTips (_root.getLanguageByCode(10661));
			return;
		}

		SimpleJSON.JSONNode _jd = new SimpleJSON.JSONClass();
		_jd["code"] = "15-2";
		_jd["data"] = new SimpleJSON.JSONClass();
		// The message goes to the channel of the current tab, with the name from SendName as the
		// target.
		_jd["data"]["type"] = tabTypeStr[currentTab];
		_jd["data"]["nickname"] = Viewer.SendName.value;
		_jd["data"]["content"] = Viewer.SendMsg.value;
		_jd["data"]["msgtype"] = msgType[msgTypeNum];
		_root.NetProxyInc.send_to_socket_php(_jd);
	}

	void clearControlList(){
		C_ChatItem _control;
		int count = controlList.Count;
		for(int i=0; i<count; i++){
			_control = controlList[i];
			_control.Destroy();
		}
		controlList.Clear();
	}
	
	/// <summary>
	/// Rebuilds the bubbles for the current tab, stacked downward from y = 280, each one placed
	/// below the previous by the height its setInfo returns; for example, heights of 130 and 150
	/// place the bubbles at 280, 150 and 0.
	/// </summary>
	void setChatList(){
		clearControlList ();
		
		SimpleJSON.JSONArray _list = chatList[currentTab];
		if(_list == null){
			return;
		}
		
		int _num = _list.Count;
		
		int userId = _root.UserInfo["id"].AsInt;
		
		SimpleJSON.JSONNode _info;
		Transform _item;
		Transform _grid = Viewer.Scrollview.transform;
		C_ChatItem _control;
		bool _isUser;
		int _h = 280;
		for(int i=0; i<_num; i++){
			_info = _list[i];
			_isUser = _info["user_id"].AsInt == userId;
			// Your own messages use the right-hand bubble and all others use the left-hand one.
			if(_isUser){
				_item = Instantiate(Viewer.ChatItemRight) as Transform;
			}else{
				_item = Instantiate(Viewer.ChatItemLeft) as Transform;
			}
			_item.parent = _grid;
			_item.localPosition = new Vector3(0, _h, 0);
			_item.localScale = Vector3.one;
			
			_control = new C_ChatItem();
			_control.Build(_item.gameObject, this.transform);
			// The message index i is stored in the bubble so an icon click can find the same entry
			// again in chatList.
			_h -= _control.Modeler.setInfo(_info, _isUser, i, champion_team_id, champion_nickname);
			controlList.Add(_control);
		}
		
		Viewer.Scrollview.ResetPosition ();
	}

	/// <summary>
	/// Opens the user info popup for the message at index in the current tab.
	/// </summary>
	public void iconClick(int index, int color){
		C_IconInfo _control = new C_IconInfo ();
		_root.MVCManagerInc.add_control ("C_IconInfo", _control);
		// Writing color into the message's userinfo makes M_IconInfo.setInfo take its color branch
		// for the name and background.
		chatList[currentTab][index]["userinfo"]["color"] = color.ToString();
		_control.Modeler.setInfo (chatList[currentTab][index]["userinfo"]);
	}
	
	public void on_CloseBtn_click(EventData e){
		_root.MVCManagerInc.del_control ("C_Chat");
	}
	
	public void on_TabBtn_click(EventData e){
		// A direct tab click cancels any pending tab request.
		tabTemp = -1;
		int selected = (int)e.Data;
		if(selected != currentTab){
			setTab (selected);
		}
	}

	/// <summary>
	/// hadCreate is true when the window already has its lists, so the tab switches at once;
	/// otherwise Php_15_1 applies it later.
	/// </summary>
	public void setTabTemp(int tab, string privatechatName = "", bool hadCreate = false){
		tabTemp = tab;
		Viewer.SendName.value = privatechatName;
		if(hadCreate){
			setTab(tabTemp);
		}
	}
	
	/// <summary>
	/// Moves the selected look between tabs by swapping the sprite and label effect of the old and
	/// new tab; the old tab's values are read before currentTab changes.
	/// </summary>
	void setTab(int selectTab){
		UILabel.Effect effectSty = Viewer.TabLabels[currentTab].effectStyle;
		string spritName = Viewer.TabSprites[currentTab].spriteName;
		Viewer.TabSprites [currentTab].spriteName = Viewer.TabSprites [selectTab].spriteName;
		Viewer.TabLabels [currentTab].effectStyle = Viewer.TabLabels [selectTab].effectStyle;
		Viewer.TabObjs [currentTab].SetActive (false);
		currentTab = selectTab;
		Viewer.TabSprites [currentTab].spriteName = spritName;
		Viewer.TabLabels [currentTab].effectStyle = effectSty;
		Viewer.TabObjs [currentTab].SetActive (true);
		// Tab 3 is feedback: chat bubbles and the send bar are hidden and the feedback form opens.
		if(currentTab == 3){
			clearControlList();
			Viewer.SendObj.SetActive(false);
			setFeedTab(0);
		}else{
			setChatList();
			Viewer.SendObj.SetActive(true);
		}
	}

	public void on_FeedTab_click(EventData e){
		int selected = (int)e.Data;
		if(selected != feedCurrentTab){
			setFeedTab(selected);
		}
	}
	
	/// <summary>
	/// Swaps label colors between the old and new feedback sub-tab in the same way as setTab.
	/// </summary>
	void setFeedTab(int selectTab){
		Color selectColor = Viewer.FeedTabLabel [feedCurrentTab].color;
		Viewer.FeedTabObjs [feedCurrentTab].SetActive (false);
		Viewer.FeedTabLabel [feedCurrentTab].color = Viewer.FeedTabLabel [selectTab].color;
		feedCurrentTab = selectTab;
		Viewer.FeedTabObjs [feedCurrentTab].SetActive (true);
		Viewer.FeedTabLabel [feedCurrentTab].color = selectColor;
		// The submit form needs no data, and any other sub-tab fetches the feedback list.
		if(selectTab == 0){
			Viewer.FeedTab.localPosition = new Vector3(-195, 218.11f, 0);
		}else{
			Viewer.FeedTab.localPosition = new Vector3(-50, 218.11f, 0);
			http_request_list();
		}
	}

	/// <summary>
	/// Marks the chosen category with the radio sprite and clears the old one.
	/// </summary>
	public void on_FeedTypeBtn_click(EventData e){
		int selected = (int)e.Data;
		if(selected != feedType){
			Viewer.FeedType[feedType].spriteName = "radio_n";
			feedType = selected;
			Viewer.FeedType[feedType].spriteName = "radio_s";
		}
	}
	
	void http_request_list() {
		string url = (string)_root.Config["MainServerURL"] + "feedback/list?code=" + _root.NetDataPackInc.main_server_feedback_list();
		_root.NetProxyInc.http_request(url);
	}
	
	public void http_request_add(EventData e) {

		string _content = Viewer.InputContent.value;

		if(string.IsNullOrEmpty(_content)){
			SceneConfig.instance().show_systemTips (_root.getLanguageByCode(10661));
			return;
		}

		// feedType selects one of the four category names sent with the content.
		string url = (string)_root.Config["MainServerURL"] + "feedback/create?code=" + _root.NetDataPackInc.main_server_feedback_creat(_content, feedTypeStr[feedType]);
		_root.NetProxyInc.http_request(url);
	}
	
	public void http_response(EventData _ED) {
		SimpleJSON.JSONNode _jd = SimpleJSON.JSONNode.Parse(_ED.Data as string);
		int _code = _jd["code"].AsInt;
		// Code 0 is success; any other code is shown as a localized tip looked up by that code.
		if(_code == 0){
			if(feedCurrentTab == 0){
				Viewer.FeedSuccessObj.SetActive(true);
				Viewer.InputContent.value = string.Empty;
			}else{
				setFeedItems(_jd["content"]["feedbacklist"] as SimpleJSON.JSONArray);
			}
		}else{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(_code));
		}
	}
	
	public void on_feedsuccessClose_click(EventData e){
		Viewer.FeedSuccessObj.SetActive(false);
	}

	/// <summary>
	/// item列表	多个
	/// </summary>
	void setFeedItems(SimpleJSON.JSONArray feedlist){
		// Removes all previously drawn entries so a repeat fetch does not stack duplicates.
		for(int i=0; i<feedItems.Count; i++){
			UnityEngine.Object.Destroy(feedItems[i].gameObject);
		}
		feedItems.Clear();
		int listLen = feedlist.Count;
		
		string writeby = _root.UserInfo["nickname"];//玩家写信的用户名
		string replyby = _root.getLanguageByCode(10087);//这儿是姐姐写信的用户名
		string defaultReply = _root.getLanguageByCode(10088);//若初始数据为空
		
		string _reply;
		Transform grid = Viewer.FeedScrollview.transform;
		int offset_y = 0;
		// Each feedback record draws two entries, the player's text and then the reply, with
		// offset_y moving down by each entry's height.
		for(int i=0; i<listLen; i++)
		{
			offset_y -= createFeedItem(grid, offset_y, writeby, feedlist[i]["content"]);
			_reply = feedlist[i]["reply"];
			// A null or empty reply shows the default reply text.
			if(_reply==null || _reply==string.Empty)
			{
				//假如reply为null 则赋此初始值
				_reply=defaultReply;
			}
			offset_y -= createFeedItem(grid, offset_y, replyby, _reply);
		}
		Viewer.FeedScrollview.ResetPosition();
	}
	
	/// <summary>
	/// 创建item
	/// </summary>
	/// <param name="title">title名称 输入title名称例如 玩家姓名 姐姐姓名</param>
	/// <param name="content">内容 </param>
	int createFeedItem(Transform parentMc,  int _offset_y, string title, string content){
		Transform _item = Instantiate(Viewer.FeedItem) as Transform;
		feedItems.Add(_item);
		_item.parent = parentMc;
		_item.localPosition = new Vector3(0, _offset_y, 0);
		_item.localScale = Vector3.one;
		FeedQuestItem _feed = _item.GetComponent("FeedQuestItem") as FeedQuestItem;
		int _height = _feed.setInfo (title, content);

		return _height;
	}
}
