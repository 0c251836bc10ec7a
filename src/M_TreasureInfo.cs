/*
 * Shows the details of one treasure item and routes the player to the next screen. setInfo stores
 * the item and the entry type, then fills three parts in order: the header, the attribute and
 * refine panel, and the bonus list. The header and bonus list read the item's row in the
 * sg_treasure table, and the bonus list also reads sg_profit rows. The entry type stored by
 * setInfo controls which buttons show. It also decides what closing reopens, and it is passed on
 * when the strengthen or refine screen opens. Each navigation handler deletes this control after
 * acting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class M_TreasureInfo : ModelBase
{
	public C_TreasureInfo Controler;
	public V_TreasureInfo Viewer;
	/// <summary>
	/// The item shown. It is set by setInfo and read by every view builder and button handler, so
	/// setInfo must run before any button is clicked.
	/// </summary>
	private Goods m_good;
	/// <summary>
	/// Bonus rows instantiated by initAddView. They are kept so the next call can destroy them
	/// before building new ones.
	/// </summary>
	private List<GameObject> m_itemList;
	/// <summary>
	/// Raw profitdata string from the item's sg_treasure row. on_ShowTreasureAddBtn_click checks it
	/// to decide whether the bonus panel can open.
	/// </summary>
	private string profits;
	/// <summary>
	/// Entry type passed to setInfo, -1 by default. Values 2, 4 and 8 show the change and unequip
	/// buttons, and 9 hides strengthen and refine. Closing reopens the squad control for 2 and 8.
	/// </summary>
	private int m_comingType;
	/// <summary>
	/// Binds every button once. The background and close buttons share the same close handler.
	/// </summary>
	public void init()
	{
		this.Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
		this.Viewer.BgBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
		this.Viewer.ShowTreasureAttrBtn.onClick.Add(new EventDelegate(this, "on_ShowTreasureAttrBtn_click", new EventData(this, null)));
		this.Viewer.ShowTreasureAddBtn.onClick.Add(new EventDelegate(this, "on_ShowTreasureAddBtn_click", new EventData(this, null)));
		this.Viewer.StrengthBtn.onClick.Add(new EventDelegate(this, "on_StrengthBtn_click", new EventData(this, null)));
		this.Viewer.RefineBtn.onClick.Add(new EventDelegate(this, "on_RefineBtn_click", new EventData(this, null)));
		this.Viewer.ChangeBtn.onClick.Add(new EventDelegate(this, "on_ChangeBtn_click", new EventData(this, null)));
		this.Viewer.DischargeBtn.onClick.Add(new EventDelegate(this, "on_DischargeBtn_click", new EventData(this, null)));
		this.m_itemList = new List<GameObject>();
	}
	public void Destroy()
	{
	}
	/// <summary>
	/// Rebuilds the whole screen for a new item. The three builders share only m_good and
	/// m_comingType, so they can run in any order after both fields are set.
	/// </summary>
	public void setInfo(Goods good, int type = -1)
	{
		this.m_good = good;
		this.m_comingType = type;
		this.initBaseView();
		this.initAttrView();
		this.initAddView();
	}
	private void initBaseView()
	{
		int color = this.m_good.getColor();
		// For these entry types, the change and unequip buttons appear and the bonus tab button
		// moves to x = -153.8. Its y and z stay the same.
		if (this.m_comingType == 2 || this.m_comingType == 4 || this.m_comingType == 8)
		{
			this.Viewer.ChangeBtn.gameObject.SetActive(true);
			this.Viewer.DischargeBtn.gameObject.SetActive(true);
			Vector3 localPosition = this.Viewer.ShowTreasureAddBtn.transform.localPosition;
			this.Viewer.ShowTreasureAddBtn.transform.localPosition = new Vector3(-153.8f, localPosition.y, localPosition.z);
		}
		else if (this.m_comingType == 9)
		{
			this.Viewer.StrengthBtn.gameObject.SetActive(false);
			this.Viewer.RefineBtn.gameObject.SetActive(false);
		}
		this.Viewer.Name.text = this._root.getTextColorByStars(color) + this.m_good.getName();
		this.Viewer.Icon.spriteName = this.m_good.getSmallIcon();
		this.Viewer.IconBgs[0].spriteName = HeroUtil.getIconBgByStar(color);
		this.Viewer.IconBgs[1].spriteName = HeroUtil.getIconBgByStar(color);
		this.Viewer.Level.text = this.m_good.getStrengthlevel().ToString();
		this.Viewer.Quality.text = this.m_good.getQuality().ToString();
		// When the second bonus string is empty, HeroUtil computes it from the item, and the text
		// is read again afterwards.
		if (this.m_good.getBouns2() == string.Empty)
		{
			HeroUtil.calculate_equip_bouns(this.m_good);
		}
		this.Viewer.CurrentBouns.text = this.m_good.getBouns2();
	}
	private void initAttrView()
	{
		int stars = this.m_good.getStars();
		// Only items of 5 stars or more show a refine level and refine attributes. Lower items
		// hide that block and move the description up to y = -3.
		if (stars >= 5)
		{
			int forwardlevel = this.m_good.getForwardlevel();
			JSONNode data = this._root.getData("sg_treasure", this.m_good.getItemId().ToString());
			// Stays 0 when the table row has no maxrefinelevel, so the label reads for example "2
			// / 0".
			int maxLevel = 0;
			if (data["maxrefinelevel"] != string.Empty)
			{
				maxLevel = data["maxrefinelevel"].AsInt;
			}
			this.Viewer.RefineLevel.text = forwardlevel.ToString() + " / " + maxLevel.ToString();
			string abilityData = data["refineabilitydata"];
			if (string.Empty != abilityData)
			{
				string[][] abilityRows = StringUtil.str2Array(abilityData);
				this.Viewer.RefineAttr.text = this.getRefineAttr(abilityRows, forwardlevel);
			}
			else
			{
				this.Viewer.RefineAttr.text = "[b5b5b5]" + this._root.getLanguageByCode(10434);
			}
		}
		else
		{
			this.Viewer.RefineObj.SetActive(false);
			this.Viewer.RefineAttr.text = "[b5b5b5]" + this._root.getLanguageByCode(10434);
			Vector3 localPosition = this.Viewer.DescObj.localPosition;
			this.Viewer.DescObj.localPosition = new Vector3(localPosition.x, -3f, 0f);
		}
		this.Viewer.Desc.text = this.m_good.getIntro();
	}
	/// <summary>
	/// Builds one line per row of the parsed table string. Column 0 is the bonus type and column 1
	/// is the per-level amount, multiplied by the level. For percent types the amount is in
	/// hundredths: 150 at level 4 gives 1.5 * 4 = "6%". Other types stay whole numbers: 20 at level
	/// 4 gives "80".
	/// </summary>
	private string getRefineAttr(string[][] attrStr, int level)
	{
		string attrText = string.Empty;
		string lineFormat = "{0}:+{1}[-]\n";
		float percent = 0f;
		for (int i = 0; i < attrStr.Length; i++)
		{
			string arg;
			if (HeroUtil.isPercentAttr(attrStr[i][0]))
			{
				percent = (float)int.Parse(attrStr[i][1]) * 0.01f;
				arg = percent * (float)level + "%";
			}
			else
			{
				arg = (int.Parse(attrStr[i][1]) * level).ToString();
			}
			attrText += string.Format(lineFormat, HeroUtil.getBounsNameByType(int.Parse(attrStr[i][0])), arg);
		}
		return attrText;
	}
	private void initAddView()
	{
		// Clears the rows from any earlier setInfo so they do not pile up in the grid.
		this.destroyGoodList();
		JSONNode data = this._root.getData("sg_treasure", this.m_good.getItemId().ToString());
		this.profits = data["profitdata"];
		if (string.Empty != this.profits)
		{
			// Each row gives column 0, passed to heroService.LoadSampleById, and column 1, the key
			// of an sg_profit row.
			string[][] array = StringUtil.str2Array(this.profits);
			int num = array.Length;
			for (int i = 0; i < num; i++)
			{
				JSONNode data2 = this._root.getData("sg_profit", array[i][1]);
				// A row appears only when its switch value is at most the root's VersionControl.
				if (data2["switch"].AsInt <= this._root.VersionControl)
				{
					Transform transform = UnityEngine.Object.Instantiate(this.Viewer.TreasureJiBanItemTrsf) as Transform;
					transform.parent = this.Viewer.Grid.transform;
					transform.localPosition = Vector3.zero;
					transform.localScale = Vector3.one;
					this.m_itemList.Add(transform.gameObject);
					TreasureJibanItem component = transform.GetComponent<TreasureJibanItem>();
					// A row whose first column is "1" still gets an item in the grid, but that
					// item's init is not called.
					if (!"1".Equals(array[i][0]))
					{
						component.init(data2, this._root.heroService.LoadSampleById(array[i][0]), this._root);
					}
				}
			}
		}
		// The grid is laid out by the coroutine 0.1 s later, after the new rows have been parented
		// to it.
		base.StartCoroutine("resetPosition");
	}
	private IEnumerator resetPosition()
	{
		yield return new WaitForSeconds(0.1f);
		this.Viewer.Grid.Reposition();
		this.Viewer.ScrollView.ResetPosition();
		yield break;
	}
	private void destroyGoodList()
	{
		foreach (GameObject current in this.m_itemList)
		{
			UnityEngine.Object.Destroy(current);
		}
		this.m_itemList.Clear();
	}
	private void on_CloseBtn_click()
	{
		// Entry types 2 and 8 re-add the squad control on close. The checkNextNode event is sent
		// for every type.
		if (this.m_comingType == 2 || this.m_comingType == 8)
		{
			this._root.MVCManagerInc.add_control("C_Squad", new C_Squad());
		}
		EventCenter.instance().asyn_send(this, "checkNextNode", null);
		this._root.MVCManagerInc.del_control("C_TreasureInfo");
	}
	private void on_ShowTreasureAttrBtn_click()
	{
		this.Viewer.AttrPanelObj.SetActive(true);
		this.Viewer.AddPanelObj.SetActive(false);
	}
	private void on_ShowTreasureAddBtn_click()
	{
		// An item with no profitdata shows a tip instead of switching to the bonus panel.
		if (this.profits != string.Empty)
		{
			this.Viewer.AttrPanelObj.SetActive(false);
			this.Viewer.AddPanelObj.SetActive(true);
		}
		else
		{
			SceneConfig.instance().show_systemTips(this._root.getLanguageByCode(2702));
		}
	}
	/// <summary>
	/// The new screen gets the same item and entry type, so its return button can route back
	/// correctly.
	/// </summary>
	private void on_StrengthBtn_click()
	{
		C_TreasureStrength c_TreasureStrength = new C_TreasureStrength();
		this._root.MVCManagerInc.add_control("C_TreasureStrength", c_TreasureStrength);
		c_TreasureStrength.Modeler.setInfo(this.m_good, this.m_comingType);
		this._root.MVCManagerInc.del_control("C_TreasureInfo");
	}
	private void on_RefineBtn_click()
	{
		C_TreasureRefining c_TreasureRefining = new C_TreasureRefining();
		this._root.MVCManagerInc.add_control("C_TreasureRefining", c_TreasureRefining);
		c_TreasureRefining.Modeler.setInfo(this.m_good, this.m_comingType);
		this._root.MVCManagerInc.del_control("C_TreasureInfo");
	}
	private void on_ChangeBtn_click()
	{
		(this._root.MVCManagerInc.get_model("C_Squad") as M_Squad).initChangeEquip(this.m_good.getCategory() + 4);
		this._root.MVCManagerInc.del_control("C_TreasureInfo");
	}
	private void on_DischargeBtn_click()
	{
		(this._root.MVCManagerInc.get_model("C_Squad") as M_Squad).onEquipPutDown(this.m_good.getBackId());
		this._root.MVCManagerInc.del_control("C_TreasureInfo");
	}
}
