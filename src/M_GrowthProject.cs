/*
 * Runs the growth-fund screen over one server request code, 38-17, whose data type picks the
 * action: 1 asks for the screen data, 2 is sent when the buy confirmation is accepted, 3 claims a
 * level row, and the row model sends 4 for welfare rows. Every reply lands in Php_38_17, which
 * stores the content, fills the labels, purse and red dots, and uses the reply's tag to rebuild or
 * refresh rows. Rows are C_GrowthProjectItem controllers kept in two lists in server order. A
 * level claim needs setLvId before RecieveReward so that the matching row can be found.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using UnityEngine;
using SimpleJSON;

public class M_GrowthProject : ModelBase
{
	public C_GrowthProject Controler;
	public V_GrowthProject Viewer;
	/// <summary>
	/// Tag from the last reply; selects the branch in Php_38_17.
	/// </summary>
	private string _tag;
	private TipPanel tipPanel;
	/// <summary>
	/// Level-row controllers in growthlist order, so refreshItemList can index them by position.
	/// </summary>
	private ArrayList itemList = new ArrayList();
	/// <summary>
	/// Welfare-row controllers in growthnumslist order, indexed the same way by
	/// refreshWelfareItemList.
	/// </summary>
	private ArrayList welfareItemList = new ArrayList();
	private List<Transform> itemTransformList = new List<Transform>();
	private bool isBuy;
	private string product_id;
	private int totalBuyNums;
	private string tipPanelStr;
	/// <summary>
	/// Level of the row last clicked for a claim, set by the row model through setLvId.
	/// </summary>
	private string LvId;
	private int m_limitVIP;
	/// <summary>
	/// Selected tab; it starts at 0, so a first click on tab 0 is ignored.
	/// </summary>
	private int m_tab;
	/// <summary>
	/// Last reply content, read later by setPersonWelfarePanel when the welfare tab opens.
	/// </summary>
	private JSONNode m_contentData;
	/// <summary>
	/// Both flags end up 0 or 1, because their loops stop at the first claimable entry.
	/// </summary>
	private int openCanDrawCount;
	private int welfareCanDrawCount;

	public void init()
	{
		// Php_38_17 becomes the reply handler; Destroy removes the same registration, so the two
		// calls stay paired.
		EventCenter.instance().asyn_add(this,"Php_38_17");
		
		Viewer.RechargeBtn.onClick.Add(new EventDelegate(this, "recharge_on_click", new EventData(this,null)));

		for(int i = 0;i < Viewer.OptionBtns.Length;i++)
		{
			// Each tab passes its index as the event name, which on_OptionBtns_click parses back.
			Viewer.OptionBtns[i].onClick.Add(new EventDelegate(this, "on_OptionBtns_click", new EventData(this,i.ToString())));
		}

		Viewer.BuyBtn.onClick.Add (new EventDelegate (this, "on_BuyBtn_click", new EventData (this, null)));
		Viewer.BuyTooBtn.onClick.Add (new EventDelegate (this, "on_BuyBtn_click", new EventData (this, null)));


		// The type 1 request; its reply builds the screen.
		sendMessage();

		SceneConfig.instance().LoadTexture("DialogHead/490","GrowthProject");
	}
	
	public void Destroy()
	{
		EventCenter.instance().remove(this,"Php_38_17");
		SceneConfig.instance().ReleaseTexture("GrowthProject");
	}

	void sendMessage()
	{
		JSONNode _data = new JSONClass();
		_data["code"] = "38-17";
		_data["data"]["type"] = "1";
		_root.NetProxyInc.send_to_socket_php(_data);
	}

	void Php_38_17(EventData e)
	{
		JSONNode jsonNode = (e.Data as JSONNode)["content"];
		m_contentData = jsonNode;
		_tag = (string)jsonNode["tag"];
		isBuy = jsonNode["isbuy"].AsBool;
		product_id = jsonNode["product_id"].Value;
		openFundView(jsonNode);
		// Once bought, the badge is shown and both buy buttons are hidden.
		if(isBuy)
		{
			Viewer.HasBuyPic.SetActive(true);
			Viewer.BuyBtn.gameObject.SetActive(false);
			Viewer.BuyTooBtnObj.SetActive(false);
		}

		JSONArray m_jsonArray = new JSONArray();

		JSONNode _purse = m_contentData["purse"];
		this._root.RefreshPurse(_purse);

		m_jsonArray = m_contentData["growthlist"] as JSONArray;
		setOpenRedDot(m_jsonArray);
		setWelfareRedDot(jsonNode["growthnumslist"] as JSONArray);
		if(openCanDrawCount + welfareCanDrawCount == 0)
		{//若计划和福利所有物品均不可领取时,将红点隐藏
			_root.RedModeulesInfo["growthplan"] = "0";
			// The reply id names the entry in the C_WonderfulActivity model whose marker is
			// updated.
			int Wonderful_id = jsonNode["id"].AsInt;
			(_root.MVCManagerInc.get_model("C_WonderfulActivity") as M_WonderfulActivity).setWonderfulItemRedHide(Wonderful_id, false);
		}

		// Tags 1 and 2 rebuild all level rows, 3 refreshes the claimed row, and 4 updates the
		// buyer counter and welfare rows; 3 and 4 also open the reward window. Other tags change
		// no rows.
		switch (_tag) 
		{
		    case "1":
			       setItemList(m_jsonArray);
			       break;
			case "2":
			       setItemList(m_jsonArray);
			       break;
		    case "3":
			       refreshItemList(m_jsonArray);
				   refreshGetRewardData(jsonNode);
			       break;
			case "4":
				totalBuyNums = m_contentData["buynums"].AsInt;
				setPersonBuyCount(totalBuyNums.ToString());
				refreshWelfareItemList(jsonNode["growthnumslist"] as JSONArray);
				refreshGetRewardData(jsonNode);
				break;
		}
	}

	/// <summary>
	/// Parses the reply's rewards into RewardData, instantiates the reward prefab under the view at
	/// its origin with unit scale, and builds a C_RewardWindow around it that is registered with
	/// the MVC manager.
	/// </summary>
	void refreshGetRewardData(JSONNode contentData)
	{
		RewardData reward = new RewardData();
		JSONNode rewardNode = contentData["rewards"];
		reward.init(_root,rewardNode);
		
		Transform rewardMC = Instantiate(Viewer.RewardMC) as Transform;
		rewardMC.parent = Viewer.transform;
		rewardMC.transform.localPosition = Vector3.zero;
		rewardMC.transform.localScale = Vector3.one;
		
		C_RewardWindow window = new C_RewardWindow();
		_root.MVCManagerInc.add_control("C_RewardWindow",window);
		window.Build(rewardMC.gameObject,transform);
		window.Modeler.setInfo(reward);
	}

	void openFundView(JSONNode jsonData)
	{
		string diamond = _root.getLanguageByCode (10015);
		Viewer.BuyCost.text       = jsonData ["price"].Value + diamond;
		// The price text, diamond unit included, is kept for the buy confirmation message.
		tipPanelStr 			  = string.Format(_root.getLanguageByCode (10198),Viewer.BuyCost.text );
		Viewer.EarnProfit.text    = jsonData ["returngold"].Value + diamond;
		Viewer.CurrentVIP.text    = _root.UserInfo ["vip"].Value;
		Viewer.VIPLimit.text      = jsonData ["viplimit"].Value;
		// The limit is kept as an int for the check in on_BuyBtn_click.
		m_limitVIP	              = jsonData ["viplimit"].AsInt;
	}

	/// <summary>
	/// Rebuilds the welfare rows from the stored reply, so a reply must already have arrived.
	/// </summary>
	void setPersonWelfarePanel()
	{
		totalBuyNums = m_contentData["buynums"].AsInt;
		setPersonBuyCount(totalBuyNums.ToString());
		JSONArray jsonArray = m_contentData ["growthnumslist"] as JSONArray;
		setWelfareItemList(jsonArray);
	}

	/// <summary>
	/// Destroys the old controllers, then creates one row per growthlist entry, named by its index,
	/// whose model gets the entry, the index and the purchase flag.
	/// </summary>
	void setItemList(JSONArray jsonArray)
	{
		destroyGoodList ();
		Transform _grid = Viewer.FundGrid.transform;
		for (int i = 0; i < jsonArray.Count; i++)
		{
			JSONNode jsonData = jsonArray[i];
			Transform item = Instantiate (Viewer.Item) as Transform;
		    itemTransformList.Add(item);
			item.parent = _grid;
			item.localPosition = Vector3.zero;
			item.localScale = Vector3.one;
			item.name = i.ToString();
			C_GrowthProjectItem controller = new C_GrowthProjectItem ();
			_root.MVCManagerInc.add_control("C_GrowthProjectItem",controller);
			// Each row's model object is parented under this model's transform.
			controller.Build(item.gameObject,transform);
			itemList.Add(controller);
			controller.Modeler.setInfo(jsonData,i,isBuy);
		}
		
		StartCoroutine (resetPosition(Viewer.FundGrid,Viewer.FundScrollView));
	}

	public void setLvId(string lvId)
	{
		LvId = lvId;
	}

	/// <summary>
	/// An empty array leaves the count at 0 and the dot hidden.
	/// </summary>
	private void setOpenRedDot(JSONArray tempArray)
	{
		openCanDrawCount = 0;
		for(int i = 0; i < tempArray.Count ; i ++)
		{
			if (tempArray[i]["candraw"].AsBool)
			{
				openCanDrawCount ++;
				break;
			}
		}
		if(openCanDrawCount > 0)
		{
			Viewer.OpenRedDot.SetActive(true);
		}
		else
		{
			Viewer.OpenRedDot.SetActive(false);
		}
	}

	private void setWelfareRedDot(JSONArray tempArray)
	{
		welfareCanDrawCount = 0;
		for(int i = 0; i < tempArray.Count ; i ++)
		{
			if (tempArray[i]["status"].Value == "completed")
			{
				welfareCanDrawCount ++;
				break;
			}
		}
		if(welfareCanDrawCount > 0)
		{
			Viewer.WelfareRedDot.SetActive(true);
		}
		else
		{
			Viewer.WelfareRedDot.SetActive(false);
		}
	}

	/// <summary>
	/// Delays the grid reposition and scroll reset by 0.1 seconds after rows are added.
	/// </summary>
	IEnumerator resetPosition(UIGrid Grid,UIScrollView ScrollView)
	{
		yield return new WaitForSeconds(0.1f);
		Grid.Reposition();
		ScrollView.ResetPosition();
	}

	/// <summary>
	/// Welfare rows use the other setInfo overload, which takes the total buyer count and the row
	/// index; that index is later sent back as the claim index.
	/// </summary>
	void setWelfareItemList(JSONArray jsonArray)
	{
		destroyWeekItemList ();
		int count = welfareItemList.Count;
		for (int i = 0; i < jsonArray.Count; i++)
		{
			Transform item = Instantiate (Viewer.Item) as Transform;
			itemTransformList.Add(item);
			item.parent = Viewer.WelfareGrid.transform;
			item.localPosition = Vector3.zero;
			item.localScale = Vector3.one;
			C_GrowthProjectItem controller = new C_GrowthProjectItem ();
			_root.MVCManagerInc.add_control("C_GrowthProjectItem",controller);
			controller.Build(item.gameObject,transform);
			welfareItemList.Add(controller);
			controller.Modeler.setInfo(jsonArray[i],totalBuyNums,i);
		}

		StartCoroutine (resetPosition(Viewer.WelfareGrid,Viewer.WelfareScrollView));
	}

	void destroyWeekItemList()
	{
		foreach (C_GrowthProjectItem item in welfareItemList) 
		{
			item.Destroy();
		}
		
		welfareItemList.Clear ();
	}

	/// <summary>
	/// Refreshes only the row whose level equals LvId. For example, with levels 10, 20, 30 and LvId
	/// "30", row 2 gets the new status. With no match no row changes. itemList needs at least as
	/// many rows as the array.
	/// </summary>
	void refreshItemList(JSONArray jsonArray)
	{
		int count = jsonArray.Count;
		for (int i = 0; i < count; i++) 
		{
			C_GrowthProjectItem controller = itemList[i] as C_GrowthProjectItem;
			if(LvId == jsonArray [i] ["level"].Value)
			{
				controller.Modeler.refreshButton(jsonArray [i] ["status"] .Value);
				break;
			}
		}
	}

	/// <summary>
	/// Updates every welfare row by position, so welfareItemList needs a row for each entry;
	/// setWelfareItemList builds them when the welfare tab opens.
	/// </summary>
	void refreshWelfareItemList(JSONArray jsonArray)
	{
		for (int i = 0; i < jsonArray.Count; i++) 
		{
			C_GrowthProjectItem controller = welfareItemList[i] as C_GrowthProjectItem;
			JSONNode jsonData = jsonArray[i];
			string status = jsonData["status"].Value;
			controller.Modeler.refreshButtonStatus(status);
		}
	}

	void destroyGoodList()
	{
		foreach (C_GrowthProjectItem item in itemList) 
		{
			item.Destroy();
		}
		
		itemList.Clear ();
	}

	/// <summary>
	/// Type 3 claim for the given row index; its reply comes back through Php_38_17.
	/// </summary>
	public void RecieveReward(string index)
	{
		JSONNode _data = new JSONClass();
		_data["code"] = "38-17";
		_data["data"]["type"] = "3";
		_data["data"]["index"] = index;
		_root.NetProxyInc.send_to_socket_php(_data);
	}

	/// <summary>
	/// The panel goes under the NGUI root at the origin, outside this view.
	/// </summary>
	TipPanel showTipPanel()
	{
		Transform tipPanel = Instantiate (Viewer.TipPanel) as Transform;
		tipPanel.parent = SceneConfig.instance ().NGUIRoot;
		tipPanel.localPosition = Vector3.zero;
		tipPanel.localScale = Vector3.one;
		TipPanel panel = tipPanel.GetComponent<TipPanel> ();
		return panel;
	}

	/// <summary>
	/// Shows the loading indicator and requests an order for product_id; postOrder hides the
	/// indicator on both the success and the error path.
	/// </summary>
	public void orderForm()
	{
		SceneConfig.instance().show_loading(true);
		string _url = (string)_root.Config["MainServerURL"] + "order/create?code=" + _root.NetDataPackInc.main_order_request(1,product_id);
		StartCoroutine(postOrder(_url));
	}

	/// <summary>
	/// Code 0 passes the reply's content object, serialised as JSON, to the SDK buy call. Any other
	/// code, or a transport error, shows the same failure tip.
	/// </summary>
	public IEnumerator postOrder(string _url)
	{
		WWW www = new WWW(_url);
		yield return www;
		if (string.IsNullOrEmpty(www.error))
		{
			JSONNode data = JSONNode.Parse(www.text);
			string code = data["code"].Value;
			if(code == "0")
			{
				JSONClass orderinfo = data["content"] as JSONClass;
				string json = orderinfo.ToString();
				EldaRaSDK.buyEldaRaSDK(json);
			}
			else
			{
				SceneConfig.instance ().show_systemTips(_root.getLanguageByCode(10547));
			}
			SceneConfig.instance().hide_loading();
		}
		else
		{
			SceneConfig.instance().hide_loading();
			SceneConfig.instance ().show_systemTips(_root.getLanguageByCode(10547));
		}
	}

	/// <summary>
	/// Left-pads the count with zeros to the number of digit labels and writes one character per
	/// label. For example, 3 labels and 42 give 042. A longer count such as 12345 shows only its
	/// first three digits, 123.
	/// </summary>
	void setPersonBuyCount(string buyCount)
	{
		int diffCount = buyCount.Length;
		int maxCount = Viewer.HasBuyPersonCount.Length;

		if(diffCount < maxCount)
		{
			for(int i = 0;i < maxCount - diffCount;i++)
			{
				buyCount = "0" + buyCount;
			}
		}

		for (int j = 0; j < maxCount; j++) 
		{
			Viewer.HasBuyPersonCount[j].text = buyCount[j].ToString();
		}
	}

	void recharge_on_click()
	{
		// The recharge screen opens only when the module flag is on.
		if(!_root.Modules["recharge"].AsBool)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
			return;
		}
		C_Recharge rechartge = new C_Recharge();
		_root.MVCManagerInc.add_control("C_Recharge",rechartge);
	}

	/// <summary>
	/// Set as the tip panel's confirm action in on_BuyBtn_click; sends the type 2 request.
	/// </summary>
	void confirm_on_click()
	{
		JSONNode _data = new JSONClass();
		_data["code"] = "38-17";
		_data["data"]["type"] = "2";
		_root.NetProxyInc.send_to_socket_php(_data);
	}

	void cancel_on_click(EventData e)
	{
		tipPanel.on_Close_Click(e);
		tipPanel = null;
	}

	/// <summary>
	/// Index 0 shows the fund panel. Any other index rebuilds the welfare rows from the stored
	/// reply before showing the welfare panel. Clicking the current tab again does nothing.
	/// </summary>
	void on_OptionBtns_click(EventData e)
	{
		int m_index = int.Parse(e.Name);
		if (m_tab == m_index) 
		{
			return;
		}
		m_tab = m_index;
		if(m_index == 0)
		{
			Viewer.OpenFundPanel.SetActive(true);
			Viewer.PersonWelfarePanel.SetActive(false);
		}
		else
		{
			setPersonWelfarePanel();
			Viewer.OpenFundPanel.SetActive(false);
			Viewer.PersonWelfarePanel.SetActive(true);
		}
	}

	void on_BuyBtn_click()
	{
		// Equal VIP levels pass. Passing opens a confirm panel whose text is the price message
		// from openFundView.
		if(m_limitVIP > _root.UserInfo["vip"].AsInt)
		{//vip等级不足
			SceneConfig.instance() .show_systemTips(_root.getLanguageByCode(1241));
		}
		else
		{
			tipPanel = showTipPanel();
			tipPanel.init( _root.getLanguageByCode(10059),tipPanelStr);
			tipPanel.confirm = confirm_on_click;
		}

	}
}
