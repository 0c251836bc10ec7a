/*
 * Shows a pop-up of actions on one guild member, with the choices decided by the viewer's own
 * guild rank and the target's rank. initData stores the target and picks a signal value and a
 * label list; on_btns_click combines the pressed button's index with signal to choose the action.
 * Actions send a request at once, open a confirmation or password dialog first, or open another
 * screen, and most paths end in on_close_click, which unregisters the server listeners and
 * destroys the pop-up.
 */
using UnityEngine;
using SimpleJSON;

public class GuildJunwu : MonoBehaviour {
	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger[] Btns;
    public UILabel[] BtnLabels;

    public UISprite Bg1;
    public UISprite Bg2;
    public UISprite Bg3;

    /// <summary>
    /// Label lists are static and rebuilt from language codes on every initData call, so all
    /// pop-ups share the latest set.
    /// </summary>
    private static string[] arr1;
    private static string[] arr4;
    private static string[] arr2;
    private static string[] arr3;
    private static string[] arr5;
    private static string[] arr6;   // 自己，点击自己

    private int userid;
    /// <summary>
    /// Encodes which viewer/target case initData found, from 1 to 7 in every branch that shows
    /// buttons; on_btns_click reads button indexes through it.
    /// </summary>
    private int signal;
    private string username;

    public Transform tipPanel;

	private MainCore _root;
    /// <summary>
    /// Holds the password entered in the transfer dialog; it stays empty for every other action.
    /// </summary>
    string pwd;
    public void Awake()
    {
        pwd = string.Empty;

		// Listens for the server replies named after codes 36-30 and 14-2; on_close_click removes
		// both when the pop-up goes away.
		EventCenter.instance().asyn_add(this,"Php_36_30");
		EventCenter.instance().asyn_add(this,"Php_14_2");
		CloseBtn.onClick.Add(new EventDelegate(this,"on_close_click"));
		for(int i=0,ii=Btns.Length;i<ii;i++)
		{
			// Each button passes its index as a string, matched against "0" to "5" in
			// on_btns_click.
			Btns[i].onClick.Add(new EventDelegate(this,"on_btns_click", new EventData(this, i.ToString())));
		}
	}
	
	
	
	public void on_close_click()
	{
		EventCenter.instance().remove(this,"Php_36_30");
		EventCenter.instance().remove(this,"Php_14_2");
		Destroy(gameObject);
	}
	
	
	/// <summary>
	/// For example, with signal 6 (viewer rank 2, target rank 0) buttons 0 to 5 mean challenge, add
	/// friend, appoint, transfer, remove and chat; an index with no matching signal does nothing.
	/// </summary>
	void on_btns_click(EventData e)
	{
		switch (e.Name)
		{
		case "0":
		{
                if (signal == 1)
                {
			        //退出军团
                    sendCodeQuit();
                }
                else
                {
                    //发起切磋
                    sendCodeQiecuo();
                }
			    break;
		    }
        case "1":
            {
                //添加好友
                sendCodeAddFriends();
                break;
            }
		case "2":
		{
                if (signal == 5)
                {
                    //弹劾
                    onImpeachClick();
                }
                else if (signal == 6)
                {
                    //任命副军团长
                    sendCodeJunwu("appoint");
                }
                else if (signal == 7)
                {
                    //罢免副军团长
                    sendCodeJunwu("unseat");
                }
                else if (signal == 2 || signal == 4)
                {
                    //私聊
                    sendCodeChat();
                }
                else if (signal == 3)
                {
                    // 开除成员
                    onRemoveClick();
                }
			    break;
		    }
		case "3":
		{
                if (signal == 3 || signal == 5)
                {
                    //私聊
                    sendCodeChat();
                }
                else if (signal == 6 || signal == 7)
                {
                    //转让军团长
                    onTransferClick();
                }

			    break;
		    }
		case "4":
		{
                if (signal == 6 || signal == 7)
                {
                    //开除成员
                    onRemoveClick();
                }
                
			    break;
		    }
        case "5":
            {
                if (signal == 6 || signal == 7)
                {
                    //私聊
                    sendCodeChat();
                }
                break;
            }
        }
	}


