/*
 * Fills one row of the seven-day half-price shop. setInfo binds the buy button once and then draws
 * the item icon, amount, purchase limit and both prices. The buy button is disabled once purchases
 * reach the limit. A buy click opens a C_7daybuy dialog and hands it the row data and this row's
 * purchase request.
 */
using System;
using System.Linq;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// 用于7天半价特惠列表项
/// </summary>
public class SeventDaysItem_HalfPrice : MonoBehaviour
{
    #region ---object--
    public Transform ItemIcon;            //预制体，用于图片
    public UILabel Name;                 //项的名字
    public UILabel IconNums;                 //物品数量
    public Transform IconParent;       //预制体，用于图片
    public UILabel BuyLimitDesc;         //限购数量
    public UILabel OriginalPrice;        //原价
    public UILabel HalfPrice;          //现价
    public MVCEventTrigger BuyBtn;      //购买按钮
    public Transform TipPanel;          //悬浮板
    #endregion

    private Open7DaysStore m_StoreData;     //每一项数据
    private string iconName;
    private bool m_BtnBound;
    private MainCore _root = SceneConfig.instance()._root;

    /// <summary>
    /// 控件绑定
    /// </summary>
    private void init()
    {
        // init runs on each setInfo; the buy handler is bound only the first time.
        if (m_BtnBound)
            return;
        m_BtnBound = true;
        BuyBtn.onClick.Add(new EventDelegate(this, "on_BuyBtn_click", new EventData(this, null)));
    }

    /// <summary>
    /// 赋值
    /// </summary>
    public void setInfo(Open7DaysStore storeData)
    {
        init();
        m_StoreData = storeData;
        initView();
    }

    /// <summary>
    /// 初始化项界面
    /// </summary>
    private void initView()
    {
        //初始化奖励的物品或资源
        C_CommonIcon r_Control = new C_CommonIcon();
        // The icon controller is built on the existing ItemIcon object; no copy is made.
        r_Control.Build(ItemIcon.transform.gameObject, transform);
        r_Control.Modeler.setRewardInfo(m_StoreData.Item_id);
        // Item_id is '|'-separated with the amount as its third field. Amounts of 10000 or more
        // are shown as whole ten-thousands with "W", so 25000 becomes "2W".
        int iconnum = int.Parse(m_StoreData.Item_id.Split('|')[2]);
        if (iconnum >= 10000)
            IconNums.text = Mathf.FloorToInt(iconnum / 10000) + "W";
        else
            IconNums.text = iconnum + string.Empty;
        // Text 11064 receives the remaining count, then Count and MaxBuyNums; for example, Count 5
        // with BuyNums 2 gives 3 remaining.
        BuyLimitDesc.text = string.Format(_root.getLanguageByCode(11064), m_StoreData.Count - m_StoreData.BuyNums
                                                , m_StoreData.Count, m_StoreData.MaxBuyNums);
        OriginalPrice.text = m_StoreData.OriginalGold;
        HalfPrice.text = m_StoreData.Gold;
        iconName = m_StoreData.Name;
        Name.text = iconName;
        if (m_StoreData.BuyNums >= m_StoreData.MaxBuyNums)
        {
            BuyBtn.GetComponent<UISprite>().color = new Color(0f, 0f, 1f);
            BuyBtn.collider.enabled = false;
        }
    }

    #region 网络协议
    /// <summary>
    /// 购买数量
    /// </summary>
    private void send_to_Php_12_5()
    {
        JSONNode json = new JSONClass();
        json["code"] = "12-5";
        // The quantity is always the string "1".
        json["data"]["count"] = 1 + string.Empty;            //购买数量
        json["data"]["store_id"] = m_StoreData.StoreId;   //商品ID
        _root.NetProxyInc.send_to_socket_php(json, true);
    }
    #endregion

    #region ---按钮事件---
    /// <summary>
    /// 购买按钮
    /// </summary>
    private void on_BuyBtn_click()
    {
        // The purchase request is passed as the dialog's confirm action, so sending "12-5" is left
        // to that dialog.
        C_7daybuy control = new C_7daybuy();

        _root.MVCManagerInc.add_control("C_7daybuy", control);
        control.Modeler.setInfo(m_StoreData);
        control.Modeler.confirm = send_to_Php_12_5;
    }
    #endregion
}
