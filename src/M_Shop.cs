/*
 * Drives the shop screen from server replies. Init requests the shop list with code 12-1. Replies
 * arrive asynchronously at EventCenter handlers named after their codes, which store the item,
 * gift and hero-card arrays and fill the summon, prop and gift tabs. Purchases send 12-2, 12-3 or
 * 12-4, and each reply refreshes the purse, the lists and the red badges. Card 1 opens a summon
 * panel with a three-slot hero carousel that advances every 3 seconds. SetTargetTabIndex must run
 * before the 12-1 reply to pick the opening tab, and Destroy undoes the event registrations and
 * texture loads.
 */
using Holoville.HOTween;

public class M_Shop : ModelBase
{
public V_Shop Viewer = null;
public C_Shop Controler = null;
/// <summary>
/// Replaced wholesale on each 12-1 or 12-3 reply; rows of the prop tab are built from it by index.
/// </summary>
private SimpleJSON.JSONArray propDatas;
private SimpleJSON.JSONArray giftDatas;
/// <summary>
/// Hero card entries; entry 2 supplies the free-summon countdown, prices and carousel data, so at
/// least three entries are assumed.
/// </summary>
private SimpleJSON.JSONArray cardDatas;
/// <summary>
/// Controllers of the rows currently shown in the prop or gift tab, in row order; emptied by
/// cleanControls.
/// </summary>
private System.Collections.ArrayList shopList;
/// <summary>
/// Set by giftBuyClick and read by on_giftbuy_click, so the confirm button buys the gift last shown
/// in the dialog.
/// </summary>
private int shopId;
/// <summary>
/// Seconds left until entry 2 is free; zero or less means free. timerCount counts it down once per
/// second.
/// </summary>
private int thirdFreeseconds = 0;
private string tableText;
/// <summary>
/// -1 means no tab has been selected yet; setTab treats it as tab 0 on the first call.
/// </summary>
private int currentTab = -1;
/// <summary>
/// Card index last clicked; Php_12_2 reads it to choose which herolist entry goes to the result
/// window.
/// </summary>
private int currentIndex;
//成神召唤
private SimpleJSON.JSONArray heroViewData; //英雄形象
private System.Collections.Generic.List<HeroInfo> m_HeroList; //英雄列表
private UnityEngine.Transform middleHero; //中间的英雄
private UnityEngine.Transform leftHero; //左边的英雄
private UnityEngine.Transform rightHero; //右边的英雄
private int heroIndex; //将展示的英雄列表索引
private int ownRecruitCount; //拥有招募令的数量
/// <summary>
/// These three hold slot numbers 0 to 2 into Viewer.HeroTexture and are rotated among themselves by
/// the carousel buttons.
/// </summary>
private int rightIndex = 0; //右英雄显示的位置
private int leftIndex = 0; //左英雄显示的位置
private int midIndex = 0; //中间英雄显示的位置
private int targetTab;//指定打开的标签页 0召唤 1道具 2礼包

struct HeroInfo
{
	public string id; //英雄ID
	public string name; //英雄名字
	public string textureName; //英雄图片名称
	public int stars; //英雄星级
	public int color; //英雄颜色
}

public void init()
{
	// Text appended after the green countdown in timerCount.
	tableText = _root.getLanguageByCode(10011);
	shopList = new System.Collections.ArrayList();
	// Handlers are bound by method name, so renaming a handler breaks delivery; Destroy removes
	// the same five names.
	EventCenter.instance().asyn_add(this, "Php_12_1");
	EventCenter.instance().asyn_add(this, "Php_12_2");
	EventCenter.instance().asyn_add(this, "Php_12_3");
	EventCenter.instance().asyn_add(this, "Php_12_4");
	EventCenter.instance().asyn_add(this, "Php_12_2_error");

	
	// The reply is handled later in Php_12_1, so the buttons below are wired before any data
	// exists.
	get_shop_list();
	for (int i = 0; i < Viewer.Btns.Length; i++)
	{
		// Each tab button carries its own index as event data, which on_TabBtn_click casts back to
		// int.
		Viewer.Btns[i].onClick.Add(new EventDelegate(this, "on_TabBtn_click", new EventData(this, null, i)));
	}
	for (int k = 0; k < Viewer.CardBtns.Length; k++)
	{
		Viewer.CardBtns[k].onClick.Add(new EventDelegate(this, "on_card_click", new EventData(this, null, k)));
	}
	Viewer.RechargeBtn.onClick.Add(new EventDelegate(this, "on_recharge_click", new EventData(this, null)));
	Viewer.BuyPreviewBtn.onClick.Add(new EventDelegate(this, "on_preview_click", new EventData(this, null)));
	//成神召唤
	Viewer.GodCardClose.onClick.Add(new EventDelegate(this, "on_godhide_click", new EventData(this, null)));
	// The 1 and 10 passed here become the summon count sent by on_god_click.
	Viewer.OneGodCard.onClick.Add(new EventDelegate(this, "on_god_click", new EventData(this, null, 1)));
	Viewer.TenGodCard.onClick.Add(new EventDelegate(this, "on_god_click", new EventData(this, null, 10)));
	Viewer.BuyGiftClose.onClick.Add(new EventDelegate(this, "on_gifthide_click", new EventData(this, null)));
	Viewer.GiftCancelBtn.onClick.Add(new EventDelegate(this, "on_gifthide_click", new EventData(this, null)));
	Viewer.GiftConfirmBtn.onClick.Add(new EventDelegate(this, "on_giftbuy_click", new EventData(this, null)));
    //成神召唤
    Viewer.LeftBtn.onClick.Add(new EventDelegate(this, "on_PreviousBtn_click", new EventData(this, null)));
    Viewer.RightBtn.onClick.Add(new EventDelegate(this, "on_NextBtn_click", new EventData(this, null)));
}

public void Destroy()
{
	EventCenter.instance().remove(this, "Php_12_1");
	EventCenter.instance().remove(this, "Php_12_2");
	EventCenter.instance().remove(this, "Php_12_3");
	EventCenter.instance().remove(this, "Php_12_4");
	EventCenter.instance().remove(this, "Php_12_2_error");
	// Frees the carousel textures loaded under the ShopHero group by initHeroInfo.
	SceneConfig.instance().ReleaseTexture("ShopHero");
}

private void get_shop_list()
{
	SimpleJSON.JSONNode send_json = new SimpleJSON.JSONClass();
	send_json["code"] = "12-1";
	send_json["data"] = "";
  	_root.NetProxyInc.send_to_socket_php(send_json);
}

private void setCardPos()
{
	// Stretches button heights for screens taller than 960 units. For example, activeHeight 1136
	// gives a ratio of about 1.183, so a button at y -200 moves to about -236.7; a ratio of 1 or
	// less leaves positions unchanged.
	int curheight = _root.NGUIRoot.GetComponent<UIRoot>().activeHeight;
	float ratio = curheight / 960.0f;
	if (ratio > 1)
	{
		for (int i = 0; i < Viewer.CardBtns.Length; i++)
		{
			UnityEngine.Vector3 pos = Viewer.CardBtns[i].transform.localPosition;
			pos.y = pos.y * ratio;
			Viewer.CardBtns[i].transform.localPosition = pos;
		}
		UnityEngine.Vector3 pos1 = Viewer.BuyPreviewBtn.transform.localPosition;
		pos1.y = pos1.y * ratio;
		Viewer.BuyPreviewBtn.transform.localPosition = pos1;
	}
}

public void Php_12_1(EventData e)
{
	// Order below matters: setCardInfo must run before setRedTips, because the badge reads the
	// countdown it sets.
	SimpleJSON.JSONNode content = (e.Data as SimpleJSON.JSONNode)["content"];
	propDatas = content["itemlist"] as SimpleJSON.JSONArray;
	giftDatas = content["giftlist"] as SimpleJSON.JSONArray;
	cardDatas = content["herolist"] as SimpleJSON.JSONArray;
	// The carousel's hero list comes from entry 2 of herolist.
	heroViewData = cardDatas[2]["heroviewlist"] as SimpleJSON.JSONArray;
	setUserInfo();
	setCardInfo();
	setNeedGoodNum();
	setRedTips();
	// currentTab is still -1 here, so this always differs and builds the target tab (default 0,
	// summon).
	on_TabBtn_click(new EventData(this, null, targetTab));

	SaveVIPGiftState();
}

//设置免费招募次数统计的需要消耗的物品数量
private void setNeedGoodNum()
{
	// Only the first stack's count is shown; an empty result shows "0".
	System.Collections.Generic.List<Goods> goods = _root.BagDataInc.getGoodsByItemId(60001);
	if(goods.Count == 0)
	{
		Viewer.FirstCardTips.text = "0";
	}
	else
	{
		Viewer.FirstCardTips.text = goods[0].getCount().ToString();
	}
}

private void setCardInfo()
{
	thirdFreeseconds = cardDatas[2]["freeremainseconds"].AsInt;
	// This value is overwritten below, so the label ends up showing entry 2's gold.
	int cardfreeprice = cardDatas[1]["gold"].AsInt;
	if (thirdFreeseconds > 0)
	{
		// The IsInvoking guard keeps a second repeating timer from starting when Php_12_2 calls
		// this again; two timers would decrement twice per second.
		if (!IsInvoking("timerCount")) InvokeRepeating("timerCount", 0.0f, 1f);
		Viewer.GodCardPrice.gameObject.SetActive(true);
	}
	else
	{
		Viewer.GodCardPrice.gameObject.SetActive(false);
	}
	cardfreeprice = cardDatas[2]["gold"].AsInt;
	Viewer.GodCardPrice.text = cardfreeprice.ToString();
}

private void setRedTips()
{
	int tipsNum = 0;
	// The summon badge is at most 1, shown only while the free summon is available.
	if (thirdFreeseconds <= 0) tipsNum++;
	if (tipsNum > 0)
	{
		Viewer.RedTips1.text = tipsNum.ToString();
		Viewer.RedTips1.gameObject.SetActive(true);
	}
	else
	{
		Viewer.RedTips1.gameObject.SetActive(false);
	}

	int prolen = giftDatas.Count;
	tipsNum = 0;
	int VipLevel = _root.UserInfo["vip"].AsInt;
	for (int i = 0; i < prolen; i ++)
	{
		// A gift counts when the VIP level meets needvip and purchases remain. For example, vip 3,
		// needvip 2, maxbuynums 5 and buynums 5 leave 0 remaining, so it is not counted.
		if (VipLevel >= giftDatas[i]["needvip"].AsInt && (giftDatas[i]["maxbuynums"].AsInt - giftDatas[i]["buynums"].AsInt) > 0)
		{
			tipsNum ++;
		}
	}
	
	if (tipsNum > 0)
	{
		Viewer.RedTips2.text = tipsNum.ToString();
		Viewer.RedTips2.gameObject.SetActive(true);
	}
	else
	{
		Viewer.RedTips2.gameObject.SetActive(false);
	}
}

private void setUserInfo()
{
	SimpleJSON.JSONNode data = _root.UserInfo;
	// Copper goes through copperTranslate; gold and strength are shown as the raw strings.
	Viewer.Copper.text = StringUtil.copperTranslate(data["copper"].Value);
	Viewer.Gold.text = data["gold"];
	Viewer.Power.text = data["strength"];
}

private void get_card(int id, int count)
{
	// The request is sent only when checkBagFull(true) returns -1; otherwise nothing is sent and
	// no reply arrives.
	if (BagData.instance().checkBagFull(true) == -1)
	{
		SimpleJSON.JSONNode send_json = new SimpleJSON.JSONClass();
		send_json["code"] = "12-2";
		send_json["data"] = new SimpleJSON.JSONClass();
		send_json["data"]["store_id"] = id.ToString();
		send_json["data"]["count"] = count.ToString();
		_root.NetProxyInc.send_to_socket_php(send_json);
	}
}

public void Php_12_2(EventData e)
{
	SimpleJSON.JSONNode content = (e.Data as SimpleJSON.JSONNode)["content"];
	_root.RefreshPurse(content["purse"]);
	setUserInfo();

	RewardData rewards = new RewardData();
	rewards.init(_root, content["rewards"]);

	//显示召唤结果
	M_ShopCard scontrol = _root.MVCManagerInc.get_model("C_ShopCard") as M_ShopCard;
	if (scontrol == null)
	{
		C_ShopCard c_control = new C_ShopCard();
		_root.MVCManagerInc.add_control("C_ShopCard", c_control);
		scontrol = c_control.Modeler;
	}
	// herolist is refreshed before the lookup below, so the window receives the updated counters.
	cardDatas = content["herolist"] as SimpleJSON.JSONArray;
	// Card 1 only opens the summon panel, whose buttons buy entry 2, so its results are reported
	// against entry 2.
	if (currentIndex == 1)	currentIndex = 2;
	scontrol.setInfo(rewards.getRewardHeros(), cardDatas[currentIndex], currentIndex);
	setCardInfo();
	// A god summon closes the panel and frees its textures; a card 0 summon instead refreshes the
	// item count.
	if (currentIndex == 2)
	{
        Viewer.GodCardObj.SetActive(false);
		SceneConfig.instance().ReleaseTexture("ShopHero");
	}
	else if (currentIndex == 0)
	{
		//刷新免费次数统计里的 掷骰子次数数量
		setNeedGoodNum();
	}

	//刷新召唤界面的红色标签红点
	setRedTips();
	
	EventCenter.instance().asyn_send(this, "checkNextNode");
}

public void Php_12_2_error(EventData e)
{
	//如果服务器接口出错后，让card的按钮可以重新点击了
	M_ShopCard scontrol = _root.MVCManagerInc.get_model("C_ShopCard") as M_ShopCard;
	// Re-enables the result window's buttons only if that window exists.
	if (scontrol != null)
	{
		scontrol.setEnableClick();
	}
}

public void buy_prop(int shop_id, int nowCount)
{
	SimpleJSON.JSONNode send_json = new SimpleJSON.JSONClass();
	send_json["code"] = "12-3";
	send_json["data"] = new SimpleJSON.JSONClass();
	send_json["data"]["store_id"] = shop_id.ToString();
	// Both values are sent as strings.
	send_json["data"]["count"] = nowCount.ToString();
	_root.NetProxyInc.send_to_socket_php(send_json);
}

public void Php_12_3(EventData e)
{
	SimpleJSON.JSONNode data = e.Data as SimpleJSON.JSONNode;
	SimpleJSON.JSONNode content = data["content"];
	SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10458));
	// refreshPropList indexes shopList by the new itemlist positions, so this expects the prop
	// tab's rows to be built with at least that many C_ShopProp controllers.
	propDatas = content["itemlist"] as SimpleJSON.JSONArray;
	refreshPropList();
	SimpleJSON.JSONNode rewardData = content["rewards"];
	RewardData reward = new RewardData();
	reward.init(_root, rewardData);
	_root.RefreshPurse(content["purse"]);
	setUserInfo();
}

