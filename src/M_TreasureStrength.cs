/*
 * Runs the treasure strengthen screen. The player picks up to five other treasures, chosen by hand
 * through a chooser control or automatically, as material. refreshSelectTreasures fills the slots
 * and previews the experience and copper. The strengthen button sends a 13-10 request with the
 * chosen server ids. When the reply arrives, the bag, heroes and purse are updated, the item is
 * fetched again, and a card animation runs. After Viewer.CardTimeInvoke seconds, a level-up
 * animation shows the levels gained. While the animation flag is set, every button handler returns
 * at once.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class M_TreasureStrength : ModelBase
{
	public V_TreasureStrength Viewer;
	public C_TreasureStrength Controler;
	private Goods goodInfo;
	private int markTag;
	/// <summary>
	/// Server ids of the chosen material treasures, at most five from the auto fill. Slot index i
	/// shows autoIds[i].
	/// </summary>
	private List<string> autoIds;
	/// <summary>
	/// Chooser control made on the first add click and reused until it reports back.
	/// onStrengthGoodsChooseReturn then deletes it and clears this field.
	/// </summary>
	private C_StrengthChoose strengthchoose;
	/// <summary>
	/// Strengthen level just before the last request. It is compared with the new level to count
	/// the levels gained.
	/// </summary>
	private int latestLevel;
	/// <summary>
	/// Number of treasures sent in the last request. It sets the card animation count.
	/// </summary>
	private int cardNum;
	/// <summary>
	/// True from the card animation start until SuccessAnimation ends. It blocks input during that
	/// time.
	/// </summary>
	private bool animationBoo;
	public void init()
	{
		this.autoIds = new List<string>();
		this._root.MVCManagerInc.hide_control("C_Squad");
		EventCenter.instance().asyn_add(this, "Php_13_10");
		this.Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_return_click", new EventData(this, null)));
		this.Viewer.StrengthBtn.onClick.Add(new EventDelegate(this, "on_strength_click", new EventData(this, null)));
		this.Viewer.AutoAddBtn.onClick.Add(new EventDelegate(this, "on_autoAdd_click", new EventData(this, null)));
		for (int i = 0; i < 5; i++)
		{
			// All five add buttons open the same chooser. Only the icon buttons carry their slot
			// index.
			this.Viewer.AddGoodsBtn[i].onClick.Add(new EventDelegate(this, "on_cardAddGood_click", new EventData(this, null)));
			this.Viewer.GoodsIconBtn[i].onClick.Add(new EventDelegate(this, "on_goodIcon_click", new EventData(this, i.ToString())));
		}
	}
	private void on_cardAddGood_click()
	{
		if (this.animationBoo)
		{
			return;
		}
		if (this.strengthchoose == null)
		{
			this.strengthchoose = new C_StrengthChoose();
			this._root.MVCManagerInc.add_control("strengthchoose", this.strengthchoose);
		}
		// The chooser gets the item's server id, the current selection and the value 2.
		this.strengthchoose.Modeler.initData(this.goodInfo.getBackId(), this.autoIds, 2);
	}
	private void on_goodIcon_click(EventData e)
	{
		if (this.animationBoo)
		{
			return;
		}
		for (int i = 0; i < 5; i++)
		{
			if (e.Name == i.ToString())
			{
				// Removes the material at the clicked slot. The later materials move down one slot
				// when the icons are drawn again.
				this.autoIds.RemoveAt(i);
				this.refreshSelectTreasures();
				return;
			}
		}
	}
	private void on_return_click()
	{
		if (this.animationBoo)
		{
			return;
		}
		// Mark 8 reopens the treasure info screen for the same item, and mark 4 reopens the squad.
		// Any other mark shows the bag model again.
		if (this.markTag == 8)
		{
			C_TreasureInfo c_TreasureInfo = new C_TreasureInfo();
			this._root.MVCManagerInc.add_control("C_TreasureInfo", c_TreasureInfo);
			c_TreasureInfo.Modeler.setInfo(this.goodInfo, this.markTag);
		}
		else if (this.markTag == 4)
		{
			this._root.MVCManagerInc.add_control("C_Squad", null);
		}
		else
		{
			(this._root.MVCManagerInc.get_model("C_Bag") as M_Bag).Show();
		}
		this._root.MVCManagerInc.del_control("C_TreasureStrength");
	}
	private void on_autoAdd_click()
	{
		if (this.animationBoo)
		{
			return;
		}
		this.autoIds.Clear();
		this.refreshSelectTreasures();
		// Takes the treasures that can be used as material, sorted by HeroUtil with option 1. Only
		// the first five are kept.
		List<Goods> list = HeroUtil.goodsListSort(this._root.BagDataInc.getStrengthAddedTreasure(this.goodInfo.getBackId(), true), 1);
		if (null != list)
		{
			for (int len = list.Count, i = 0; i < len; i++)
			{
				if (i < 5)
				{
					this.autoIds.Add(list[i].getBackId());
				}
				else
				{
					break;
				}
			}
			this.refreshSelectTreasures();
		}
		else
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10067));
		}
	}
	private void on_strength_click()
	{
		if (this.animationBoo)
		{
			return;
		}
		// Recorded before the empty check, so a rejected click still updates latestLevel.
		this.latestLevel = this.goodInfo.getStrengthlevel();
		JSONNode request = new JSONClass();
		request["code"] = "13-10";
		request["data"] = new JSONClass();
		request["data"]["user_item_id"] = this.goodInfo.getBackId();
		JSONArray itemIds = new JSONArray();
		int count = this.autoIds.Count;
		if (count == 0)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10068));
			return;
		}
		for (int i = 0; i < count; i++)
		{
			itemIds[i] = this.autoIds[i];
		}
		// The selection is cleared before sending. cardNum keeps its size for the animation.
		this.cardNum = count;
		this.autoIds.Clear();
		this.refreshSelectTreasures();
		request["data"]["user_item_ids"] = itemIds;
		this._root.NetProxyInc.send_to_socket_php(request, true);
	}
	public void Php_13_10(EventData _v)
	{
		int code = (_v.Data as JSONNode)["code"].AsInt;
		if (code == 0)
		{
			JSONNode content = (_v.Data as JSONNode)["content"];
			this._root.BagDataInc.analyseArrayDatas(content["itemlist"].AsArray, false);
			this._root.heroService.updateHeroList(content);
			this._root.RefreshPurse(content["purse"], false);
			this.autoIds.Clear();
			this.refreshSelectTreasures();
			this.goodInfo = this._root.BagDataInc.getGoodsById(this.goodInfo.getId());
			this.StrengthSuccessAnimation();
		}
	}
	public void onStrengthGoodsChooseReturn(List<string> selectids)
	{
		this.autoIds.Clear();
		// Takes over the chooser's list object itself, not a copy.
		this.autoIds = selectids;
		this.refreshSelectTreasures();
		this._root.MVCManagerInc.del_control("strengthchoose");
		this.strengthchoose = null;
	}
	public void setInfo(Goods good, int _markTag)
	{
		this.goodInfo = good;
		this.markTag = _markTag;
		this.Viewer.Icon.spriteName = this.goodInfo.getSmallIcon();
		int color = good.getColor();
		this.Viewer.IconBg.spriteName = HeroUtil.getIconBgByStar(color);
		this.Viewer.Name.text = this._root.getTextColorByStars(color) + good.getName();
		this.Viewer.Quality.text = good.getQuality().ToString();
		this.Viewer.StrengthLv.text = "+" + good.getStrengthlevel();
		this.Viewer.CurBouns.text = good.getBouns();
		this.Viewer.NextBounds.text = HeroUtil.calculate_treasure_nextLvAttr(good, "[00ff00]");
		JSONNode uInfoInc = this._root.UserInfo;
		this.Viewer.UserLevel.text = uInfoInc["level"];
		this.Viewer.UserName.text = uInfoInc["nickname"];
		this.Viewer.UserVip.text = uInfoInc["vip"];
		this.Viewer.UserCoin.text = uInfoInc["copper"];
		this.Viewer.UserGold.text = uInfoInc["gold"];
		this.refreshStrengthBar(0);
	}
	private void refreshStrengthBar(int _cost)
	{
		// The experience needed comes from the sg_levelup column "lv" + (level + 1). For example,
		// level 4 reads "lv5".
		JSONNode data = this._root.getData("sg_levelup", this.goodInfo.getLevelupId());
		if (null != data)
		{
			int needExp = data["lv" + (this.goodInfo.getStrengthlevel() + 1).ToString()].AsInt;
			int strengthexp = this.goodInfo.getStrengthexp();
			// Preview bar width on a 165-pixel scale, capped at 165. For example, 100 exp plus 200
			// chosen exp with 600 needed gives 300 * 165 / 600 = 82.
			int width = (strengthexp + _cost) * 165 / needExp;
			if (165 < width)
			{
				this.Viewer.NextExpBar.width = 165;
			}
			else
			{
				this.Viewer.NextExpBar.width = width;
			}
			this.Viewer.CurExpBar.width = strengthexp * 165 / needExp;
		}
	}
	private void refreshSelectTreasures()
	{
		int count = this.autoIds.Count;
		int exp = 0;
		for (int i = 0; i < 5; i++)
		{
			if (i < count)
			{
				Goods goodsById = this._root.BagDataInc.getGoodsById(int.Parse(this.autoIds[i]));
				this.Viewer.AddGoodsIcons[i].gameObject.SetActive(true);
				this.Viewer.AddGoodsIcons[i].spriteName = goodsById.getSmallIcon();
				this.Viewer.GoodsIconBg[i].spriteName = HeroUtil.getEquipIconBgSprite(goodsById.getColor());
				// Each material adds its sell exp plus its own strengthen exp. Copper cost is 15
				// per point. For example, 100+0 and 50+30 give exp 180 and cost 2700.
				exp += goodsById.getSellexp() + goodsById.getStrengthexps();
			}
			else
			{
				this.Viewer.AddGoodsIcons[i].gameObject.SetActive(false);
			}
		}
		this.Viewer.CostCoin.text = (exp * 15).ToString();
		this.Viewer.GetExp.text = exp.ToString();
		this.refreshStrengthBar(exp);
	}
	private void StrengthSuccessAnimation()
	{
		if (this.animationBoo)
		{
			return;
		}
		this.animationBoo = true;
		Transform transform = UnityEngine.Object.Instantiate(this.Viewer.CardAnimator) as Transform;
		transform.parent = this.Viewer.SuccessPanleObj;
		StrengthCombineAnimation component = transform.GetComponent<StrengthCombineAnimation>();
		transform.localPosition = new Vector3(0f, -40f, 0f);
		transform.localScale = Vector3.one;
		component.init(this.cardNum);
		// SuccessAnimation runs after the viewer's CardTimeInvoke delay. It clears the animation
		// flag.
		base.Invoke("SuccessAnimation", this.Viewer.CardTimeInvoke);
	}
	private void SuccessAnimation()
	{
		int strengthlevel = this.goodInfo.getStrengthlevel();
		// No level gained: the screen is only redrawn. Otherwise the success effect gets the
		// number of levels gained and a flag for gains above one.
		if (strengthlevel == this.latestLevel)
		{
			this.setInfo(this.goodInfo, this.markTag);
			this.animationBoo = false;
			return;
		}
		Transform transform = UnityEngine.Object.Instantiate(this.Viewer.SuccessAnimator) as Transform;
		transform.parent = this.Viewer.SuccessPanleObj;
		transform.localPosition = Vector3.zero;
		transform.localScale = Vector3.one;
		EquipStrengthSuccess component = transform.GetComponent<EquipStrengthSuccess>();
		component.init(strengthlevel - this.latestLevel, 1 < strengthlevel - this.latestLevel);
		this.latestLevel = strengthlevel;
		this.setInfo(this.goodInfo, this.markTag);
		this.animationBoo = false;
	}
	public void Destroy()
	{
		EventCenter.instance().remove(this, "Php_13_10");
	}
}
