/*
 * Runs the limited-discount purchase screen from server JSON. init wires the buttons and sends
 * request 20-1. The one-shot Php_20_1 then stores the content, fills the goods list, starts two
 * one-second countdowns and selects good 0. Selecting a good fills the detail panel, the five
 * tiers and the progress bar. Buying sends 20-2; Php_20_2 replaces the content, shows the rewards
 * and redraws without resetting the scroll. The gift and reward-center models call setUserInfo,
 * setScoreRewardRedTip and refreshContentData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class M_LimitTuanGou : ModelBase {
	public C_LimitTuanGou Controler;
	public V_LimitTuanGou Viewer;

	/// <summary>
	/// The score last shown, so setTaskProgress animates the score label only when the score
	/// changes.
	/// </summary>
	private int oldScore;
	private int m_progressWidth = 567;
	/// <summary>
	/// Bar length for each tier, indexed like m_discount; setTaskProgress scales one of these.
	/// </summary>
	private int[] progressLens = new int[] { 22, 157, 291, 425, 561};
	private JSONNode m_contentData;
	private JSONArray m_dicountArray;
	private float[] m_discount = new float[5];

	private int remainTime;
	private int rewardTime;

	private List<LimitTuanGouItem> m_itemList;
	private int m_curScore;
	private int m_currentPirce;
	/// <summary>
	/// Stays -1 until the first selection, which is also when commonIcon gets built.
	/// </summary>
	private int m_index = -1;
	private C_CommonIcon commonIcon;
	private string m_id;
	/// <summary>
	/// Cleared after a purchase so that the list redraw keeps the scroll position.
	/// </summary>
	private bool isNeedResetScrollView = true;

	public void init(){
		Viewer.ScoreRewardBtn.onClick.Add(new EventDelegate(this, "on_ScoreRewardBtn_click", new EventData(this, null)));
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
		Viewer.ExplainBtn.onClick.Add(new EventDelegate(this, "on_ExplainBtn_click", new EventData(this, null)));
		Viewer.ItemBuyBtn.onClick.Add(new EventDelegate(this, "on_ItemBuyBtn_click", new EventData(this, null)));
		for (int i = 0; i < 2; i++){
			Viewer.ExplainCloseBtn[i].onClick.Add(new EventDelegate(this, "on_ExplainCloseBtn_click", new EventData(this, null)));
		}
		Viewer.RewardCenterBtn.onClick.Add(new EventDelegate(this, "on_RewardCenterBtn_click", new EventData(this, null)));
		send_to_Php_20_1();

		// setDiscountScrollView reads this list, so it must exist before Php_20_1 runs.
		m_itemList = new List<LimitTuanGouItem>();
	}

	public void Destroy(){
		destroyGoodList();
		m_itemList = null;
		CancelInvoke("finishRemainTime");
		m_contentData = null;
		m_dicountArray = null;
		m_discount = null;
		GC.Collect();
	}

	void initView(){
		setUserInfo();
		remainTime = m_contentData["remainseconds"].AsInt;
		setCoolTime();
		rewardTime = m_contentData["rewardtime"].AsInt;
		setRewardCoolTime();
		setScoreRewardRedTip(m_contentData["rewardlist"] as JSONArray);
		setDiscountScrollView();
		setCurrentGoodInfo(0);
	}

	void setRewardCoolTime(){
		// Cancelling first leaves only one timer when Php_20_2 restarts the countdown.
		CancelInvoke("rewardFinishRemainTime");
		InvokeRepeating("rewardFinishRemainTime",0,1f);
	}

	/// <summary>
	/// Ticks each second, with the first tick at once. With rewardtime 2 it shows 1, then 0, and
	/// the third tick stops the timer and closes this control.
	/// </summary>
	void rewardFinishRemainTime(){

		if (rewardTime > 0){
			rewardTime--;
			Viewer.RewardFinishTime.text = StringUtil.getFormatTimeCN1(rewardTime);
		} else {
			CancelInvoke("rewardFinishRemainTime");
			Viewer.RewardFinishTime.text = "00:00:00";
			_root.MVCManagerInc.del_control("C_LimitTuanGou");
		}
		
	}

	/// <summary>
	/// The break caps len at 1. The red tip shows if any reward is completed; otherwise it hides
	/// and RedModeulesInfo["limitdiscount"] is set to "0".
	/// </summary>
	public void setScoreRewardRedTip(JSONArray jsonArray){
		int len = 0;
		foreach(JSONNode item in jsonArray){
			if (item ["status"].Value == "completed"){
				len++;
				break;
			}
		}

		if (len > 0){
			Viewer.ScoreRedTips.SetActive(true);
		} else {
			Viewer.ScoreRedTips.SetActive(false);
			_root.RedModeulesInfo["limitdiscount"] = "0";
		}

	}

	/// <summary>
	/// The current tier is the node named by the good's index field. For example, index 3 reads
	/// discount3, whose element 0 times 10 is the shown discount and element 2 the price.
	/// </summary>
	public void setCurrentGoodInfo(int index){
		JSONNode nData = m_dicountArray[index];

		string tempStr = nData["index"].Value;
		JSONNode discountJson = nData["discount"+tempStr];

		m_id = nData["id"].Value;

		if (m_index == -1){
			commonIcon = new C_CommonIcon();
			commonIcon.Build(Viewer.CommonIconTrsf.gameObject, this.transform);		
		}

		commonIcon.Modeler.setRewardInfo(nData ["item"].Value);
		commonIcon.Modeler.setIconBg2();

		// Switching only hides the old row's focus, because the clicked row already turned its own
		// on in LimitTuanGouItem.on_IconBtn_click. On the first call, or when the same index is
		// reselected after a purchase, the focus is shown here.
		if (m_index != -1 && m_index != index){
			m_itemList[m_index].setFocusPicShow(false);
		} else {
			m_itemList[index].setFocusPicShow(true);
		}

		m_index = index;

		Viewer.ItemName.text = _root.getTextColorByStars(commonIcon.Modeler.color) + commonIcon.Modeler.name;
		
		m_currentPirce = discountJson [2].AsInt;
		Viewer.ItemPrice.text = m_currentPirce.ToString();
		float tDiscount = discountJson [0].AsFloat*10f;
		string tempStr2 = _root.getLanguageByCode(11099);
		string discountValue = tDiscount + tempStr2;
		Viewer.ItemCurDiscount.text = discountValue;
		Viewer.CurDiscount.text = discountValue;
		int buyValue = nData["remainbuynums"].AsInt;
		Viewer.ItemBuyCount.text = buyValue.ToString();
		// With no purchases left, the button is tinted and its collider is disabled.
		if (buyValue <= 0){
			Viewer.ItemBuyBtn.GetComponent<UISprite>().color = Color.blue;
			Viewer.ItemBuyBtn.GetComponent<BoxCollider>().enabled = false;
		} else {
			Viewer.ItemBuyBtn.GetComponent<UISprite>().color = Color.white;
			Viewer.ItemBuyBtn.GetComponent<BoxCollider>().enabled = true;
		}
		Viewer.HasBuyCount.text = nData["totalnums"].Value;

		// Tiers 1 to 5 fill slots 0 to 4. Element 0 times 10 is the tier text and element 1 is its
		// required value.
		for (int i = 1; i <= 5; i++){
			JSONNode tempData = nData["discount"+i];
			m_discount[i - 1] = tempData[0].AsFloat*10f;
			Viewer.DiscountTxts[i - 1].text = m_discount[i - 1] + tempStr2;
			Viewer.DiscountNeedValues[i - 1].text = tempData[1].Value;
		}

		setTaskProgress(tDiscount);
	}

	/// <summary>
	/// Reuses existing rows by position and instantiates only the missing ones, then refills each
	/// from m_dicountArray.
	/// </summary>
	void setDiscountScrollView(){
		int tempLen = m_dicountArray.Count;
		Transform item;
		LimitTuanGouItem itemControl;

		int len = m_itemList.Count;
		Transform grid = Viewer.Grid.transform;

		for (int i = 0; i < tempLen; i++){
			if (i < len){
				itemControl = m_itemList[i];
			} else {
				item = UnityEngine.Object.Instantiate(Viewer.LimitTuanGouItemTrsf) as Transform;
				item.parent = grid;
				item.localPosition = Vector3.zero;
				item.localScale = Vector3.one;
				itemControl = item.GetComponent<LimitTuanGouItem>();
				m_itemList.Add(itemControl);
			}

			itemControl.setInfo(m_dicountArray[i],i);
		}

		if (isNeedResetScrollView){
			StartCoroutine("resetPosition");
		}
		
	}

	/// <summary>
	/// Repositions the grid and resets the scroll view 0.1 s later rather than within the calling
	/// frame.
	/// </summary>
	IEnumerator resetPosition(){
		yield return new WaitForSeconds(0.1f);
		Viewer.Grid.Reposition();
		Viewer.ScrollView.ResetPosition();
	}

	void destroyGoodList(){
		foreach (LimitTuanGouItem item in m_itemList) {
			UnityEngine.Object.Destroy (item.gameObject);
		}
		
		m_itemList.Clear ();
	}

	void setCoolTime(){
		CancelInvoke("finishRemainTime");
		InvokeRepeating("finishRemainTime",0,1f);
	}

	/// <summary>
	/// Works like the reward countdown. With remainseconds 3 it shows 2, 1, 0; the fourth tick
	/// shows the zero text built from language codes, shows tip 1086 and returns to Home.
	/// </summary>
	void finishRemainTime(){

		if (remainTime > 0){
			remainTime--;
			Viewer.BuyFinishTime.text = StringUtil.getFormatTimeCN1(remainTime);
		} else {
			CancelInvoke("finishRemainTime");
			Viewer.BuyFinishTime.text = "0"+_root.getLanguageByCode(10258)+"00"+_root.getLanguageByCode(10259)+"00"+_root.getLanguageByCode(10260)+"00"+_root.getLanguageByCode(10261);
			finishOperation();
		}

	}

	void finishOperation(){
		StringUtil.showSystemTip(1086);
		on_CloseBtn_click();
	}

	public void setUserInfo(){
		JSONNode _userInfo = _root.UserInfo;
		Viewer.FightValue.text = _userInfo["strength"].Value;
		Viewer.CopperValue.text = StringUtil.copperTranslate(_userInfo["copper"].Value);
		Viewer.GoldValue.text = _userInfo["gold"].Value;
		m_curScore = m_contentData["score"].AsInt;
		Viewer.CurScore.text = m_curScore.ToString();
	}

	/// <summary>
	/// Scans the tiers from the last slot down and uses the first whose value is at least
	/// curDiscount, scaling that tier's length. With tiers 9.5, 9, 8.5, 8, 7.5 and curDiscount 8.5,
	/// slot 2 matches and the length is 8.5/8.5*291 = 291. If no tier matches, the length stays 0.
	/// </summary>
	void setTaskProgress(float curDiscount){
		int tempLen = 0;
		for (int i = m_discount.Length - 1; i >= 0; i--) {
			if (curDiscount <= m_discount[i]){
				tempLen = Mathf.RoundToInt(curDiscount/m_discount[i]*progressLens[i]);
				break;
			}

		}
		if (tempLen >= m_progressWidth){
			tempLen = m_progressWidth;
		}
		Viewer.ProgressPic.GetComponent<ProgressPicChgeAnima>().setInfo(0,tempLen,true);
		if (oldScore != m_curScore){
			Viewer.CurScore.GetComponent<NumberChangeAnima>().setInfo(oldScore,m_curScore);
		}
		oldScore = m_curScore;
	}

	/// <summary>
	/// Keeps a separate tree parsed from the text of contentData instead of the node itself.
	/// </summary>
	public void refreshContentData(JSONNode contentData){
		m_contentData = JSONNode.Parse(contentData.ToString());
	}

	public void Php_20_1(EventData e){
		EventCenter.instance().remove(this,"Php_20_1");
		m_contentData = (e.Data as JSONNode)["content"];
		m_dicountArray = m_contentData["discountlist"] as JSONArray;
		initView();
	}

	/// <summary>
	/// Purchase reply: replaces the content, shows the rewards, refreshes the purse and user info,
	/// restarts both countdowns and reselects the same good.
	/// </summary>
	public void Php_20_2(EventData e){
		EventCenter.instance().remove(this,"Php_20_2");
		m_contentData = (e.Data as JSONNode)["content"];
		m_dicountArray = m_contentData["discountlist"] as JSONArray;
		setScoreRewardRedTip(m_contentData["rewardlist"] as JSONArray);
		RewardData rewardData = new RewardData();
		rewardData.init(_root,m_contentData["rewards"]);

		_root.RefreshPurse(m_contentData["purse"]);

		Transform rewardObj = Instantiate(Viewer.SignInRewardPanelTrsf) as Transform;
		rewardObj.parent = SceneConfig.instance().NGUIRoot;
		rewardObj.localPosition = Vector3.zero;
		rewardObj.localScale = Vector3.one;
		C_RewardWindow rewardControl = new C_RewardWindow();
		_root.MVCManagerInc.add_control("C_RewardWindow",rewardControl);
		rewardControl.Build(rewardObj.gameObject,this.transform);
		rewardControl.Modeler.setInfo(rewardData);

		setUserInfo();
		remainTime = m_contentData["remainseconds"].AsInt;
		setCoolTime();
		rewardTime = m_contentData["rewardtime"].AsInt;
		setRewardCoolTime();
		isNeedResetScrollView = false;
		setDiscountScrollView();
		setCurrentGoodInfo(m_index);
	}

	void send_to_Php_20_1(){
		EventCenter.instance().asyn_add(this,"Php_20_1");
		JSONClass jsonSend = new JSONClass();
		jsonSend["code"] = "20-1";
		jsonSend["data"] = "";
		_root.NetProxyInc.send_to_socket_php(jsonSend, true);
	}

	void send_to_Php_20_2(string limitdiscount_id){
		EventCenter.instance().asyn_add(this,"Php_20_2");
		JSONClass jsonSend = new JSONClass();
		jsonSend["code"] = "20-2";
		jsonSend["data"]["limitdiscount_id"] = limitdiscount_id;
		_root.NetProxyInc.send_to_socket_php(jsonSend, true);
	}

	void on_ScoreRewardBtn_click(){
		C_LimitTuanGou_Gift giftControl = new C_LimitTuanGou_Gift();
		_root.MVCManagerInc.add_control("C_LimitTuanGou_Gift", giftControl);
		giftControl.Modeler.setInfo(m_contentData["rewardlist"] as JSONArray,m_curScore);
	}

	void on_CloseBtn_click(){
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Home"]);
		_root.MVCManagerInc.del_control("C_LimitTuanGou");
	}

	void on_ExplainBtn_click(){
		Viewer.ExplainPanel.SetActive(true);
	}

	/// <summary>
	/// Gold is checked locally against the selected price; if it is short, the recharge guide opens
	/// and nothing is sent.
	/// </summary>
	void on_ItemBuyBtn_click(){
		if (_root.UserInfo["gold"].AsInt < m_currentPirce){
			_root.showGuideRecharge();
			return;
		}
		send_to_Php_20_2(m_id);
	}

	void on_ExplainCloseBtn_click(){
		Viewer.ExplainPanel.SetActive(false);
	}

	void on_RewardCenterBtn_click(){
		C_LimitTuanGou_RewardCenter rewardControler = new C_LimitTuanGou_RewardCenter();
		_root.MVCManagerInc.add_control("C_LimitTuanGou_RewardCenter",rewardControler);
		rewardControler.Modeler.setInfo(m_contentData["refundlist"] as JSONArray);
	}
}
