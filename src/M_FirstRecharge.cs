/*
 * Runs the first-recharge panel. init wires the recharge, receive and hero-icon buttons, registers
 * Php_38_18 and sends request 38-18 at once; each 38-18 reply comes back through Php_38_18. A
 * reply tagged "2" is a claim result: it refreshes the purse, shows a C_RewardWindow and greys the
 * receive button. Other replies set which button is visible and, unless isRefresh is set, build
 * the hero gift slots and stagger in the reward items through a coroutine. heroIds and giftNum,
 * filled by InitHeroGift, feed the hero textures that the icon buttons switch between.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections;

public class M_FirstRecharge : ModelBase
{
    public C_FirstRecharge Controler;
    public V_FirstRecharge Viewer;
    /// <summary>
    /// When true, the next reply updates only the buttons and skips building items; that reply
    /// clears it.
    /// </summary>
    private bool isRefresh =false;
    /// <summary>
    /// Selected hero slot; starts at 0 to match the texture InitHeroGift shows.
    /// </summary>
    private int currentIndex = 0;
    /// <summary>
    /// Count field of the first reward entry, shown on every hero icon.
    /// </summary>
    private string giftNum;
    /// <summary>
    /// Hero reward strings, one per hero slot; null when the gift goods id is unknown.
    /// </summary>
    private string[] heroIds;

    public void init() 
    {
        EventCenter.instance().asyn_add(this, "Php_38_18");
        Viewer.RechargerBtn.onClick.Add(new EventDelegate(this, "open_recharge"));
        Viewer.RecieveBtn.onClick.Add(new EventDelegate(this, "receive_on_click"));
        for (int i = 0; i < Viewer.HeroIconBtns.Length; i++)
        {
            // Each button carries its slot index as event data, cast back to int in
            // On_HeroIconBtns_Click.
            Viewer.HeroIconBtns[i].onClick.Add(new EventDelegate(this, "On_HeroIconBtns_Click", new EventData(this, null, i)));
        }
        sendMessage();
        // Textures loaded under the FirstRecharge group are released together in Destroy.
        SceneConfig.instance().LoadTexture("DialogHead/282", "FirstRecharge");
    }
    
    public void Destroy()
    {
        EventCenter.instance().remove(this, "Php_38_18");
        SceneConfig.instance().ReleaseTexture("FirstRecharge");
    }
    
    private void sendMessage() 
    {
        JSONNode jsonNode = new JSONClass();
        jsonNode["code"] = "38-18";
        // Sent with empty data; the claim in receive_on_click uses the same code with data type
        // "2".
        jsonNode["data"] = string.Empty;
        _root.NetProxyInc.send_to_socket_php(jsonNode,true);
    }
    
    private void refreshRequest()
    {
        // The flag is set before sending so the reply handler sees it.
        isRefresh = true;
        sendMessage();
    }
    
    private void Php_38_18(EventData e) 
    {
        JSONNode dataNode = new JSONClass();
        dataNode = e.Data as JSONNode;
        JSONArray jsonArray = new JSONArray();
        jsonArray = dataNode["content"]["firstrechargelist"] as JSONArray;
        
        string maxlimit = (string)dataNode["content"]["maxlimit"];
        string tag = (string)dataNode["content"]["tag"];
        // Neither claimed nor claimable: the wonderful-activity model is updated for this activity
        // id.
        if (!dataNode["content"]["status"].AsBool && !dataNode["content"]["candraw"].AsBool)
        {
            (_root.MVCManagerInc.get_model("C_WonderfulActivity") as M_WonderfulActivity).setWonderfulItemRedHide(dataNode["content"]["id"].AsInt,false);
        }
        // Tag "2" returns early, so button visibility and the item lists stay as they were.
        if (tag == "2")
        {
            RewardData rewardData = new RewardData();
            JSONNode rewards = dataNode["content"]["rewards"];
            JSONNode purse = dataNode["content"]["purse"];
            _root.RefreshPurse(purse, false);
            rewardData.init(_root, rewards);
            // A copy of the view's RewardWindow prefab, placed at the centre of this view at unit
            // scale.
            Transform oneTrsf = Instantiate(Viewer.RewardWindow) as Transform;
            oneTrsf.parent = Viewer.transform;
            oneTrsf.localPosition = Vector3.zero;
            oneTrsf.localScale = Vector3.one;
            C_RewardWindow control = new C_RewardWindow();
            _root.MVCManagerInc.add_control("C_RewardWindow", control);
            control.Build(oneTrsf.gameObject, this.transform);
            control.Modeler.setInfo(rewardData);
            // After a claim the receive button is greyed and its collider disabled, so it cannot
            // be pressed again.
            setButtonGray();
            return;
        }
        bool canDraw = dataNode["content"]["candraw"].AsBool;
        bool haveDraw = dataNode["content"]["status"].AsBool;
        // Not yet drawn: the receive button shows, greyed if not drawable. Already drawn: the
        // recharge button shows instead.
        if (!haveDraw)
        {
            Viewer.RecieveBtn.gameObject.SetActive(true);
            Viewer.RechargerBtn.gameObject.SetActive(false);
            if (!canDraw)
            {
                setButtonGray();
            }
        }
        else
        {
            Viewer.RecieveBtn.gameObject.SetActive(false);
            Viewer.RechargerBtn.gameObject.SetActive(true);
        }
        // A refresh reply stops here so hero slots and items are not built a second time.
        if (isRefresh)
        {
            isRefresh = false;
            return;
        }
        InitHeroGift(jsonArray);
        StartCoroutine(setItemList(jsonArray));
    }
    
    private void setButtonGray()
    {
        Viewer.RecieveLabel.text = _root.getLanguageByCode(10202);
        Viewer.Gray.ChangeGrey();
        Viewer.RecieveBtn.GetComponent<UISprite>().color = Color.blue;
        // Turning off the collider is what blocks clicks; the label, grey and colour changes are
        // visual.
        Viewer.RecieveBtn.GetComponent<BoxCollider>().enabled = false;
    }
    
    private void open_recharge()
    {
        // With the recharge module off, tip text 10071 is shown and no recharge panel opens.
        if (!_root.Modules["recharge"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            return;
        }
        C_Recharge control = new C_Recharge();
        _root.MVCManagerInc.add_control("C_Recharge", control);
    }
    
    private void receive_on_click()
    {
        JSONNode jsonNode = new JSONClass();
        jsonNode["code"] = "38-18";
        jsonNode["data"]["type"] = "2";
        _root.NetProxyInc.send_to_socket_php(jsonNode,true);
    }
    
    private IEnumerator setItemList(JSONNode jsonArray)
    {
        // Each pass spawns one item at (-100, 100), starts a 0.15 s slide to x = 110*i and waits
        // 0.15 s, so items arrive one after another. For example, the third item (i = 2) lands at
        // x = 220, starting about 0.3 s after the first.
        int len = jsonArray.Count;
        Transform itemParent = Viewer.Grid.transform;
        for (int i = 0; i < len; i++)
        {
            string reward = jsonArray[i]["rewards"].Value;
            Transform tempMc = Instantiate(Viewer.Item) as Transform;
            tempMc.parent = itemParent;
            tempMc.localPosition = new Vector3(-100, 100, 0);
            tempMc.localScale = Vector3.one;
			C_CommonIcon tempControl = new C_CommonIcon();
			tempControl.Build(tempMc.gameObject,this.transform);
			// A reward string exactly equal to "1|1|0" leaves its icon without reward info.
			if( !reward.Equals("1|1|0"))
			 	tempControl.Modeler.setRewardInfo(reward);
            //切换ITEM显示顺序以及间距
            
            TweenPosition tweenPosition = TweenPosition.Begin(tempMc.gameObject, 0.15f,
                                                              new Vector3(110 * i, 0, 0));
            yield return new WaitForSeconds(0.15f);
        }
    }

    private void InitHeroGift(JSONNode jsonArray)
    {
        // Only the first list entry is read, split on '|'; field 1 is the gift goods id and field
        // 2 the count. For example, "x|501|3" gives id 501 and count 3.
        string[] arr = jsonArray[0]["rewards"].Value.Split('|');
        string giftId = arr[1];
        Goods goods =  _root.BagDataInc.LoadSampleById(giftId);
        if (goods != null)
        {
            giftNum = arr[2];
            // The goods' reward data is comma-separated, one hero reward per slot.
            heroIds = goods.getRewardData().Split(',');
            if (heroIds != null)
            {
                int len = heroIds.Length;
            C_CommonIcon tempControl;
                int i = 0;
                
                // Slot i shows heroIds[i] with the gift count. i carries over, so the hiding loop
                // below starts at the first unused slot.
                for (; i < len; i++)
                {
                    tempControl = new C_CommonIcon();
                    tempControl.Build(Viewer.HeroIconTrsfs[i].gameObject, this.transform);
                    tempControl.Modeler.setRewardInfo(heroIds[i]);
                    tempControl.Modeler.ChangeNum(giftNum);
                    Viewer.HeroIconTrsfs[i].gameObject.SetActive(true);
                }
                
                // Slots from the hero count up to the slot array length are hidden. The bound is
                // the slot array length, not the list length.
                len = Viewer.HeroIconTrsfs.Length;
                for (; i < len; i ++) {
                    Viewer.HeroIconTrsfs[i].gameObject.SetActive (false);
                }
            }
            // Shows hero 0's evolution textures, matching currentIndex's starting value.
            ChangeHeroTexture(0);
        }
        else
        {
            // An unknown gift goods clears both, so ChangeHeroTexture then changes nothing.
            heroIds = null;
            giftNum = null;
        }
    }

    private void ChangeHeroTexture(int index)
    {
        // With no hero list or an index past its end, the textures stay as they were.
        if (heroIds != null && heroIds.Length > index)
        {
            // Field 1 of the hero's '|'-separated reward string is the hero id.
            Hero hero = _root.heroService.LoadSampleById(heroIds[index].Split('|')[1]);
            if (hero != null && hero.getHeroevolution() != string.Empty)
            {
                // Evolution rows are deduplicated. For row i, field 0 is shown with a leading "+",
                // e.g. "3" shows "+3", and field 1 picks the hero whose picture fills
                // HeroTextures[i].
                string[][] forwardHeros = StringUtil.str2Array(hero.getHeroevolution());
                var heros = StringUtil.RemoveRepeater(forwardHeros);
                int len = heros.Count;
                string[] heroInfo;
                Hero forwardHero;
                for (int i = 0; i < len; i++)
                {
                    heroInfo = heros[i] as string[];
                    forwardHero = _root.heroService.LoadSampleById(heroInfo[1]);
                    Viewer.HeroForwardLvs[i].text = "+" + heroInfo[0];
                    Viewer.HeroTextures[i].mainTexture = SceneConfig.instance().LoadTexture("DialogHead/" + forwardHero.getQuanjiangpic2(), "FirstRecharge");
                }
            }
        }
    }
    
    private void On_HeroIconBtns_Click(EventData data)
    {
        int index = (int)data.Data;
        // Clicking the slot that is already selected does nothing.
        if (index == currentIndex)
        {
            return;
        }
        currentIndex = index;
        ChangeHeroTexture(currentIndex);
        // Clears focus on the first four slots before marking the chosen one, so SelectFocusObjs
        // needs at least four entries.
        for (int i = 0; i < 4; i++)
        {
            Viewer.SelectFocusObjs[i].SetActive(false);
        }
        Viewer.SelectFocusObjs[currentIndex].SetActive(true);
    }
}
