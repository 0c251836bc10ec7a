/*
 * Shows one elite shop good and starts the exchange flow for it. setInfo copies the good's name,
 * costs, remaining count and requirements into fields and the UI. setExchgeCost picks which cost
 * labels appear. on_ChgeBtn_click checks those fields before opening a buy panel, then tells the
 * shop model which row was chosen. Rows can be refilled: the icon controller is built on the first
 * setInfo call only and reused after that.
 */
using UnityEngine;
using SimpleJSON;
using System;

public class DuplicateEliteShopItem : MonoBehaviour {
	public Transform CommonIcon;
	public UILabel Name;
	public UILabel RenownValue;
	public GameObject RenownObj;
	public UILabel SpiritValue;
	public GameObject SpiritObj;

	public UILabel RemainCount;
	public UILabel Desc;
	public MVCEventTrigger ChgeBtn;
	
	public Transform BuyPropPanel;
	public UIAtlas GoldAtlas;
	public UIAtlas ItemAtlas;
	public UISprite FirstCostIcon;
	public Transform ChgeBtnObj;

	MainCore _root;
	JSONNode m_jsonData;
	private int m_index = -1;
	private string m_itemId;
	private int category = -1;

	private int remainCount;
	private int needStar;
	private int needLevel;

	/// <summary>
	/// 当前精英副本星数
	/// </summary>
	private int currentStars;
	/// <summary>
	/// 当前角色等级
	/// </summary>
	private int currentLevel;

	C_CommonIcon commonIcon;
	private Color m_chgeBtnColor;

	void Awake()
	{
		init();
	}

	void init()
	{
		ChgeBtn.onClick.Add(new EventDelegate(this,"on_ChgeBtn_click",new EventData(this,(string)null)));
		_root = SceneConfig.instance ()._root;
		// The button's starting tint is saved so setInfo can put it back when a sold-out row is
		// reused for a good that still has exchanges left.
		m_chgeBtnColor = ChgeBtn.GetComponent<UISprite> ().color;
	}

	public void setInfo(EliteShopGood goodData, int index, int currentStars)
	{
		m_jsonData = goodData.backData;
		this.currentStars = currentStars;

		string rewardData = goodData.getRewardData();
		m_itemId = goodData.getId();
		// m_index is -1 only before the first setInfo, so the icon controller is created once per
		// row.
		if(m_index == -1)
		{
			commonIcon = new C_CommonIcon();
			commonIcon.Build(CommonIcon.gameObject,transform);
		}
		commonIcon.Modeler.setRewardInfoWithoutBgAndName(rewardData);
		commonIcon.Modeler.isNeedShowPeopleInfo = false;
		m_index = index;
		// These keys go into the good's own JSON, which is later handed to the buy panel, so the
		// panel gets the name and remaining count without looking them up again.
		m_jsonData ["name"] = goodData.getName ();
		Name.text = _root.getTextColorByStars(goodData.getColor()) + goodData.getName();

		//剩余可兑换次数
		int buynums = goodData.getBuyNums();
		int counts = goodData.getCounts();
		m_jsonData["remainCount"] = counts - buynums + "";
		// For example, counts 5 and buynums 3 leave 2 exchanges.
		remainCount = counts - buynums;
		if(category != 4 && goodData.getType() == 5  && goodData.getItemType() != 4)
		{
			RemainCount.gameObject.SetActive(true);

			int statisticalCount = 0;
			// Owned count over the count needed for combining; it shows 0 when the good is not in
			// the bag, so owning 3 of 10 reads "（3 / 10）".
			if(goodData.isHasGood) statisticalCount = goodData.getCount();
			RemainCount.text = "（" + statisticalCount + " / " + goodData.getCombineneeds() + "）";
		}
		else
		{
			RemainCount.gameObject.SetActive(false);
		}
		
		setExchgeCost(goodData.getCost());
		category = goodData.getCategory();
		needLevel = goodData.getNeedLevel();
		currentLevel = _root.UserInfo["level"].AsInt;
		needStar = goodData.getNeedStar();

		if(category == 1 && goodData.getType() != 5)
		{
			Desc.gameObject.SetActive(true);
			Desc.text = _root.getLanguageByCode(10045).Replace("$X$", remainCount + "");

			// The button moves down to y -17 whenever the description line is visible and goes
			// back to 0 when it is hidden.
			ChgeBtnObj.localPosition = new Vector3(ChgeBtnObj.localPosition.x, -17, 0);
		}
		else if(category == 4)
		{
			Desc.gameObject.SetActive(true);
			Desc.text = _root.getLanguageByCode(11040).Replace("$X$", needStar + "");

			ChgeBtnObj.localPosition = new Vector3(ChgeBtnObj.localPosition.x, -17, 0);
		}
		else
		{
			Desc.gameObject.SetActive(false);
			
			ChgeBtnObj.localPosition = new Vector3(ChgeBtnObj.localPosition.x, 0, 0);
		}
		// A sold-out row is tinted and its collider turned off, so clicks do not reach
		// on_ChgeBtn_click.
		if (remainCount == 0) {
			ChgeBtn.GetComponent<UISprite> ().color = Color.blue;
			ChgeBtn.collider.enabled = false;
		} else {
			ChgeBtn.GetComponent<UISprite> ().color = m_chgeBtnColor;
			ChgeBtn.collider.enabled = true;
		}
	}
	
