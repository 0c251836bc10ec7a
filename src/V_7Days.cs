using UnityEngine;

/// <summary>
/// 七天任务界面
/// </summary>
public class V_7Days : MonoBehaviour
{
    /// <summary>
    /// 按钮组
    /// </summary>
    public MVCEventTrigger[] DaysBtns;
    /// <summary>
    /// 七天按钮的红点
    /// </summary>
    public UISprite[] DaysRedTips;
    /// <summary>
    /// 活动剩余时间
    /// </summary>
    public UILabel ActivityRemainTime;
    /// <summary>
    /// 悬浮背景
    /// </summary>
    public UISprite[] HoverBg;

    /// <summary>
    /// 返回按钮
    /// </summary>
    public MVCEventTrigger ReturnBtn;
    /// <summary>
    /// 帮助按钮
    /// </summary>
    public MVCEventTrigger HelpBtn;
    /// <summary>
    /// 帮助关闭按钮
    /// </summary>
    public MVCEventTrigger HelpClostBtn;
    #region -------------预制体-----------------------------
    /// <summary>
    /// 七天挂的按钮
    /// </summary>
    public MVCEventTrigger[] EnPressBtns;
    /// <summary>
    /// Paired with EnPressBtns; the day tabs appear to switch between these two button sets for the
    /// selected and unselected looks.
    /// </summary>
    public MVCEventTrigger[] UnPressBtns;
    /// <summary>
    /// ----------两个scrollView-------------
    /// VerticalScrollview
    ///仅用于MVC，用于截取和传送滑动事件
    /// </summary>
    public UIScrollView ScrollView;
    /// <summary>
    /// 垂直滑动的拖拽条
    /// </summary>
    public GameObject DragObj;
    /// <summary>
    /// 7天任务列表
    /// </summary>
    public UIGrid Grid;
    /// <summary>
    /// 七天每天的
    /// </summary>
    public Transform DaysItem;
    /// <summary>
    /// Row prefab for half-price offers, separate from DaysItem used for task rows.
    /// </summary>
    public Transform DaysItem_HalfPrice;
    #region ------子选项红点，进度数字显示---------
    /// <summary>
    /// 宝箱问号数组
    /// </summary>
    public GameObject[] OptionReds;
    /// <summary>
    /// 进度数字显示
    /// </summary>
    public Transform TipParent;
    /// <summary>
    /// OptionTask1 and OptionTask2 are label arrays shown under TipParent for progress numbers.
    /// </summary>
    public UILabel[] OptionTask1;
    public UILabel[] OptionTask2;
    #endregion
    /// <summary>
    /// 奖励选项卡界面
    /// </summary>
    public Transform RewardPanel;
    /// <summary>
    /// 帮助提示界面
    /// </summary>
    public GameObject SeventDayHelpPanel;
    #endregion
    #region--------折扣特惠----------------
    /// <summary>
    /// Each discount-offer slot has an icon, two background sprites and a name, so these four
    /// arrays are indexed together.
    /// </summary>
    public UISprite[] GiftIcons;
    public UISprite[] GiftIconbgs1;
    public UISprite[] GiftIconbgs2;
    public UILabel[] GiftNames;
    public UILabel HalfPirceText;
    #endregion
}