public void buy_gift(string shopid)
{
	SimpleJSON.JSONNode send_json = new SimpleJSON.JSONClass();
	send_json["code"] = "12-4";
	send_json["data"] = new SimpleJSON.JSONClass();
	send_json["data"]["store_id"] = shopid;
	_root.NetProxyInc.send_to_socket_php(send_json);
}

public void Php_12_4(EventData e)
{
	// Closes the confirm dialog before showing the reward window.
	Viewer.BuyGiftObj.SetActive(false);
	SimpleJSON.JSONNode content = (e.Data as SimpleJSON.JSONNode)["content"];
	giftDatas = content["giftlist"] as SimpleJSON.JSONArray;
	refreshGiftList();
	SimpleJSON.JSONNode rewardData = content["rewards"];
	RewardData reward = new RewardData();
	reward.init(_root, rewardData);
	//显示奖励界面
	UnityEngine.Transform rewardTrsf = UnityEngine.Object.Instantiate(Viewer.SignInRewardPanelTrsf) as UnityEngine.Transform;
	rewardTrsf.parent = SceneConfig.instance().NGUIRoot;
	rewardTrsf.localPosition = UnityEngine.Vector3.zero;
	rewardTrsf.localScale = UnityEngine.Vector3.one;
	C_RewardWindow c_control = new C_RewardWindow();
	_root.MVCManagerInc.add_control("C_RewardWindow", c_control);
	c_control.Build(rewardTrsf.gameObject, transform);
	c_control.Modeler.setInfo(reward);
	
	_root.RefreshPurse(content["purse"]);
	setUserInfo();
	
	//刷新红色标签红点
	setRedTips();
	// Recounts unbought gifts after the purchase changed buynums.
	SaveVIPGiftState();
}

