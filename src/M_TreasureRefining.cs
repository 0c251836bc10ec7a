using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// Model for the refine screen: shows the current and next refine level, the two material costs and
/// the copper cost, and sends request 13-11.
/// </summary>
public class M_TreasureRefining : ModelBase
{
	public V_TreasureRefining Viewer;
	public C_TreasureRefining Controler;
	private Goods goodInfo;
	private List<Goods> consumeGoodList;
	private int markTag;
	/// <summary>
	/// Owned counts for the two material slots, handed to the drop-source pop-up when a material
	/// icon is clicked.
	/// </summary>
	private int[] consumeGoodCount = new int[2];
	public void init()
	{
		// The squad screen is hidden rather than deleted, and on_return_click re-adds it when
		// markTag is 4.
		this._root.MVCManagerInc.hide_control("C_Squad");
		EventCenter.instance().asyn_add(this, "Php_13_11");
		this.Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_return_click", new EventData(this, null)));
		this.Viewer.RefiningBtn.onClick.Add(new EventDelegate(this, "on_refining_click", new EventData(this, null)));
		for (int i = 0; i < this.Viewer.ConsumeGoodBtns.Length; i++)
		{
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
		// The refine level is capped at 10, checked here before sending as well as in setInfo.
		if (10 <= this.goodInfo.getForwardlevel())
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(1351));
			return;
		}
		JSONNode jSONNode = new JSONClass();
		jSONNode["code"] = "13-11";
		jSONNode["data"] = new JSONClass();
		jSONNode["data"]["user_item_id"] = this.goodInfo.getBackId();
		this._root.NetProxyInc.send_to_socket_php(jSONNode, true);
	}
	private void Php_13_11(EventData _v)
	{
		int asInt = (_v.Data as JSONNode)["code"].AsInt;
		if (asInt == 0)
		{
			JSONNode jSONNode = (_v.Data as JSONNode)["content"];
			this._root.BagDataInc.analyseArrayDatas(jSONNode["itemlist"].AsArray, false);
			this._root.RefreshPurse(jSONNode["purse"], false);
			// The item is looked up again by id after the bag update, because the old Goods object
			// still holds the level from before refining.
			this.setInfo(this._root.BagDataInc.getGoodsById(this.goodInfo.getId()), this.markTag);
			this.refreshUserInfo();
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(10065));
		}
	}
	public void setInfo(Goods good, int _markTag)
	{
		this.goodInfo = good;
		this.markTag = _markTag;
		JSONNode jSONNode = this._root.BagDataInc.HasRefine(good);
		// HasRefine returns null for items with no refine data; the screen shows a tip and closes
		// itself straight away.
		if (null == jSONNode)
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
			string text = (string)jSONNode["refinecopper"];
			string[][] array = StringUtil.str2Array(text);
			int forwardlevel2 = good.getForwardlevel();
			// Stone i lights up on the current side when i < level; the next side lights up to one
			// stone more. For example, level 3 lights current stones 0-2 and next stones 0-3.
			this.Viewer.NextRefineStones[0].color = Color.white;
			for (int i = 0; i < 10; i++)
			{
				if (i < forwardlevel2)
				{
					this.Viewer.CurRefineStones[i].color = Color.white;
					if (i < 9)
					{
						this.Viewer.NextRefineStones[i + 1].color = Color.white;
					}
				}
			}
			string text2 = (string)jSONNode["refineabilitydata"];
			if (string.Empty != text2)
			{
				string[][] array2 = StringUtil.str2Array(text2);
				string text3 = string.Empty;
				string text4 = string.Empty;
				for (int j = 0; j < array2.Length; j++)
				{
					// Values are hundredths, cut off by integer division: a value of 250 at level
					// 3 shows 7%, not 7.5%.
					text3 += string.Format("{0}:    {1}%\n", HeroUtil.getBounsNameByType(int.Parse(array2[j][0])), int.Parse(array2[j][1]) * forwardlevel2 / 100);
					text4 += string.Format("{0}:    {1}%\n", HeroUtil.getBounsNameByType(int.Parse(array2[j][0])), int.Parse(array2[j][1]) * (forwardlevel2 + 1) / 100);
				}
				this.Viewer.CurBouns.text = text3;
				this.Viewer.NextBouns.text = text4;
			}
			if (10 <= forwardlevel2)
			{
				this.Viewer.NextLevelIcon.SetActive(false);
				this.Viewer.ConsumeGoods.SetActive(false);
				this.Viewer.NextLevelProperty.SetActive(false);
				this.Viewer.NoNextLevelTips.SetActive(true);
				this.Viewer.RefineCost.text = "0";
			}
			else
			{
				string text5 = (string)jSONNode["refineconsume"];
				string[][] array3 = StringUtil.str2Array(text5);
				this.consumeGoodList = new List<Goods>();
				for (int k = 0; k < 2; k++)
				{
					int num = 0;
					// refineconsume holds two rows per level; rows level*2 and level*2+1 are the
					// two materials for the next step.
					int num2 = forwardlevel2 * 2 + k;
					List<Goods> goodsByItemId = this._root.BagDataInc.getGoodsByItemId(int.Parse(array3[num2][1]), true);
					num = goodsByItemId.Count;
					// An unused copy of the same item (no hero, not strengthened or refined) is
					// the treasure itself, so it is left out of the count of available material.
					if (good.getHeroId() == 0 && good.getStrengthlevel() == 0 && good.getForwardlevel() == 0 && int.Parse(array3[num2][1]) == good.getItemId())
					{
						num--;
					}
					int num3 = int.Parse(array3[num2][2]);
					Goods goods = new Goods();
					if (num <= 0)
					{
						goods = this._root.BagDataInc.LoadSampleById(array3[num2][1]);
						this.Viewer.RefineNeedNums[k].text = "[ff0000]" + 0 + "/" + num3;
					}
					else
					{
						goods = goodsByItemId[0];
						int num4;
						// Stackable materials count by stack size; others count one bag entry
						// each.
						if (goods.getCombineneeds() > 1)
						{
							num4 = goods.getCount();
						}
						else
						{
							num4 = num;
						}
						this.consumeGoodCount[k] = num4;
						if (num4 < num3)
						{
							this.Viewer.RefineNeedNums[k].text = "[ff0000]" + num4 + "/" + num3;
						}
						else
						{
							this.Viewer.RefineNeedNums[k].text = "[ffffff]" + num4 + "/" + num3;
						}
					}
					this.Viewer.ConsumeGoodIcons[k].spriteName = goods.getSmallIcon();
					this.Viewer.ConsumeGoodIconBgs1[k].spriteName = HeroUtil.getEquipIconBgSprite(goods.getColor());
					this.Viewer.ConsumeGoodIconBgs2[k].spriteName = HeroUtil.getIconBgByStar2(goods.getColor());
					this.consumeGoodList.Add(goods);
				}
				// The copper cost row is picked by the current refine level.
				this.Viewer.RefineCost.text = array[good.getForwardlevel()][1];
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
	private void on_ConsumeGoodBtns_click(EventData e)
	{
		int index = int.Parse(e.Name);
		Goods good = this.consumeGoodList[index];
		C_GoodPointDrop c_GoodPointDrop = new C_GoodPointDrop();
		this._root.MVCManagerInc.add_control("C_GoodPointDrop", c_GoodPointDrop);
		c_GoodPointDrop.Modeler.setInfo(good, this.consumeGoodCount[index]);
	}
}
