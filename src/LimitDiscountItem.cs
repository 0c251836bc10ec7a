/*
 * One row of a limited-purchase list. setInfo reads a JSON entry and fills in the cost icon, the
 * discount label, reward icons and the remaining-count label. The exchange button first checks
 * remainCount. It then opens a goods-selection panel whose confirm callback sends either a 38-31
 * or a 38-32 request, depending on the type given by setType. Before sending, the row writes its
 * id into the matching model, so a later reply can find this row and call refreshRemainCount.
 */
using UnityEngine;
using SimpleJSON;

public class LimitDiscountItem : MonoBehaviour {
    public Transform CostCommonIcon;
    public Transform CommonIconTrsf;
    public UIScrollView ScrollView;
    public UIGrid Grid;
    public UILabel Discount;
    public UILabel RemainCount;//数量
    public MVCEventTrigger ExchangeBtn;//兑换按钮
    private int m_itemIndex = -1;
    private string m_id;
    /// <summary>
    /// -1 until setType is called. Only 0 (send 38-31) and 1 (send 38-32) attach a confirm callback
    /// to the selection panel.
    /// </summary>
    private int type = -1;
    private int remainCount;
    private string rewardStr;
	MainCore _root;
    private JSONNode m_jsonData;

    void Awake()
    {
        // Registered once per instance, so reusing a row through setInfo does not add more click
        // handlers.
        ExchangeBtn.onClick.Add(new EventDelegate(this, "on_ExchangeBtn_click", new EventData(this, null)));
    }

    public void setInfo(JSONNode jsonData, int index)
    {    
        m_id = jsonData["id"].Value;
		m_jsonData = jsonData;
        // _root is only set here, so setInfo must run before the exchange button is clicked or a
        // request is sent.
        _root = SceneConfig.instance()._root;
        C_CommonIcon tipsIcon = new C_CommonIcon();
        tipsIcon.Build(CostCommonIcon.gameObject, transform);
        tipsIcon.Modeler.setRewardInfo(jsonData["cost"].Value);
        tipsIcon.Modeler.setIconBg2();
        // The discount is scaled by 10 for display. For example, 0.8 becomes 8, shown followed by
        // language text 11099. A value of 0 or less hides the label.
        float discountfloat = jsonData["discount"].AsFloat*10;
		if (discountfloat > 0) {
			Discount.gameObject.SetActive(true);
			Discount.text = discountfloat+_root.getLanguageByCode(11099);
		} else {
			Discount.gameObject.SetActive(false);
		}

		rewardStr = jsonData["rewarddata"].Value;
		// rewarddata is a comma-separated list with one icon per entry. For example, "a,b"
		// produces two icon copies under Grid, which is then repositioned and scrolled back to the
		// start.
		string[] rewardArr = rewardStr.Split(',');
		for (int i=0; i<rewardArr.Length; i++) {
			Transform IconTrsf1 = Instantiate(CommonIconTrsf) as Transform;
			IconTrsf1.parent = Grid.transform;
			IconTrsf1.localPosition = Vector3.zero;
			IconTrsf1.localScale = Vector3.one;
			C_CommonIcon tipsIcon1 = new C_CommonIcon();
			tipsIcon1.Build(IconTrsf1.gameObject, transform);
			tipsIcon1.Modeler.setRewardInfoWithoutBgAndName(rewardArr[i]);
			tipsIcon1.Modeler.setIconBg2();
		}
		Grid.Reposition();
		ScrollView.ResetPosition();

		m_itemIndex = index;

		int buyNums = jsonData["buynums"].AsInt;  //已购买次数
		int buyTimes = jsonData["buytimes"].AsInt;  //可购买次数
		// Remaining equals allowed minus already bought. For example, buytimes 5 and buynums 2
		// give 3, shown as "3 / 5".
		remainCount = buyTimes-buyNums;
		RemainCount.text = remainCount+" / "+jsonData["buytimes"].Value;
    }

    public void setType(int type) {
        this.type = type;
    }

    public void refreshRemainCount() {
        // Called after a successful exchange reply. The count drops by one but never goes below 0.
        remainCount -= 1;
        if (remainCount < 0)
            remainCount = 0;
        RemainCount.text = remainCount + " / " + m_jsonData["buytimes"].Value;
    }
    public string getItemId()
    {
        return m_id;
    }

    void send_to_Php_38_31(string index)
    {
        (_root.MVCManagerInc.get_model("C_LimitZheKou") as M_LimitZheKou).setItemId(m_id);
        JSONClass sendData = new JSONClass();
        sendData["code"] = "38-31";
        sendData["data"]["type"] = "2";
        sendData["data"]["id"] = m_id;
        sendData["data"]["index"] = index;
		_root.NetProxyInc.send_to_socket_php(sendData);
    }
	void send_to_Php_38_32(string index)
	{
		(_root.MVCManagerInc.get_model("C_LimitBanJia") as M_LimitBanJia).setItemId(m_id);
		JSONClass sendData = new JSONClass();
		sendData["code"] = "38-32";
		sendData["data"]["type"] = "2";
		sendData["data"]["id"] = m_id;
		sendData["data"]["index"] = index;
		_root.NetProxyInc.send_to_socket_php(sendData);
	}
	void on_ExchangeBtn_click()
	{
		// With nothing left to buy, a system tip is shown and no panel opens.
		if (remainCount <= 0) {
			StringUtil.showSystemTip(3805);
			return;
		}
        C_SelectGoodPanel c_SelectGoodPanel = new C_SelectGoodPanel();
        _root.MVCManagerInc.add_control("C_SelectGoodPanel", c_SelectGoodPanel);
        c_SelectGoodPanel.Modeler.setInfo(rewardStr);
        if (type == 0)
        {
            c_SelectGoodPanel.Modeler.onConfirm = send_to_Php_38_31;
        }
        else if (type == 1)
        {
            c_SelectGoodPanel.Modeler.onConfirm = send_to_Php_38_32;
        }
	}
    
}