/// <summary>
/// Shows the remaining time, then decrements. For example, starting at 2 it shows 2, 1 and 0; on
/// the fourth tick the value is -1, so it shows the free text and hides the price. CancelInvoke()
/// with no argument stops every invoke on this component, including the carousel's auto switch.
/// </summary>
private void timerCount()
{
	if (thirdFreeseconds < 0)
	{
		Viewer.GodCardTips.text = _root.getLanguageByCode(11026);
		Viewer.GodCardPrice.gameObject.SetActive(false);
		CancelInvoke();
	}
	else if (thirdFreeseconds >= 0)
	{
		Viewer.GodCardTips.text = "[00ff00]" + StringUtil.getFormatTime(thirdFreeseconds) + "[ffffff]" + tableText;
		thirdFreeseconds--;
	}
	else
	{
		Viewer.GodCardTips.text = _root.getLanguageByCode(11026);
		Viewer.GodCardPrice.gameObject.SetActive(false);
	}
}
	
public void on_recharge_click(EventData e)
{
	// When the recharge module flag is false, a tip is shown and nothing opens.
	if (!_root.Modules["recharge"].AsBool)
	{
		SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
		return;
	}
	C_Recharge c_control = new C_Recharge();
	_root.MVCManagerInc.add_control("C_Recharge", c_control);
	EventCenter.instance().asyn_send(this, "checkNextNode");
}

