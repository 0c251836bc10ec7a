/*
 * Fills one row of the seven-day task list. setInfo stores the task, an entry type and a list
 * index, binds the three buttons and then builds the row. It builds one reward icon per
 * comma-separated reward entry and shows buttons and markers by the task's Status string. The
 * go-to button sends the player to a screen chosen by the task's Category. Most routes check a
 * module flag and checkSystemOpen, remove the "C_7Days" control and add the target control. The
 * claim button marks the row claimed, updates the 7-day model and sends request "32-2". The
 * recharge button opens a recharge control.
 */
using System;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// 用于7天奖励列表项
/// </summary>
public class SeventDaysItem : MonoBehaviour
{
    #region ---object--
    public MVCEventTrigger GetItBtn;    //领取按钮
    public MVCEventTrigger GoToBtn;     //前往按钮
    public MVCEventTrigger RechargeBtn;     //充值按钮
    public UISprite HasGettedPic;       //已领取标志
    public UISprite HasExpiredPic;       //已错过标志

    public UILabel ItemName;             //项的名字
    public Transform CommonIcon;        //预制体，用于图片
    public UIGrid Grid;                 //奖励图标列表

    /// <summary>
    /// Task shown by this row; it is null until setInfo runs.
    /// </summary>
    private OPen7DaysTask m_TaskData;
    /// <summary>
    /// List position from setInfo. It is read only when a reward is claimed and passed to the 7-day
    /// model.
    /// </summary>
    private int m_index;
    /// <summary>
    /// Entry type from setInfo. 0 selects the claim and recharge layout and any other value the
    /// go-to layout. It holds -1 until set.
    /// </summary>
    private int m_Type = -1;
    /// <summary>
    /// Root object read once from the SceneConfig singleton when the row is created. It supplies
    /// module flags, the MVC manager, language strings, red-dot entries and the network proxy.
    /// </summary>
    private MainCore _root = SceneConfig.instance()._root;

    #endregion

    /// <summary>
    /// 控件绑定
    /// </summary>
    private void init()
    {
        // Handlers are named by method-name strings, so renaming an on_..._click method also means
        // changing its string here.
        GetItBtn.onClick.Add(new EventDelegate(this, "on_GetItBtn_click", new EventData(this, null)));
        GoToBtn.onClick.Add(new EventDelegate(this, "on_GoToBtn_click", new EventData(this, null)));
        RechargeBtn.onClick.Add(new EventDelegate(this, "on_RechargeBtn_click", new EventData(this, null)));
    }

    /// <summary>
    /// 赋值
    /// </summary>
    public void setInfo(OPen7DaysTask taskData, int ComeInType, int index)
    {
        // Binds the buttons before the row is filled; init runs again on every call to setInfo.
        init();
        m_TaskData = taskData;
        m_Type = ComeInType;
        m_index = index;
        // initItemView reads m_TaskData and m_Type, so both are stored before it runs; m_index is
        // only used later by the claim handler.
        initItemView();
    }

