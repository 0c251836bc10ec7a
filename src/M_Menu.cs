/*
 * Model for the in-game menu. init binds ListBtn entries 1 to 6 plus the hide, execute and
 * exchange buttons, subscribes to http_response and Php_11_3, and syncs the sound icons; Destroy
 * removes both subscriptions. Button 4 requests the notice list over HTTP, and http_response opens
 * the announcement screen; the exchange button sends the card id over the socket and Php_11_3
 * shows the rewards.
 */
using UnityEngine;
using SimpleJSON;

public class M_Menu : ModelBase
{
   public V_Menu Viewer;
   public  C_Menu  Controler;
   public string cardid;
	
	public void init()
	{
		// ListBtn must hold at least seven entries, since indices 1 to 6 are bound and index 0 is
		// left without a handler.
		Viewer.ListBtn[1].onClick.Add(new EventDelegate(this,"on_click1",new EventData(this, null)));
		Viewer.ListBtn[2].onClick.Add(new EventDelegate(this,"on_click2",new EventData(this, null)));
		Viewer.ListBtn[3].onClick.Add(new EventDelegate(this,"on_click3",new EventData(this, null)));
		Viewer.ListBtn[4].onClick.Add(new EventDelegate(this,"on_click4",new EventData(this, null)));
		Viewer.ListBtn[5].onClick.Add(new EventDelegate(this,"on_click5",new EventData(this, null)));
		Viewer.ListBtn[6].onClick.Add(new EventDelegate(this,"on_click6",new EventData(this, null)));
		Viewer.HideBtn.onClick.Add(new EventDelegate(this,"on_Hide",new EventData(this, null)));
		Viewer.ExcuteBtn.onClick.Add(new EventDelegate(this,"on_Excute",new EventData(this, null)));
		Viewer.ExchangeBtn.onClick.Add(new EventDelegate(this,"on_Exchange",new EventData(this, null)));
		EventCenter.instance().add(this,"http_response");
		EventCenter.instance().asyn_add(this,"Php_11_3");
		setSoundIcon();
	}
   public void Destroy()
   {
		EventCenter.instance().remove(this,"Php_11_3");
		EventCenter.instance().remove(this,"http_response");
   }
	private void setSoundIcon()
	{
		// Index 0 is used when a setting is enabled and index 1 when disabled; both the sprite and
		// the button's normalSprite change so the button keeps the chosen icon.
		string[] spriteName=new string[]{"sound_h","sclience_h"};
		if (SceneConfig.instance().PlayMusic){
			Viewer.BgMusic.spriteName=spriteName[0];
			Viewer.BgMusicButton.normalSprite=spriteName[0];
		}else{
			Viewer.BgMusic.spriteName=spriteName[1];
			Viewer.BgMusicButton.normalSprite=spriteName[1];
		}
		
		if (SceneConfig.instance().PlaySoundEffect){
			Viewer.BgSoundEffect.spriteName=spriteName[0];
			Viewer.BgSoundEffectButton.normalSprite=spriteName[0];
		}else{
			Viewer.BgSoundEffect.spriteName=spriteName[1];
			Viewer.BgSoundEffectButton.normalSprite=spriteName[1];
		}
	}
	
	public void on_click0(EventData e)
	{
	}
	
	public void on_click1(EventData e)
	{
		// The new value is stored, icons refreshed, playback started or stopped, and BgSound saved
		// to PlayerPrefs as 1 or 0 so the choice persists.
		bool value=!SceneConfig.instance().PlayMusic;
		SceneConfig.instance().PlayMusic=value;
		setSoundIcon();
		if(value){
			SceneConfig.instance().PlayMainAudio();
			PlayerPrefs.SetFloat("BgSound",1);
		}else{
			SceneConfig.instance().StopMainAudio();
			PlayerPrefs.SetFloat("BgSound",0);
		}
	}
	
	public void on_click2(EventData e)
	{
		// The effects toggle sets NGUITools.soundVolume to 1 or 0 and updates SceneConfig, but
		// writes nothing to PlayerPrefs.
		bool value=!SceneConfig.instance().PlaySoundEffect;
		if(value){
			NGUITools.soundVolume=1;
		}else{
			NGUITools.soundVolume=0;
		}
		SceneConfig.instance().PlaySoundEffect=value;
		setSoundIcon();
	}
	
	public void on_click3(EventData e)
	{
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Atlas"]);
	}
	
	public void on_click4(EventData e)
	{
		string _url=(string)_root.Config["MainServerURL"] + "public/notice?code="+_root.NetDataPackInc.main_server_notice_list();
		_root.NetProxyInc.http_request(_url);
	}
	
	public void on_click5(EventData e)
	{
	  Viewer.Star_Reward.active = true;
	}
	
	public void on_click6(EventData e)
	{
		SceneConfig.instance().StopMainAudio();
		// With IsSwitchAccount set, the login flag is cleared, the socket disconnected and the
		// area list opened before the SDK logout; otherwise only the music stops before logout.
		if (_root.Config["IsSwitchAccount"].AsBool){
			TGameSDK.IsLogined=false;
			_root.NetProxyInc.OnSocketDisConnectServer();
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["AreaList"]);
		}
		TGameSDK.logoutTGameSDK();
	}
	
	public void on_Hide(EventData e){
		Viewer.Star_Reward.active = false;
	}
	
	public void on_Excute(EventData e){
	    Viewer.Star_Reward.active = false;
	}
	
	public void on_Exchange(EventData e){
	   
		JSONNode node=new JSONClass();
		node["code"]="11-3";
		node["data"]=new JSONClass();
		node["data"]["cardid"]=Viewer.cardid.text;
		_root.NetProxyInc.send_to_socket_php(node,true);	
		
		Viewer.Star_Reward.gameObject.SetActive(false);
	}
	
	public void http_response(EventData _ED)
	{
		// A code of 0 opens the announcement controller and fills it from the whole reply; any
		// other code shows that code's language text as a system tip.
		JSONNode ServerReturnData = JSONNode.Parse(_ED.Data as string);
		int code = ServerReturnData["code"].AsInt;
		if (code == 0) {
			C_Announce m_C_Announce = new C_Announce();
			_root.MVCManagerInc.add_control("C_Announce", m_C_Announce);
			m_C_Announce.Modeler.SetInfo(ServerReturnData);
		} else {
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(code));
		}
	}
	
	public void Php_11_3(EventData e)
	{
		JSONNode rewards=(e.Data as JSONNode)["content"]["rewards"];//整合前台数据
		RewardData reward=new RewardData();
		reward.init(_root,rewards);
		JSONNode purse=(e.Data as JSONNode)["content"]["purse"];//更新玩家货币
		_root.RefreshPurse(purse);
		Transform _T=Instantiate(Viewer.SignInRewardMC) as Transform;
		_T.parent=Viewer.transform;
		_T.localPosition=Vector3.zero;
		_T.localScale=Vector3.one;
		C_RewardWindow m_C_RewardWindow = new C_RewardWindow();
		_root.MVCManagerInc.add_control("C_RewardWindow", m_C_RewardWindow);
		m_C_RewardWindow.Build(_T.gameObject,transform);
		m_C_RewardWindow.Modeler.setInfo(reward);
	}
}