public void on_card_click(EventData e)
{
	// Index 1 opens the summon panel; any other index buys one of that card directly through
	// get_card.
	currentIndex = (int)e.Data;
	int id = cardDatas[currentIndex]["id"].AsInt;
	if (currentIndex == 1)
	{
		// Rebuilds the hero list and resets the slots to left 0, middle 1, right 2. Slot 1 sits at
		// x 0, so the first hero starts centred.
		analyTexturNames(heroViewData);
		leftIndex = 0;
		midIndex = 1;
		rightIndex = 2;
		heroIndex = 0;
		middleHero = instantiateHero(midIndex); //实例化
		initHeroInfo(0, middleHero);  //初始化
		autoSwitchHero(); //自动切换

		EventCenter.instance().asyn_send(this, "checkNextNode");

		Viewer.GodCardObj.SetActive(true);
		
		int cardprice = cardDatas[2]["gold"].AsInt;

		Viewer.OneGodPrice.text = cardprice.ToString();
		Viewer.TenGodPrice.text = cardDatas[2]["tengold"].Value;
		// The struck-through price is ten singles; for example, a gold value of 100 shows 1000
		// beside the tengold price.
		Viewer.TenGodOriginalPrice.text = (cardprice * 10).ToString();
		
		bool hasFirstTakeCard = cardDatas[2]["firstgold"].AsBool;
		Viewer.FirstTakeCard.SetActive(hasFirstTakeCard);   //设置首次召唤原价金币数记录

		var listTempt = _root.BagDataInc.getGoodsByItemId(cardDatas[2]["consume_item_id"].AsInt);

		// Reset each time so a stale count from an earlier opening is not used.
		ownRecruitCount = 0;
		if (listTempt != null && listTempt.Count > 0)
		{
			ownRecruitCount = listTempt[0].getCount();
			Viewer.TotalRecruit.text = listTempt[0].getCount().ToString();
		}
		else
		{
			Viewer.TotalRecruit.text = "0";
		}

		Viewer.TotalGold.text = _root.UserInfo["gold"].Value;
		
		// 0 seconds or less counts as free. Otherwise a summon token is used if one is owned,
		// and gold only when no token is owned.
		if (thirdFreeseconds <= 0)
		{
			Viewer.GodFreeObj.SetActive(true);
			Viewer.RecruitObj.SetActive(false);
			Viewer.OneGodPrice.gameObject.SetActive(false);
		}
		else
		{
			if (ownRecruitCount > 0)
			{
				Viewer.RecruitObj.SetActive(true);
				Viewer.GodFreeObj.SetActive(false);
				Viewer.OneGodPrice.gameObject.SetActive(false);
			}
			else
			{
				Viewer.RecruitObj.SetActive(false);
				Viewer.GodFreeObj.SetActive(false);
				Viewer.OneGodPrice.gameObject.SetActive(true);
			}
		}
		// For example, rednums 10 and buynums 23 show 10 - 3 = 7.
		Viewer.GodNums.text = (cardDatas[2]["rednums"].AsInt - (cardDatas[2]["buynums"].AsInt%10)).ToString();
	}
	else
	{
		get_card(id, 1);
	}
}