	public string getItemId()
	{
		return m_itemId;
	}

	private void setExchgeCost(string cost)
	{
		// In each cost row, element 1 is compared with a cost id and element 2 is shown as the
		// amount. The display depends on the number of rows: one row shows one cost, two rows show
		// both labels, and any other count changes nothing.
		string[][] costInfo = StringUtil.str2Array (cost);
		for(int i = 0, n = costInfo.Length; i < n; i++)
		{
			if(n == 1)
			{
				//声望
				if(costInfo[i][1] == "9")
				{
					RenownValue.text = "" + costInfo[i][2];
					SpiritObj.SetActive(false);
					RenownObj.SetActive(true);
				}
				//灵力
				else if(costInfo[i][1] == "60019")
				{
					SpiritValue.text = "" + costInfo[i][2];
					RenownObj.SetActive(false);
					SpiritObj.SetActive(true);
					SpiritObj.transform.localPosition = new Vector3(40, 0, 0);
					FirstCostIcon.transform.localScale = new Vector3(1, 1, 1);
				}
				else if(costInfo[i][1] == "1")
				{
					FirstCostIcon.atlas = GoldAtlas;
					FirstCostIcon.spriteName = "w_0202";
					SpiritValue.text = "" + costInfo[i][2];
					RenownObj.SetActive(false);
					SpiritObj.SetActive(true);
					SpiritObj.transform.localPosition = new Vector3(40, 0, 0);
					FirstCostIcon.transform.localScale =new Vector3(0.8f, 0.8f, 0);
				}
			}
			//兼有声望与灵力
			else if(n == 2)
			{
				RenownObj.SetActive(true);
				SpiritObj.SetActive(true);
				FirstCostIcon.atlas = ItemAtlas;
				FirstCostIcon.spriteName = "hongzhuang";
				SpiritObj.transform.localPosition = new Vector3(210,0,0);
				FirstCostIcon.transform.localScale = new Vector3(1, 1, 1);
				if(costInfo[i][1] == "9")
				{
					RenownValue.text = "" + costInfo[i][2];
				}
				else if(costInfo[i][1] == "60019")
				{
					SpiritValue.text = "" + costInfo[i][2];
				}
			}
		}
	}

	private void on_ChgeBtn_click()
	{
		// Checks run in this order: exchanges left first, then requirements by category. For
		// categories 1 and 4 the star message shows only when the level is met, so a player short
		// on both sees the level message. Categories 2 and 3 check level only, and other
		// categories have no requirement.
		if(remainCount < 1)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(2834));
			return;
		}

		if(category == 1 || category == 4)
		{
			if(currentStars < needStar && currentLevel >= needLevel)
			{
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(11041));
				return;
			}

			if(currentLevel < needLevel)
			{
				SceneConfig.instance().show_systemTips(string.Format(_root.getLanguageByCode(11065), needLevel));
				return;
			}
		}
		else if(category == 2 || category == 3)
		{
			if(currentLevel < needLevel)
			{
				SceneConfig.instance().show_systemTips(string.Format(_root.getLanguageByCode(11065), needLevel));
				return;
			}
		}

		Transform mask = Instantiate(BuyPropPanel) as Transform;
		// The buy panel is placed three levels above this row, so it is not inside the row's own
		// hierarchy.
		mask.parent = base.transform.parent.parent.parent;
		mask.localPosition = new Vector3(0, -486, 0);
		mask.localScale = Vector3.one;
		C_BuyProp com = new C_BuyProp();
		_root.MVCManagerInc.add_control("C_BuyProp", com);
		com.Build(mask.gameObject, base.transform);
		

		M_DuplicateElite_Shop shopModel_inc = _root.MVCManagerInc.get_model("C_DuplicateElite_Shop") as M_DuplicateElite_Shop;
		// The shop model must already be registered as C_DuplicateElite_Shop; it is told which row
		// index is buying before the panel receives the good's data.
		shopModel_inc.setSelectGoodIndex(m_index);
		com.Modeler.setEliteShopInfo(m_jsonData);
	}
}