    void onTransferClick()
    {
        // Modeler and Viewer are assigned only in Build, so this relies on add_control having
        // built the dialog before the next lines use them.
        C_GuildPasswordValid tempPasswordValid = new C_GuildPasswordValid();
        _root.MVCManagerInc.add_control("C_GuildPasswordValid", tempPasswordValid);
        tempPasswordValid.Modeler.setInfo(string.Empty, 5);
        int depth = this.transform.GetComponent<UIPanel>().depth;
        // Puts the password dialog one panel depth above this pop-up so it draws on top.
        tempPasswordValid.Viewer.transform.GetComponent<UIPanel>().depth = depth + 1;

        tempPasswordValid.Modeler.confirm = onTransferConfirm;
    }

    void onTransferConfirm(string _pwd)
    {
        pwd = _pwd;
        sendCodeJunwu("transfer");
        on_close_click();
    }


    void onImpeachClick()
    {
        // The confirmation panel becomes a child of this pop-up with unit scale at its centre, and
        // the impeach request is sent only from its confirm callback.
        Transform tempPanel = Instantiate(tipPanel) as Transform;
        tempPanel.parent = this.transform;
        tempPanel.localScale = Vector3.one;
        tempPanel.localPosition = Vector3.zero;
        TipPanel tempCmp = tempPanel.GetComponent<TipPanel>();
        tempCmp.confirm = onImpeachConfirm;
        tempCmp.init(_root.getLanguageByCode(10059), _root.getLanguageByCode(10212) + "\n" + _root.getLanguageByCode(10213));
    
    }

    void onImpeachConfirm()
    {
        sendCodeJunwu("impeach");
        on_close_click();
    }

    void onRemoveClick()
    {
        Transform tempPanel = Instantiate(tipPanel) as Transform;
        tempPanel.parent = this.transform;
        tempPanel.localScale = Vector3.one;
        tempPanel.localPosition = Vector3.zero;
        TipPanel tempCmp = tempPanel.GetComponent<TipPanel>();
        tempCmp.confirm = onRemoveConfirm;
        // The message puts the target's name between two language strings, so username must
        // already be set by initData.
        tempCmp.init(_root.getLanguageByCode(10059), 
            _root.getLanguageByCode(10214) + username + _root.getLanguageByCode(10207));
    }

    void onRemoveConfirm()
    {
        sendCodeJunwu("remove");
        on_close_click();
    }

    // 私聊  
    void sendCodeChat()
    {
        // Opens the chat screen on tab 1 addressed to the target by name, then closes this pop-up.
        C_Chat tempCtrl = new C_Chat();
        _root.MVCManagerInc.add_control("C_Chat", tempCtrl);
        tempCtrl.Modeler.setTabTemp(1, username, false);
        on_close_click();
    }

    
    // 加好友
    void sendCodeAddFriends()
    {
        JSONNode sendobj = new JSONClass();
        sendobj["code"] = "14-2";
        sendobj["data"] = new JSONClass();
        sendobj["data"]["friend_user_id"] = userid.ToString();
        // The pop-up stays open until the 14-2 reply arrives in Php_14_2.
        _root.NetProxyInc.send_to_socket_php(sendobj, true);
    }

    // 退出公会
    void sendCodeQuit()
    {
        JSONNode sendobj = new JSONClass();
        sendobj["code"] = "36-40";
        sendobj["data"] = new JSONClass();
        _root.NetProxyInc.send_to_socket_php(sendobj, true);
    }

    void Php_36_30(EventData _v)
    {
    }