public void on_god_click(EventData e)
{
	int count = (int)e.Data;
	// Both summon buttons buy entry 2, using the count carried by the button.
	int id = cardDatas[2]["id"].AsInt;
	get_card(id, count);
}

public void on_giftbuy_click(EventData e)
{
	buy_gift(shopId.ToString());
}

public void on_godhide_click(EventData e)
{
	Viewer.GodCardObj.SetActive(false);
	SceneConfig.instance().ReleaseTexture("ShopHero");
}

public void on_gifthide_click(EventData e)
{
	Viewer.BuyGiftObj.SetActive(false);
}
	
public void on_preview_click(EventData e)
{
	C_ShopPreview c_control = new C_ShopPreview();
	_root.MVCManagerInc.add_control("C_ShopPreview", c_control);
}

public void propBuyClick(SimpleJSON.JSONNode info)
{
	UnityEngine.Transform BuyPropItem = UnityEngine.Object.Instantiate(Viewer.BuyPropItem) as UnityEngine.Transform;
	BuyPropItem.parent = Viewer.BuyPropItemParent;
	BuyPropItem.localPosition = UnityEngine.Vector3.zero;
	BuyPropItem.localScale = UnityEngine.Vector3.one;
	C_BuyProp c_control = new C_BuyProp();
	_root.MVCManagerInc.add_control("C_BuyProp", c_control);
	c_control.Build(BuyPropItem.gameObject, transform);
	c_control.Modeler.setShopInfo(info);
}

public void giftBuyClick(SimpleJSON.JSONNode info)
{
	shopId = info["id"].AsInt;
	Viewer.GiftName.text = info["name"];
	Viewer.GiftIntro.text = info["intro"];
	Viewer.GiftPrice.text = info["gold"];
	Viewer.GiftVip.text = info["needvip"];
	Viewer.BuyGiftObj.SetActive(true);
}

