/*
 * Runs a popup where the player picks how many of one good to use, from 1 up to a maximum of at
 * most 50. setInfo sets that maximum from the good's count, or, for type 8 goods with a consume
 * item, from the smaller of that count and the consume item's count. setMaxUseNums may lower it
 * further and sets the mode. On confirm, mode 1 hands the count to the rebelBossConfirm callback.
 * Any other mode passes the good and count to the bag model.
 */
using System.Collections.Generic;
using UnityEngine;

public class M_UseGoodsPop : ModelBase
{
	public delegate void RebelBossConfirm(int maxCanUse);
	public V_BuyProp Viewer;
	public C_UseGoodsPop Controler;
	private string backId;
	/// <summary>
	/// Amount chosen, kept within 1 to maxusenums by the +/- buttons.
	/// </summary>
	private int nowCount;
	private int maxusenums;
	public M_UseGoodsPop.RebelBossConfirm rebelBossConfirm;
	/// <summary>
	/// Mode set only by setMaxUseNums. -1 (the default) and any value other than 1 confirm through
	/// the bag model.
	/// </summary>
	private int type = -1;
	public void init()
	{
		this.maxusenums = 50;
		this.Viewer.BuyPropClose.onClick.Add(new EventDelegate(this, "on_prophide_click", new EventData(this, null)));
		this.Viewer.PropCancelBtn.onClick.Add(new EventDelegate(this, "on_prophide_click", new EventData(this, null)));
		this.Viewer.PropConfirmBtn.onClick.Add(new EventDelegate(this, "on_propbuy_click", new EventData(this, null)));
		this.Viewer.PropDecBtn.onClick.Add(new EventDelegate(this, "on_propnumchange_click", new EventData(this, null, -1)));
		this.Viewer.PropDecTenBtn.onClick.Add(new EventDelegate(this, "on_propnumchange_click", new EventData(this, null, -10)));
		this.Viewer.PropAddBtn.onClick.Add(new EventDelegate(this, "on_propnumchange_click", new EventData(this, null, 1)));
		this.Viewer.PropAddTenBtn.onClick.Add(new EventDelegate(this, "on_propnumchange_click", new EventData(this, null, 10)));
	}
	public void on_prophide_click(EventData e)
	{
		this._root.MVCManagerInc.del_control("C_UseGoodsPop");
	}
	public void on_propbuy_click(EventData e)
	{
		if (this.type == 1)
		{
			if (this.rebelBossConfirm != null)
			{
				this.rebelBossConfirm(this.nowCount);
				this._root.MVCManagerInc.del_control("C_UseGoodsPop");
			}
		}
		else
		{
			(this._root.MVCManagerInc.get_model("C_Bag") as M_Bag).UseGoodsConfirm(this.backId, this.nowCount);
			this._root.MVCManagerInc.del_control("C_UseGoodsPop");
		}
	}
	public void setInfo(Goods info)
	{
		this.maxusenums = info.getCount();
		this.backId = info.getBackId();
		this.nowCount = 1;
		this.Viewer.BuyPropNums.text = "1";
		this.Viewer.PropName.text = string.Format("{0}{1}", HeroUtil.getTextColorBgStar(info.getColor()), info.getName());
		if (info.getType() == 8 && info.getConsume_id() > 0)
		{
			List<Goods> goodsByItemId = this._root.BagDataInc.getGoodsByItemId(info.getConsume_id());
			// With no stack of the consume item owned, its count is taken as 0.
			int count = (goodsByItemId.Count > 0) ? goodsByItemId[0].getCount() : 0;
			this.maxusenums = ((count <= this.maxusenums) ? count : this.maxusenums);
		}
		// Caps the result at 50. For example, a stack of 120 allows 50.
		this.maxusenums = ((this.maxusenums <= 50) ? this.maxusenums : 50);
		this.Viewer.PropNums.text = string.Format("{0}{1}{2}", this._root.getLanguageByCode(10070), this.maxusenums, this._root.getLanguageByCode(10069));
	}
	public void setMaxUseNums(int maxUseNums, int maxCanUseNumsPer, int type)
	{
		this.type = type;
		// Can only lower the limit set earlier, so it must be called after setInfo for the good's
		// count to apply.
		this.maxusenums = ((maxUseNums <= this.maxusenums) ? maxUseNums : this.maxusenums);
		this.Viewer.PropNums.text = string.Format("{0}{1}{2}", this._root.getLanguageByCode(10070), this.maxusenums, this._root.getLanguageByCode(10069));
		if (type == 1)
		{
			this.Viewer.PropTip.text = this._root.getLanguageByCode(11098);
		}
		else
		{
			this.Viewer.PropTip.text = string.Format(this._root.getLanguageByCode(11054), maxCanUseNumsPer);
		}
	}
	public void on_propnumchange_click(EventData e)
	{
		// The step comes from the button: -10, -1, +1 or +10. The lower bound is applied first and
		// the maximum second. For example, 45 + 10 with a maximum of 50 gives 50. When the maximum
		// is 0, the result is 0.
		int num = (int)e.Data;
		this.nowCount += num;
		if (this.nowCount < 1)
		{
			this.nowCount = 1;
		}
		if (this.maxusenums < this.nowCount)
		{
			this.nowCount = this.maxusenums;
		}
		this.Viewer.BuyPropNums.text = this.nowCount.ToString();
	}
	public void Destroy()
	{
	}
}
