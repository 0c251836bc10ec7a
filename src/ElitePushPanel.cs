/*
 * Offers an elite copy reward at a discount and handles the purchase result. setInfo must be
 * called once before use, since it wires the buttons and subscribes to the Php_17_18 server event.
 * setEliteCopyId must also be set before buying. A successful reply shows a reward window, and
 * closing that window destroys the panel and removes the subscription.
 */
using UnityEngine;
using SimpleJSON;

public class ElitePushPanel : MonoBehaviour {

	public MVCEventTrigger CloseBtn;
	public Transform IconItem;
	public UILabel Name;
	public UILabel OriginalCost;
	public UILabel DiscountCost;
	public MVCEventTrigger BuyBtn;
	public Transform SignRewardPanel;
	
	MainCore _root;
	int discountCost;
	string elitecopy_id;
	private int m_index;
	
	private void init()
	{
		CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, (string)null)));
		BuyBtn.onClick.Add(new EventDelegate(this, "on_BuyBtn_click", new EventData(this, (string)null)));
		_root=SceneConfig.instance()._root;

		EventCenter.instance().asyn_add(this,"Php_17_18");
	}

	private void destroy()
	{
		EventCenter.instance().remove(this,"Php_17_18");
		GameObject.Destroy(this.gameObject);
	}

	public void setInfo(JSONNode jsonData)
	{
		init();
		// index is optional; without it m_index stays 0 and that value is passed to hideHoardIcon.
		if(jsonData["index"] != null)
		{
			m_index = jsonData["index"].AsInt;
		}
		string rewarddata = jsonData["rewarddata"].Value;
		C_CommonIcon commonIcon = new C_CommonIcon();
		commonIcon.Build(IconItem.gameObject,transform);
		commonIcon.Modeler.setRewardInfo(rewarddata);

		Name.text = _root.getTextColorByStars(commonIcon.Modeler.color) + commonIcon.Modeler.name;
		discountCost = jsonData["cost"].AsInt;
		DiscountCost.text = discountCost + "";
		// The shown original price is the cost divided by 0.7: a cost of 70 shows 100, while costs
		// that do not divide evenly show a fractional text.
		OriginalCost.text = (discountCost / 0.7f) + "";
	}

	public void setEliteCopyId(string id)
	{
		elitecopy_id = id;
	}


	public void Php_17_18(EventData e) {
		
		JSONNode jsonContent = (e.Data as JSONNode)["content"];
		_root.RefreshPurse(jsonContent["purse"], false);
		JSONNode rewards=jsonContent["rewards"];
		RewardData rd = new RewardData();
		rd.init(_root,rewards);
		Transform signReward = Instantiate(SignRewardPanel) as Transform;
		signReward.parent = this.transform;
		signReward.localPosition = Vector3.zero;
		signReward.localScale = Vector3.one;
		
		C_RewardWindow windowControler_inc = new C_RewardWindow();
		_root.MVCManagerInc.add_control ("C_RewardWindow", windowControler_inc);
		
		windowControler_inc.Build (signReward.gameObject, this.transform);
		windowControler_inc.Modeler.setInfo (rd);
		
		// Closing the reward window runs destroy, which removes both this panel and its event
		// subscription.
		windowControler_inc.Modeler.OnCloseClick=new M_RewardWindow.OnClose(destroy);

		M_Duplicate M_DuplicateInc = _root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate;
		// The duplicate screen may not be open, so the hoard icon is hidden only when its model is
		// registered.
		if(M_DuplicateInc != null)
		{
			(_root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate).hideHoardIcon(m_index);
		}
	}

	private void sent_to_Php_17_18() {
		JSONNode node = new JSONClass();
		node["code"] = "17-18";
		node ["data"] = new JSONClass ();
		node ["data"] ["elitecopy_id"] = elitecopy_id;
		_root.NetProxyInc.send_to_socket_php (node,true);
	}
	
	void on_CloseBtn_click()
	{
		destroy();
	}

	void on_BuyBtn_click()
	{
		int myGold = _root.UserInfo["gold"].AsInt;
		// Too little gold opens the recharge guide without sending anything; the check compares
		// against the discounted cost.
		if(myGold < discountCost)
		{
			_root.showGuideRecharge();
			return;
		}
		sent_to_Php_17_18();
	}

}