public void on_TabBtn_click(EventData e)
{
	// Clicking the selected tab again skips the rebuild. The summon tab destroys the row
	// controllers; the prop and gift tabs rebuild theirs in coroutines.
	int selectTab = (int)e.Data;
	if (selectTab != currentTab)
	{
		setTab(selectTab);
		switch (selectTab)
		{
		case 0:
			Viewer.SummonViewObj.SetActive(true);
			cleanControls();
			break;
		case 1:
			Viewer.SummonViewObj.SetActive(false);
			StartCoroutine(propListInit());
			break;
		case 2:
			Viewer.SummonViewObj.SetActive(false);
			StartCoroutine(giftListInit());
			break;
		}
	}
	// currentTab now equals the selected tab, so checkNextNode is sent for tabs 1 and 2 only.
	if (currentTab != 0)
	{
		EventCenter.instance().asyn_send(this, "checkNextNode");
	}
}

/// <summary>
/// Swaps sprite names between the old and new tab, so the selected look moves. For example, if tab
/// 0 has sel and tab 1 has norm, selecting 1 leaves tab 0 with norm and tab 1 with sel. Selecting
/// the current tab changes nothing.
/// </summary>
private void setTab(int selectTab)
{
	if (currentTab == -1)
	{
		currentTab = 0; //第一次打开时 设置为默认标签（召唤）
	}
	string title = Viewer.BtnsBg[currentTab].spriteName;
	string selecttitle =Viewer.BtnsBg[selectTab].spriteName;
	Viewer.BtnsBg[currentTab].spriteName = selecttitle;
	Viewer.BtnsButton[currentTab].normalSprite = selecttitle;
	currentTab = selectTab;
	Viewer.BtnsBg[currentTab].spriteName = title;
	Viewer.BtnsButton[currentTab].normalSprite = title;
}
	
private void cleanControls()
{
	// Each controller is destroyed before the list is cleared, so no row outlives its list entry.
	for (int i = 0; i < shopList.Count; i++)
	{
		ControlBase tempControl = shopList[i] as ControlBase;
		tempControl.Destroy();
	}
	shopList.Clear();
}
	
private void refreshPropList()
{
	int prolen = propDatas.Count;
	for (int i = 0; i < prolen; i++)
	{
		SimpleJSON.JSONNode _info = propDatas[i];
		C_ShopProp tempControl = shopList[i] as C_ShopProp;
		tempControl.Modeler.setInfo(_info, i);
	}
}

private void refreshGiftList()
{
	int _len = giftDatas.Count;
	int controllen = shopList.Count;
	// Existing rows are reused in order. Extra entries get new rows placed straight at x 640 and y
	// -i*cellHeight, for example y -750 for i 3 with cellHeight 250. Rows past the new length are
	// left as they are.
	for (int i = 0; i < _len; i++)
	{
		SimpleJSON.JSONNode _info = giftDatas[i];
		if (i < controllen)
		{
			C_ShopGift tempControl = shopList[i] as C_ShopGift;
			tempControl.Modeler.setInfo(_info, i);
		}
		else
		{
			UnityEngine.Transform temp = UnityEngine.Object.Instantiate(Viewer.GiftItem) as UnityEngine.Transform;
			temp.name = i.ToString();
			temp.parent = Viewer.Grid.transform;
			temp.localPosition = new UnityEngine.Vector3(640, -1 * i * Viewer.Grid.cellHeight, 0);
			temp.localScale = new UnityEngine.Vector3(1, 1, 1);
			C_ShopGift tempControl = new C_ShopGift();
			tempControl.Build(temp.gameObject, transform);
			tempControl.Modeler.setInfo(_info, i);
			shopList.Add(tempControl);
		}
	}
}
	
private System.Collections.IEnumerator propListInit()
{
	// Rows start at x 0 and are then slid to x 640 by palyAnimation; with the grid shifted to
	// -640, they land at x 0 in its parent.
	cleanControls();
	int _len = propDatas.Count;
	for (int i = 0; i < _len; i++)
	{
		SimpleJSON.JSONNode _info = propDatas[i];
		UnityEngine.Transform temp = UnityEngine.Object.Instantiate(Viewer.PropItem) as UnityEngine.Transform;
		temp.name = i.ToString();
		temp.parent = Viewer.Grid.transform;
		temp.localPosition = new UnityEngine.Vector3(0, 0, 0);
		temp.localScale = new UnityEngine.Vector3(1, 1, 1);
		C_ShopProp tempControl = new C_ShopProp();
		tempControl.Build(temp.gameObject, transform);
		tempControl.Modeler.setInfo(_info, i);
		shopList.Add(tempControl);
	}
	Viewer.Grid.cellHeight = 195;
	Viewer.Grid.Reposition();
	// The grid and scroll view are allowed to settle for a frame before the scroll position is
	// reset and the rows animate.
	yield return new UnityEngine.WaitForEndOfFrame();
	Viewer.Scrollview.ResetPosition();
	Viewer.Grid.transform.localPosition = new UnityEngine.Vector3(-640, 0, 0);
	yield return new UnityEngine.WaitForEndOfFrame();
	palyAnimation();
}
	
