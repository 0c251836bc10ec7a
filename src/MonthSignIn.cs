/*
 * Runs a monthly sign-in calendar. C_MonthSign.Build creates and links M_MonthSign and its view.
 * The model's init subscribes to "Php_38_3", requests the sign-in data and wires the panel
 * buttons. A reply not tagged "2" builds one C_MonthSignItem per reward through setItemList, and
 * each M_MonthSignItem works out its day's state against currentDay. A click on an item sends its
 * data through MVCManagerInc to showInstructionPanel or showRewardTips on "C_MonthSign".
 * Confirming a claimable day sends another "38-3" request carrying the day; a reply tagged "2"
 * shows a reward window and refreshes that day's item.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections;
using System;

public class V_MonthSign : ViewBase 
{
    public Transform item;
    public UIGrid ItemGrid;
    public UIScrollView ItemScrollView;
    public UILabel SigninDay;
    public UILabel Month;
    public Transform RewardMC;
    public GameObject GetRewardPanel;
    public MVCEventTrigger RewardCloseBtn;
    public MVCEventTrigger RechargeBtn;
    public MVCEventTrigger RewardConfirmBtn;
    public UISprite RewardItemIconBorder;
    public UILabel RewardItemName;
    public UILabel RewardItemCount;
    public GameObject InstructionPanel;
    public UISprite Icon;
    public UILabel InsName;
    public UILabel InsNum;
    public UILabel InsText;
    public UILabel InsVip;
    public UILabel InsDay;
    public UIAtlas[] Atlas;
    public MVCEventTrigger CloseInsPanelBtn;
    public UISprite IconBorder;
    public MVCEventTrigger ConfirmBtn;
    public UILabel ConfirmBtnText;
    public GameObject RewardTips;
    public UILabel RewardTipsVIP;
    public MVCEventTrigger CloseRewardTipsBtn;


}

public class C_MonthSign : ControlBase 
{
    public V_MonthSign Viewer;
    public M_MonthSign Modeler;

    /// <summary>
    /// Order matters: the model is built and linked first, the view is then assigned to it, and
    /// init runs last because it wires buttons on Viewer.
    /// </summary>
    public override void Build()
    {
        name = "MonthSign";
        BuildModel(typeof(M_MonthSign));
        Modeler = ModelerGameObj.GetComponent(typeof(M_MonthSign)) as M_MonthSign;
        Modeler.Controler = this;
        BuildView("V_MonthSign");
        Viewer = ViewerGameObj.GetComponent(typeof(V_MonthSign)) as V_MonthSign;
        Modeler.Viewer = Viewer;
        Modeler.init();
    }

    /// <summary>
    /// Releases the model's event subscription before the base teardown.
    /// </summary>
    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }

}

public class M_MonthSign : ModelBase
{
    public V_MonthSign Viewer;
    public C_MonthSign Controler;
    /// <summary>
    /// Holds the day items in day order, so day d sits at index d - 1.
    /// </summary>
    private ArrayList itemList = new ArrayList();
    /// <summary>
    /// The 1-based day the calendar treats as today, derived in Php_38_3.
    /// </summary>
    private int currentDay;
    /// <summary>
    /// State string of the last shown item; getOrConfirm branches on it.
    /// </summary>
    private string getState;
    /// <summary>
    /// The server "state" text; only "true" moves currentDay forward.
    /// </summary>
    private string isCanGet;
    private string vipState;

    /// <summary>
    /// The listener is added before sendPhp so that the reply to the request finds a subscriber.
    /// </summary>
    public void init() 
    {
        EventCenter.instance().asyn_add(this, "Php_38_3");
     
        sendPhp();
        Viewer.CloseInsPanelBtn.onClick.Add(new EventDelegate(this,"closeInsPanel", new EventData(this, null)));
        Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this, "getOrConfirm", new EventData(this, null)));
        Viewer.RewardCloseBtn.onClick.Add(new EventDelegate(this, "closeRewardPanel", new EventData(this, null)));
        Viewer.RewardConfirmBtn.onClick.Add(new EventDelegate(this, "closeRewardPanel", new EventData(this, null)));
        Viewer.RechargeBtn.onClick.Add(new EventDelegate(this, "on_RechargeBtn_click", new EventData(this, null)));
    }
     
    public void Destroy()
    {
        EventCenter.instance().remove(this, "Php_38_3");
    }

    private void closeInsPanel() 
    {
        Viewer.InstructionPanel.SetActive(false);
    }

    private void Php_38_3(EventData e) 
    {
        JSONNode jsonData = new JSONClass();
        JSONArray _jsonArray = new JSONArray();
        jsonData = e.Data as JSONNode;
        _jsonArray = jsonData["content"]["signinrewards"] as JSONArray;
        isCanGet = jsonData["content"]["state"];
        (_root.MVCManagerInc.get_model("C_WonderfulActivity") as M_WonderfulActivity).setWonderfulItemRedHide(jsonData["content"]["id"].AsInt, jsonData["content"]["state"].AsBool);
        currentDay = int.Parse(jsonData["content"]["signin"]);
        // Example: signin "5" with state "true" gives currentDay 6, which makes the sixth item
        // today's claimable one; with any other state it stays 5.
        currentDay = (isCanGet == "true") ? currentDay + 1 : currentDay;
        Viewer.SigninDay.text = jsonData["content"]["signin"];
        Viewer.Month.text = jsonData["content"]["month"];
        vipState = jsonData["content"]["vipstate"];

        string tag = jsonData["content"]["tag"];
        // Tag "2" answers a claim sent by getOrConfirm; any other tag builds the item list from
        // signinrewards.
        if (tag == "2")
        {
            JSONNode jsonData2 = jsonData["content"]["rewards"];
            var tmpRewardData = new RewardData();
            tmpRewardData.init(_root, jsonData2);
            var obj = GameObject.Instantiate(Viewer.RewardMC) as Transform;
            obj.parent = Viewer.transform;
            obj.localPosition = Vector3.zero;
            obj.localScale = Vector3.one;
            C_RewardWindow rewardCil = new C_RewardWindow();
            _root.MVCManagerInc.add_control("C_RewardWindow", rewardCil);
            rewardCil.Build(obj.gameObject, this.transform);
            rewardCil.Modeler.setInfo(tmpRewardData);

            // Relies on setItemList having filled itemList from an earlier reply; currentDay 6
            // picks itemList[5].
            C_MonthSignItem signCil = itemList[currentDay - 1] as C_MonthSignItem;
            _root.MVCManagerInc.add_control("C_MonthSignItem", signCil);
            // Moves the claimed day out of state 2, to 4 when vipState is "true" and to 3
            // otherwise.
            signCil.Modeler.refreshState(vipState);
        }
        else
        {
            setItemList(_jsonArray);
        }
    }
    
    private void sendPhp() 
    {
        JSONNode _j = new JSONClass();
        _j["code"] = "38-3";
        _j["data"] = "";
        _root.NetProxyInc.send_to_socket_php(_j, true);
    }

    /// <summary>
    /// Builds one item per signinrewards entry; entry i becomes day i + 1, which each item's init
    /// compares with currentDay.
    /// </summary>
    private void setItemList(JSONArray _jsonArray) 
    {
        for (int i = 0; i < _jsonArray.Count; i++)
        {
            var obj = GameObject.Instantiate(Viewer.item) as Transform;
            obj.parent = Viewer.ItemGrid.transform;
            obj.localScale = Vector3.one;

            C_MonthSignItem itemCil = new C_MonthSignItem();
            _root.MVCManagerInc.add_control("C_MonthSignItem", itemCil);
            itemCil.Build(obj.gameObject, this.transform);
            string rewards = _jsonArray[i]["rewards"];
            JSONNode str = StringUtil.getRewardInfo(_root,rewards);
            int color = str["color"].AsInt;
            // The reward text is '|' separated: its second field goes to init as the item id and
            // its third is the count, so "x|7|500" yields id "7" and count 500.
            string[] rewardsInfo = rewards.Split('|');
            string itemName = rewardsInfo[1];
            string itemState = _jsonArray[i]["state"];
            int itemNum = int.Parse(rewardsInfo[2]);
            // The "double" field is the VIP level shown on the item; 0 hides the VIP badge.
            int itemVip = int.Parse(_jsonArray[i]["double"]);
            int itemDay = i + 1;
            itemCil.Modeler.init(itemName, color, itemNum, itemVip,itemState,itemDay,currentDay,isCanGet,vipState);
            itemList.Add(itemCil);
        }
        // Grid and scroll view are reset once, after all items exist, so the layout covers the
        // whole list.
        Viewer.ItemGrid.Reposition();
        Viewer.ItemScrollView.ResetPosition();
    }

    /// <summary>
    /// Fills the detail panel from an item's node. Button layout comes from two checks in turn: the
    /// VIP requirement first places recharge and confirm, then getState may hide confirm or change
    /// its label, overriding the earlier placement.
    /// </summary>
    public void showInstructionPanel(JSONNode _jsonData) 
    {
        Viewer.IconBorder.spriteName = _jsonData["iconBorder"];
        Viewer.InstructionPanel.SetActive(true);
        string iconName = _jsonData["name"];
        string num = _jsonData["num"];
        string ins = _jsonData["instruction"];
        string day = _jsonData["day"];
        string vip = _jsonData["vip"];
        getState = _jsonData["getState"];
        string icon = _jsonData["atlas"];
        // "0" selects the first atlas; any other value selects the second.
        if (icon == "0")
        {
            Viewer.Icon.atlas = Viewer.Atlas[0];
        }
        else 
        {
            Viewer.Icon.atlas = Viewer.Atlas[1];
        }
        Viewer.Icon.spriteName = _jsonData["icon"];
        int userVip = _root.UserInfo["vip"].AsInt;
        // A VIP of "0" means no requirement, so the VIP line and the recharge button are hidden
        // and confirm sits alone at x 8.
        if (vip == "0")
        {
            Viewer.InsVip.gameObject.SetActive(false);
            Viewer.RechargeBtn.gameObject.SetActive(false);
            Viewer.ConfirmBtn.transform.localPosition = new Vector3(8f,-184f,0f);
        }
        else
        {
            int vipInt = int.Parse(vip);
            // A user below the required VIP gets recharge and confirm side by side at x 87 and
            // -93; otherwise confirm sits alone at x 8.
            if (userVip < vipInt)
            {
                Viewer.RechargeBtn.gameObject.SetActive(true);
                Viewer.RechargeBtn.transform.localPosition = new Vector3(87f, -184f, 0f);
                Viewer.ConfirmBtn.transform.localPosition = new Vector3(-93f, -184f, 0f);
            }
            else
            {
                Viewer.RechargeBtn.gameObject.SetActive(false);
                Viewer.ConfirmBtn.transform.localPosition = new Vector3(8f, -184f, 0f);
            }
            Viewer.InsVip.gameObject.SetActive(true);
            Viewer.InsVip.text = "[ff0000](" + _root.getLanguageByCode(10326) + "[00ff00]VIP" + vip + "[ff0000]" + _root.getLanguageByCode(10327) + "[00ff00]" + _root.getLanguageByCode(10328) + "[ff0000]" + _root.getLanguageByCode(10329) + ")";
        }
        Viewer.InsName.text = iconName;
        Viewer.InsNum.text = _root.getLanguageByCode(10330) + num;
        Viewer.InsText.text = ins;
        Viewer.InsDay.text = day;
        // State "5" comes from a day after currentDay. State "4" hides confirm and centres
        // recharge at x 0. Other states show confirm with the second label.
        if (getState == "5")
        {
            Viewer.ConfirmBtn.gameObject.SetActive(true);
            Viewer.ConfirmBtnText.text = _root.getLanguageByCode(10331);
        }
        else if (getState == "4")
        {
            Viewer.ConfirmBtn.gameObject.SetActive(false);
            Viewer.RechargeBtn.transform.localPosition = new Vector3(0f, -184f, 0f);
        }
        else
        {
            Viewer.ConfirmBtn.gameObject.SetActive(true);
            Viewer.ConfirmBtnText.text = _root.getLanguageByCode(10332);
        }
    }

    /// <summary>
    /// State "2" sends the claim for currentDay, and the reply is handled by Php_38_3. State "4"
    /// opens recharge unless the module is off, in which case the early return keeps the panel
    /// open. Any other state just closes the panel.
    /// </summary>
    private void getOrConfirm() 
    {
        if (getState == "2")
        {
            JSONNode _j = new JSONClass();
            _j["code"] = "38-3";
            _j["data"]["day"] = currentDay+"";
            _root.NetProxyInc.send_to_socket_php(_j, true);
        }
        else if (getState == "4") 
        {
            if (!_root.Modules["recharge"].AsBool)
            {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
                return;
            }
            var tmpRecharge = new C_Recharge();
            _root.MVCManagerInc.add_control("C_Recharge", tmpRecharge);
        }
        Viewer.InstructionPanel.SetActive(false);
    }

    private void closeRewardPanel() 
    {
        Viewer.GetRewardPanel.SetActive(false);
    }

    private void closeRewardTips() 
    {
        Viewer.RewardTips.SetActive(false);
    }

    /// <summary>
    /// Stores the item's state and then shows the same panel, which reads getState from the node
    /// again.
    /// </summary>
    public void showRewardTips(JSONNode _jsonData)
    {
            getState = _jsonData["getState"];
            showInstructionPanel(_jsonData);
    }

    /// <summary>
    /// "checkNextNode" is sent only when the recharge screen was actually opened.
    /// </summary>
    private void on_RechargeBtn_click()
    {
        if (!_root.Modules["recharge"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            return;
        }
        var tmpRecharge = new C_Recharge();
        _root.MVCManagerInc.add_control("C_Recharge", tmpRecharge);
        EventCenter.instance().asyn_send(this, "checkNextNode");
    }
}

public class V_MonthSignItem : ViewBase
{
    public UILabel Name;
    public UILabel Num;
    public GameObject VIPObj;
    public UILabel VIPLevel;
    public UISprite Icon;
    public UISprite IconBorder;
    public UISprite IconBg;
    public UISprite HasGet;
    public Transform HightBg;
    public MVCEventTrigger Button;
    public UIAtlas[] Atlas;
}

public class C_MonthSignItem : ControlBase 
{
    public V_MonthSignItem Viewer;
    public M_MonthSignItem Modeler;

    /// <summary>
    /// Unlike C_MonthSign.Build, this adopts an already instantiated view object instead of
    /// building one, parents the model under _parent and leaves init to the caller, which passes
    /// the day data.
    /// </summary>
    public void Build(GameObject _viewer,Transform _parent) 
    {
        name = "MonthSignItem";
        GameObject model = BuildModel(typeof(M_MonthSignItem));
        model.transform.parent = _parent;
        Modeler = ModelerGameObj.GetComponent(typeof(M_MonthSignItem)) as M_MonthSignItem;
        Modeler.Controler = this;

        ViewerGameObj = _viewer;
        Viewer = ViewerGameObj.GetComponent(typeof(V_MonthSignItem)) as V_MonthSignItem;
        Modeler.Viewer = Viewer;
    }

    public override void Destroy()
    {
        Modeler.Destroy();
        base.Destroy();
    }

}

public class M_MonthSignItem : ModelBase
{
    public C_MonthSignItem Controler;
    public V_MonthSignItem Viewer;
    /// <summary>
    /// 1 is a past day, 2 is today and claimable, 3 or 4 is today and not claimable depending on
    /// vipState, and 5 is a future day; set in init and refreshState.
    /// </summary>
    private int getState;
    private string name;
    private string num;
    private string day;
    private string vip;
    private string iconBorder;
    private string stars;
    private string introduction;
    private int atlas;
    private string vipState;
    /// <summary>
    /// Default sprite, kept when setItemInfo finds no data for the id.
    /// </summary>
    private string icon = "jiu";
    /// <summary>
    /// _id is the reward's item id, which setItemInfo resolves. The count, day and VIP are also
    /// kept as text so on_click can forward them to the sign-in panel.
    /// </summary>
    public void init(string _id, int _color, int _num ,int _vip, string _state, int _day, int _currentDay
                    ,string _isCanGet,string _vipState) 
    {
        Viewer.Button.onClick.Add(new EventDelegate(this,"on_click", new EventData(this, null)));
        setItemInfo(_id);
        vipState = _vipState;
        num = _num+"";
        day = _day + "";
        vip = _vip + "";
        Viewer.Num.text = _num+"";
        Viewer.IconBorder.spriteName = iconBorder;
        if (_vip == 0)
        {
            Viewer.VIPObj.SetActive(false);
        }
        else
        {
            Viewer.VIPObj.SetActive(true);
            Viewer.VIPLevel.text = "V" + _vip + _root.getLanguageByCode(10333);
        }
        // Items whose state is "false" show a grey name; others get a colour prefix chosen from
        // _color.
        if (_state == "false")
        {
            Viewer.Name.color = Color.grey;
            Viewer.Name.text = name;
        }
        else 
        {
            Viewer.Name.text = _root.getTextColorByStars(_color)+name;
        }
        // Example with currentDay 6: day 6 with state "true" gets 2, and day 6 otherwise gets 4 or
        // 3 by _vipState. Day 3 gets 1 and day 9 gets 5.
        if (_day == _currentDay) 
        {
            if (_state == "true")//未领取
            {
                getState = 2;
            }
            else if (_vipState == "true")
            {
                getState = 4;
            }
            else 
            {
                getState = 3;
            }
        }
        else if (_day < _currentDay)
        {
            getState = 1;
        }
        else 
        {
            getState = 5;
        }
        setIcon();
        setIconState();
    }

    /// <summary>
    /// Builds a node from the stored fields. States 1 and 3 do nothing, 2 and 5 open the
    /// instruction panel, and 4 opens the reward tips on "C_MonthSign".
    /// </summary>
    private void on_click() 
    {
        JSONNode jsonData = new JSONClass();
        jsonData["name"] = name;
        jsonData["num"] = num;
        jsonData["instruction"] = introduction;
        jsonData["day"] = day;
        jsonData["vip"] = vip;
        jsonData["iconBorder"] = iconBorder;
        jsonData["icon"] = icon;
        jsonData["atlas"] = atlas+"";
        switch (getState)
        {
            case 1: 
                break;
            case 2: //没领过
                jsonData["getState"] = "2";
                _root.MVCManagerInc.send("C_MonthSign",
                        "showInstructionPanel", jsonData);
                break;
            case 3: 
                break;
            case 4:
                jsonData["getState"] = "4";
                _root.MVCManagerInc.send("C_MonthSign",
                       "showRewardTips", jsonData);
                break;
            case 5: 
                //未开放
                jsonData["getState"] = "5";
                _root.MVCManagerInc.send("C_MonthSign",
                        "showInstructionPanel", jsonData);
                break;
        }
    }

    public void Destroy()
    {

    }

    /// <summary>
    /// atlas is 1 only for bag items of type 7; otherwise the first atlas is used.
    /// </summary>
    private void setIcon() 
    {
        if (atlas == 0)
        {
          
            Viewer.Icon.atlas = Viewer.Atlas[0];
        }
        else
        {
   
            Viewer.Icon.atlas = Viewer.Atlas[1];
        }
        Viewer.Icon.spriteName = icon;
    }

    /// <summary>
    /// States 1 and 3 tint the background and show the taken mark, 2 and 4 show the highlight, and
    /// 5 leaves the item as built.
    /// </summary>
    private void setIconState() 
    {
        switch (getState) 
        {
            case 1:
                Viewer.IconBg.color = Color.blue;
                Viewer.HightBg.gameObject.SetActive(false);
                Viewer.HasGet.gameObject.SetActive(true);
                break;
            case 2:
                Viewer.HightBg.gameObject.SetActive(true);
                break;
            case 3:
                Viewer.IconBg.color = Color.blue;
                Viewer.HightBg.gameObject.SetActive(false);
                Viewer.HasGet.gameObject.SetActive(true);
                break;
            case 4:
                Viewer.HightBg.gameObject.SetActive(true);
                break;
            case 5:
                
                break;
        }
    }

    /// <summary>
    /// Ids "0" to "7" map to fixed language-code names, fixed icons and star level 6. Any other id
    /// is looked up in bag data, where type 7 selects the second atlas.
    /// </summary>
    private void setItemInfo(string _id)
    {
        // Id "0" sets its border directly and returns, skipping the star-based border below.
        if (_id == "0")
        {
             name = _root.getLanguageByCode(10014);
            stars = "6";
            icon = "yinbi_da";
            introduction = _root.getLanguageByCode(10334);
      
            
            iconBorder = "props_5";
            return;
 
        }
        else if (_id == "7")//声望值
        {
            name = _root.getLanguageByCode(10041);
            icon = "shengwang";
            stars = "6";
            introduction = _root.getLanguageByCode(10335);

        }
        else if (_id == "2")
        {
            name = _root.getLanguageByCode(10161);
            icon = "exp";
            introduction = _root.getLanguageByCode(10336);
            stars = "6";

        }
        else if (_id == "4")
        {
            name = _root.getLanguageByCode(10337);
            icon = "hunyu";
            introduction = _root.getLanguageByCode(10338);
            stars = "6";

        }
        else if (_id == "1")
        {
             name = _root.getLanguageByCode(10015);
            icon = "jinbi_da";
            introduction = _root.getLanguageByCode(10339);
            stars = "6";

        }
        else if (_id == "3")
        {
            name = _root.getLanguageByCode(10340);
            icon = "jianghun";
            introduction = _root.getLanguageByCode(10341);
            stars = "6";

        }
        else if (_id == "5")
        {
            name = _root.getLanguageByCode(10055);
            icon = "tili_zhong";
            introduction = _root.getLanguageByCode(10342);
            stars = "6";
        }
        else if (_id == "6")
        {
            name = _root.getLanguageByCode(10056);
            icon = "naili_zhong";
            introduction =_root.getLanguageByCode(10343);
            stars = "6";

        }
        else {
            JSONNode jsonData1 = _root.BagDataInc.getItemInfoById(_id);
            // If the lookup returns null, name, icon and stars keep their previous values, so the
            // border step below is skipped while stars is still null.
            if (jsonData1 != null) 
            {
                name = jsonData1["name"].Value;
                icon = jsonData1["icon1"].Value;
                stars = jsonData1["color"].Value;
                introduction = jsonData1["intro"].Value;
                int type = jsonData1["type"].AsInt;
                atlas = (type == 7) ? 1 : 0;
            }
        }
        if (stars != null)
        {
            // The border sprite comes from the star count; the fixed ids all pass 6.
            iconBorder = HeroUtil.getIconBgByStar(int.Parse(stars));
        }
    }

    /// <summary>
    /// Called from the tag "2" reply in M_MonthSign. The item leaves its earlier state for 4 when
    /// vipState is "true" and 3 otherwise, then redraws.
    /// </summary>
    public void refreshState(string vipState) 
    {
        if (vipState == "true")
        {
            getState = 4;
        }
        else 
        {
            getState = 3;
        }
        setIconState();
    }
}
