/*
 * Runs a hero-summoning screen and two popups from server replies. M_RedCard registers handlers
 * for Php_48_1, Php_48_2 and Php_48_3 and then sends a 48-1 request. Each reply stores its
 * "content" node and rebuilds the screen through initView, which restarts a countdown timer and a
 * featured-hero timer. The summon buttons send 48-2. M_RedCard_Select sends 48-3 with the index of
 * the first checked toggle. M_RedCard_Camp shows the current and next nation, with a countdown
 * that wraps nation indices 3 to 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class M_RedCard : ModelBase
{
    public C_RedCard Controler ;
    public V_RedCard Viewer ;

	/// <summary>
	/// Holds the "content" node of the latest 48-x reply; every handler replaces it before
	/// rebuilding the view.
	/// </summary>
	JSONNode m_contentData;
    /// <summary>
    /// Holds the player's progress sub-node (luckystars, remainseconds, remainnums, remainfreenums,
    /// gold1, gold10), re-read on each reply.
    /// </summary>
    JSONNode m_luckyData;
    /// <summary>
    /// Config record fetched from "sg_luckystar" by luckystar_id. It supplies the pipe maximum
    /// ("exp"), a 1-based "nation" and the comma-separated "luckyhero" and "heroshow" id lists.
    /// </summary>
    JSONNode m_luckyDB;
    /// <summary>
    /// Entry i is shown on Viewer.HeroBalls[i], so the list must be at least as long as that array.
    /// </summary>
    List<Hero> heroBallList;

    /// <summary>
    /// Previous pipe width and lucky value. The animations start from these, and at 0 the first
    /// animation grows from empty.
    /// </summary>
    int oldWidth;
    int oldScore;
    /// <summary>
    /// Seconds left, counted down once a second by finishRemainTime and handed to the camp popup.
    /// </summary>
    int remainTime;

    List<Hero> luckyHeroList;
    int m_remainNums;
    /// <summary>
    /// playHeroPicture increments before use, so after initView resets this to 0 the first hero
    /// shown is index 1. With 3 heroes the order is 1, 2, 0, 1 and so on.
    /// </summary>
    int m_luckyHeroIndex;
    RedCardHeroItem m_currentItem;
    int m_nation;
    int pipeWidth = 567;
    /// <summary>
    /// Indexed by m_nation, which is the config nation minus one, so only nations 1 to 4 have a
    /// sprite.
    /// </summary>
    string[] campPicNames = new string[]{"button_2_012", "button_2_014", "button_2_015", "button_2_013"};
    /// <summary>
    /// True while a ball move is running; OnScrollSelect ignores drags until moveHeroBall clears
    /// it.
    /// </summary>
    bool isMoving;
    /// <summary>
    /// Lets only the first initView lay out the hero balls; later replies move them through
    /// drawAfterHeroBallAnima.
    /// </summary>
    bool isFirstIn = true;
    /// <summary>
    /// Set when a summon request is sent; it is cleared only by onClock, when the reward window
    /// opened after a 48-2 reply is closed.
    /// </summary>
    bool isClickLimiting = false;

    public void init()
    {
        Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
        Viewer.LuckyBoxBtn.onClick.Add(new EventDelegate(this, "on_LuckyBoxBtn_click", new EventData(this, null)));
        Viewer.SelectCampBtn.onClick.Add(new EventDelegate(this, "on_SelectCampBtn_click", new EventData(this, null)));
        // The EventData name ("1" or "10") is forwarded as the summon count in the 48-2 request.
        Viewer.SummonOneBtn.onClick.Add(new EventDelegate(this, "on_SummonOneBtn_click", new EventData(this, "1")));
        Viewer.SummonTenBtn.onClick.Add(new EventDelegate(this, "on_SummonTenBtn_click", new EventData(this, "10")));

        UIEventListener.Get(Viewer.HeroBallClickObj).onDrag = OnScrollSelect;

        // Handlers are registered before the request is sent so the 48-1 reply has a receiver. The
        // lists below are created before any reply reaches initView, which uses them.
        EventCenter.instance().asyn_add(this, "Php_48_1");
        EventCenter.instance().asyn_add(this, "Php_48_2");
        EventCenter.instance().asyn_add(this, "Php_48_3");
        send_to_Php_48_1();

        luckyHeroList = new List<Hero>();
        heroBallList = new List<Hero>();
    }

    public void Destroy()
    {
        EventCenter.instance().remove(this, "Php_48_1");
        EventCenter.instance().remove(this, "Php_48_2");
        EventCenter.instance().remove(this, "Php_48_3");
    }

    void initView()
    {
        m_luckyData = m_contentData["luckystardata"];
        // The config lookup depends on luckystar_id from the reply, so m_luckyData must be set
        // first.
        m_luckyDB = _root.getData("sg_luckystar", m_luckyData["luckystar_id"].Value);

        refreshUserInfo();
        Viewer.LuckyValue_Total.text = m_luckyDB["exp"].Value;
        // The config "exp" value is the pipe maximum that the current luckystars are measured
        // against.
        refreshLuckyPipe(m_luckyData["luckystars"].AsInt, m_luckyDB["exp"].AsFloat);
        m_nation = m_luckyDB["nation"].AsInt - 1;
        Viewer.CampPic.spriteName = campPicNames[m_nation];

        remainTime = m_luckyData["remainseconds"].AsInt;
        setCoolTime();

        m_luckyHeroIndex = 0;

        // Both hero lists are cleared and rebuilt from the config strings on every reply.
        disposeLuckyHero(m_luckyDB["luckyhero"].Value);
        disposeHeroBallData(m_luckyDB["heroshow"].Value);
        showCenterHero();

        if(isFirstIn)
        {
            StartCoroutine(moveHeroBall(0));
            isFirstIn = false;
        }

        for(int i = 0; i < luckyHeroList.Count; i++)
        {
            Viewer.GetHeroNames[i].text = HeroUtil.getTextColorBgStar(luckyHeroList[i].getColor()) + luckyHeroList[i].getName();
        }

        refreshSummonFreeDesc();
        Viewer.SummonTenCost.text = m_luckyData["gold10"].Value;
        m_remainNums = m_luckyData["remainnums"].AsInt;
        Viewer.TodayCanSummonTimes.text = m_remainNums.ToString();

        // Also clears any drag lockout immediately, rather than waiting for a running moveHeroBall
        // to finish.
        isMoving = false;
    }

    void refreshUserInfo()
    {
        JSONNode user = _root.UserInfo;
        Viewer.FightValue.text = user["strength"].Value;
        Viewer.CopperValue.text = StringUtil.copperTranslate(user["copper"].Value);
        Viewer.GoldValue.text = user["gold"].Value;
    }

    void refreshLuckyPipe(int luckyValue, float maxExp)
    {
        Viewer.LuckyValue_Cur.GetComponent<NumberChangeAnima>().setInfo(oldScore, luckyValue);

        // maxExp is a float, so this is float division. For example, 300 / 600 * 567 = 283.5,
        // which floors to 283. A value above the maximum is capped at the full width.
        int pipeLength = Mathf.FloorToInt(luckyValue / maxExp * pipeWidth);
        if(pipeLength >= pipeWidth)
        {
            pipeLength = pipeWidth;
        }

        Viewer.LuckyExpPipe.GetComponent<ProgressPicChgeAnima>().setInfo(oldWidth, pipeLength, true);

        // Saved so the next refresh animates from what is on screen now.
        oldWidth = pipeLength;
        oldScore = luckyValue;
    }

    void setCoolTime()
    {
        // Cancelling first keeps repeated initView calls from stacking several one-second timers.
        CancelInvoke("finishRemainTime");
        InvokeRepeating("finishRemainTime", 0.0f, 1.0f);
    }

    void finishRemainTime()
    {
        // The first tick fires immediately and decrements before display, so a remainTime of 5
        // first shows 4.
        if (remainTime > 0)
        {
            remainTime--;
            Viewer.RemainTime.text = StringUtil.getFormatTime(remainTime);
        }
        else
        {
            // The tip appears once, because the timer stops here.
            CancelInvoke("finishRemainTime");
            Viewer.RemainTime.text = "00:00:00";
            StringUtil.showSystemTip(1086);
        }
    }

    void disposeLuckyHero(string luckyhero)
    {
        // Each comma-separated id becomes one Hero, in order.
        string[] herosData = luckyhero.Split(',');
        luckyHeroList.Clear();
        foreach (string tempId in herosData)
        {
            Hero tempHero = _root.heroService.LoadSampleById(tempId);
            luckyHeroList.Add(tempHero);
        }
    }

    void disposeHeroBallData(string herodata)
    {
        string[] herosData = herodata.Split(',');
        heroBallList.Clear();
        foreach(string tempId in herosData)
        {
            Hero tempHero = _root.heroService.LoadSampleById(tempId);
            heroBallList.Add(tempHero);
        }
    }

    void showCenterHero()
    {
        CancelInvoke("playHeroPicture");
        // The first call runs at once, then every 5 seconds.
        InvokeRepeating("playHeroPicture", 0f, 5f);
    }

    void playHeroPicture()
    {
        if(m_currentItem != null)
        {
            // The previous item is destroyed so only one featured hero exists under MainHeroParent
            // at a time.
            m_currentItem.destroyItem();
        }

        m_luckyHeroIndex++;

        if (m_luckyHeroIndex >= luckyHeroList.Count)
        {
            m_luckyHeroIndex = 0;
        }

        // Clones the template under MainHeroParent and resets its local position and scale so it
        // sits at the parent's origin.
        Transform heroTrsf = UnityEngine.Object.Instantiate(Viewer.MainHeroTrsf) as Transform;
        heroTrsf.parent = Viewer.MainHeroParent;
        heroTrsf.localPosition = Vector3.zero;
        heroTrsf.localScale = Vector3.one;

        RedCardHeroItem heroItem = heroTrsf.GetComponent<RedCardHeroItem>();
        heroItem.setInfo(luckyHeroList[m_luckyHeroIndex]);
        m_currentItem = heroItem;
    }

    void refreshSummonFreeDesc()
    {
        int freeTimes = m_luckyData["remainfreenums"].AsInt;

        // While free summons remain, the gold cost of one summon is hidden and the free counter is
        // shown instead.
        if (freeTimes > 0)
        {
            Viewer.TodayFreeNums.text = freeTimes.ToString();
            Viewer.TodayFreeObj.SetActive(true);
            Viewer.SummonOneCost.gameObject.SetActive(false);
        }
        else
        {
            Viewer.SummonOneCost.text = m_luckyData["gold1"].Value;
            Viewer.TodayFreeObj.SetActive(false);
            Viewer.SummonOneCost.gameObject.SetActive(true);
        }
    }

    void showValueAddTips(string text)
    {
        // Spawns a floating notice at FlyParent's origin.
        Transform flyTrsf = Object.Instantiate(Viewer.FlyTempNoticeTrsf) as Transform;
        flyTrsf.parent = Viewer.FlyParent;
        flyTrsf.localPosition = Vector3.zero;
        flyTrsf.localScale = Vector3.one;
        FlyTempNotice fly = flyTrsf.GetComponent<FlyTempNotice>();
        fly.setInfo(text, 0);
    }

    IEnumerator moveHeroBall(int index)
    {
        for(int i = 0; i < Viewer.HeroBalls.Length; i++)
        {
            // The offset is added to each ball's stored index in place, so offsets build up across
            // calls. Offset 0 redraws the balls without moving them.
            Viewer.HeroBalls[i].setInfo(heroBallList[i], Viewer.HeroBalls[i].index += index);
        }

        // After 0.6 seconds the lockout is released and the next drag is accepted.
        yield return new WaitForSeconds(0.6f);
        isMoving = false;
    }

    void drawAfterHeroBallAnima(JSONNode data)
    {
        string itemId = data["item_id"].Value;
        for(int i = 0; i < heroBallList.Count; i++)
        {
            // A reward id matches when it equals "4" plus a hero id. For example, hero id "1001"
            // matches item "41001".
            if(("4" + heroBallList[i].getId()) == itemId)
            {
                // Moves the matched ball to index 6. A ball at index 4 gets offset 2, and every
                // ball shifts by the same amount.
                StartCoroutine(moveHeroBall(6 - Viewer.HeroBalls[i].index));
                break;
            }
        }
    }

    IEnumerator delayTime(float time, RewardData rewarddata)
    {
        // Uses the same 0.6 seconds as the ball move, so the reward window appears after the balls
        // settle.
        yield return new WaitForSeconds(time);

        Transform trsf = Object.Instantiate(Viewer.SignInRewardPanelTrsf) as Transform;
        trsf.parent = SceneConfig.instance().NGUIRoot;
        trsf.localPosition = Vector3.zero;
        trsf.localScale = Vector3.one;

        var rewardControl = new C_RewardWindow();
        _root.MVCManagerInc.add_control("C_RewardWindow", rewardControl);

        rewardControl.Build(trsf.gameObject, transform);
        rewardControl.Modeler.setInfo(rewarddata);
        // Closing this window releases the summon click lock.
        rewardControl.Modeler.OnCloseClick = onClock;
    }

    void onClock()
    {
        isClickLimiting = false;
    }

    // 进入界面
    public void Php_48_1(EventData e)
    {
        m_contentData = (e.Data as JSONNode)["content"];
        initView();
    }

    public void Php_48_2(EventData e)
    {
        m_contentData = (e.Data as JSONNode)["content"];
        // Updated before the ball animation; initView reads it again afterwards.
        m_luckyData = m_contentData["luckystardata"];
        JSONNode items = m_contentData["rewards"]["itemlist"] as JSONArray;
        // Only the first reward item picks which ball is centred.
        drawAfterHeroBallAnima(items[0]);

        RewardData rd = new RewardData();
        rd.init(_root, m_contentData["rewards"]);
        StartCoroutine(delayTime(0.6f, rd));

        _root.RefreshPurse(m_contentData["purse"], false);
        // The "[00ff00]" colour tag turns the added-experience notice green.
        showValueAddTips("[00ff00]" + StringUtil.formatString(11083, m_contentData["addexp"].Value));
        initView();
    }

    public void Php_48_3(EventData e)
    {
        m_contentData = (e.Data as JSONNode)["content"];
        m_luckyData = m_contentData["luckystardata"];

        RewardData rd = new RewardData();
        rd.init(_root, m_contentData["rewards"]);

        Transform trsf = Object.Instantiate(Viewer.SignInRewardPanelTrsf) as Transform;
        trsf.parent = SceneConfig.instance().NGUIRoot;
        trsf.localPosition = Vector3.zero;
        trsf.localScale = Vector3.one;
        
        var rewardControl = new C_RewardWindow();
        _root.MVCManagerInc.add_control("C_RewardWindow", rewardControl);

        rewardControl.Build(trsf.gameObject, transform);
        // The window opens at once and sets no OnCloseClick, so isClickLimiting is not touched
        // here.
        rewardControl.Modeler.setInfo(rd);

        _root.RefreshPurse(m_contentData["purse"], false);
        initView();
    }

    void send_to_Php_48_1()
    {
        JSONClass buffer = new JSONClass();
        buffer["code"] = "48-1";
        buffer["data"] = string.Empty;

        _root.NetProxyInc.send_to_socket_php(buffer, true);
    }

    void send_to_Php_48_2(string count)
    {
        JSONClass buffer = new JSONClass();
        buffer["code"] = "48-2";
        // Sends the count as a string, "1" or "10", taken from the button's EventData.
        buffer["data"]["count"] = count;

        _root.NetProxyInc.send_to_socket_php(buffer, true);
    }

    void on_CloseBtn_click()
    {
        // Opens Home first, then removes this controller.
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Home"]);
        _root.MVCManagerInc.del_control("C_RedCard");
    }

    void on_LuckyBoxBtn_click()
    {
        C_RedCard_Select selectPanel = new C_RedCard_Select();
        _root.MVCManagerInc.add_control("C_RedCard_Select", selectPanel);

        // True when luckystars is at least the config exp. For example, 600 against 600 gives
        // true, and 599 gives false.
        bool isEnought = (m_luckyData["luckystars"].AsInt < m_luckyDB["exp"].AsInt) ?false : true;
        selectPanel.Modeler.setInfo(luckyHeroList, isEnought);
    }

    void on_SelectCampBtn_click()
    {
        C_RedCard_Camp campPanel = new C_RedCard_Camp();
        _root.MVCManagerInc.add_control("C_RedCard_Camp", campPanel);
        campPanel.Modeler.setInfo(m_nation, remainTime);
    }

    void on_SummonOneBtn_click(EventData e)
    {
        // One summon needs at least 1 remaining; the ten-summon check below rejects 9 or fewer.
        if(m_remainNums <= 0)
        {
            StringUtil.showSystemTip(11085);
            return;
        }

        // Drops repeated clicks until the reward window releases the lock.
        if(!isClickLimiting)
        {
            isClickLimiting = true;
            send_to_Php_48_2(e.Name);
        }
    }

    void on_SummonTenBtn_click(EventData e)
    {
        if (m_remainNums <= 9)
        {
            StringUtil.showSystemTip(11085);
            return;
        }

        if (!isClickLimiting)
        {
            isClickLimiting = true;
            send_to_Php_48_2(e.Name);
        }
    }

    public void OnScrollSelect(GameObject scrollObj, Vector2 _delta)
    {
        // Horizontal movement beyond ±1 shifts the balls by one slot. Smaller movement shifts by 0
        // but still starts the 0.6-second lockout.
        if(!isMoving)
        {
            int targetIndex = 0;
            isMoving = true;

            if(_delta.x > 1)
            {
                targetIndex = 1;
            }
            else if(_delta.x < -1)
            {
                targetIndex = -1;
            }

            StartCoroutine(moveHeroBall(targetIndex));
        }
    }
}

/// <summary>
/// Shows the current and next nation, with a countdown on the current one. When the countdown
/// reaches zero, finishOperation advances the nation and restarts setInfo with a fresh period.
/// Nation indices above 3 wrap to 0, so nation 3 is followed by 0.
/// </summary>
public class M_RedCard_Camp : ModelBase
{
    public C_RedCard_Camp Controler ;
    public V_RedCard_Camp Viewer ;
    int m_remainTime;
    int m_nation;
    string descStr;
    public void init()
    {
        Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
        Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
        // Cached once and appended to each countdown line.
        descStr = _root.getLanguageByCode(11087);
    }

    public void Destroy()
    {
        
    }

    /// <summary>
    /// Only the TipObjs at the current and next nation are shown. The current nation's label gets
    /// the countdown, and the next nation's label gets fixed text.
    /// </summary>
    public void setInfo(int nation, int remainTime)
    {
        m_remainTime = remainTime;
        m_nation = nation;

        if (m_nation > 3)
        {
            m_nation = 0;
        }

        int nexNation = m_nation + 1;
        if(nexNation > 3)
        {
            nexNation = 0;
        }

        for(int i = 0; i < Viewer.TipObjs.Length; i++)
        {
            if(i == m_nation || i == nexNation)
            {
                Viewer.TipObjs[i].SetActive(true);
            }
            else
            {
                Viewer.TipObjs[i].SetActive(false);
            }
        }

        Viewer.TipDescs[nexNation].text = _root.getLanguageByCode(11086);
        setCoolTime();

        for(int i = 0; i < Viewer.ArrowPics.Length; i++)
        {
            if(i == m_nation)
            {
                // The arrow at the current nation is white and all others are blue.
                Viewer.ArrowPics[i].color = Color.white;
            }
            else
            {
                Viewer.ArrowPics[i].color = Color.blue;
            }
        }
    }

    void setCoolTime()
    {
        CancelInvoke("finishRemainTime");
        // Cancelling first keeps the restart from finishOperation from adding a second timer.
        InvokeRepeating("finishRemainTime", 0.0f, 1.0f);
    }

    void finishRemainTime()
    {
        if (m_remainTime > 0)
        {
            m_remainTime--;
            Viewer.TipDescs[m_nation].text = StringUtil.getFormatTime(m_remainTime) + descStr;
        }
        else
        {
            CancelInvoke("finishRemainTime");
            Viewer.TipDescs[m_nation].text = "00:00:00";
            finishOperation();
        }
    }

    void finishOperation()
    {
        m_nation++;
        // 60 * 60 * 48 = 172800 seconds. The incremented nation may be 4, which setInfo wraps to
        // 0.
        setInfo(m_nation, 60 * 60 * 48);
    }

    void on_CloseBtn_click()
    {
        _root.MVCManagerInc.del_control("C_RedCard_Camp");
    }
}

/// <summary>
/// Lists the lucky heroes for picking and sends 48-3 with the chosen index, but only when the
/// caller reported enough lucky value. Its reply is handled by M_RedCard.Php_48_3.
/// </summary>
public class M_RedCard_Select : ModelBase
{
    public C_RedCard_Select Controler ;
    public V_RedCard_Select Viewer ;

    bool isEnoughtValue;
    public void init()
    {
        Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
        Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_ConfirmBtn_click", new EventData(this, null)));
    }

    public void Destroy()
    {
        
    }

    /// <summary>
    /// heroList must not be longer than HeroIcons, IconBgs or HeroNames; entry i fills slot i.
    /// </summary>
    public void setInfo(List<Hero> heroList, bool isEnought)
    {
        int heroStar;
        isEnoughtValue = isEnought;
        for (int i = 0; i < heroList.Count; i++)
        {
            heroStar = heroList[i].getColor();
            Viewer.HeroIcons[i].spriteName = heroList[i].getHeadpic();
            Viewer.IconBgs[i].spriteName = HeroUtil.getIconBgByStar(heroStar);
            Viewer.HeroNames[i].text = HeroUtil.getTextColorBgStar(heroStar) + heroList[i].getName();
        }
    }

    void send_to_Php_48_3(int index)
    {
        JSONClass buffer = new JSONClass();
        buffer["code"] = "48-3";
        buffer["data"]["index"] = index.ToString();

        _root.NetProxyInc.send_to_socket_php(buffer, true);
    }

    void on_CloseBtn_click()
    {
        _root.MVCManagerInc.del_control("C_RedCard_Select");
    }

    void on_ConfirmBtn_click()
    {
        if (!isEnoughtValue)
        {
            StringUtil.showSystemTip(11084);
            return;
        }

        // The lowest checked toggle wins. The panel stays open after sending, and with nothing
        // checked the panel just closes.
        for(int i = 0; i < Viewer.SelectedToggles.Length; i++)
        {
            if(Viewer.SelectedToggles[i].value)
            {
                send_to_Php_48_3(i);
                return;
            }
        }

        on_CloseBtn_click();
    }
}
