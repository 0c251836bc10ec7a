/*
 * Runs the treasure refine screen. setInfo reads the item's refine data to show its current and
 * next refine level, stones, bonuses, the two materials and the copper cost. init hides the squad
 * control and subscribes to the Php_13_11 reply. The refine button sends a 13-11 request for the
 * item. A successful reply updates the bag and purse, fetches the item again by id and runs
 * setInfo again with the same mark. Destroy removes the subscription and frees the textures loaded
 * under the TreasureRefining group.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class M_TreasureRefining : ModelBase
{
	public V_TreasureRefining Viewer;
	public C_TreasureRefining Controler;
	private Goods goodInfo;
	/// <summary>
	/// The two material goods shown, in slot order. It is rebuilt on each setInfo below refine
	/// level 10, and the material buttons index into it.
	/// </summary>
	private List<Goods> consumeGoodList;
	/// <summary>
	/// Where the screen was opened from. 4 returns to the squad, 3 opens the bag with bagType 11,
	/// and other values just close.
	/// </summary>
	private int markTag;
	/// <summary>
	/// Owned amount per material slot. It is passed to the drop screen when a material icon is
	/// clicked.
	/// </summary>
	private int[] consumeGoodCount = new int[2];
	public void init()
	{
		this._root.MVCManagerInc.hide_control("C_Squad");
		EventCenter.instance().asyn_add(this, "Php_13_11");
		this.Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_return_click", new EventData(this, null)));
		this.Viewer.RefiningBtn.onClick.Add(new EventDelegate(this, "on_refining_click", new EventData(this, null)));
		for (int i = 0; i < this.Viewer.ConsumeGoodBtns.Length; i++)
		{
			// Each material button's EventData name carries its slot index as text.
			// on_ConsumeGoodBtns_click parses it back into a number.
			this.Viewer.ConsumeGoodBtns[i].onClick.Add(new EventDelegate(this, "on_ConsumeGoodBtns_click", new EventData(this, i.ToString())));
		}
		this.refreshUserInfo();
	}
	private void on_return_click()
	{
		if (this.markTag == 4)
		{
			this._root.MVCManagerInc.add_control("C_Squad", null);
		}
		else if (this.markTag == 3)
		{
			BagParam.bagType = 11;
			this._root.MVCManagerInc.add_control_json(this._root.MVCConfig["Bag"]);
		}
		this._root.MVCManagerInc.del_control("C_TreasureRefining");
	}
	private void on_refining_click()
	{
		// Refine level 10 is the top. At 10 or more a tip shows and no request is sent.
		if (10 <= this.goodInfo.getForwardlevel())
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(1351));
			return;
		}
		JSONNode request = new JSONClass();
		request["code"] = "13-11";
		request["data"] = new JSONClass();
		request["data"]["user_item_id"] = this.goodInfo.getBackId();
		this._root.NetProxyInc.send_to_socket_php(request, true);
	}
	/// <summary>
	/// Replies with a non-zero code are ignored. On success the item is fetched again from the
	/// refreshed bag, so setInfo shows its new refine level.
	/// </summary>
	private void Php_13_11(EventData _v)
	{
		int code = (_v.Data as JSONNode)["code"].AsInt;
		if (code == 0)
		{
			JSONNode content = (_v.Data as JSONNode)["content"];
			this._root.BagDataInc.analyseArrayDatas(content["itemlist"].AsArray, false);
			this._root.RefreshPurse(content["purse"], false);
			this.setInfo(this._root.BagDataInc.getGoodsById(this.goodInfo.getId()), this.markTag);
			this.refreshUserInfo();
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10065));
		}
	}
	public void setInfo(Goods good, int _markTag)
	{
		this.goodInfo = good;
		this.markTag = _markTag;
		JSONNode refineData = this._root.BagDataInc.HasRefine(good);
		// No refine data for this item: a tip shows and the return handler closes this screen.
		if (null == refineData)
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10066));
			this.on_return_click();
		}
		else
		{
			this.Viewer.CurIcon.mainTexture = SceneConfig.instance().LoadTexture("Treasure/" + good.getBigIcon(), "TreasureRefining");
			this.Viewer.NextIcon.mainTexture = SceneConfig.instance().LoadTexture("Treasure/" + good.getBigIcon(), "TreasureRefining");
			int color = good.getColor();
			this.Viewer.CurIconBg.color = HeroUtil.getTextColorBgStar2(color);
			this.Viewer.NextIconBg.color = HeroUtil.getTextColorBgStar2(color);
			int forwardlevel = good.getForwardlevel();
			this.Viewer.CurName.text = this._root.getTextColorByStars(color) + good.getName();
			this.Viewer.CurName2.text = this._root.getTextColorByStars(color) + good.getName();
			this.Viewer.CurQuality.text = good.getQuality().ToString();
			this.Viewer.CurRefineLv.text = "+" + forwardlevel;
			this.Viewer.NextName.text = this._root.getTextColorByStars(color) + good.getName();
			this.Viewer.NextName2.text = this._root.getTextColorByStars(color) + good.getName();
			this.Viewer.NextQuality.text = good.getQuality().ToString();
			this.Viewer.NextRefineLv.text = "+" + (forwardlevel + 1);
			string refineCopper = (string)refineData["refinecopper"];
			string[][] copperRows = StringUtil.str2Array(refineCopper);
			this.Viewer.NextRefineStones[0].color = Color.white;
			// There are ten stone slots. Current stones 0 to level-1 light up, and next stones 0
			// to level light up. For example, level 3 lights current 0-2 and next 0-3. The i < 9
			// check keeps i + 1 within the ten next slots.
			for (int i = 0; i < 10; i++)
			{
				if (i < forwardlevel)
				{
					this.Viewer.CurRefineStones[i].color = Color.white;
					if (i < 9)
					{
						this.Viewer.NextRefineStones[i + 1].color = Color.white;
					}
				}
			}
			string abilityData = (string)refineData["refineabilitydata"];
			if (string.Empty != abilityData)
			{
				string[][] abilityRows = StringUtil.str2Array(abilityData);
				string curBouns = string.Empty;
				string nextBouns = string.Empty;
				for (int j = 0; j < abilityRows.Length; j++)
				{
					// Bonus per row is the column 1 value times the level, divided by 100 in
					// integer math. For example, 150 at level 3 gives 450 / 100 = 4.
					curBouns += string.Format("{0}:    {1}%\n", HeroUtil.getBounsNameByType(int.Parse(abilityRows[j][0])), int.Parse(abilityRows[j][1]) * forwardlevel / 100);
					nextBouns += string.Format("{0}:    {1}%\n", HeroUtil.getBounsNameByType(int.Parse(abilityRows[j][0])), int.Parse(abilityRows[j][1]) * (forwardlevel + 1) / 100);
				}
				this.Viewer.CurBouns.text = curBouns;
				this.Viewer.NextBouns.text = nextBouns;
			}
			if (10 <= forwardlevel)
			{
				this.Viewer.NextLevelIcon.SetActive(false);
				this.Viewer.ConsumeGoods.SetActive(false);
				this.Viewer.NextLevelProperty.SetActive(false);
				this.Viewer.NoNextLevelTips.SetActive(true);
				this.Viewer.RefineCost.text = "0";
			}
			else
			{
				string consumeData = (string)refineData["refineconsume"];
				string[][] consumeRows = StringUtil.str2Array(consumeData);
				this.consumeGoodList = new List<Goods>();
				// Two material rows exist per refine level, at rows level*2 and level*2+1. At
				// level 3, for example, these are rows 6 and 7. Column 1 is the item id and column
				// 2 is the amount needed.
				for (int k = 0; k < 2; k++)
				{
					int ownedCount = 0;
					int row = forwardlevel * 2 + k;
					List<Goods> goodsByItemId = this._root.BagDataInc.getGoodsByItemId(int.Parse(consumeRows[row][1]), true);
					ownedCount = goodsByItemId.Count;
					// When the item being refined is itself an unused copy of the needed material
					// (no hero, not strengthened, not refined), it is taken out of the owned
					// count.
					if (good.getHeroId() == 0 && good.getStrengthlevel() == 0 && good.getForwardlevel() == 0 && int.Parse(consumeRows[row][1]) == good.getItemId())
					{
						ownedCount--;
					}
					int needCount = int.Parse(consumeRows[row][2]);
					Goods goods = new Goods();
					// With none owned, a sample good supplies the icon and the label reads 0 in
					// red.
					if (ownedCount <= 0)
					{
						goods = this._root.BagDataInc.LoadSampleById(consumeRows[row][1]);
						this.Viewer.RefineNeedNums[k].text = "[ff0000]" + 0 + "/" + needCount;
					}
					else
					{
						goods = goodsByItemId[0];
						int haveCount;
						// For items that stack (combineneeds > 1), the first stack's count is
						// used. Otherwise the number of separate goods is used.
						if (goods.getCombineneeds() > 1)
						{
							haveCount = goods.getCount();
						}
						else
						{
							haveCount = ownedCount;
						}
						this.consumeGoodCount[k] = haveCount;
						if (haveCount < needCount)
						{
							this.Viewer.RefineNeedNums[k].text = "[ff0000]" + haveCount + "/" + needCount;
						}
						else
						{
							this.Viewer.RefineNeedNums[k].text = "[ffffff]" + haveCount + "/" + needCount;
						}
					}
					this.Viewer.ConsumeGoodIcons[k].spriteName = goods.getSmallIcon();
					this.Viewer.ConsumeGoodIconBgs1[k].spriteName = HeroUtil.getEquipIconBgSprite(goods.getColor());
					this.Viewer.ConsumeGoodIconBgs2[k].spriteName = HeroUtil.getIconBgByStar2(goods.getColor());
					this.consumeGoodList.Add(goods);
				}
				// Copper cost is column 1 of the copper row at the current refine level.
				this.Viewer.RefineCost.text = copperRows[good.getForwardlevel()][1];
			}
		}
	}
	private void refreshUserInfo()
	{
		this.Viewer.Fight.text = this._root.UserInfo["strength"].Value;
		this.Viewer.Coin.text = StringUtil.copperTranslate(this._root.UserInfo["copper"].Value);
		this.Viewer.Gold.text = this._root.UserInfo["gold"];
	}
	public void Destroy()
	{
		EventCenter.instance().remove(this, "Php_13_11");
		SceneConfig.instance().ReleaseTexture("TreasureRefining");
	}
	/// <summary>
	/// Opens the item drop screen for the clicked material. consumeGoodList is only filled below
	/// level 10, so this relies on setInfo having built it.
	/// </summary>
	private void on_ConsumeGoodBtns_click(EventData e)
	{
		int index = int.Parse(e.Name);
		Goods good = this.consumeGoodList[index];
		C_GoodPointDrop c_GoodPointDrop = new C_GoodPointDrop();
		this._root.MVCManagerInc.add_control("C_GoodPointDrop", c_GoodPointDrop);
		c_GoodPointDrop.Modeler.setInfo(good, this.consumeGoodCount[index]);
	}
}
