/*
 * Drives one drop-source row that several drop panels share. One setInfo overload fills a copy
 * point row from sg_copy and sg_point data plus its passlist entry, and the other fills a row from
 * an sg_switch record. Each overload calls init first to wire the click, and the owning panel then
 * calls setComingType. On click, the flag chooses between entering a point through the owning
 * panel's model and jumping to another module.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// 掉落来源条目
/// </summary>
public class PointDropItem : MonoBehaviour
{
    public UISprite DropIcon;
    public UILabel DropName;
    public UILabel DropDesc;
    public UILabel DropChallengeCount;
    public GameObject GoToObj;
    public GameObject UnOpenObj;
    public MVCEventTrigger DropBgBtn;
    public UILabel DropText;
    public UISprite DropBg;

    private JSONNode m_CopyData, m_PointData, m_OtherData;
    private string m_SwitchId;
    private MainCore _root = SceneConfig.instance()._root;
    /// <summary>
    /// Holds the point's passtime: above 0 the point can be entered, while 0 or less shows the
    /// locked state and ignores clicks.
    /// </summary>
    private int m_IsOpen = -1;
    private string limitCount = string.Empty;
    /// <summary>
    /// Drop type taken from the drop id row: "1" for a copy point and "2" for another source.
    /// </summary>
    private string m_Flag = string.Empty;
    private int m_copyId = -1;
    private int m_pointId = -1;
    /// <summary>
    /// Tells which panel built the row: 0 is M_PointDrop, 1 is M_HeroPointDrop and 2 is
    /// M_GoodPointDrop. It stays -1 until set, and -1 makes point clicks do nothing.
    /// </summary>
    private int m_comingType = -1;

    public void init()
    {
        DropBgBtn.onClick.Add(new EventDelegate(this, "on_GoToBtn_click", new EventData(this, null)));
        // The drag component lets a drag that starts on the row scroll the list behind it.
        DropBgBtn.gameObject.AddComponent<UIDragScrollView>();
    }

    /// <summary>
    /// 设置副本掉落信息
    /// </summary>
    public void setInfo(JSONNode copyData, JSONNode pointData, JSONNode openData, string limitCount, string flag)
    {
        init();
        m_CopyData = copyData;
        m_PointData = pointData;
        // The copy id comes from the sg_copy row, and the point id and passtime come from the
        // passlist entry.
        m_copyId = copyData["id"].AsInt;
        m_IsOpen = openData["passtime"].AsInt;
        m_pointId = openData["point_id"].AsInt;
        m_Flag = flag;
        this.limitCount = limitCount;
        DropIcon.spriteName = "copy_n";
        DropName.text = _root.getLanguageByCode(11025);
        DropChallengeCount.text = limitCount;
        // Example: copy "A" and point "B" give "[A - B]".
        DropDesc.text = string.Format("[{0} - {1}]", m_CopyData["name"].Value, m_PointData["name"].Value);
        if (m_IsOpen <= 0)
        {
            GoToObj.gameObject.SetActive(false);
            UnOpenObj.SetActive(true);
        }
    }

    public void setComingType(int comingType)
    {
        m_comingType = comingType;
    }

    /// <summary>
    /// 设置其他掉落信息
    /// </summary>
    public void setInfo(JSONNode otherData, string switchId, string flag)
    {
        init();
        m_OtherData = otherData;
        m_Flag = flag;
        m_SwitchId = switchId;
        DropIcon.spriteName = m_OtherData["image"].Value;
        DropName.text = m_OtherData["name"].Value;
        DropChallengeCount.text = string.Empty;
        DropDesc.text = m_OtherData["intro"].Value;
        DropText.text = string.Empty;
    }

    private void analyOtherDrop()
    {
        // Only switch ids 1, 3, 7 and 8 lead to a jump; any other id does nothing.
        switch (m_SwitchId)
        {
            case "1":
                GotoEliteCopy();
                break;
            case "3":
                GotoMysticShop();
                break;
            case "7":
                GotoShop();
                break;
            case "8":
                GotoArena();
                break;
        }
    }

    private void GotoEliteCopy()
    {
        // Each jump checks the module flag in _root.Modules first, then checkSystemOpen, and only
        // then adds the control and sends checkNextNode.
        if (!_root.Modules["elitecopy"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10024));
            return;
        }
        if (SceneConfig.instance().checkSystemOpen(SystemType.EliteCopy, true))
        {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["DuplicateOther"], false);
            M_Duplicate duplicate = _root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate;
            // Tab 0 is selected on the duplicate screen that was added as DuplicateOther.
            duplicate.setInitSelectTab(0);
            EventCenter.instance().asyn_send(this, "checkNextNode", null);
        }
    }

    private void GotoMysticShop()
    {
        // Unlike the other jumps, this one opens its module without a module flag or system-open
        // check.
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["WonderfulActivity"]);
        M_WonderfulActivity activity = _root.MVCManagerInc.get_model("C_WonderfulActivity") as M_WonderfulActivity;
        activity.returnActivity("6");
        EventCenter.instance().asyn_send(this, "checkNextNode", null);
    }

    private void GotoShop()
    {
        if (!_root.Modules["store"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            return;
        }
        if (SceneConfig.instance().checkSystemOpen(SystemType.Shop, true))
        {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["Shop"]);
            EventCenter.instance().asyn_send(this, "checkNextNode", null);
        }
    }

    private void GotoArena()
    {
        if (!_root.Modules["arena"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10024));
            return;
        }
        if (SceneConfig.instance().checkSystemOpen(SystemType.Arena, true))
        {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["Arena"]);
            EventCenter.instance().asyn_send(this, "checkNextNode", null);
            // After the arena opens, its RedModeulesInfo entry is set to 0.
            _root.RedModeulesInfo["arena"].AsInt = 0;
        }
    }

    /// <summary>
    /// 点击前往
    /// </summary>
    public void on_GoToBtn_click()
    {
        if (m_Flag == "1")//副本
        {
            // Locked points, and rows whose coming type is not 0, 1 or 2, ignore the click.
            if (m_IsOpen > 0)
            {
                if (m_comingType == 0)
                {
                    M_PointDrop mpd = _root.MVCManagerInc.get_model("C_PointDrop") as M_PointDrop;
                    if (mpd != null)
                    {
                        mpd.point_click(m_copyId, m_pointId);
                    }
                }
                else if (m_comingType == 1)
                {
                    M_HeroPointDrop mhpd = _root.MVCManagerInc.get_model("C_HeroPointDrop") as M_HeroPointDrop;
                    if (mhpd != null)
                    {
                        mhpd.point_click(m_copyId, m_pointId);
                    }
                }
                else if (m_comingType == 2)
                {
                    M_GoodPointDrop mgpd = _root.MVCManagerInc.get_model("C_GoodPointDrop") as M_GoodPointDrop;
                    if (mgpd != null)
                    {
                        mgpd.point_click(m_copyId, m_pointId);
                    }
                }
            }
        }
        else if (m_Flag == "2")//其他
        {
            // The switch id must be numeric, because int.Parse throws otherwise.
            new TurnSwitchUtil().jumpToOtherModel(int.Parse(m_SwitchId));
        }
    }
}
