/*
 * Runs the scrolling system-notice banner and reacts to guild and team-copy pushes. init loads
 * local tips from SQLite, subscribes to socket and PHP events, and starts checkAddQueue once per
 * second. systemNoticeAdd keeps NoticeArr ordered, showNotice flies one notice at a time and
 * flyFinished chains to the next. Repeating notices wait in ServerList for their interval.
 * Non-notice pushes go to a second copy of this component built by showPost, which has PostTag set
 * and destroys its GameObject once its queue drains.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
using Holoville.HOTween;

public class M_SystemNotice : ModelBase
{
public V_SystemNotice Viewer;
	public  C_SystemNotice  Controler;
	List<JSONNode> NoticeArr;
	List<string> fixedTips;
	private int fixedcount;
	List<JSONNode> ServerList;
	bool PostTag=false;//是否是公告
	M_SystemNotice PostModel;
	
	public void init()
	{
		fixedcount=0;
		PostTag=false;
		NoticeArr=new List<JSONNode>();
		fixedTips=new List<string>();
		ServerList=new List<JSONNode>();
		loadData();
		EventCenter.instance().asyn_add(this,"Socket_36_1");
		EventCenter.instance().asyn_add(this,"Socket_10_3");
		EventCenter.instance().asyn_add(this,"Socket_43_5");
		EventCenter.instance().asyn_add(this,"Socket_11_4");
		EventCenter.instance().asyn_add(this,"Php_43_5");
		EventCenter.instance().asyn_add(this,"Php_43_20");
		// The IsInvoking check keeps a repeated init from starting a second timer.
		if(!IsInvoking("checkAddQueue"))
		{
			InvokeRepeating("checkAddQueue",0,1);
		}
	}
	public void Socket_10_3(EventData e)
	{
		JSONArray arr=(e.Data as JSONNode)["content"] as JSONArray;
		int total=arr.Count;
		for(int i=0;i<total;i++)
		{
			// A notice with count 1 or less is queued now; a higher count starts its timer at 0 in
			// ServerList and is first shown after interval ticks of checkAddQueue. Any other type
			// goes to the post banner.
			if(arr[i]["type"].Value=="notice")
			{
				if(arr[i]["count"].AsInt<=1)
				{
					systemNoticeAdd(arr[i]);
				}
				else
				{
					arr[i]["timecount"].AsInt=0;
					ServerList.Add(arr[i]);
				}
			}
			else
			{
				showPost(arr[i]);
			}
		}
	}//系统公告
	public void Socket_36_1(EventData _v){
		JSONNode node =(_v.Data as JSONNode)["content"];
		string action=node["teamaction"];
		// Guild pushes by teamaction: remove clears the guild only when the removed user is this
		// player and the pushed team_id is 0; impeach replaces GuildInfo when the team id matches,
		// agree always does; the remaining actions update team data and replace teammemberinfo
		// only for this player.
		switch (action) {
		case "remove":
			int user_id;
			JSONNode userInfo=node["userinfo"];
			user_id=userInfo["user_id"].AsInt;
			if(user_id==_root.UserInfo["id"].AsInt && userInfo["team_id"].AsInt==0){
					_root.GuildInfo=null;
					_root.UserInfo["team_id"]="0";
				StringUtil.showSystemTip(3680);
			}
			break;
		case "impeach": {
			JSONNode teaminfo=node["teaminfo"];
			if(teaminfo["id"].AsInt==_root.UserInfo["team_id"].AsInt){
				_root.GuildInfo=node;
				StringUtil.showSystemTip(3687);
			}
		}break;
		case "reject": {//拒绝入帮申请
		}break;
		case "agree": {
			userInfo=node["userinfo"];
				_root.UserInfo["team_id"]=userInfo["team_id"];
				_root.GuildInfo=node;
				StringUtil.showSystemTip(3681); 
		}break;
		case "appoint": {
			_root.GuildInfo["treaminfo"]=node["treaminfo"];
			JSONNode teammemberinfo=node["teammemberinfo"];
			user_id=teammemberinfo["user_id"].AsInt;
			if(user_id==_root.UserInfo["id"].AsInt){
				_root.GuildInfo["teammemberinfo"]=node["teammemberinfo"];
				StringUtil.showSystemTip(3684); 
			}
		}break;
		case "unset": {
			_root.GuildInfo["teaminfo"]=node["teaminfo"];
			JSONNode teammemberinfo=node["teammemberinfo"];
			user_id=teammemberinfo["user_id"].AsInt;
			if(user_id==_root.UserInfo["id"].AsInt){
				_root.GuildInfo["teammemberinfo"]=node["teammemberinfo"];
				StringUtil.showSystemTip(3685); 
			}
		}break;
		case "transfer": {
			_root.GuildInfo["teaminfo"]=node["teaminfo"];
			JSONNode teammemberinfo=node["teammemberinfo"];
			user_id=teammemberinfo["user_id"].AsInt;
			if(user_id==_root.UserInfo["id"].AsInt){
				_root.GuildInfo["teammemberinfo"]=node["teammemberinfo"];
				StringUtil.showSystemTip(3682);//帮主转让!
			}else if(_root.GuildInfo["teammemberinfo"]["rank"].AsInt==2){
				_root.GuildInfo["teammemberinfo"]["rank"]="0";
				StringUtil.showSystemTip(3683);
			}else{
				StringUtil.showSystemTip(3686);
			}
		}break;
		default:
			// Other actions replace teaminfo only if GuildInfo already holds one whose id equals
			// the pushed teaminfo read as an integer.
			if(null!=_root.GuildInfo["teaminfo"] && _root.GuildInfo["teaminfo"]["id"].AsInt==node["teaminfo"].AsInt){
				_root.GuildInfo["teaminfo"]=node["teaminfo"];
			}
		break;
		}
	}//通知，帮会相关通知
	public void Socket_43_5(EventData e)
	{
		// At most one invite tip is live at a time; a new one is built only while tips is null.
		if(tips == null){
			tips = Instantiate(Viewer.TeamCopyInvite) as GameObject;
			tips.transform.parent = SceneConfig.instance().NGUIRoot;
			tips.transform.localScale = new Vector3(1,1,1);
			TeamCopyInvite t = tips.GetComponent<TeamCopyInvite>();
			t.initView(_root);
		}
	}//团队本有人邀请自己
	
	private UnityEngine.GameObject tips;
	private int mark_php;
	public void Php_43_5(EventData _v)
	{
		// mark_php becomes 1 only in showGuildCopyInvitation, so the captain view opens only after
		// the invite list has been shown, and that list is then removed.
		if(mark_php==1){
			Transform _T=Instantiate(Viewer.CopyPoint_Captain) as Transform;
			_T.parent=SceneConfig.instance().NGUIRoot;
			_T.localPosition=Vector3.zero;
			_T.localScale=Vector3.one;
			
			C_GuildCopyPoint m_C_GuildCopyPoint = new C_GuildCopyPoint();
			_root.MVCManagerInc.add_control("C_GuildCopyPoint_Captain", m_C_GuildCopyPoint);
			m_C_GuildCopyPoint.Build(_T.gameObject,transform);
			m_C_GuildCopyPoint.Modeler.catationInitData((_v.Data as JSONNode)["content"],1,2);
			
			_root.MVCManagerInc.del_control("C_GuildCopyInviteMain");
		}
	}
	
	public void Socket_11_4(EventData e)
	{//上线推送
		JSONNode node=(e.Data as JSONNode)["content"];
		// A refresh of 1 requests a full 11-4 reply; an update block is passed with
		// RedModeulesInfo to StringUtil.updateJsonNode, rebroadcast as redTipsInfo, and the main
		// scene model, when present, redraws its red tips.
		if(node["refresh"] !=null && node["refresh"].AsInt==1)
		{
			send_php_11_4();
		}
		if(node["update"] !=null){
				JSONClass _info=node["update"] as JSONClass;
				JSONNode clone = _root.RedModeulesInfo;
				StringUtil.updateJsonNode(_info , clone);
			EventCenter.instance().asyn_send(this,"redTipsInfo",e.Data);
			if(_root.MVCManagerInc.get_model("C_MainScene")!=null){
				(_root.MVCManagerInc.get_model("C_MainScene") as M_MainScene).redTipsInfo(null);
			}
		}
	}
	public void Php_11_4(EventData e)
	{
		// Unsubscribing first means this handler listens only while a request sent by
		// send_php_11_4 is outstanding.
		EventCenter.instance().remove(this,"Php_11_4");
		JSONNode node=(e.Data as JSONNode)["content"];
		_root.RedModeulesInfo = node["update"];
		_root.OnlineGiftInfo = node["onlinegiftlist"][0];
		_root.TeamFightInfo=node["teamfightinfo"];
		_root.LoginDaysInfo=node["logindaysinfo"];
		_root.ConfigValue = node["configvalue"];
		_root.VersionControl=_root.ConfigValue["versioncontrol"].AsInt;
		if(_root.MVCManagerInc.get_model("C_MainScene")!=null){
			(_root.MVCManagerInc.get_model("C_MainScene") as M_MainScene).redTipsInfo(null);
		}
	}
	private void send_php_11_4()
	{
		EventCenter.instance().asyn_add(this,"Php_11_4");
		JSONNode node=new JSONClass();
		node["code"]="11-4";
		node["data"]=string.Empty;
		_root.NetProxyInc.send_to_socket_php(node,true);
	}

	public void showGuildCopyInvitation(JSONArray teamcopyinviteteamlist)
	{
		C_GuildCopyInviteMain _GuildCopyInviteMain = new C_GuildCopyInviteMain();
		_root.MVCManagerInc.add_control("C_GuildCopyInviteMain", _GuildCopyInviteMain);
		_GuildCopyInviteMain.Modeler.initData( teamcopyinviteteamlist );
		mark_php = 1;
		// A destroyed object compares equal to null, so the next invite push can build a fresh
		// tip.
		Destroy(tips);
		
	}
	public void Php_43_20(EventData e)
	{
		JSONNode node=(e.Data as JSONNode)["content"];
		showGuildCopyInvitation(node["teamcopyinviteteamlist"] as JSONArray);
	}//返回所有邀请团队列表
	
	public void initPost()
	{
		NoticeArr=new List<JSONNode>();
		PostTag=true;
	}
	/// <summary>
	/// The first post clones this view 250 units below the top of the UIRoot's active height (640
	/// gives y = 70), resizes the background to 680 by 40 and the clip to 640 wide, and adds a
	/// model with PostTag set; later posts reuse it.
	/// </summary>
	void showPost(JSONNode _info)
	{
		if(PostModel==null)
		{
			GameObject _M_SystemPost=Instantiate(Controler.ViewerGameObj) as GameObject;	
			Transform _T_SystemPost=_M_SystemPost.transform;
			_T_SystemPost.parent=_root.NGUIRoot; 
			float _position=_root.NGUIRoot.GetComponent<UIRoot>().activeHeight*0.5f-250.0f;
			_T_SystemPost.localPosition=new Vector3(0,_position,0);
			_T_SystemPost.localScale=Vector3.one;
			
			Transform _T_BGDown=_T_SystemPost.FindChild("bgdown");
			UISprite down=_T_BGDown.GetComponent<UISprite>();
			down.height=40;
			down.width=680;
			
			Transform _T_Panel=_T_SystemPost.FindChild("Panel");
			UIPanel two=_T_Panel.GetComponent<UIPanel>();
			Vector4 _V4=two.baseClipRegion;_V4.z=640;
			two.baseClipRegion=_V4;
			
			PostModel= _M_SystemPost.AddComponent<M_SystemNotice>();
			PostModel.Viewer=_T_SystemPost.GetComponent<V_SystemNotice>();
			PostModel.initPost();
			PostModel.systemNoticeAdd(_info);
		}
		else 
		{
			PostModel.systemNoticeAdd(_info);
		}
	}
	public void systemNoticeAdd(JSONNode node)
	{
		// Inserts before the first entry with a lower queue, so higher values play first and equal
		// ones keep arrival order; an unchanged count means no insert, so the node is appended.
		// Queues [5,2] plus 3 give [5,3,2].
		int length=NoticeArr.Count;
		for(int i=0;i<length;i++)
		{
			if(node["queue"].AsInt>NoticeArr[i]["queue"].AsInt)
			{
				NoticeArr.Insert(i,node);
				break;
			}
		}
		if(length==NoticeArr.Count)
		{
			NoticeArr.Add(node);
		}
		showNotice();
	}//系统公告组合完成		
	private bool isCanFly=true;
	private void showNotice()
	{
		// isCanFly stays false during a flight, so notices added meanwhile only wait in NoticeArr.
		if(isCanFly==true)
		{
			if(NoticeArr.Count>0)
			{
				isCanFly=false;
				Viewer.FlyNoticeText.transform.localPosition=new Vector3(320,-18,0);
				Viewer.FlyNoticeText.text=NoticeArr[0]["msg"].Value;
				NoticeArr.RemoveAt(0);			
				// The label flies from x 320 to -320 minus its width: a 200-wide label ends at
				// -520, and the integer distance 840 divided by 91 truncates to 9 seconds.
				int _toX=-320-(int)Viewer.FlyNoticeText.width;
				float time=Mathf.Abs(_toX-320)/91;
				HOTween.To(Viewer.FlyNoticeText.transform,time,new TweenParms().Prop("localPosition",new Vector3(_toX,-18,0)).Ease(EaseType.Linear).OnComplete(flyFinished));
			}
			else
			{
				if(PostTag==true)
				{
					Destroy(gameObject);
				}
			}
		}
	}
	public void flyFinished()
	{
		isCanFly=true;
		showNotice();
	}
	private void checkAddQueue()
	{
		for(int i=ServerList.Count-1;i>=0;i--)
		{
			// Walking backwards lets entries be removed without skipping one; an entry with count
			// above 1 resets its timer and loses one repetition each time it is shown.
			ServerList[i]["timecount"].AsInt++;
			if(ServerList[i]["timecount"].AsInt>=ServerList[i]["interval"].AsInt)
			{
				systemNoticeAdd(ServerList[i]);
				if(ServerList[i]["count"].AsInt<=1)
				{
					ServerList.RemoveAt(i);
				}
				else
				{
					ServerList[i]["timecount"].AsInt=0;
					ServerList[i]["count"].AsInt--;
				}
			}
		}
		// Runs once per second. Every 30 seconds with an empty queue, a random local tip is shown
		// at queue 0, the lowest priority. The counter only resets when a tip is shown, so once 30
		// passes with a non-empty queue, the tip is shown on the first later tick with an empty queue.
		fixedcount++;
		if(fixedcount>=30&&NoticeArr.Count<1)
		{
			fixedcount=0;
			JSONNode node=new JSONClass();
			int _index=Random.Range(0,fixedTips.Count);
			node["msg"]=fixedTips[_index];
			node["queue"]="0";
			systemNoticeAdd(node);
		}
	}
	
	private void loadData()
	{
		string strSql = "SELECT tips FROM sg_gametips";
		SQLiteQuery dataInvite = new SQLiteQuery(_root.ConnDBInc.DB, strSql);
		while (dataInvite.Step()) { 
			fixedTips.Add(dataInvite.GetString("tips"));
		}
		dataInvite.Release();
	}
}