private System.Collections.IEnumerator giftListInit()
{
	cleanControls();
	int _len = giftDatas.Count;
	for (int i = 0; i < _len; i++)
	{
		SimpleJSON.JSONNode _info = giftDatas[i];
		UnityEngine.Transform temp = UnityEngine.Object.Instantiate(Viewer.GiftItem) as UnityEngine.Transform;
		temp.name = i.ToString();
		temp.parent = Viewer.Grid.transform;
		temp.localPosition = new UnityEngine.Vector3(0, 0, 0);
		temp.localScale = new UnityEngine.Vector3(1, 1, 1);
		C_ShopGift tempControl = new C_ShopGift();
		tempControl.Build(temp.gameObject, transform);
		tempControl.Modeler.setInfo(_info, i);
		shopList.Add(tempControl);
	}
	Viewer.Grid.cellHeight = 250;
	// Unlike the prop tab, the grid is repositioned only after a frame, and the scroll view is
	// reset after the animation starts.
	yield return new UnityEngine.WaitForEndOfFrame();
	Viewer.Grid.Reposition();
	Viewer.Grid.transform.localPosition = new UnityEngine.Vector3(-640, 0, 0);
	palyAnimation();
	yield return new UnityEngine.WaitForEndOfFrame();
	Viewer.Scrollview.ResetPosition();
}

//开启飞入动画
private void palyAnimation()
{
	int len = shopList.Count;
	for (int i = 0; i < len; i++)
	{
		ControlBase ddd = shopList[i] as ControlBase;
		UnityEngine.Transform trsf = ddd.ViewerGameObj.transform;
		// Only the first five rows fly in, staggered by 0.08 s, so row 4 starts at 0.32 s and ends
		// at 0.62 s. Other rows, and every row on the gift tab, snap into place; y is kept either
		// way.
		if (i < 5 && currentTab != 2) //只有前5个继续
		{
			HOTween.To(trsf.transform, 0.3f,
				new TweenParms().Prop("localPosition", new UnityEngine.Vector3(640, trsf.localPosition.y, 0)).Ease(EaseType.EaseOutQuad).Delay(0.08f * i));
		}
		else
		{
			trsf.localPosition = new UnityEngine.Vector3(640, trsf.localPosition.y, 0);
		}
	}
}

#region 成神召唤相关

//analysis
private void analyTexturNames(SimpleJSON.JSONArray heroData)
{
	// Rebuilt each time the panel opens, in heroviewlist order.
	m_HeroList = new System.Collections.Generic.List<HeroInfo>();
	foreach (SimpleJSON.JSONNode heroId in heroData)
	{
		getTextureName(heroId);   
	}
}

private void getTextureName(string heroId)
{
	HeroInfo hero;
	hero = new HeroInfo();
	SimpleJSON.JSONNode dt = _root.getData("sg_hero", heroId);
	// heroevolution is parsed into rows; the second column of the last row names the hero record
	// that is shown. At least one row with two columns is required.
	string[][] cc = StringUtil.str2Array(dt["heroevolution"].Value);
	dt = _root.getData("sg_hero", cc[cc.Length - 1][1]);
	hero.id = dt["id"].Value;
	hero.name = dt["name"].Value;
	hero.textureName = dt["quanjiangpic"].Value;
	hero.stars = dt["stars"].AsInt;
	hero.color = dt["color"].AsInt;
	m_HeroList.Add(hero);
}

//when click switch ,can instantiate a hero
private UnityEngine.Transform instantiateHero(int index)
{
	// Reuses the existing transform in slot index rather than creating one, and places it at x =
	// -500 + 500*index: -500, 0 or 500 for slots 0, 1 and 2.
	UnityEngine.Transform trsf = Viewer.HeroTexture[index];
	trsf.parent = Viewer.HeroParent;//HERO的锚点为top,所以localPosition的(0,0,0)位置为视图正上方(0,0,0)位置
	trsf.localPosition = new UnityEngine.Vector3(-500 + 500*index, 0, 0);
	trsf.localScale = UnityEngine.Vector3.one;
	return trsf;
}

//init HeroInfo by heroIndex
private void initHeroInfo(int index, UnityEngine.Transform hero)
{
	// The texture comes from the index argument, while the name and stars come from heroIndex;
	// every caller passes the current heroIndex, or 0 while heroIndex is 0.
	hero.GetComponent<UITexture>().mainTexture = SceneConfig.instance().LoadTexture("DialogHead/" + m_HeroList[index].textureName, "ShopHero");
	Viewer.HeroName.text = _root.getTextColorByStars(m_HeroList[heroIndex].color) + m_HeroList[heroIndex].name;
	showStars(m_HeroList[heroIndex].stars);
}

