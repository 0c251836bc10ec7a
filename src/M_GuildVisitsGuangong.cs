/*
 * Runs a guild temple visit screen. init subscribes to the "Php_36_31" and "Php_36_32" replies,
 * wires the close, reward preview and visit buttons, fills the header from shared user and guild
 * info, requests status with "36-31", and calls refrashGuildStatus(2) on the main guild model.
 * alreadytypelistL is the count of entries in the server's alreadytypelist, and it drives the
 * visit button: at 0 a click sends "worth", at 1 a confirm popup sends "gold", and at 2 or more
 * nothing is sent. A "36-32" reply updates the count and labels, stores member info, opens a
 * reward window and refreshes the purse.
 */
using UnityEngine;

using SimpleJSON;
// Auto Generated 
public class M_GuildVisitsGuangong : ModelBase {
	public C_GuildVisitsGuangong Controler;
	public V_GuildVisitsGuangong Viewer;
	/// <summary>
	/// Stays 0 until a "36-31" reply arrives, so a click before then sends "worth" without
	/// confirmation.
	/// </summary>
	private int alreadytypelistL = 0;
	/// <summary>
	/// Indexed by alreadytypelistL in sendCodeCanbai. on_canbai_click sends only with a count of 0
	/// or 1, so the index stays within these two entries.
	/// </summary>
	private string[] type = new string[2] { "worth", "gold" };
	public void init() {

        alreadytypelistL = 0;     
		
		EventCenter.instance().asyn_add(this, "Php_36_31");
		EventCenter.instance().asyn_add(this, "Php_36_32");

        Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this, null)));
        Viewer.RewardsPrevCloseBtn.onClick.Add(new EventDelegate(this, "on_rewardsPrevClose_click", new EventData(this, null)));
        Viewer.CanbBaiBtn.onClick.Add(new EventDelegate(this, "on_canbai_click", new EventData(this,null)));
        Viewer.RewardsPrevBtn.onClick.Add(new EventDelegate(this, "on_rewardsprev_click", new EventData(this, null)));
        initData();
        sendCode();
        ((M_GuildMain)_root.MVCManagerInc.get_model("C_GuildMain")).refrashGuildStatus(2);
	}

    void on_close_click()
    {
        _root.MVCManagerInc.add_control("C_GuildMain",null);
        _root.MVCManagerInc.del_control("C_GuildVisitsGuangong");
    }

    void on_rewardsprev_click()
    {
        Viewer.RewardPop.SetActive(true);
    }
    void on_rewardsPrevClose_click()
    {
        Viewer.RewardPop.SetActive(false);
    }

    void on_canbai_click()
    {
        // At two or more visits the click does nothing; setCanbaiBtnStatus also hides the button
        // when the count is exactly 2.
        if (2 <= alreadytypelistL)
        {

        }
        else if (alreadytypelistL == 1)
        {
            Transform t = Instantiate(Viewer.CanbaiPop) as Transform;
            t.parent = Viewer.transform;
            t.localPosition = Vector3.zero;
            t.localScale = Vector3.one;
            TipPanel tp = t.GetComponent<TipPanel>();
            // The request is sent only if the popup's confirm callback fires.
            tp.confirm = new TipPanel.ConfirmCallBack(sendCodeCanbai);
        }
        else
        {
            sendCodeCanbai();
        }
    }
	void Php_36_31(EventData _v) {
		// Both handlers act only when "code" is 0; any other code leaves the screen unchanged.
		int code = (_v.Data as JSONNode)["code"].AsInt;
		if(code == 0){
			JSONNode content = (_v.Data as JSONNode)["content"];
			JSONArray alreadytypelist = content["teamtempleinfo"]["alreadytypelist"].AsArray;
			alreadytypelistL = alreadytypelist.Count;
            setCanbaiBtnStatus(alreadytypelistL);
            Viewer.LeftNum.text = (string)content["teamtempleinfo"]["remains"];
		}
	}

    void Php_36_32(EventData _v)
    {
        int code = (_v.Data as JSONNode)["code"].AsInt;
        if (code == 0)
        {
            JSONNode content = (_v.Data as JSONNode)["content"];
            JSONNode temple = content["teamtempleinfo"];
            JSONArray alreadytypelist = temple["alreadytypelist"].AsArray;
            alreadytypelistL = alreadytypelist.Count;
            setCanbaiBtnStatus(alreadytypelistL);
            Viewer.LeftNum.text = (string)temple["remains"];
            _root.GuildInfo["teammemberinfo"] = content["teammemberinfo"];
            Viewer.PersonalContribute.text = (string)content["teammemberinfo"]["worth"];
            JSONNode rewarddatasJSON = content["rewards"];
            RewardData rewarddata = new RewardData();
            rewarddata.init(_root, rewarddatasJSON);

            // The popup is instantiated under the view, registered with the MVC manager through a
            // new C_RewardWindow, built, and then given the parsed rewards.
            Transform t = Instantiate(Viewer.GetRewardPop) as Transform;
            t.parent = Viewer.transform;
            t.localPosition = Vector3.zero;
            t.localScale = Vector3.one;
            C_RewardWindow c_reward = new C_RewardWindow();
            _root.MVCManagerInc.add_control("C_RewardWindow", c_reward);
            c_reward.Build(t.gameObject, this.transform);
            c_reward.Modeler.setInfo(rewarddata);

            _root.RefreshPurse(content["purse"], false);

        }
    }

    public void initData()
    {
        Viewer.Coin.text = StringUtil.copperTranslate(_root.UserInfo["copper"].Value);
        Viewer.Gold.text = (string)_root.UserInfo["gold"];
        Viewer.PersonalContribute.text =  (string)_root.GuildInfo["teammemberinfo"]["worth"];
        int t_templelevel = _root.GuildInfo["teaminfo"]["templelevel"].AsInt;
        // Row M_GuildMain.levelUpIds[1] of "sg_levelup" gives the next-level need in column "lv"
        // plus the next level, so a templelevel of 3 reads "lv4"; a null row leaves the label
        // unchanged.
        JSONNode levelUpNeed = _root.getData("sg_levelup", M_GuildMain.levelUpIds[1]);
        if (null != levelUpNeed)
        {
            Viewer.NextLevelNeed.text = (string)levelUpNeed["lv" + (t_templelevel + 1).ToString()];
        }
        Viewer.Lv.text = "lv."+t_templelevel.ToString();
        Viewer.Exp.text = (string)_root.GuildInfo["teaminfo"]["exp"];
    }

    void sendCodeCanbai()
    {
        JSONNode sendData = new JSONClass();
        sendData.Add("code", new JSONData("36-32"));
        sendData.Add("data", new JSONClass());
        sendData["data"].Add("type", new JSONData(type[alreadytypelistL]));
        _root.NetProxyInc.send_to_socket_php(sendData, true);
    }

    public void sendCode()
    {
        JSONNode sendData = new JSONClass();
        sendData.Add("code", new JSONData("36-31"));
        sendData.Add("data", new JSONClass());
        _root.NetProxyInc.send_to_socket_php(sendData, true);   
    }


    void setCanbaiBtnStatus(int _alreadytypelist)
    {
        // Counts other than 0, 1 and 2 change nothing. Case 0 leaves the gold icon and cost
        // visibility as they were.
        switch (_alreadytypelist)
        {
            case 0:
                Viewer.CanbBaiBtn.gameObject.SetActive(true);
                Viewer.CanbaiBtnLabel.text = _root.getLanguageByCode(10249);
                Viewer.GoldCanbaiNum.text = string.Empty;
                break;
            case 1:
                Viewer.CanbBaiBtn.gameObject.SetActive(true);
                Viewer.GoldIconObj.SetActive(true);
                Viewer.GoldCost.gameObject.SetActive(true);
                Viewer.GoldCanbaiNum.text = _root.getLanguageByCode(10250);
                Viewer.CanbaiBtnLabel.text = _root.getLanguageByCode(10249);
                break;
            case 2:
                Viewer.CanbBaiBtn.gameObject.SetActive(false);
                Viewer.CanbaiOver.SetActive(true);
                Viewer.GoldCanbaiNum.text = _root.getLanguageByCode(10251);
                break;
        }
    }

	public void Destroy() {
		EventCenter.instance().remove(this,"Php_36_31");
		EventCenter.instance().remove(this,"Php_36_32");

	}
}
