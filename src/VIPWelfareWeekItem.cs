/*
 * Row component for one weekly VIP offer. setInfo hooks the buy button, shows the name, discount
 * badge, purchase state and VIP limit, and spawns one common icon for each comma-separated reward
 * entry. destroyGoodList removes those icons. The buy button sends a 38-2 request with type 2,
 * this row's index and draw 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class VIPWelfareWeekItem : MonoBehaviour
{
	
	public UILabel ItemName;
	public UIScrollView ScrollView;
	public UIGrid Grid;
	public Transform CommonIconTrsf;//common的物品
	public UILabel BuyCount;
	public UILabel Cost;
	public MVCEventTrigger BuyBtn;
	public GameObject HasBuyObj;
	public GameObject BuyCountObj;
	public GameObject CostObj;
	public UISprite DiscountPic;
	public UILabel VIPLimitTxt;

	/// <summary>
	/// A discount of n uses discountName[n-1]; 0 or a missing value hides the badge, and the value
	/// must be at most 9 to stay inside the array.
	/// </summary>
	string[] discountName=new string[]{
		"d1","d2","d3","d4","d5","d6","d7","d8","d9"
	};

	
	int m_index;
	
	List<GameObject> itemList;
	
	void init()
	{
		BuyBtn.onClick.Add(new EventDelegate(this, "on_BuyBtn_click", new EventData(this, null)));
		itemList = new List<GameObject>();
	}
	
	public void setInfo(SimpleJSON.JSONNode jsonData,int index)
	{
		// init runs on every setInfo call, adding another click handler each time and starting a
		// new itemList.
		init();
		m_index = index;
		ItemName.text = jsonData["name"].Value;

		//折扣图片显示
		int _discount=jsonData["discount"].AsInt-1;
		if(_discount<0)
		{
			DiscountPic.gameObject.SetActive(false);
		}else{
			DiscountPic.spriteName=discountName[_discount];
		}

		bool status = jsonData["status"].AsBool;
		// A true status shows the count and cost and hides the bought marker; a false status hides
		// the cost, count and buy button and shows the bought marker.
		if(status)
		{
			BuyCount.text = string.Format(SceneConfig.instance()._root.getLanguageByCode(10620),jsonData["counts"].Value);
			Cost.text = jsonData["cost"].Value;
			HasBuyObj.SetActive(false);
		}
		else
		{
			CostObj.SetActive(false);
			BuyCountObj.SetActive(false);
			BuyBtn.gameObject.SetActive(false);
			HasBuyObj.SetActive(true);
		}
		
		string[] rewardTemp = jsonData["rewarddata"].Value.Split(',');
		
		for(int i=0; i<rewardTemp.Length; i++)
		{
			
			Transform itemTrans = Instantiate(CommonIconTrsf) as Transform;
			itemTrans.parent = Grid.transform;
			itemTrans.localPosition = Vector3.zero;
			itemTrans.localScale = Vector3.one;
			// Only the instantiated objects are tracked, and destroyGoodList destroys exactly
			// these objects.
			itemList.Add(itemTrans.gameObject);
			
			C_CommonIcon CommonIcon = new C_CommonIcon();
			CommonIcon.Build(itemTrans.gameObject,this.transform);
			CommonIcon.Modeler.setRewardInfoWithoutBgAndName(rewardTemp[i]);
		}
		
		Grid.Reposition();
		ScrollView.ResetPosition();

		int limit = jsonData["vip"].AsInt;
		// A positive vip field shows the VIP requirement and moves the buy-count label to (44,
		// -2).
		if(limit > 0)
		{
			VIPLimitTxt.text = "VIP"+limit;
			VIPLimitTxt.gameObject.SetActive(true);
			BuyCount.transform.localPosition = new Vector3(44,-2,0);
		}
	}
	
	public void destroyGoodList()
	{
		foreach(GameObject m_item in itemList)
		{
			Destroy(m_item);
		}
		itemList.Clear();
	}
	
	void send_to_Php_38_2()
	{
		SimpleJSON.JSONNode jsonsend = new SimpleJSON.JSONClass();
		jsonsend["code"] = "38-2";
		jsonsend["data"] = new SimpleJSON.JSONClass();
		jsonsend["data"]["type"] = 2.ToString();
		// m_index is the row position given by M_VIPWelfare, so it identifies which weekly offer
		// is bought.
		jsonsend["data"]["index"] = m_index.ToString();
		jsonsend["data"]["draw"] = 1.ToString();
		SceneConfig.instance()._root.NetProxyInc.send_to_socket_php(jsonsend, true);
	}
	
	void on_BuyBtn_click()
	{
		send_to_Php_38_2();
	}
}
