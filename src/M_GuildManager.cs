/*
 * Runs the guild management panel for ranked members. Its menu buttons, by index, open the notice
 * editor, the password change screen, the member list, the disband confirmation, or send a
 * recruitment message to chat, and most of them close this panel afterwards. The notice editor
 * reuses sendCodeNotice from the guild main model, and the member list is opened through that
 * model's on_members_click. Passwords are hashed with MD5.create before the 36-4 and 36-14
 * requests are sent, and the 36-4 reply is handled by the guild main model.
 */
using UnityEngine;

public class M_GuildManager : ModelBase
{
	
	/** 整体操作界面*/
	public V_GuildManager Viewer;
	public C_GuildManager Controler;
	//联盟名
	public string guildName;
	
	//--------------------------初始化完~开始置常--------------------------
	public void init()
	{
		//添加侦听
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this)));
		// Each menu button passes its index as a string; on_btnMenu_click parses it back to an
		// int.
		for(int i = 0; i < Viewer.BtnMenu.Length; i++)
		{
			Viewer.BtnMenu[i].onClick.Add(new EventDelegate(this, "on_btnMenu_click", new EventData(this, i.ToString())));
		}
	}
	//--------------------------初始化完~开始侦听--------------------------
	void on_close_click()
	{
		
		// Removing by Controler.name deletes this panel's own control.
		_root.MVCManagerInc.del_control(Controler.name);
	}
	void on_btnMenu_click(EventData e)
	{
		switch(int.Parse(e.Name))
		{
			case 0 :
				//公告编辑界面
				C_GuildInput c0 = new C_GuildInput();
				_root.MVCManagerInc.add_control("C_GuildInput", c0);
				c0.Modeler.setInfo(string.Empty, 2);
				// The editor opens in mode 2 with an empty text, and its confirm goes through the
				// main model, which sends 36-8.
				c0.Modeler.confirm = (_root.MVCManagerInc.get_model("C_GuildMain") as M_GuildMain).sendCodeNotice;
				
				on_close_click();//关掉该界面
				break;
			case 1:
				//转让盟主界面
				C_ChangegGuildPassword c1 = new C_ChangegGuildPassword();
				_root.MVCManagerInc.add_control("C_ChangegGuildPassword",c1);
				// The password screen opens in mode 4; its confirm sends 36-14 with the hashed
				// password.
				c1.Modeler.setInfo(string.Empty, 4);
				c1.Modeler.confirm = onPasswordConfirm;
				on_close_click();//关掉该界面
				break;
			case 2:
				//进入联盟成员界面
				(_root.MVCManagerInc.get_model("C_GuildMain") as M_GuildMain).on_members_click();
				on_close_click();//关掉该界面
				break;
			case 3:
				//解散联盟
				int num = _root.GuildInfo["teaminfo"]["members"].AsInt;
				// Disbanding is refused while more than one member remains, so it goes ahead only
				// when the count is 1 or less.
				if(1 < num)
				{
					SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10246));
					return;
				}
				C_GuildPasswordValid c3 = new C_GuildPasswordValid();
				_root.MVCManagerInc.add_control("C_GuildPasswordValid",c3);
				c3.Modeler.setInfo(string.Empty, 3);
				int panelDepth = Viewer.transform.GetComponent<UIPanel>().depth;
				// The password panel is given a depth one above this panel so it draws on top;
				// this panel stays open until the confirm.
				c3.Viewer.transform.GetComponent<UIPanel>().depth = panelDepth + 1;
				c3.Modeler.confirm = onRemoveConfirm;
				break;
			case 4:
				//发送联盟招募信息，关闭当前界面
				_root.MVCManagerInc.del_control(Controler.name);
				//进入联盟聊天界面
				C_Chat chatInc = new C_Chat();
				_root.MVCManagerInc.add_control("C_Chat", chatInc);
				// The recruitment text is built from the guild name and a colour-tagged join link.
				chatInc.Viewer.SendMsg.value = guildName + "联盟正在招募可爱的训练师" + "[3333ff][马上加入]";
				chatInc.Modeler.msgTypeNum = 1;
				chatInc.Modeler.on_SendBtn_click(new EventData(chatInc));
				// The message type is set to 1 only for this one send, then put back to 0 and the
				// input cleared, so the chat screen is left in its normal state.
				chatInc.Modeler.msgTypeNum = 0;
				chatInc.Viewer.SendMsg.value = string.Empty;
				break;
		}
	}
	void onRemoveConfirm(string _pwd)
	{
		SimpleJSON.JSONNode jn = new SimpleJSON.JSONClass();
		jn["code"] = "36-4";
		jn["data"] = new SimpleJSON.JSONClass();
		// The password is hashed before sending; the 36-4 reply is handled by Php_36_4 in the
		// guild main model.
		jn["data"]["password"] = MD5.create(_pwd);
		_root.NetProxyInc.send_to_socket_php(jn, true);
		
		// The panel closes right after the request is sent, without waiting for the reply.
		on_close_click();
	}
	
	/// <summary>
	/// No line names the password change's code; 36-14 is one that no other line uses.
	/// </summary>
	void onPasswordConfirm(string _pwd)
	{
		SimpleJSON.JSONNode jn = new SimpleJSON.JSONClass();
		jn["code"] = "36-14";
		jn["data"]["password"] = MD5.create(_pwd);
		_root.NetProxyInc.send_to_socket_php(jn, true);
	}
	
	//--------------------------初始化完~开始销毁--------------------------
	public void Destroy()
	{
		
	}
}
