/*
 * Drives a limited-time hero draw screen. init registers the button handlers and the listeners for
 * 38-9 replies, then sendPhp asks for the screen state. Each Php_38_9 reply refreshes the activity
 * times, the rank list and the reward heroes read from the local SQLite tables. When a reply
 * carries a draw result, it hands that result to the shop-card model. Two once-per-second timers
 * count down the activity and the free draw, and ask the server again when they run out. Two
 * carousels share heroInfosList: the main one clones a template and auto-advances through
 * on_next_click, and the draw-panel one rotates three fixed textures through on_NextBtn_click.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using SimpleJSON;

public class M_LimitHero : ModelBase
{
    public C_LimitHero Controler;
    public V_LimitHero Viewer;

    /// <summary>
    /// Seconds left in the activity, copied from each reply and decremented once per second by
    /// remainCountTime.
    /// </summary>
    private long remainTime;
    /// <summary>
    /// Seconds until the free draw, copied from each reply and counted down the same way by
    /// freeCountTime.
    /// </summary>
    private long freeTime;
    private string _goldCost;
    /// <summary>
    /// True while a main-carousel slide runs; the previous and next handlers ignore steps until
    /// destroyHero clears it 0.2 s later.
    /// </summary>
    private bool isPlaying = false;
    private Transform middleHero;
    private Transform leftHero;
    private Transform rightHero;
    private Transform middleHero1;
    private Transform leftHero1;
    private Transform rightHero1;
    /// <summary>
    /// Position in heroInfosList shown by the main carousel; heroIndex1 plays the same role for the
    /// draw-panel carousel.
    /// </summary>
    private int heroIndex = 0;
    private int heroIndex1 = 0;
    /// <summary>
    /// Raw freestatus string from the reply; the timers send their expiry request only when it
    /// equals "false".
    /// </summary>
    private string freeState;
    private string targetScore;
    private string targetScoreReward;

    //存储英雄信息结构体
    private struct HeroInfo1
    {
        /// <summary>
        /// Filled by getTextureName from an sg_hero row; every field keeps its default when no row
        /// matches.
        /// </summary>
        public string id;
        public string name;
        public string textureName;
        public int stars;
        public int color;
    }
    //英雄信息列表
    private List<HeroInfo1> heroInfosList = new List<HeroInfo1>();

    //排行列表
    private List<GameObject> rankList = new List<GameObject>();


    /// <summary>
    /// Decides whether Php_38_9 restarts the main carousel's automatic advance; remainCountTime
    /// clears it once the activity time reaches zero.
    /// </summary>
    private bool isEnableInvoke = false;
    private float time;

    /// <summary>
    /// Request type that on_god_click sends for both the single and the ten draw.
    /// </summary>
    private int PHP_38_9_tag = 3;


    //初始化
    public void init()
    {
        // Replies arrive as events named after the handler methods, so Destroy must remove both
        // names again.
        EventCenter.instance().asyn_add(this, "Php_38_9");
        EventCenter.instance().asyn_add(this, "Php_38_9_error");

        Viewer.OpenInstructionBtn.onClick.Add(new EventDelegate(this, "on_instruction_click", new EventData(this, "open")));
        Viewer.CloseInstructionBtn.onClick.Add(new EventDelegate(this, "on_instruction_click", new EventData(this, "close")));
        Viewer.SureInstructionBtn.onClick.Add(new EventDelegate(this, "on_instruction_click", new EventData(this, "close")));
        Viewer.PreviousBtn.onClick.Add(new EventDelegate(this, "on_previous_click", new EventData(this)));
        Viewer.NextBtn.onClick.Add(new EventDelegate(this, "on_next_click", new EventData(this)));
        Viewer.PreviewHeroBtn.onClick.Add(new EventDelegate(this, "on_preview_hero_click", new EventData(this)));
        Viewer.FreeGetBtn.onClick.Add(new EventDelegate(this, "on_free_get_click", new EventData(this)));
        // This button and HandToTenBtn both pass 110, the only value on_card_click acts on.
        Viewer.GoldGetBtn.onClick.Add(new EventDelegate(this, "on_card_click", new EventData(this,null,110)));
        Viewer.BuyGiftClose.onClick.Add(new EventDelegate(this, "on_gifthide_click", new EventData(this)));
        Viewer.OneGodCard.onClick.Add(new EventDelegate(this, "on_god_click", new EventData(this,null,1)));
        Viewer.TenGodCard.onClick.Add(new EventDelegate(this, "on_god_click", new EventData(this,null,10)));
        Viewer.HandToTenBtn.onClick.Add(new EventDelegate(this, "on_card_click", new EventData(this, null, 110)));

        // These two drive the draw-panel carousel, which is separate from PreviousBtn and NextBtn
        // above.
        Viewer.LeftBtn.onClick.Add(new EventDelegate(this, "on_PreviousBtn_click", new EventData(this)));
        Viewer.RightBtn.onClick.Add(new EventDelegate(this, "on_NextBtn_click", new EventData(this)));

        // Set before the first reply arrives, so that reply starts the automatic advance.
        isEnableInvoke = true;
        sendPhp();
    }

    public void Destroy()
    {
        EventCenter.instance().remove(this, "Php_38_9");
		EventCenter.instance().remove(this, "Php_38_9_error");

        // Frees every texture that initHeroInfo and initHeroInfo1 loaded under the "LimitHero"
        // group.
        SceneConfig.instance().ReleaseTexture("LimitHero");
    }

    private void sendPhp()
    {
        JSONNode jsonMsg = new JSONClass();
        jsonMsg["code"] = "38-9";
        // Type "1" is sent only from init. The same code goes out with types "2", "3" and "4" from
        // the draw buttons and the expired timers, and every reply comes back through Php_38_9.
        jsonMsg["data"]["type"] = "1";
        _root.NetProxyInc.send_to_socket_php(jsonMsg, true);
    }

    //php消息回调 获取英雄信息
    private JSONNode jsonContent;
    /// <summary>
    /// Stores the reply content in jsonContent, because on_card_click later reads cost, tencost and
    /// getfivestart from it. on_card_click therefore needs at least one reply first.
    /// </summary>
    private void Php_38_9(EventData e)
    {
        JSONNode json = e.Data as JSONNode;

        jsonContent = json["content"];
        string tag = (string)jsonContent["tag"];
        // These fields arrive as strings and are parsed here; a missing or non-numeric value
        // throws and stops the rest of the refresh.
        long startTime = long.Parse((string)jsonContent["starttime"]);
        long endTime = long.Parse((string)jsonContent["endtime"]);

        remainTime=long.Parse((string)jsonContent["remaintime"]);
        // Parsed with int.Parse, so a value above int.MaxValue throws even though freeTime is a
        // long.
        freeTime = int.Parse((string)jsonContent["freeremaintime"]);
        _goldCost = (string)jsonContent["cost"];
        Viewer.GoldCost.text = _goldCost;
        freeState = (string)jsonContent["freestatus"];
        
        setActivityTime(startTime,endTime);

        // Cancelling before restarting keeps a single timer of each kind when replies repeat, and
        // the delay of 0 shows the new values at once.
        CancelInvoke("remainCountTime");
        CancelInvoke("freeCountTime");

        InvokeRepeating("remainCountTime",0,1);
        InvokeRepeating("freeCountTime", 0, 1);

        //排行榜
        string myRank = (string)jsonContent["ranklist"]["my"]["rank"];
        Viewer.MyInfos[0].text = myRank;
        string myScore = (string)jsonContent["ranklist"]["my"]["score"];
        Viewer.MyInfos[1].text = myScore;
        // MyInfos holds rank, score and gold in that order. The gold cell starts from the cached
        // user info and is overwritten from the reply's purse after a draw.
        int myGold = _root.UserInfo["gold"].AsInt;
        Viewer.MyInfos[2].text = myGold.ToString();
        JSONArray rankArr = jsonContent["ranklist"]["top"] as JSONArray;
        setRankList(rankArr);

        // Reward rows, the target score and the explain icons are appended without clearing, so
        // they are built only from the first reply to avoid duplicates.
        if (!isInitRewardItem) {
            JSONArray rewardArr = jsonContent["rankrewardlist"] as JSONArray;
            setReward(rewardArr);
            isInitRewardItem = true;

            targetScore = json["content"]["targetscore"].Value;
            targetScoreReward = json["content"]["targetscorereward"].Value;

            Viewer.Txt_Point.text = targetScore;
            InitExplainReward(targetScoreReward);
        }

        string getFiveStartNum = (string)jsonContent["getfivestart"];
        Viewer.GetFiveStarts.text = getFiveStartNum;
        
        // rewarddata is a comma-separated list of entries of the form a|b, where the part after
        // '|' is the hero id.
        string rewardStr = (string)jsonContent["rewarddata"];
        // heroInfosList is rebuilt from each reply, so it holds only the current reward heroes and
        // carousel indexes wrap over that list.
        heroInfosList.Clear();
        addTexturNames(rewardStr);//获取纹理名称

        //tag为2或3时显示抽卡结果
        if (tag == "2" || tag == "3")
        {
            // Draw reply: the purse and gold cell are refreshed and the result goes to the
            // shop-card model, which is created through the MVC manager when it is not open yet.
            JSONNode purseJson = jsonContent["purse"] as JSONNode;
            Viewer.MyInfos[2].text = jsonContent["purse"]["gold"].AsInt.ToString();
            _root.RefreshPurse(purseJson, false);
            JSONNode rewardJson = jsonContent["rewards"];
            RewardData _data = new RewardData();
            _data.init(_root, rewardJson);

            M_ShopCard shopCard = _root.MVCManagerInc.get_model("C_ShopCard") as M_ShopCard;
            if (shopCard == null)
            {
                C_ShopCard control = new C_ShopCard();
                _root.MVCManagerInc.add_control("C_ShopCard", control);
                shopCard = control.Modeler;
            }
            JSONArray herolistArr = jsonContent["rewards"]["herolist"] as JSONArray;
            JSONArray message = new JSONArray();
            message[0]["id"] = tag;
            message[0]["whichComing"] = "1";

            // More than one hero in the result selects mode 2 and also passes tencost; a single
            // hero selects mode 1 with only the single cost.
            if (herolistArr.Count > 1)
            {
                message[0]["tengold"] = jsonContent["tencost"];
                message[0]["gold"] = jsonContent["cost"];
                shopCard.setInfo(_data.getRewardHeros(), message[0], 2);
            }
            else
            {
                message[0]["gold"] = jsonContent["cost"];
                shopCard.setInfo(_data.getRewardHeros(), message[0], 1);
            }
        }
        else
        {
            // Any other tag builds a new centre texture showing the first reward hero.
            middleHero = instantiateHero(1);
            initHeroInfo(0, middleHero);
        }

        // While the flag is set, the automatic advance is restarted; otherwise any pending advance
        // is cancelled.
        if (isEnableInvoke)
        {
            RefreshBySelf();
        }
        else
        {
            CancelInvoke("on_next_click");
            isEnableInvoke = false;
        }
    }
    /// <summary>
    /// Builds one common icon per comma-separated entry, each parsed by setRewardInfo; an empty
    /// string still yields one entry, because Split returns one empty element.
    /// </summary>
    private void InitExplainReward(string rewarddata)
    {
        string[] stringList=rewarddata.Split(',');
        int num = stringList.Length;
        Transform parents = Viewer.ExplainGrid.transform;
        for(int i=0;i<num;i++)
        {
            Transform item = Instantiate(Viewer.CommonIconTrsf) as Transform;
            item.parent = parents;
            item.localPosition = Vector3.zero;
            item.localScale = Vector3.one;

            C_CommonIcon cm = new C_CommonIcon();
            cm.Build(item.gameObject, transform);
            cm.Modeler.setRewardInfo(stringList[i]);
        }
        Viewer.ExplainGrid.Reposition();
        Viewer.ExplainScrollView.ResetPosition();
    }
    //设置本期活动开始-结束时间
    private void setActivityTime(long startTime,long endTime)
    {
        // Both times count seconds from 1970 and get the same offset. The end is moved back one
        // second, so an end at exactly 12:00:00 shows as 11:59.
        DateTime dtStart = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(startTime + 28800);
        DateTime dtEnd =new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(endTime+28800-1);

        string str_dtStart = dtStart.ToString("yyyy-MM-dd HH:mm");
        string str_dtEnd = dtEnd.ToString("yyyy-MM-dd HH:mm");

        Viewer.StartTime.text =str_dtStart+"~\n"+str_dtEnd;
    }
    /// <summary>
    /// Keeps remainCountTime from sending its expiry request more than once; it is reset on any
    /// tick that sees a positive remainTime again.
    /// </summary>
    private bool isEndRequested = false;
    //倒计时回调
    private void remainCountTime()
    {
        // At zero the countdown stops itself and halts automatic advancing. While freestatus is
        // "false", it also asks the server once with type "4".
        if(remainTime<=0)
        {
            isEnableInvoke = false;
            Viewer.RemainTime.text = _root.getLanguageByCode(10257);

            CancelInvoke("remainCountTime");
            //派发计时结束消息，重新请求tag
            if (freeState == "false" && !isEndRequested) {
                isEndRequested = true;
                JSONNode jsonMsg = new JSONClass();
                jsonMsg["code"] = "38-9";
                jsonMsg["data"]["type"] = "4";
                _root.NetProxyInc.send_to_socket_php(jsonMsg, true);
            }
        }
        else
        {
            isEnableInvoke =true;
            isEndRequested = false;
            DateTime time;
            // Adding remainTime to DateTime's zero value splits it into fields: 90061 seconds
            // gives 2 January 01:01:01, shown as 1 day, 1 hour, 1 minute, 1 second.
            DateTime currentTime = new DateTime();
            time=currentTime.AddSeconds(remainTime);
            Viewer.RemainTime.text = (time.DayOfYear-1) + _root.getLanguageByCode(10258) + time.Hour + _root.getLanguageByCode(10259) + time.Minute + _root.getLanguageByCode(10260) + time.Second + _root.getLanguageByCode(10261);
            remainTime--;
        }
    }
    //免费计时回调
    private void freeCountTime()
    {
        // Cancels itself on reaching zero, so each reply triggers at most one request from this
        // timer.
        if(freeTime<=0)
        {
            Viewer.FreeTime.text = string.Empty;
            CancelInvoke("freeCountTime");
            //派发计时结束消息，重新请求tag
            if (freeState == "false") {
                JSONNode jsonMsg = new JSONClass();
                jsonMsg["code"] = "38-9";
                jsonMsg["data"]["type"] = "4";
                _root.NetProxyInc.send_to_socket_php(jsonMsg, true);
            }
        }
        else
        {
            Viewer.FreeTime.text = StringUtil.getFormatTime(Convert.ToInt32(freeTime));
            freeTime--;
        }
    }
    //排行榜
    private void setRankList(JSONArray jsonArr)
    {
        // Old rows are destroyed first, so each reply replaces the list instead of adding to it.
        destroyRankList();
        for (int i = 0; i < jsonArr.Count; i++)
        {
            Transform item = Instantiate(Viewer.RankItem) as Transform;
            item.parent = Viewer.RankGrid.transform;
            item.localPosition = Vector3.zero;
            item.localScale = Vector3.one;
            rankList.Add(item.gameObject);

            JSONNode info = jsonArr[i];
            string areaId = (string)info["area_id"];
            string nickname = (string)info["nickname"];
            string score = (string)info["score"];
            LimitHeroItem it = item.GetComponent<LimitHeroItem>();
            // i is the zero-based position in the top list.
            it.setInfo(i,nickname,score,areaId);
        }
        Viewer.RankGrid.Reposition();
        Viewer.RankScrollView.ResetPosition();
    }
    private void destroyRankList()
    {
        for (int i = 0; i < rankList.Count; i++)
        {
            Destroy(rankList[i]);
        }
        rankList.Clear();
    }

    //设置奖励ui
    private bool isInitRewardItem = false;
    /// <summary>
    /// Clones one reward row per array entry and passes each the same language text 10084, fetched
    /// once before the loop.
    /// </summary>
    private void setReward(JSONArray jsonArr)
    {
        int num = jsonArr.Count;
        Transform item;
        LimitHeroRewardItem rewardItem;
        string str =_root.getLanguageByCode(10084);
        Transform trans = Viewer.RewardGrid.transform;
        for (int i = 0; i < num; i++)
        {
            item = Instantiate(Viewer.RewardTrsf) as Transform;
            item.parent = trans;
            item.localPosition = Vector3.zero;
            item.localScale = Vector3.one;
            rewardItem = item.GetComponent<LimitHeroRewardItem>();
            rewardItem.SetInfo(jsonArr[i],str);
        }
        StartCoroutine(ResetPosition());
    }
    /// <summary>
    /// Repositions the reward grid and scroll view 0.05 s after the rows are created instead of in
    /// the same frame.
    /// </summary>
    IEnumerator ResetPosition()
    {
        yield return new WaitForSeconds(0.05f);
        Viewer.RewardGrid.Reposition();
        Viewer.RewardScrollView.ResetPosition();
    }
    //打开神将抽卡界面
    private int currentIndex = 0;
    public void on_card_click(EventData e)
    {
        // Data is unboxed to int, so a delegate registered without an int payload throws here.
        currentIndex =(int)e.Data;

        if(currentIndex==110){
            Viewer.ChouCard.SetActive(true);
            // Each opening resets the draw-panel carousel: textures 0, 1 and 2 take the left,
            // middle and right roles, and the first reward hero goes in the middle. Auto-rotation
            // then starts.
            leftIndex = 0;
            heroIndex1 = 0;
            midIndex = 1;
            rightIndex = 2;
            middleHero1 = instantiateHero1(midIndex);
            initHeroInfo1(0, middleHero1);
            autoSwitchHero();

            int price=jsonContent["cost"].AsInt;
            Viewer.OneGodPrice.text = price.ToString();
            Viewer.TenGodPrice.text = jsonContent["tencost"].Value;
            Viewer.OneGodPrice.gameObject.SetActive(true);
            Viewer.GodNums.text = jsonContent["getfivestart"].AsInt.ToString();
        }
    }
    private JSONArray chouCardDatas;
    /// <summary>
    /// Sends a draw of count heroes with request type id and closes the draw panel at once; the
    /// result arrives through Php_38_9.
    /// </summary>
    private void get_card(int id, int count)
    {
        JSONNode jsonValue = new JSONClass();
        jsonValue["code"] = "38-9";
        jsonValue["data"] = new JSONClass();
        jsonValue["data"]["type"] = id.ToString();
        jsonValue["data"]["count"] = count.ToString();
        _root.NetProxyInc.send_to_socket_php(jsonValue, true);

        Viewer.ChouCard.SetActive(false);
    }
    /// <summary>
    /// When a request fails, re-enables clicks on the shop-card model if that model is open.
    /// </summary>
    public void Php_38_9_error(EventData e)
    {
        M_ShopCard shopCard = _root.MVCManagerInc.get_model("C_ShopCard") as M_ShopCard;
        if (shopCard != null)
        {
            shopCard.setEnableClick();
        }
    }
    /// <summary>
    /// Returns server time minus the given time, passed through a string; a difference outside int
    /// range makes int.Parse throw.
    /// </summary>
    private int getRemainTime(long time)
    {
        long serverTime = long.Parse(_root.UserInfo["servertime"]);
        return int.Parse(serverTime - time + "");
    }

    /***********************************************************
    /*************************** 事件 *************************** 
    /***********************************************************/
    //说明界面开关
    private void on_instruction_click(EventData e)
    {
        switch (e.Name)
        {
            case "open":
                Viewer.InstructionPanel.SetActive(true);
                break;
            case "close":
                Viewer.InstructionPanel.SetActive(false);
                break;
        }
    }
    //上一个英雄
    private void on_previous_click()
    {
        // Stops the automatic advance, which RefreshBySelf restarts at the end. The new texture
        // enters from x=500 while the old centre slides to -500 and is destroyed once the tween
        // ends.
        if (!isPlaying)
        {
            CancelInvoke("on_next_click");
            isEnableInvoke = false;
            isPlaying = true;
            if (heroIndex == 0)
            {
                // Wraps backwards: with 4 heroes, index 0 becomes 3.
                heroIndex = heroInfosList.Count - 1;
            }
            else
            {
                heroIndex--;
            }
            rightHero = instantiateHero(2);
            initHeroInfo(heroIndex, rightHero);

            TweenPosition.Begin(middleHero.gameObject, 0.2f, new Vector3(-500f, 0, 0));
            TweenPosition.Begin(rightHero.gameObject, 0.2f, new Vector3(0, 0, 0));

            StartCoroutine(destroyHero(middleHero.gameObject));
            middleHero = rightHero;
        }
        RefreshBySelf();
    }
    //下一个英雄
    private void on_next_click() {
        if (!isPlaying) {
            CancelInvoke("on_next_click");
            isEnableInvoke = false;
            isPlaying = true;
            if (heroIndex == heroInfosList.Count - 1) {
                heroIndex = 0;
            } else {
                heroIndex++;
            }
            leftHero = instantiateHero(0);
            initHeroInfo(heroIndex, leftHero);

            TweenPosition.Begin(middleHero.gameObject, 0.2f, new Vector3(500f, 0, 0));
            TweenPosition.Begin(leftHero.gameObject, 0.2f, new Vector3(0, 0, 0));

            StartCoroutine(destroyHero(middleHero.gameObject));
            middleHero = leftHero;
        }
        RefreshBySelf();
    }
    //预览英雄属性
    private void on_preview_hero_click()
    {
        C_HeroInfo ch = new C_HeroInfo();
        _root.MVCManagerInc.add_control("C_HeroInfo", ch);
        // Uses heroIndex, the hero in the main carousel, not the draw panel's heroIndex1.
        Hero hero = _root.heroService.LoadSampleById(heroInfosList[heroIndex].id);
        ch.Modeler.SetInfo(hero,3);
    }
    //刷新自身
    private void RefreshBySelf()
    {
        // Schedules on_next_click every 3 s, first after 3 s. on_next_click cancels this before
        // stepping and then calls back here, so the delay restarts after each step.
        InvokeRepeating("on_next_click", 3, 3);
        isEnableInvoke = true;
    }
    //神将抽卡
    public void on_god_click(EventData e)
    {
        // The count is 1 or 10, depending on which draw button registered the delegate.
        int count=(int)e.Data;
        int id = PHP_38_9_tag;
        get_card(id, count);        
    }
    public void on_gifthide_click(EventData e)
    {
        Viewer.ChouCard.SetActive(false);
        cancleAutoSwitchHero();
    }
    //免费抽取
    private void on_free_get_click()
    {
        JSONNode jsonMsg = new JSONClass();
        jsonMsg["code"] = "38-9";
        jsonMsg["data"]["type"] = "2";
        _root.NetProxyInc.send_to_socket_php(jsonMsg, true);
    }
    //金币抽取
    private void sendGoldMsg()
    {
        JSONNode jsonMsg = new JSONClass();
        jsonMsg["code"] = "38-9";
        jsonMsg["data"]["type"] = "3";
        _root.NetProxyInc.send_to_socket_php(jsonMsg, true);
    }
    //销毁
    private IEnumerator destroyHero(GameObject go)
    {
        yield return new WaitForSeconds(0.2f);
        Destroy(go);
        isPlaying = false;
    }
    //获取名字
    private string getNameFromDB(string str)
    {
        // For an entry a|b, a first part of "4" looks b up in sg_hero and anything else in
        // sg_item. If several rows match, the last wins; with none, the name stays empty. An entry
        // without '|' throws on index 1.
        string s1 = str.Split('|')[0];
        string s2 = str.Split('|')[1];
        string sqlStr;
        string heroName = string.Empty;
        int itemId;
        int.TryParse(s2, out itemId);
        if (s1 == "4") {
            sqlStr = "SELECT * FROM sg_hero where id=" + itemId;
        } else {
            sqlStr = "SELECT * FROM sg_item  where id=" + itemId;
        }
        SQLiteQuery qr = new SQLiteQuery(_root.ConnDBInc.DB, sqlStr);
        while (qr.Step())
        {
            heroName = qr.GetString("name");
        }
        qr.Release();
        return heroName;
    }
    //取值
    private void addTexturNames(string str)
    {
        string[] arr = str.Split(',');
        for (int i = 0; i < arr.Length; i++)
        {
            getTextureName(arr[i]);
        }
    }
    //获取纹理名称及其它属性
    private void getTextureName(string str)
    {
        // Each entry needs a '|' or index 1 throws, and a non-numeric id becomes 0 through
        // TryParse. An id with no row still adds an entry with null name and texture, so
        // heroInfosList gets exactly one entry per rewarddata entry.
        string s1 = str.Split('|')[0];
        string s2 = str.Split('|')[1];
        string sqlStr;
        HeroInfo1 heroInfo = new HeroInfo1();
        int heroId;
        int.TryParse(s2, out heroId);
        sqlStr = "SELECT * FROM sg_hero where id=" + heroId;
        SQLiteQuery qr = new SQLiteQuery(_root.ConnDBInc.DB, sqlStr);
        while (qr.Step())
        {
            heroInfo.id =qr.GetInteger("id")+"";
            heroInfo.name = qr.GetString("name");
            heroInfo.textureName = qr.GetString("quanjiangpic");
            // stars and color must be numeric strings or int.Parse throws.
            heroInfo.stars =int.Parse(qr.GetString("stars"));
            heroInfo.color = int.Parse(qr.GetString("color"));
        }
        qr.Release();
        heroInfosList.Add(heroInfo);
    }




    /***********************************************************
    /**************************** 功能 **************************** 
    /***********************************************************/
    private Transform instantiateHero(int index) {
        // Indexes 0, 1 and 2 place the clone at x = -500, 0 and 500 inside the Container child of
        // the view's Hero.
        Transform _heroTexture = Instantiate(Viewer.HeroTexture) as Transform;
        _heroTexture.parent = Viewer.Hero.Find("Container").transform;
        _heroTexture.localPosition = new Vector3(-500f + 500f * index, 0f, 0f);
        _heroTexture.localScale = Vector3.one;
        return _heroTexture;
    }
    private void initHeroInfo(int index, Transform hero) {
        // The texture comes from the passed index, while the name and stars below come from
        // heroIndex.
        hero.GetComponent<UITexture>().mainTexture = SceneConfig.instance().LoadTexture("DialogHead/" + heroInfosList[index].textureName, "LimitHero");
        setMidlleHeroInfo();
    }
    private void setMidlleHeroInfo()
    {
        Viewer.heroName.text = _root.getTextColorByStars(heroInfosList[heroIndex].color)+heroInfosList[heroIndex].name;
        showStars(heroInfosList[heroIndex].stars);
    }
    /// <summary>
    /// Shows the first stars entries and hides the rest up to the fifth; a value above the size of
    /// heroStarts throws.
    /// </summary>
    private void showStars(int stars)
    {
        for (int i = 0; i < stars; i++)
        {
            Viewer.heroStarts[i].gameObject.SetActive(true);
        }
        for (int i = stars; i < 5; i++)
        {
            Viewer.heroStarts[i].gameObject.SetActive(false);
        }
        Viewer.Grid.Reposition();
    }



    /// <summary>
    /// Reuses one of the three fixed textures instead of cloning, and sets its x from the array
    /// index as -500 + 500 * index.
    /// </summary>
    private Transform instantiateHero1(int index)
    {
        Transform _heroTexture =Viewer.HeroTextures[index];
        _heroTexture.parent = Viewer.HeroParent;
        _heroTexture.localPosition = new Vector3(-500f + 500f * index, 0f, 0f);
        _heroTexture.localScale = Vector3.one;
        return _heroTexture;
    }
    private void initHeroInfo1(int index, Transform hero)
    {
        hero.GetComponent<UITexture>().mainTexture = SceneConfig.instance().LoadTexture("DialogHead/" + heroInfosList[index].textureName, "LimitHero");
        Viewer.HeroName.text = _root.getTextColorByStars(heroInfosList[heroIndex1].color)+heroInfosList[heroIndex1].name;
        showCardStars(heroInfosList[heroIndex1].stars);
    }
    /// <summary>
    /// Hides every star first, then shows the first stars entries, so stars left by the previous
    /// hero are cleared.
    /// </summary>
    private void showCardStars(int stars)
    {
        for (int i = 0; i <Viewer.HeroStars.Length; i++) {
            Viewer.HeroStars[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < stars; i++)
        {
            Viewer.HeroStars[i].SetActive(true);
        }
        Viewer.StarGrid.Reposition();
    }
    private JSONArray heroViewData;
    /// <summary>
    /// Record which of the three HeroTextures fills the left, middle and right roles; the
    /// draw-panel handlers rotate these values.
    /// </summary>
    private int leftIndex = 0;
    private int midIndex = 1;
    private int rightIndex = 2;
    //自动轮换
    private void autoSwitchHero() {
        // Steps the draw-panel carousel every 3 s, first after 3 s. Each step cancels and
        // reschedules it, so the delay restarts.
        InvokeRepeating("on_NextBtn_click", 3, 3);
    }
    //取消自动轮换
    private void cancleAutoSwitchHero()
    {
        CancelInvoke("on_NextBtn_click");
    }
    //上一个英雄
    private void on_PreviousBtn_click()
    {
        // The right texture becomes the middle: the roles (left, middle, right) = (0, 1, 2) become
        // (1, 2, 0).
        cancleAutoSwitchHero();

        if (heroIndex1 == 0)
        {
            heroIndex1 = heroInfosList.Count - 1;
        }
        else
        {
            heroIndex1--;
        }
        rightHero1 = instantiateHero1(rightIndex);
        initHeroInfo1(heroIndex1, rightHero1);

        TweenPosition.Begin(Viewer.HeroTextures[midIndex].gameObject, 0.2f, new Vector3(-500, 0, 0));
        TweenPosition.Begin(Viewer.HeroTextures[rightIndex].gameObject, 0.2f, new Vector3(0, 0, 0));
        TweenPosition.Begin(Viewer.HeroTextures[leftIndex].gameObject, 0.2f, new Vector3(500, 0, 0));

        midIndex = rightIndex;
        rightIndex = leftIndex;
        leftIndex++;
        if (leftIndex > 2)
        {
            leftIndex = 0;
        }

        autoSwitchHero();
    }
    //下一个英雄
    private void on_NextBtn_click() {
        cancleAutoSwitchHero();

        if (heroIndex1 == heroInfosList.Count - 1) {
            heroIndex1 = 0;
        } else {
            heroIndex1++;
        }
        leftHero1 = instantiateHero1(leftIndex); 
        initHeroInfo1(heroIndex1, leftHero1);

        TweenPosition.Begin(Viewer.HeroTextures[midIndex].gameObject, 0.2f, new Vector3(500, 0, 0));
        TweenPosition.Begin(Viewer.HeroTextures[leftIndex].gameObject, 0.2f, new Vector3(0, 0, 0));
        TweenPosition.Begin(Viewer.HeroTextures[rightIndex].gameObject, 0.2f, new Vector3(-500, 0, 0));

        midIndex = leftIndex;
        leftIndex = rightIndex;
        rightIndex--;
        if(rightIndex<0)
        {
            rightIndex = 2;
        }

        autoSwitchHero();
    }
}
