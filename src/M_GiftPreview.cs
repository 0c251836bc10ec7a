/*
 * Fills and drives the gift preview popup. setRewardInfo stores the gift record, shows its needvip
 * value and adds one reward row per entry in a comma-separated list. Each row is a C_PropItemTips
 * built from the RewardItem template under the grid. Close removes the popup. Buy passes the
 * stored gift id to the shop model and then removes the popup, so setRewardInfo has to run before
 * Buy is pressed.
 */
using UnityEngine;
using SimpleJSON;

public class M_GiftPreview : ModelBase
{
	public V_GiftPreview Viewer;
	public C_GiftPreview Controler;
	private JSONNode m_giftInfo;

	public M_GiftPreview()
	{
	}

	public void init()
	{
		this.Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, null)));
		this.Viewer.BuyBtn.onClick.Add(new EventDelegate(this, "on_BuyBtn_click", new EventData(this, null)));
	}

	public void on_click(EventData e)
	{
		_root.MVCManagerInc.del_control("C_GiftPreview");
	}

	/// <summary>
	/// Entries look like type|id|count. For "3|501|2,1|0|100" two rows are added: an item row for
	/// id 501 with count 2, and a fixed type-1 row with count 100.
	/// </summary>
	public void setRewardInfo(string rewarddata, JSONNode giftInfo)
	{
		this.m_giftInfo = giftInfo;
		this.Viewer.VipLevel.text = giftInfo["needvip"].Value;
		string[] rewards = rewarddata.Split(new char[] { ',' });
		int length = rewards.Length;
		for (int i = 0; i < length; i++)
		{
			this.setRewardItem(rewards[i].Split(new char[] { '|' }));
		}
		this.Viewer.ScrollView.ResetPosition();
	}

	/// <summary>
	/// Types other than 1, 3 and 4 add no row. Type 3 also adds none when the bag data has no item
	/// for the id.
	/// </summary>
	private void setRewardItem(string[] rewardinfo)
	{
		if (rewardinfo[0] == "3")
		{
			JSONNode itemInfoById = _root.BagDataInc.getItemInfoById(rewardinfo[1]);
			if (itemInfoById != null)
			{
				int stars = itemInfoById["stars"].AsInt;
				int color = itemInfoById["color"].AsInt;
				C_PropItemTips c_PropItemTip = this.creatItem();
				c_PropItemTip.Modeler.setGiftInfo(3, color, stars, itemInfoById["name"], itemInfoById["icon1"], itemInfoById["intro"], rewardinfo[2], itemInfoById["type"].AsInt, itemInfoById["suit_id"].AsInt > 0);
			}
		}
		else if (rewardinfo[0] != "1")
		{
			if (rewardinfo[0] == "4")
			{
				C_PropItemTips c_PropItemTip1 = this.creatItem();
				Hero hero = _root.heroService.LoadSampleById(rewardinfo[1]);
				c_PropItemTip1.Modeler.setGiftInfo(4, hero.getColor(), hero.getStars(), hero.getName(), hero.getHeadpic(), hero.getIntro(), rewardinfo[2], hero.getType(), false);
			}
		}
		else
		{
			C_PropItemTips c_PropItemTip2 = this.creatItem();
			c_PropItemTip2.Modeler.setGiftInfo(1, 6, 5, _root.getLanguageByCode(10014), "yinbi_xiao", _root.getLanguageByCode(10453), rewardinfo[2], 3, false);
		}
	}

	/// <summary>
	/// Each row is a fresh copy of RewardItem placed at the grid's origin with unit scale. Its
	/// model object is parented under this model's transform.
	/// </summary>
	private C_PropItemTips creatItem()
	{
		Transform transforms = UnityEngine.Object.Instantiate(this.Viewer.RewardItem) as Transform;
		transforms.parent = this.Viewer.Grid.transform;
		transforms.localPosition = Vector3.zero;
		transforms.localScale = Vector3.one;
		C_PropItemTips c_PropItemTip = new C_PropItemTips();
		c_PropItemTip.Build(transforms.gameObject, base.transform);
		return c_PropItemTip;
	}

	private void on_BuyBtn_click()
	{
		(_root.MVCManagerInc.get_model("C_Shop") as M_Shop).buy_gift(this.m_giftInfo["id"].Value);
		_root.MVCManagerInc.del_control("C_GiftPreview");
	}
}
