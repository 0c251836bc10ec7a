/*
 * One discounted offer in the LimitYouHui screen. setInfo fills the icon, prices and discount
 * badge from a JSON entry. A click opens a C_7daybuy confirmation, and only its confirm callback
 * sends the "23-2" buy request. The request also records this item's index on the M_LimitYouHui
 * model, so that model's Php_23_2 handler can mark this item finished.
 */
using SimpleJSON;
using System;
using UnityEngine;

public class LimitYouHuiItem : MonoBehaviour {
    public UISprite DiscountPic;

    public Transform CommonIconTrsf;

    public UILabel OriginalPrice;

    public UILabel CurrentPrice;

    public UISprite PirceIcon;

    public UISprite OriIcon;

    public MVCEventTrigger BuyBtn;

    private JSONNode m_jsonData;

    private string m_id;

    private int m_itemIndex;

    private bool hasInit;

    private C_CommonIcon commonIcon;

    public LimitYouHuiItem() {
    }

    /// <summary>
    /// The click handler is registered once, by method name, when the component wakes.
    /// </summary>
    private void Awake() {
        this.BuyBtn.onClick.Add(new EventDelegate(this, "on_BuyBtn_click", new EventData(this, null)));
    }

    /// <summary>
    /// Can be called repeatedly, for example after a refresh. The reward icon control is built only
    /// on the first call and reused afterwards. needres must split on '|' into at least three
    /// fields: field 1 selects the currency icon and field 2 is the integer price. The "discount"
    /// value is multiplied by 10 and truncated, so 0.85 becomes 8. A result of 0 or less hides the
    /// badge.
    /// </summary>
    public void setInfo(JSONNode jsonData, int index) {
        this.m_jsonData = jsonData;
        this.m_id = this.m_jsonData["id"].Value;
        this.m_itemIndex = index;
        if (!this.hasInit) {
            this.commonIcon = new C_CommonIcon();
            this.commonIcon.Build(this.CommonIconTrsf.gameObject, base.transform);
            this.hasInit = true;
        }
        this.commonIcon.Modeler.setRewardInfo(this.m_jsonData["reward"].Value);
        this.commonIcon.Modeler.setIconBg2();
        string[] needres = this.m_jsonData["needres"].Value.Split(new char[] { '|' });
        int price = int.Parse(needres[2]);
        string priceIcon = StringUtil.getRescourceIcon(needres[1]);
        this.PirceIcon.spriteName = priceIcon;
        this.OriIcon.spriteName = priceIcon;
        this.CurrentPrice.text = needres[2];
        int discount = (int)(this.m_jsonData["discount"].AsFloat * 10f);
        if (discount <= 0) {
            this.DiscountPic.gameObject.SetActive(false);
        }
        else {
            this.DiscountPic.gameObject.SetActive(true);
            this.DiscountPic.spriteName = StringUtil.getDiscountPicByCount(discount);
        }
        // The "original price" shown is the current price divided by the scaled discount, e.g.
        // 50 × 10 / 8 = 62; with no discount it is the current price.
        this.OriginalPrice.text = (discount > 0 ? price * 10 / discount : price).ToString();
        this.refreshButtonState(this.m_jsonData["status"].Value);
    }

    /// <summary>
    /// Only the status "inprogress" makes the button clickable. Any other value, such as the
    /// "finished" sent by M_LimitYouHui after a purchase, tints the button blue and disables its
    /// collider.
    /// </summary>
    public void refreshButtonState(string state) {
        if (state != "inprogress") {
            this.BuyBtn.GetComponent<UISprite>().color = Color.blue;
            this.BuyBtn.GetComponent<BoxCollider>().enabled = false;
            return;
        }
        this.BuyBtn.GetComponent<UISprite>().color = Color.white;
        this.BuyBtn.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Passed as the confirm callback of C_7daybuy, so it runs only after the player confirms.
    /// </summary>
    private void send_to_Php_23_2() {
        JSONClass request = new JSONClass();
        request["code"] = "23-2";
        request["data"]["id"] = this.m_id;
        SceneConfig.instance()._root.NetProxyInc.send_to_socket_php(request, true);
        (SceneConfig.instance()._root.MVCManagerInc.get_model("C_LimitYouHui") as M_LimitYouHui).setItemIndex(this.m_itemIndex);
    }

    private void on_BuyBtn_click() {
        C_7daybuy _7daybuy = new C_7daybuy();
        SceneConfig.instance()._root.MVCManagerInc.add_control("C_7daybuy", _7daybuy);
        _7daybuy.Modeler.setInfo(this.m_jsonData);
        _7daybuy.Modeler.confirm = new M_7daybuy.OnConfirmClick(this.send_to_Php_23_2);
    }
}
