/*
 * Fills one recharge row and reports clicks on it. setInfo stores the row's index and tag.
 * on_RechargeBtn_click hands them back to M_Recharge.RechargeClick, which uses them to pick the
 * product.
 */
using UnityEngine;
using SimpleJSON;

public class M_RechargeItem : ModelBase
{
	public V_RechargeItem Viewer;
	public C_RechargeItem Controler;
	private int index;
	private int tag;

	public M_RechargeItem()
	{
	}

	public void init()
	{
		this.Viewer.RechargeBtn.onClick.Add(new EventDelegate(this, "on_RechargeBtn_click", new EventData(this, null)));
	}

	public void setInfo(JSONNode info, int mIndex, int mTag)
	{
		this.index = mIndex;
		this.tag = mTag;
		// Non-zero tags read a positional array: 1 is the name, 2 the description (skipped when
		// its text is "null"), 5 the button text, 7 the bonus type F, S or N, and 8 the bonus
		// amount.
		if (this.tag != 0)
		{
			this.Viewer.Name.text = info[1].Value;
			if (info[2].Value != "null")
			{
				this.Viewer.Desc.text = info[2].Value;
			}
			this.Viewer.BtnText.text = info[5].Value;
			string bonusType = info[7].Value;
			float bonus = info[8].AsFloat;
			if (bonusType == "F")
			{
				this.Viewer.RechargeObjects[0].SetActive(true);
				this.Viewer.RechargeFirstDebates[0].text = bonus.ToString();
				this.Viewer.RechargeFirstDebates[1].text = bonus.ToString();
			}
			else if (bonusType == "S")
			{
				this.Viewer.RechargeObjects[1].SetActive(true);
				this.Viewer.RechargeAgainDebates[0].text = bonus.ToString();
				this.Viewer.RechargeAgainDebates[1].text = bonus.ToString();
			}
			else if (bonusType == "N")
			{
				this.Viewer.RechargeObjects[2].SetActive(true);
			}
		}
		else
		{
			// Month-card rows choose their icon by whether price is 28. The description uses the
			// count field of the first reward entry. A false canbuy replaces the button with the
			// bought mark.
			if (info["price"].AsInt == 28)
			{
				this.Viewer.MainIcon.spriteName = "z_shop_11";
			}
			else
			{
				this.Viewer.MainIcon.spriteName = "z_shop_12";
			}
			this.Viewer.Name.text = info["title"].Value;
			this.Viewer.Desc.text = string.Format(_root.getLanguageByCode(11071), info["rewarddata"].Value.Split(new char[] { ',' })[0].Split(new char[] { '|' })[2]);
			this.Viewer.BtnText.text = info["price"].Value;
			this.Viewer.RechargeObjects[2].SetActive(true);
			if (!info["canbuy"].AsBool)
			{
				this.Viewer.RechargeBtn.gameObject.SetActive(false);
				this.Viewer.HasBuyPic.SetActive(true);
			}
		}
	}

	public void on_RechargeBtn_click(EventData e)
	{
		M_Recharge mRecharge = _root.MVCManagerInc.get_model("C_Recharge") as M_Recharge;
		// Nothing happens if the recharge control is not registered.
		if (mRecharge != null)
		{
			mRecharge.RechargeClick(this.index, this.tag);
		}
	}
}