private void showStars(int stars)
{
	for (int i = 0; i < Viewer.HeroStars.Length; i++)
	{
		Viewer.HeroStars[i].gameObject.SetActive(false);
	}
	// stars must not exceed HeroStars.Length.
	for (int i = 0; i < stars; i++)
	{
		Viewer.HeroStars[i].SetActive(true);
	}
	Viewer.StarGrid.Reposition();
}

private System.Collections.IEnumerator destroyHero(UnityEngine.GameObject go)
{
	yield return new UnityEngine.WaitForSeconds(0.2f);
	UnityEngine.Object.Destroy(go);
}

private void autoSwitchHero()
{
	// The first switch comes after 3 s, then every 3 s.
	InvokeRepeating("on_NextBtn_click", 3, 3);
}

private void cancleAutoSwitchHero()
{
	CancelInvoke("on_NextBtn_click");
}

private void on_PreviousBtn_click()
{
	// A manual click cancels the timer and restarts it at the end, so the next auto switch is a
	// full 3 s later.
	cancleAutoSwitchHero();
	if (heroIndex == 0)
	{
		heroIndex = m_HeroList.Count - 1;
	}
	else
	{
		heroIndex = heroIndex - 1;
	}

	rightHero = instantiateHero(rightIndex);
	initHeroInfo(heroIndex, rightHero);
	
	TweenPosition.Begin(Viewer.HeroTexture[midIndex].gameObject, 0.2f, new UnityEngine.Vector3(-500, 0, 0));
	TweenPosition.Begin(Viewer.HeroTexture[rightIndex].gameObject, 0.2f, new UnityEngine.Vector3(0, 0, 0));
	TweenPosition.Begin(Viewer.HeroTexture[leftIndex].gameObject, 0.2f, new UnityEngine.Vector3(500, 0, 0));

    // The roles rotate one step: left 0, middle 1, right 2 become left 1, middle 2, right 0,
    // matching where the three tweens above move each slot.
    midIndex = rightIndex;
    rightIndex = leftIndex;
    leftIndex = leftIndex + 1;
    if (leftIndex > 2)
    {
        leftIndex = 0;
    }
	
    autoSwitchHero();
}
	
private void on_NextBtn_click()
{
	cancleAutoSwitchHero();

	// heroIndex wraps from the last hero back to 0.
	if (heroIndex == m_HeroList.Count - 1)
	{
		heroIndex = 0;
	}
	else
	{
        heroIndex = heroIndex + 1;
	}

    leftHero = instantiateHero(leftIndex);
    initHeroInfo(heroIndex, leftHero);

    TweenPosition.Begin(Viewer.HeroTexture[midIndex].gameObject, 0.2f, new UnityEngine.Vector3(500, 0, 0));
    TweenPosition.Begin(Viewer.HeroTexture[leftIndex].gameObject, 0.2f, new UnityEngine.Vector3(0, 0, 0));
    TweenPosition.Begin(Viewer.HeroTexture[rightIndex].gameObject, 0.2f, new UnityEngine.Vector3(-500, 0, 0));

    // The roles rotate the other way: left 0, middle 1, right 2 become left 2, middle 0, right 1.
    midIndex = leftIndex;
    leftIndex = rightIndex;
    rightIndex = rightIndex - 1;
    if (rightIndex < 0)
    {
        rightIndex = 2;
    }

    autoSwitchHero();

}

#endregion

private void SaveVIPGiftState()
{
	// Runs only while the stored count is positive, so once it drops to 0 no more 11-8 requests
	// are sent.
	if (SceneConfig.instance().isHasVIPGift > 0)
	{
		int num = 0;
		int giftlen = giftDatas.Count;
		for (int i = 0 ; i < giftlen; i++)
		{
			// A gift counts when its buynums string is exactly "0".
			if (giftDatas[i]["buynums"].Value == "0") num ++;
		}
		SceneConfig.instance().isHasVIPGift = num;
		SimpleJSON.JSONNode confignode = new SimpleJSON.JSONClass();
		confignode["ishasvipgift"] = num.ToString();
		SimpleJSON.JSONNode send_json = new SimpleJSON.JSONClass();
    	send_json["code"] = "11-8";
		send_json["data"]["config"] = confignode;
		_root.NetProxyInc.send_to_socket_php(send_json);
	}
}
	
public void SetTargetTabIndex(int targetTab)
{
	this.targetTab = targetTab;
}
}