    /// <summary>
    /// 初始化项界面
    /// </summary>
    private void initItemView()
    {
        if (m_TaskData != null)
        {
            //初始化奖励的物品或资源
            string[] ary = m_TaskData.RewardData.Split(',');
            // Each comma-separated entry of RewardData becomes one icon, so a value with one comma
            // gives two icons, each entry passed whole to the icon model.
            foreach (string name_id in ary)
            {
                // Assigning parent keeps the copy's world transform, so local scale and position
                // are reset afterwards to sit it cleanly under Grid.
                Transform icon = GameObject.Instantiate(CommonIcon) as Transform;
                icon.parent = Grid.transform;
                icon.localScale = Vector3.one;
                icon.localPosition = Vector3.zero;
                // A new C_CommonIcon controller is built on the fresh icon object with this row's
                // transform as the second argument, and its Modeler then draws the entry.
                C_CommonIcon r_Control = new C_CommonIcon();
                r_Control.Build(icon.gameObject, transform);
                r_Control.Modeler.setRewardInfoWithoutBgAndName(name_id);
            }
        }
        //初始化项
        if (m_Type == 0)
        {
            // Type 0 layout: only the claim button, recharge button and markers are set here; the
            // go-to button is left untouched.
            ItemName.text = m_TaskData.Intro;   //名字
            //当为可领取任务时，领取按钮出现
            if (m_TaskData.Status == "inprogress")
            {
                // In progress: the claim button is shown but tinted blue with its collider off, so
                // it cannot be clicked.
                GetItBtn.gameObject.SetActive(true);
                //不可点击按钮用蓝色表示
                GetItBtn.GetComponent<UISprite>().color = new Color(0f,0f,1f);
                GetItBtn.collider.enabled = false;
                HasGettedPic.gameObject.SetActive(false);

                //充值 钻石任务需要显示充值按钮
                if(m_TaskData.Category == 21) 
                {
                    // Category 21 replaces the disabled claim button with the recharge button.
                    RechargeBtn.gameObject.SetActive(true);
                    GetItBtn.gameObject.SetActive(false);
                }
            }
            else if (m_TaskData.Status == "completed")  //已完成可点但未领取情况
            {
                GetItBtn.gameObject.SetActive(true);
                HasGettedPic.gameObject.SetActive(false);
            }
            else if (m_TaskData.Status == "finished")   //已完成已领取情况
            {
                GetItBtn.gameObject.SetActive(false);
                HasGettedPic.gameObject.SetActive(true);
            }
            else if (m_TaskData.Status == "expired")        //已过期情况
            {
                // Expired. Any Status other than these four strings matches no branch and leaves
                // every control as it was.
                GetItBtn.gameObject.SetActive(false);
                HasExpiredPic.gameObject.SetActive(true);
            }
        }
        else
        {
            // Any non-zero type: in-progress tasks get the go-to button, completed ones the claim
            // button.
            ItemName.text = m_TaskData.Intro;
            if (m_TaskData.Status == "inprogress")
            {
                GoToBtn.gameObject.SetActive(true);
                GetItBtn.gameObject.SetActive(false);
                HasGettedPic.gameObject.SetActive(false);
            }
            else if (m_TaskData.Status == "completed")  //已完成可点但未领取情况
            {
                GoToBtn.gameObject.SetActive(false);
                GetItBtn.gameObject.SetActive(true);
                HasGettedPic.gameObject.SetActive(false);
            }
            else if (m_TaskData.Status == "finished")   //已完成已领取情况
            {
                GoToBtn.gameObject.SetActive(false);
                GetItBtn.gameObject.SetActive(false);
                HasGettedPic.gameObject.SetActive(true);
            }
            else if (m_TaskData.Status == "expired")        //已过期情况
            {
                // Status is matched as an exact string, so any other spelling or casing changes
                // nothing.
                GoToBtn.gameObject.SetActive(false);
                GetItBtn.gameObject.SetActive(false);
                HasExpiredPic.gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// 跳到相应页面
    /// </summary>
    private void skinToOtherView()
    {
        // Category picks the destination. Values not listed, such as 20, 21, 22, 24 or anything
        // above 27, make the go-to click do nothing.
        switch (m_TaskData.Category)
        {
            case 1:
            case 2:
                goTo_Duplicate();  //副本界面
                break;

            case 3:
            case 4:
                goTo_Equip();  //装备界面
                break;
            case 5:
                goTo_Arena();  //角斗场界面
                break;
            case 6:
            case 7:
                goTo_Plunder();  //攻夺宝藏界面
                break;
            case 8:
            case 9:
            case 12:
                goTo_BloodyPalace();  //血色宫殿界面
                break;
            case 10:
            case 11:
                goTo_Mine();  //矿区界面
                break;
            case 13:
                goTo_Fighting();  //竞技界面
                break;
            case 14:
            case 15:
                goTo_MysticShop();  //神秘商店界面
                break;
            case 16:
            case 25:
                goTo_EliteCopy();//精英副本界面
                break;
            case 17:
                goTo_Treasure();//藏宝库界面
                break;
            case 18:
                goTo_FightSoul();//元神界面
                break;
            case 19:
                goTo_Squad();//小队系统界面
                break;
            case 23:
                goTo_Rc();
                break;

            case 26:
                goTo_RebelBoss();
                break;
            case 27:
                goTo_HeroBag();
                break;
        }
    }
    /// <summary>
    /// Has no module or open check. The extra false argument to add_control_json is shared only
    /// with the elite-copy route.
    /// </summary>
    private void goTo_Duplicate()
    {
        _root.MVCManagerInc.del_control("C_7Days");
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Duplicate"],false);
        EventCenter.instance().asyn_send(this, "checkNextNode", null);
    }
    private void goTo_Equip()
    {
        // If the equip module is closed, tip 10071 shows and the 7-day screen stays open.
        if (!_root.Modules["equip"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));                             //系统未开启
            return;
        }
        _root.MVCManagerInc.del_control("C_7Days");
        // The bag type is set before EquipBag is added, so the value is already in place when that
        // control is added.
        BagParam.bagType = 1;
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["EquipBag"]);
        _root.RedModeulesInfo["equip"].AsInt = 0;
    }
    private void goTo_Arena()
    {
        if (!_root.Modules["arena"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10024));                             //功能未开放
            return;
        }
        // Two gates: the module flag first, with tip 10024 on failure. If checkSystemOpen then
        // returns false, this method does nothing more.
        if (SceneConfig.instance().checkSystemOpen(SystemType.Arena, true))
        {
            _root.MVCManagerInc.del_control("C_7Days");
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["Arena"]);
            EventCenter.instance().asyn_send(this, "checkNextNode", null);
           
            // The arena red-dot entry is cleared only after the screen switch has happened.
            _root.RedModeulesInfo["arena"].AsInt = 0;
        }
    }
    private void goTo_Plunder()
    {
        if (!_root.Modules["snatch"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10024));                             //功能未开放
            return;
        }
        if (SceneConfig.instance().checkSystemOpen(SystemType.RobTreasure, true))
        {
            _root.MVCManagerInc.del_control("C_7Days");
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["Treasure"]);
            EventCenter.instance().asyn_send(this, "checkNextNode", null);
        }
    }
    private void goTo_BloodyPalace()
    {
        if (!_root.Modules["tower"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10024));                             //功能未开放
            return;
        }
        if (SceneConfig.instance().checkSystemOpen(SystemType.PracticeTower, true))
        {
            _root.MVCManagerInc.del_control("C_7Days");
            // Unlike the arena and mine routes, this one sends no checkNextNode event.
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["TrialTower"]);
        }
    }
    private void goTo_Mine()
    {
        if (!_root.Modules["minearea"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10024));                             //功能未开放
            return;
        }
        if (SceneConfig.instance().checkSystemOpen(SystemType.Resources, true))
        {
            _root.MVCManagerInc.del_control("C_7Days");
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["Mineral"]);
            EventCenter.instance().asyn_send(this, "checkNextNode", null);
        }
    }
    private void goTo_Fighting()
    {
        if (!_root.Modules["assault"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10024));                             //功能未开放
            return;
        }
        if (SceneConfig.instance().checkSystemOpen(SystemType.Contest, true))
        {
            _root.MVCManagerInc.del_control("C_7Days");
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["Contest"]);
        }
    }
    private void goTo_MysticShop()
    {
        _root.MVCManagerInc.del_control("C_7Days");
        // The model is looked up under "C_WonderfulActivity" right after the control is added, so
        // the add must come first; the model is then given "6".
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["WonderfulActivity"]);
        (_root.MVCManagerInc.get_model("C_WonderfulActivity") as M_WonderfulActivity).returnActivity("6");
        EventCenter.instance().asyn_send(this, "checkNextNode", null);
    }
    private void goTo_EliteCopy()
    {
        if (!_root.Modules["elitecopy"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10024));                             //功能未开放
            return;
        }
        if (SceneConfig.instance().checkSystemOpen(SystemType.EliteCopy, true))
        {
            _root.MVCManagerInc.del_control("C_7Days");
            // The C_Duplicate model is fetched after DuplicateOther is added and set to tab 0.
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["DuplicateOther"],false);
            (_root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate).setInitSelectTab(0);
            EventCenter.instance().asyn_send(this, "checkNextNode", null);
        }
    }
    private void goTo_Treasure()
    {
        //背包没开
        if (!_root.Modules["bag"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            return;
        }
        _root.MVCManagerInc.del_control("C_7Days");
        // Bag is added before its model is fetched. The model then receives a menu click carrying
        // "1", which comes from 1 + string.Empty.
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Bag"]);
        _root.RedModeulesInfo["props"].AsInt = 0;
        (_root.MVCManagerInc.get_model("C_Bag") as M_Bag).on_BtnMenuClick(new EventData(this, 1 + string.Empty));
    }
    private void goTo_FightSoul()
    {
        if (!_root.Modules["fightsoul"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));                             //系统未开启
            return;
        }
        if (SceneConfig.instance().checkSystemOpen(SystemType.WarSoul, true))
        {
            _root.MVCManagerInc.del_control("C_7Days");
            // After HunterSoul is added, its model receives a fight-soul choice click, as if the
            // user had pressed it.
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["HunterSoul"]);
            (_root.MVCManagerInc.get_model("C_HunterSoul") as M_HunterSoul).on_ChooseFightSoul_click(new EventData(this, null));
        }
    }
    private void goTo_Squad()
    {

        // This route is gated only by checkSystemOpen; no module flag is read.
        if (SceneConfig.instance().checkSystemOpen(SystemType.Squads, true))
        {
            _root.MVCManagerInc.del_control("C_7Days");
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["Squad"]);
            EventCenter.instance().asyn_send(this, "checkNextNode", null);
        }
    }
    private void goTo_Rc()
    {
        // Three gates run in order. The destiny module flag comes first (tip 10071), then the
        // level for ModelLevel.Destiny against the user's level (tip 1017), then checkSystemOpen.
        if (!_root.Modules["destiny"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));                             //系统未开启
            return;
        }
        if (StringUtil.getModelNeedLevelById(ModelLevel.Destiny) > _root.UserInfo["level"].AsInt)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1017));
            return;
        }
        if (SceneConfig.instance().checkSystemOpen(SystemType.Destiny, true))
        {
            // Unlike most routes, the C_7Days control is not removed before Destiny is added.
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["Destiny"]);
            EventCenter.instance().asyn_send(this, "checkNextNode", null);
        }
    }
    private void goTo_RebelBoss()
    {
        // This route passes ModelLevel.RebelBoss to checkSystemOpen and keeps the C_7Days control.
        if (SceneConfig.instance().checkSystemOpen(ModelLevel.RebelBoss, true))
        {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["RebelBoss"]);
        }
    }
    private void goTo_HeroBag()
    {
        // Opens Generals with no gate and without removing C_7Days, then zeroes the hero red-dot
        // entry.
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Generals"]);
        _root.RedModeulesInfo["hero"].AsInt = 0;
    }
    #region 网络协议
    /// <summary>
    /// Sends the task's RewardId as user_opentask_id under code "32-2" through the PHP socket
    /// proxy; no reply is handled in this class.
    /// </summary>
    public void send_to_Php_32_2()
    {
        JSONNode json = new JSONClass();
        json["code"] = "32-2";
        json["data"]["user_opentask_id"] = m_TaskData.RewardId;

        _root.NetProxyInc.send_to_socket_php(json, true);
    }
    #endregion
    #region ---按钮事件---
    /// <summary>
    /// 领取按钮
    /// </summary>
    private void on_GetItBtn_click()
    {
        // Whether a claim is allowed comes from IsCanGetReward, not from Status.
        if (m_TaskData.IsCanGetReward)
        {
            GetItBtn.gameObject.SetActive(false);
            HasGettedPic.gameObject.SetActive(true);
            // The flag, the row and the 7-day model all change before the request is sent. Because
            // the flag is cleared, a second click shows tip 3806 instead of sending again.
            m_TaskData.IsCanGetReward = false;
            (_root.MVCManagerInc.get_model("C_7Days") as M_7Days).chageTaskListItem(m_TaskData);
            (_root.MVCManagerInc.get_model("C_7Days") as M_7Days).setGainRewardIndex(m_index);
            send_to_Php_32_2();
        }
        else
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(3806));
    }
    /// <summary>
    /// 前往按钮
    /// </summary>
    private void on_GoToBtn_click()
    {
        // Only routes by Category; m_Type decides whether this button is ever shown.
        skinToOtherView();
    }
    /// <summary>
    /// 充值按钮
    /// </summary>
    private void on_RechargeBtn_click()
    {
        // If the recharge module flag is off, tip 10071 shows and nothing opens.
        if (!_root.Modules["recharge"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));                             //系统未开启
            return;
        }
        // Each click creates a new C_Recharge controller and registers it under the key
        // "C_Recharge".
        C_Recharge control = new C_Recharge();
        _root.MVCManagerInc.add_control("C_Recharge", control);
    }
    #endregion
}
