/*
 * Model of the LimitYouHui screen, which talks to the server through codes "23-1" to "23-4" plus a
 * "23-1" socket push. A "23-1" reply fills the whole view: purse, score progress, discounted
 * items, recharge sale panel, buyer count and reward list. "23-2" answers an item purchase made
 * from LimitYouHuiItem. "23-3" answers a recharge-sale reward claim. "23-4" answers a reward-list
 * claim. Handlers for 23-2, 23-4 and the socket push stay registered until Destroy. The 23-1 and
 * 23-3 handlers are added just before each send and remove themselves when they run. m_contentData
 * always holds the content of the latest reply.
 */
using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class M_LimitYouHui : ModelBase {
    public C_LimitYouHui Controler;

    public V_LimitYouHui Viewer;

    /// <summary>
    /// Full width of the progress bar in pixels, reached when the score hits limitScore.
    /// </summary>
    private int m_progressWidth = 282;

    private int limitScore = 100;

    private int m_tabIndex;

    private int m_itemIndex;

    private int oldWidth;

    private int oldScore;

    private bool isHasRechargePri;

    /// <summary>
    /// initScrollView reads this list, so it must be assigned before a 23-1 reply is handled.
    /// </summary>
    private List<C_GrowthProjectItem> m_welfareItemList;

    private JSONNode m_contentData;

    private string m_welfareId;

    private int remainTime;

    public M_LimitYouHui() {
    }

    /// <summary>
    /// Each tab button carries its index as the EventData name, and on_TabBtns_click parses it
    /// back. Both BuyTooBtn and WantBuyBtn go to the same handler. TabBtns needs at least 3 entries
    /// and ExplainCloseBtn at least 2.
    /// </summary>
    public void init() {
        for (int i = 0; i < 3; i++) {
            this.Viewer.TabBtns[i].onClick.Add(new EventDelegate(this, "on_TabBtns_click", new EventData(this, i.ToString())));
        }
        this.Viewer.ExplainBtn.onClick.Add(new EventDelegate(this, "on_ExplainBtn_click", new EventData(this, null)));
        this.Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
        this.Viewer.RechargePriBtn.onClick.Add(new EventDelegate(this, "on_RechargePriBtn_click", new EventData(this, null)));
        this.Viewer.BuyTooBtn.onClick.Add(new EventDelegate(this, "on_BuyTooBtn_click", new EventData(this, null)));
        this.Viewer.GoToRechargeBtn.onClick.Add(new EventDelegate(this, "on_GoToRechargeBtn_click", new EventData(this, null)));
        this.Viewer.WantBuyBtn.onClick.Add(new EventDelegate(this, "on_BuyTooBtn_click", new EventData(this, null)));
        this.Viewer.GetRewardBtn.onClick.Add(new EventDelegate(this, "on_GetRewardBtn_click", new EventData(this, null)));
        for (int j = 0; j < 2; j++) {
            this.Viewer.ExplainCloseBtn[j].onClick.Add(new EventDelegate(this, "on_ExplainCloseBtn_click", new EventData(this, null)));
        }
        EventCenter.instance().asyn_add(this, "Php_23_2");
        EventCenter.instance().asyn_add(this, "Php_23_4");
        EventCenter.instance().asyn_add(this, "Socket_23_1");
        this.send_to_Php_23_1();
        this.m_welfareItemList = new List<C_GrowthProjectItem>();
    }

    private void destroyGoodList() {
        foreach (C_GrowthProjectItem mWelfareItemList in this.m_welfareItemList) {
            mWelfareItemList.Destroy();
        }
        this.m_welfareItemList.Clear();
    }

    /// <summary>
    /// Unregisters the permanent handlers and destroys the reward-list controls. The one-shot 23-1
    /// and 23-3 handlers are not removed here.
    /// </summary>
    public void Destroy() {
        EventCenter.instance().remove(this, "Php_23_2");
        EventCenter.instance().remove(this, "Php_23_4");
        EventCenter.instance().remove(this, "Socket_23_1");
        this.destroyGoodList();
        this.m_welfareItemList = null;
        this.m_contentData = null;
        GC.Collect();
    }

    /// <summary>
    /// Cancelling before InvokeRepeating keeps a second call from running two countdowns at once.
    /// </summary>
    private void setCoolTime() {
        base.CancelInvoke("finishRemainTime");
        base.InvokeRepeating("finishRemainTime", 0f, 1f);
    }

    /// <summary>
    /// Counts remainTime down once a second. At 0 it stops and requests "23-1" again, which
    /// refreshes the whole view.
    /// </summary>
    private void finishRemainTime() {
        if (this.remainTime <= 0) {
            base.CancelInvoke("finishRemainTime");
            this.send_to_Php_23_1();
            return;
        }
        this.remainTime--;
    }

    /// <summary>
    /// Entry i goes to LimitHeroItems[i] together with its index, which the item later reports back
    /// through setItemIndex. The array must not be longer than LimitHeroItems.
    /// </summary>
    private void setDiscountItemList(JSONArray tempArray) {
        int count = tempArray.Count;
        for (int i = 0; i < count; i++) {
            this.Viewer.LimitHeroItems[i].setInfo(tempArray[i], i);
        }
    }

    /// <summary>
    /// Does nothing when the score is unchanged. Otherwise it animates the bar and the number from
    /// their previous values. Width is round(score / 100 × 282), capped at 282. For example, score
    /// 35 gives 98.7, which rounds to 99, and score 150 gives 423, which is capped at 282.
    /// </summary>
    private void setProgressAndScore(int newScore) {
        if (newScore == this.oldScore) {
            return;
        }
        int width = Mathf.RoundToInt((float)newScore / (float)this.limitScore * (float)this.m_progressWidth);
        if (width >= this.m_progressWidth) {
            width = this.m_progressWidth;
        }
        this.Viewer.ProgressPic.GetComponent<ProgressPicChgeAnima>().setInfo(this.oldWidth, width, true);
        this.Viewer.ProgressTxt.GetComponent<NumberChangeAnima>().setInfo(this.oldScore, newScore);
        this.oldWidth = width;
        this.oldScore = newScore;
    }

    private void setUserInfo() {
        JSONNode userInfo = this._root.UserInfo;
        this.Viewer.FightValue.text = userInfo["strength"].Value;
        this.Viewer.CopperValue.text = StringUtil.copperTranslate(userInfo["copper"].Value);
        this.Viewer.GoldValue.text = userInfo["gold"].Value;
    }

    /// <summary>
    /// Left-pads the count with zeros to the number of digit labels and puts one character in each
    /// label. For example, "42" with 3 labels shows 0, 4, 2, and an empty string shows all zeros. A
    /// longer string shows only its first labelCount characters.
    /// </summary>
    private void setPersonBuyCount(string buyCount) {
        int length = buyCount.Length;
        int labelCount = this.Viewer.HasBuyPersonCount.Length;
        if (length < labelCount) {
            for (int i = 0; i < labelCount - length; i++) {
                buyCount = "0" + buyCount;
            }
        }
        for (int j = 0; j < labelCount; j++) {
            this.Viewer.HasBuyPersonCount[j].text = buyCount[j].ToString();
        }
    }

    /// <summary>
    /// Reuses existing item controls in order and instantiates more only when the list grows.
    /// Controls beyond the new count are left as they are. Entries are reordered by
    /// StringUtil.sortRebelBossGiftItemByState before being assigned. Repositioning is done 0.1 s
    /// later by the resetPosition coroutine.
    /// </summary>
    private void initScrollView(JSONArray tempList) {
        int count = tempList.Count;
        int count1 = this.m_welfareItemList.Count;
        List<JSONNode> jSONNodes = StringUtil.sortRebelBossGiftItemByState(tempList);
        for (int i = 0; i < count; i++) {
            C_GrowthProjectItem item = null;
            if (i < count1) {
                item = this.m_welfareItemList[i];
            }
            else {
                Transform tempMc = UnityEngine.Object.Instantiate(this.Viewer.ItemTrsf) as Transform;
                tempMc.parent = this.Viewer.Grid.transform;
                tempMc.localPosition = Vector3.zero;
                tempMc.localScale = Vector3.one;
                item = new C_GrowthProjectItem();
                item.Build(tempMc.gameObject, base.transform);
                this.m_welfareItemList.Add(item);
            }
            item.Modeler.setInfo(jSONNodes[i]);
        }
        base.StartCoroutine("resetPosition");
    }

    /// <summary>
    /// remainTime is stored here, but the countdown only runs through setCoolTime. The server sends
    /// a missing sale as the text "null", which is what the comparison checks for.
    /// </summary>
    private void initView() {
        this.setUserInfo();
        this.remainTime = this.m_contentData["remainseconds"].AsInt;
        int score = this.m_contentData["score"].AsInt;
        this.Viewer.LimitProgressTxt.text = this.m_contentData["maxscore"].Value;
        this.setProgressAndScore(score);
        this.setDiscountItemList(this.m_contentData["proplist"] as JSONArray);
        if (this.m_contentData["saledata"].Value == "null") {
            this.isHasRechargePri = false;
        }
        else {
            this.isHasRechargePri = true;
            this.rechargeProPanel();
        }
        this.setPersonBuyCount(this.m_contentData["buypropnums"].Value);
        this.initScrollView(this.m_contentData["rewardlist"] as JSONArray);
    }

    private void on_BuyTooBtn_click() {
        this.on_TabBtns_click(new EventData(this, "0"));
        this.Viewer.TabButton.chgeButtonState(0);
    }

    /// <summary>
    /// The Home screen is added before this controller is deleted.
    /// </summary>
    private void on_CloseBtn_click() {
        this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["Home"]);
        this._root.MVCManagerInc.del_control("C_LimitYouHui");
    }

    private void on_ExplainBtn_click() {
        this.Viewer.ExplainPanel.SetActive(true);
    }

    private void on_ExplainCloseBtn_click() {
        this.Viewer.ExplainPanel.SetActive(false);
    }

    private void on_GetRewardBtn_click() {
        this.send_to_Php_23_3();
    }

    /// <summary>
    /// Opens recharge only if the recharge module flag is true. Otherwise it shows a localized tip.
    /// </summary>
    private void on_GoToRechargeBtn_click() {
        if (!this._root.Modules["recharge"].AsBool) {
            SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10071));
            return;
        }
        C_Recharge cRecharge = new C_Recharge();
        this._root.MVCManagerInc.add_control("C_Recharge", cRecharge);
    }

    private void on_RechargePriBtn_click() {
        this.on_TabBtns_click(new EventData(this, "1"));
        this.Viewer.TabButton.chgeButtonState(1);
    }

    /// <summary>
    /// Clicking the tab that is already active does nothing. m_tabIndex starts at 0, so tab 0
    /// counts as active at first. RechargePriBtn is hidden only while tab 1 is shown. On tab 1,
    /// RechargeState[0] is shown when a sale exists and RechargeState[1] when it does not.
    /// </summary>
    private void on_TabBtns_click(EventData e) {
        int tabIndex = int.Parse(e.Name);
        if (this.m_tabIndex == tabIndex) {
            return;
        }
        this.m_tabIndex = tabIndex;
        GameObject[] middlePanels = this.Viewer.MiddlePanels;
        foreach (GameObject gameObject in middlePanels) {
            gameObject.SetActive(false);
        }
        this.Viewer.MiddlePanels[this.m_tabIndex].SetActive(true);
        if (tabIndex != 1) {
            this.Viewer.RechargePriBtn.gameObject.SetActive(true);
            return;
        }
        this.Viewer.RechargePriBtn.gameObject.SetActive(false);
        if (!this.isHasRechargePri) {
            this.Viewer.RechargeState[0].SetActive(false);
            this.Viewer.RechargeState[1].SetActive(true);
            return;
        }
        this.Viewer.RechargeState[0].SetActive(true);
        this.Viewer.RechargeState[1].SetActive(false);
    }

    /// <summary>
    /// Removes itself so that each send_to_Php_23_1 call, including the one from finishRemainTime,
    /// registers it again.
    /// </summary>
    public void Php_23_1(EventData e) {
        EventCenter.instance().remove(this, "Php_23_1");
        JSONNode item = e.Data as JSONNode;
        this.m_contentData = item["content"];
        this.initView();
    }

    /// <summary>
    /// m_itemIndex was set by the LimitYouHuiItem that sent the purchase, so that item is the one
    /// switched to "finished".
    /// </summary>
    public void Php_23_2(EventData e) {
        this.m_contentData = (e.Data as JSONNode)["content"];
        this._root.RefreshPurse(this.m_contentData["purse"], false);
        RewardData rewardDatum = new RewardData();
        rewardDatum.init(this._root, this.m_contentData["rewards"]);
        Transform tempMc = UnityEngine.Object.Instantiate(this.Viewer.SignInRewardPanelTrsf) as Transform;
        tempMc.parent = SceneConfig.instance().NGUIRoot;
        tempMc.localPosition = Vector3.zero;
        tempMc.localScale = Vector3.one;
        C_RewardWindow cRewardWindow = new C_RewardWindow();
        this._root.MVCManagerInc.add_control("C_RewardWindow", cRewardWindow);
        cRewardWindow.Build(tempMc.gameObject, base.transform);
        cRewardWindow.Modeler.setInfo(rewardDatum);
        this.setUserInfo();
        this.Viewer.LimitHeroItems[this.m_itemIndex].refreshButtonState("finished");
        this.setProgressAndScore(this.m_contentData["score"].AsInt);
        if (this.m_contentData["saledata"].Value == "null") {
            this.isHasRechargePri = false;
        }
        else {
            this.isHasRechargePri = true;
            this.rechargeProPanel();
        }
        this.setPersonBuyCount(this.m_contentData["buypropnums"].Value);
        this.initScrollView(this.m_contentData["rewardlist"] as JSONArray);
    }

    /// <summary>
    /// Shows the claimed rewards and reloads purse, items and sale state. resetTotalState runs
    /// last, so the progress bar, sale labels and isHasRechargePri end at their zero state whatever
    /// saledata held.
    /// </summary>
    public void Php_23_3(EventData e) {
        EventCenter.instance().remove(this, "Php_23_3");
        this.m_contentData = (e.Data as JSONNode)["content"];
        this._root.RefreshPurse(this.m_contentData["purse"], false);
        RewardData rewardDatum = new RewardData();
        rewardDatum.init(this._root, this.m_contentData["rewards"]);
        Transform tempMc = UnityEngine.Object.Instantiate(this.Viewer.SignInRewardPanelTrsf) as Transform;
        tempMc.parent = SceneConfig.instance().NGUIRoot;
        tempMc.localPosition = Vector3.zero;
        tempMc.localScale = Vector3.one;
        C_RewardWindow cRewardWindow = new C_RewardWindow();
        this._root.MVCManagerInc.add_control("C_RewardWindow", cRewardWindow);
        cRewardWindow.Build(tempMc.gameObject, base.transform);
        cRewardWindow.Modeler.setInfo(rewardDatum);
        this.setUserInfo();
        this.remainTime = this.m_contentData["remainseconds"].AsInt;
        this.setDiscountItemList(this.m_contentData["proplist"] as JSONArray);
        if (this.m_contentData["saledata"].Value == "null") {
            this.isHasRechargePri = false;
        }
        else {
            this.isHasRechargePri = true;
            this.rechargeProPanel();
        }
        if (this.m_contentData["status"].Value != "completed") {
            this.Viewer.GoToRechargeBtn.gameObject.SetActive(true);
            this.Viewer.GetRewardBtn.gameObject.SetActive(false);
        }
        else {
            this.Viewer.GoToRechargeBtn.gameObject.SetActive(false);
            this.Viewer.GetRewardBtn.gameObject.SetActive(true);
        }
        this.resetTotalState();
    }

    /// <summary>
    /// m_welfareId comes from setWelfareItemId. Only the first list item whose id matches is marked
    /// finished.
    /// </summary>
    public void Php_23_4(EventData e) {
        this.m_contentData = (e.Data as JSONNode)["content"];
        this._root.RefreshPurse(this.m_contentData["purse"], false);
        RewardData rewardDatum = new RewardData();
        rewardDatum.init(this._root, this.m_contentData["rewards"]);
        Transform tempMc = UnityEngine.Object.Instantiate(this.Viewer.SignInRewardPanelTrsf) as Transform;
        tempMc.parent = SceneConfig.instance().NGUIRoot;
        tempMc.localPosition = Vector3.zero;
        tempMc.localScale = Vector3.one;
        C_RewardWindow cRewardWindow = new C_RewardWindow();
        this._root.MVCManagerInc.add_control("C_RewardWindow", cRewardWindow);
        cRewardWindow.Build(tempMc.gameObject, base.transform);
        cRewardWindow.Modeler.setInfo(rewardDatum);
        this.setUserInfo();
        foreach (C_GrowthProjectItem mWelfareItemList in this.m_welfareItemList) {
            if (mWelfareItemList.Modeler.getItemId() != this.m_welfareId) {
                continue;
            }
            mWelfareItemList.Modeler.refreshButtonStatus("finished");
            break;
        }
    }

    /// <summary>
    /// Shows needres followed by a localized suffix. reward must split on '|' into at least three
    /// fields, and field 2 goes to ReturnGold. Status "completed" swaps the recharge button for the
    /// claim button.
    /// </summary>
    private void rechargeProPanel() {
        JSONNode item = this.m_contentData["saledata"];
        this.Viewer.RechargePrivilege.text = item["needres"].Value + this._root.getLanguageByCode(10015);
        string[] rewardFields = item["reward"].Value.Split(new char[] { '|' });
        this.Viewer.ReturnGold.text = rewardFields[2];
        if (this.m_contentData["status"].Value != "completed") {
            this.Viewer.GoToRechargeBtn.gameObject.SetActive(true);
            this.Viewer.GetRewardBtn.gameObject.SetActive(false);
            return;
        }
        this.Viewer.GoToRechargeBtn.gameObject.SetActive(false);
        this.Viewer.GetRewardBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// Repositions the grid and resets the scroll view 0.1 s after the coroutine starts.
    /// </summary>
    private IEnumerator resetPosition() {
        yield return new WaitForSeconds(0.1f);
        this.Viewer.Grid.Reposition();
        this.Viewer.ScrollView.ResetPosition();
    }

    /// <summary>
    /// Clears the cached width and score, so the next setProgressAndScore animates from zero.
    /// </summary>
    private void resetTotalState() {
        this.oldWidth = 0;
        this.oldScore = 0;
        this.isHasRechargePri = false;
        this.Viewer.ProgressPic.width = 0;
        this.Viewer.ProgressTxt.text = "0";
        this.Viewer.RechargePrivilege.text = "0";
        this.Viewer.ReturnGold.text = "0";
        this.Viewer.RechargeState[0].SetActive(false);
        this.Viewer.RechargeState[1].SetActive(true);
    }

    private void send_to_Php_23_1() {
        EventCenter.instance().asyn_add(this, "Php_23_1");
        JSONClass request = new JSONClass();
        request["code"] = "23-1";
        request["data"] = string.Empty;
        this._root.NetProxyInc.send_to_socket_php(request, true);
    }

    /// <summary>
    /// Reads saledata.id from the last reply, so a reply containing saledata must have arrived
    /// first.
    /// </summary>
    private void send_to_Php_23_3() {
        EventCenter.instance().asyn_add(this, "Php_23_3");
        JSONClass request = new JSONClass();
        request["code"] = "23-3";
        request["data"]["id"] = this.m_contentData["saledata"]["id"].Value;
        this._root.NetProxyInc.send_to_socket_php(request, true);
    }

    public void setItemIndex(int index) {
        this.m_itemIndex = index;
    }

    public void setWelfareItemId(string id) {
        this.m_welfareId = id;
    }

    /// <summary>
    /// Pushed status update. It patches only status into m_contentData, so m_contentData must
    /// already hold a reply. The sale panel is redrawn only when a sale exists.
    /// </summary>
    public void Socket_23_1(EventData e) {
        JSONNode item = e.Data as JSONNode;
        this.setUserInfo();
        this.m_contentData["status"] = item["content"]["status"];
        if (this.m_contentData["saledata"].Value != "null") {
            this.rechargeProPanel();
        }
    }
}