    /// <summary>
    /// Shows a success tip only when the reply code is 0, but closes the pop-up for any reply.
    /// </summary>
    void Php_14_2(EventData _v)
    {
        JSONNode e = _v.Data as JSONNode;
        int code = e["code"].AsInt;
        if (code == 0)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10215));   
        }

        on_close_click();   
    }
    // 切磋  
    void sendCodeQiecuo()
    {
        // Hands the challenge request to a new battle proxy instead of the network proxy, with
        // user_id at the top level rather than under data.
        C_BattleProxy tempBattleCtrl = new C_BattleProxy();
        _root.MVCManagerInc.add_control("C_BattleProxy", tempBattleCtrl);
        JSONNode temp = new JSONClass();
        temp["code"] = "36-30";
        temp["user_id"].AsInt = userid;
        _root.MVCManagerInc.send("C_BattleProxy", "get_data", temp);
    }

    //弹劾, 副军团长操作
    void sendCodeJunwu(string type)
    {
        // One request code carries impeach, appoint, unseat, transfer and remove, told apart by
        // type; pwd is hashed for every type, though only the transfer path fills it.
        JSONNode sendobj = new JSONClass();
        sendobj["code"] = "36-6";
        sendobj["data"] = new JSONClass();
        sendobj["data"]["user_id"] = userid.ToString();
        sendobj["data"]["type"] = type;
        sendobj["data"]["password"] = MD5.create(pwd);
        _root.NetProxyInc.send_to_socket_php(sendobj, true);

        on_close_click();
    }

    // 不同权限显示不同选项
	public void initData(int _userid, int userrank, string _username, MainCore root)
	{
        _root = root;
        arr1 = new string[] { _root.getLanguageByCode(10203), _root.getLanguageByCode(10204), _root.getLanguageByCode(10206), _root.getLanguageByCode(10205) };
        arr4 = new string[] { _root.getLanguageByCode(10203), _root.getLanguageByCode(10204), _root.getLanguageByCode(10207), _root.getLanguageByCode(10205) };
        arr2 = new string[] { _root.getLanguageByCode(10203), _root.getLanguageByCode(10204), _root.getLanguageByCode(10208), _root.getLanguageByCode(10209), _root.getLanguageByCode(10207), _root.getLanguageByCode(10205) };
        arr3 = new string[] { _root.getLanguageByCode(10203), _root.getLanguageByCode(10204), _root.getLanguageByCode(10210), _root.getLanguageByCode(10209), _root.getLanguageByCode(10207), _root.getLanguageByCode(10205) };
        arr5 = new string[] { _root.getLanguageByCode(10203), _root.getLanguageByCode(10204), _root.getLanguageByCode(10205) };
        arr6 = new string[] { _root.getLanguageByCode(10211) };
        // rank is the viewer's own rank from the guild info, while userrank is the target's; num
        // is how many buttons to show.
        int rank = _root.GuildInfo["teammemberinfo"]["rank"].AsInt;
        int num = 0;
        string[] listValue = null;
        // Rank 0: self gets 1 button (signal 1), anyone else 3 buttons (signal 2).
        if (rank == 0)
        {
            num = 3;
            if (_userid == _root.UserInfo["user_id"].AsInt)
            {
                // 自己
                num = 1;
                listValue = arr6;
                signal = 1;
            }
            else
            {
                // 普通成员
                listValue = arr5;
                signal = 2;
            }
        }
        else if (rank == 1)
        {
            num = 4;
            if (_userid == _root.UserInfo["user_id"].AsInt)
            {
                // 自己
                num = 1;
                listValue = arr6;
                signal = 1;
            }
            else if (userrank == 0)
            {
                // 普通成员
                listValue = arr4;
                signal = 3;
            }
            else if (userrank == 1)
            {
                // 副军团长
                listValue = arr5;
                num = 3;
                signal = 4;
            }
            else if (userrank == 2)
            {
                // 军团长
                listValue = arr1;
                signal = 5;
            }
        }
        else if (rank == 2)
        {
            num = 6;
            if (userrank == 0)
            {
                // 普通成员
                listValue = arr2;
                signal = 6;
            }
            else if (userrank == 1)
            {
                // 副军团长
                listValue = arr3;
                signal = 7;
            }
            else
            {
                num = 0;
            }
        }
        // Only the first num buttons are activated and labelled; buttons past num are left as they
        // were.
        for (int i = 0, ii = Btns.Length; i < ii; i++)
        {
            if (i < num)
            {
                Btns[i].gameObject.SetActive(true);
                BtnLabels[i].text = listValue[i];
            }
        }
        // Backgrounds grow with the button count: for num 4, heights are 312, 365 and 450.
        Bg1.height = 36 + 69 * num;
        Bg2.height = 85 + 70 * num;
        Bg3.height = 170 + 70 * num;
        userid = _userid;
        username = _username;

        

    }
}
