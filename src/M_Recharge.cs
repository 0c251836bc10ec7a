/*
 * Runs the recharge screen. init subscribes to the 11-7 reply and its error event and then
 * requests the data. The first reply builds the view through the controller. Every reply refreshes
 * VIP progress, the first-recharge rewards and the recharge rows. A row click becomes an order
 * request to the main server, and a successful reply is handed to TGameSDK. Destroy drops the
 * event subscriptions and the row list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class M_Recharge : ModelBase
{
	public V_Recharge Viewer;
	public C_Recharge Controler;
	public bool isMonthGiftOpen;
	public bool isComeFromWonActivity;
	
	private JSONArray rechargeListData;
	private JSONNode monthData;
	private List<C_RechargeItem> rechargeList;
	private bool isInit;
	
	/// <summary>
	/// Full width of the progress bar. oldWidth keeps the last drawn width so the next animation
	/// starts from it.
	/// </summary>
	private int ProgressWidth = 346;
	private int oldWidth;
	
	public M_Recharge()
	{
	}
	
	public void init()
	{
		// isInit marks the next 11-7 reply as the first one, which is when the view gets built.
		this.isInit = true;
		this.rechargeList = new List<C_RechargeItem>();
		EventCenter.instance().asyn_add(this, "Php_11_7");
		EventCenter.instance().asyn_add(this, "Php_11_7_error");
		this.get_recharge_info();
	}
	
	public void addEventListener()
	{
		this.Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this, null)));
		this.Viewer.VipBtn.onClick.Add(new EventDelegate(this, "on_VipBtn_click", new EventData(this, null)));
	}
	
	public void Destroy()
	{
		this.rechargeList.Clear();
		this.rechargeList = null;
		
		EventCenter.instance().remove(this, "Php_11_7");
		EventCenter.instance().remove(this, "Php_11_7_error");
	}
	
	public void Php_11_7_error(EventData e)
	{
		_root.MVCManagerInc.del_control("C_Recharge");
	}
	
	private void get_recharge_info()
	{
		JSONNode _byteArray = new JSONClass();
		_byteArray["code"] = "11-7";
		_byteArray["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(_byteArray, true);
	}
	
	public void Php_11_7(EventData e)
	{
		// The view exists only after ShowView, so it is built before anything below touches
		// Viewer; later replies skip this.
		if (this.isInit)
		{
			this.isInit = false;
			this.Controler.ShowView();
		}
		
		JSONNode item = (e.Data as JSONNode)["content"];
		this.rechargeListData = item["rechargelist"] as JSONArray;
		this.monthData = item["activitylist"]["monthcard"];
		
		this.setVipInfo();
		this.setFirstRecharge(item["activitylist"]["firstrecharge"]);
		
		bool hasFirstRecharge = false;
		if (item["activitylist"]["firstrecharge"]["status"].AsBool)
		{
			hasFirstRecharge = true;
		}
		
		base.StartCoroutine(this.initRechargeList(hasFirstRecharge));
	}
	
	/// <summary>
	/// tag 0 rows come from monthData and carry a product_id field. Other rows are arrays whose
	/// first element is the product id. index is the row's position within its own source list.
	/// </summary>
	public void RechargeClick(int index, int tag)
	{
		if (tag == 0)
		{
			this.orderForm(1, this.monthData[index]["product_id"].Value);
		}
		else
		{
			this.orderForm(1, this.rechargeListData[index][0]);
		}
	}
	
	public void orderForm(int num, string productId)
	{
		SceneConfig.instance().show_loading(true);
		// postOrder hides the loading overlay shown here on both its success path and its error
		// path.
		string url = string.Concat(new string[] { (string)_root.Config["MainServerURL"], "order/create?code=", _root.NetDataPackInc.main_order_request(num, productId) });
		base.StartCoroutine(this.postOrder(url));
	}
	
	public IEnumerator postOrder(string _url)
	{
		WWW www = new WWW(_url);
		yield return www;
		// Only a reply with code "0" goes on to the SDK. Any other code, or a transport error,
		// shows the text for language code 10547.
		if (string.IsNullOrEmpty(www.error))
		{
			JSONNode reply = JSONNode.Parse(www.text);
			string code = reply["code"].Value;
			if (code == "0")
			{
				JSONNode content = reply["content"];
				TGameSDK.buyTGameSDK(content.ToString());
			}
			else
			{
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10547));
			}
			SceneConfig.instance().hide_loading();
		}
		else
		{
			SceneConfig.instance().hide_loading();
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10547));
		}
	}
	
	public void on_BuyMonthCard_click(EventData e)
	{
		JSONNode _byteArray = new JSONClass();
		_byteArray["code"] = "38-7";
		_byteArray["data"]["type"] = "2";
		_root.NetProxyInc.send_to_socket_php(_byteArray, true);
	}

	private void hideFirstRecharge()
	{
		this.Viewer.FirstRechargeObj.SetActive(false);
		this.Viewer.RechargeBg.height = 600;
	}
	
	private void setVipInfo()
	{
		int vip = _root.UserInfo["vip"].AsInt;
		this.Viewer.CurrentVipLevel.spriteName = StringUtil.getVipBigSpriteNameByVipLevel2(vip);
		// At vip 14 the bar is drawn full with MAX and the next-level tips are hidden. Below that,
		// the golds needed for vip + 1 are read from sg_vip.
		if (vip == 14)
		{
			this.Viewer.ProgressLabel.text = "MAX";
			this.Viewer.RechargeTip1.gameObject.SetActive(false);
			this.Viewer.RechargeTip2.gameObject.SetActive(false);
			this.Viewer.NextRechargeTip.SetActive(false);
			this.Viewer.ProgressPic.width = this.ProgressWidth;
		}
		else
		{
			string sql = string.Concat("SELECT golds FROM sg_vip WHERE id = ", vip + 1);
			SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB, sql);
			// If sg_vip has no row for the next level, the labels keep their old values. The query
			// is released either way.
			if (query.Step())
			{
				float golds = _root.UserInfo["golds"].AsFloat;
				int needGolds = query.GetInteger("golds");
				this.Viewer.ProgressLabel.text = string.Concat(golds, "/", needGolds);
				this.setProgressInfo((int)golds, needGolds);
				this.Viewer.NextVipLevel.spriteName = StringUtil.getVipBigSpriteNameByVipLevel2(vip + 1);
				string tip = _root.getLanguageByCode(11070);
				// The remaining golds are floored, so needGolds 1000 and golds 300.5 give 699.
				this.Viewer.RechargeTip1.text = tip.Replace("$X$", Mathf.FloorToInt(needGolds - golds).ToString());
			}
			query.Release();
		}
	}
	
	private void setFirstRecharge(JSONNode info)
	{
		// A missing node or a false status hides the first-recharge block.
		if (info == null)
		{
			this.hideFirstRecharge();
		}
		else if (info["status"].AsBool)
		{
			string[] rewards = info["rewarddata"].Value.Split(new char[] { ',' });
			int length = rewards.Length;
			Transform grid = this.Viewer.Grid.transform;
			// Icons left from an earlier reply are found by their "icon" name prefix and removed.
			// The loop walks backwards so that removing a child does not shift the ones still to
			// visit.
			for (int j = grid.childCount - 1; j >= 0; j--)
			{
				Transform oldIcon = grid.GetChild(j);
				if (oldIcon.name.StartsWith("icon"))
				{
					oldIcon.parent = null;
					UnityEngine.Object.Destroy(oldIcon.gameObject);
				}
			}
			for (int i = 0; i < length; i++)
			{
				string reward = rewards[i];
				Transform transforms = UnityEngine.Object.Instantiate(this.Viewer.IconItem) as Transform;
				// Naming each icon icon0, icon1 and so on is what lets the cleanup above find it
				// on the next reply.
				transforms.name = string.Concat("icon", i);
				transforms.parent = grid;
				transforms.localPosition = Vector3.zero;
				transforms.localScale = Vector3.one;
				C_CommonIcon cCommonIcon = new C_CommonIcon();
				cCommonIcon.Build(transforms.gameObject, base.transform);
				// The reward "1|1|0" gets a fixed icon whose text carries the node's factor value
				// instead of the usual reward display.
				if (!reward.Equals("1|1|0"))
				{
					cCommonIcon.Modeler.setRewardInfo(reward);
				}
				else
				{
					string factorText = _root.getLanguageByCode(10457);
					cCommonIcon.Modeler.setUIInfo(1, 6, "jinbi_xiao", "props_6", 5, factorText.Replace("$X$", info["factor"].Value), string.Empty, null);
				}
			}
			this.Viewer.Grid.Reposition();
		}
		else
		{
			this.hideFirstRecharge();
		}
	}

	private void setProgressInfo(int newScore, float needScore)
	{
		// For example, 300 of 1000 gives round(0.3 * 346) = 104. Scores past the target are capped
		// at the full 346.
		int width = Mathf.RoundToInt((float)newScore / needScore * this.ProgressWidth);
		if (width >= this.ProgressWidth)
		{
			width = this.ProgressWidth;
		}
		this.Viewer.ProgressPic.GetComponent<ProgressPicChgeAnima>().setInfo(this.oldWidth, width, true);
		this.oldWidth = width;
	}
	
	private IEnumerator initRechargeList(bool first)
	{
		// Two month-card rows come first, then one row per recharge entry, so 6 entries give 8
		// rows.
		int len = this.rechargeListData.Count + 2;
		int cacheLen = this.rechargeList.Count;
		Transform parentMc = this.Viewer.TableGrid.transform;
		for (int i = 0; i < len; i++)
		{
			C_RechargeItem rechargeItemControl;
			// Rows from a previous reply are reused by position. New ones are instantiated only
			// past the cached count.
			if (i < cacheLen)
			{
				rechargeItemControl = this.rechargeList[i];
			}
			else
			{
				Transform tempMc = UnityEngine.Object.Instantiate(this.Viewer.RechargeItem) as Transform;
				tempMc.parent = parentMc;
				tempMc.localScale = Vector3.one;
				tempMc.localPosition = Vector3.zero;
				rechargeItemControl = new C_RechargeItem();
				rechargeItemControl.Build(tempMc.gameObject, base.transform);
				this.rechargeList.Add(rechargeItemControl);
			}
			if (i < 2)
			{
				rechargeItemControl.Modeler.setInfo(this.monthData[i], i, 0);
			}
			else
			{
				rechargeItemControl.Modeler.setInfo(this.rechargeListData[i - 2], i - 2, 1);
			}
		}
		// Rows left over from a longer earlier list are destroyed and dropped; 10 cached rows
		// against 8 needed removes two.
		while (len < cacheLen)
		{
			this.rechargeList[len].Destroy();
			this.rechargeList.RemoveAt(len);
			cacheLen--;
		}
		// Layout is reset at the end of the frame, after all rows have been filled.
		yield return new WaitForEndOfFrame();
		this.Viewer.TableGrid.Reposition();
		this.Viewer.ScrollView.ResetPosition();
	}

	public void on_VipBtn_click(EventData e)
	{
		C_VIP cVIP = new C_VIP();
		_root.MVCManagerInc.add_control("C_VIP", cVIP);
	}

	public void on_close_click(EventData e)
	{
		_root.MVCManagerInc.del_control("C_Recharge");
		EventCenter.instance().asyn_send(this, "checkNextNode", null);
	}

	private void on_monthGift_click()
	{
		// Both branches close the screen. When the month gift is not open, the code also adds the
		// WonderfulActivity control, passes "16" to its returnActivity, and sends checkNextNode
		// again.
		if (this.isMonthGiftOpen)
		{
			this.on_close_click(null);
		}
		else
		{
			this.on_close_click(null);
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["WonderfulActivity"]);
			(_root.MVCManagerInc.get_model("C_WonderfulActivity") as M_WonderfulActivity).returnActivity("16");
			EventCenter.instance().asyn_send(this, "checkNextNode", null);
		}
	}
}
