/*
 * Drives the equipment wash screen, which rerolls an item's bonus attributes. setInfo fills the
 * view from one bag item: if any of its wash rows has a positive third column, it shows the
 * pending results with Replace and Cancel; otherwise it shows the current values next to caps from
 * the "sg_equipwash" table row that matches the item's strength level. A wash request "13-5"
 * carries the item id, the toggle mode and the batch count, and its reply handler redraws the
 * pending results. Replace or confirmed Cancel sends "13-6", whose reply reruns setInfo. backId,
 * markTag, washType and btnType are shared across these calls.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using SimpleJSON;

public class M_EquipWash : ModelBase
{
	public C_EquipWash Controler;
	public V_EquipWash Viewer;

	/// <summary>
	/// Item id sent as user_item_id in every request; it is also parsed as an int to look up the
	/// Goods again after each reply.
	/// </summary>
	string backId;
	/// <summary>
	/// Which screen opened this one: on close, 2 reopens C_Squad, 1 reopens C_EquipBag and
	/// C_PeopleInfo, and any other value reopens nothing.
	/// </summary>
	int markTag;
	string parentName;
	/// <summary>
	/// Wash mode "1" to "3", taken from the toggle index. It stays null until on_change_click first
	/// runs and is sent as "mode".
	/// </summary>
	string washType;
	/// <summary>
	/// Localized label per attribute type id. Only ids 1, 4, 5, 9, 29 and 30 exist, which is why
	/// refreshUnWashStatus filters rows to exactly these ids before indexing.
	/// </summary>
	Dictionary<int, string> washNames;
	/// <summary>
	/// Maps the same six type ids to the column of the config row that holds that attribute's cap,
	/// shown in the third text column.
	/// </summary>
	Dictionary<int, string> washMaxKeys;

	/// <summary>
	/// Batch count of the last wash button pressed. intiBtnMenu keeps only the matching button
	/// visible beside Replace and Cancel.
	/// </summary>
	string btnType = "1";
	
	public void init()
	{
		washNames = new Dictionary<int, string>();
		washNames.Add(1, _root.getLanguageByCode(10105));	//气血
		washNames.Add(4, _root.getLanguageByCode(10106));	//防御
		washNames.Add(5, _root.getLanguageByCode(10107));	//魔防
		washNames.Add(9, _root.getLanguageByCode(10111));	//攻击
		washNames.Add(29, _root.getLanguageByCode(10555));	//最终伤害加成
		washNames.Add(30, _root.getLanguageByCode(10556));	//最终伤害减免

		washMaxKeys = new Dictionary<int, string>();
		washMaxKeys.Add(1, "HPLimit");
		washMaxKeys.Add(4, "DefLimit");
		washMaxKeys.Add(5, "MagDefLimit");
		washMaxKeys.Add(9, "AtkLimit");
		washMaxKeys.Add(29, "FinDMGLimit");
		washMaxKeys.Add(30, "FinReDMGLimit");

        // Handlers are registered by method name; Destroy removes these same two names, so each
        // init needs a matching Destroy.
        EventCenter.instance().asyn_add(this, "Php_13_5");
		EventCenter.instance().asyn_add(this, "Php_13_6");
		
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this, null)));
        // The EventData name carries the batch count ("1", "5" or "10"), which on_wash_click reads
        // back through e.Name.
        Viewer.WashBtn.onClick.Add(new EventDelegate(this, "on_wash_click", new EventData(this, "1")));
		Viewer.WashBtn5.onClick.Add(new EventDelegate(this, "on_wash_click", new EventData(this, "5")));
		Viewer.WashBtn10.onClick.Add(new EventDelegate(this, "on_wash_click", new EventData(this, "10")));
		Viewer.CancelBtn.onClick.Add(new EventDelegate(this, "on_cancel_click", new EventData(this, null)));
		Viewer.ReplaceBtn.onClick.Add(new EventDelegate(this, "on_replace_click", new EventData(this, null)));

		// Only the first three toggles are wired, and index i becomes mode i+1.
		for (int i = 0; i < 3; i++)
		{
			Viewer.ToggleArr[i].onChange.Add(new EventDelegate(this, "on_change_click", null));
		}
	}
	
	public void on_close_click(EventData e)
	{
		if (markTag == 2)
		{
			_root.MVCManagerInc.add_control("C_Squad", null);
		}
		else if (markTag == 1)
		{
			_root.MVCManagerInc.add_control("C_EquipBag", null);
			_root.MVCManagerInc.add_control("C_PeopleInfo", null);
		}
		_root.MVCManagerInc.del_control("C_EquipWash");
	}

	public void on_change_click(EventData e)
	{
		// There is no break, so if several toggles are on the last one wins; if none are on,
		// washType keeps its old value. For example, only index 2 on gives "3".
		for (int i = 0; i < 3; i++)
		{
			if (Viewer.ToggleArr[i].value)
			{
				washType = (i + 1).ToString();
			}
		}
	}

    void on_wash_click(EventData e)
	{
		JSONNode sendObj = new JSONClass();
		sendObj["code"] = "13-5";
		sendObj["data"] = new JSONClass();
		sendObj["data"]["user_item_id"] = backId;
		sendObj["data"]["mode"] = washType;
        // btnType is stored before sending, so Php_13_5 lays out the buttons for the count that
        // produced the reply.
        btnType = e.Name;
		sendObj["data"]["count"] = btnType;
		_root.NetProxyInc.send_to_socket_php(sendObj);
	}

	void on_replace_click()
	{
        JSONNode sendObj = new JSONClass();
        sendObj["code"] = "13-6";
        sendObj["data"] = new JSONClass();
        sendObj["data"]["user_item_id"] = backId;
        // Action "1" keeps the pending wash results; cancelRefine sends the same request with "0".
        sendObj["data"]["action"] = "1";
        _root.NetProxyInc.send_to_socket_php(sendObj);
	}

	void on_cancel_click()
	{
		// The confirmation panel is parented under the NGUI root with unit scale and zero
		// position. The server request happens only through its confirm callback.
		Transform tTF = GameObject.Instantiate(Viewer.TipsPanel) as Transform;
        tTF.parent = SceneConfig.instance().NGUIRoot;
        tTF.localScale = new Vector3(1, 1, 1);
        tTF.localPosition = new Vector3(0, 0, 0);
		TipPanel tTP = tTF.GetComponent<TipPanel>();
		tTP.confirm = cancelRefine;
		tTP.init(_root.getLanguageByCode(10059), _root.getLanguageByCode(10557));
	}

	void cancelRefine()
	{
        JSONNode sendObj = new JSONClass();
        sendObj["code"] = "13-6";
        sendObj["data"] = new JSONClass();
        sendObj["data"]["user_item_id"] = backId;
        sendObj["data"]["action"] = "0";
        _root.NetProxyInc.send_to_socket_php(sendObj);
	}

	public void setInfo(Goods good, int _markTag)
	{
		// These two values are kept for later requests, reply handlers and closing.
		backId = good.getBackId();
		markTag = _markTag;

		int color = good.getColor();
		Viewer.Name.text = _root.getTextColorByStars(color) + good.getName();
		Viewer.StrengthLv.text = good.getStrengthlevel().ToString();
        Viewer.IconBg.spriteName = HeroUtil.getIconBgByStar(color);
        Viewer.Icon.spriteName = good.getSmallIcon();
		refreshUserInfo();

		bool isBuckled = false;
		string washdata = good.getWashdata();

		// A null or empty string takes the else branch, which shows base values with no arrows.
		if (null != washdata && string.Empty != washdata)
		{
			string[][] arrdata = StringUtil.str2Array(good.getWashdata());
			for (int i = 0; i < arrdata.Length; i++)
			{
				// Column 2 of each wash row decides the mode; one positive value anywhere is
				// enough. A non-numeric entry makes int.Parse throw.
				if (int.Parse(arrdata[i][2]) > 0)
				{
					isBuckled = true;
				}
			}

			if (isBuckled)		//出现可洗练属性
			{
				// The string rows are copied into a JSONArray so that refreshWashData takes saved
				// data in the same shape as the server's "washdata".
				JSONArray tArr = new JSONArray();
				foreach (string[] arr in arrdata)
				{
					JSONArray tArr1 = new JSONArray();
					foreach (string item in arr)
					{
						tArr1.Add(item);
					}
					tArr.Add(tArr1);
				}
				refreshWashData(tArr);
			}
			else
			{
				//用未洗练数据填充
				int tStrengthLv = good.getStrengthlevel();
				string washId = good.getWash_id().ToString();
				// Picks the first row whose MinLevel..MaxLevel contains the strength level; with
				// rows 1-10 and 11-20, level 15 picks the second. If none matches, washnode is the
				// last row; if there are no rows, it stays null.
				JSONArray washArr = _root.getAllDatas("sg_equipwash", "Washid", washId);
				JSONNode washnode = null;
				foreach (JSONNode pN in washArr)
				{
					washnode = pN;
					if (pN["MinLevel"].AsInt <= tStrengthLv && tStrengthLv <= pN["MaxLevel"].AsInt)
					{
						break;
					}
				}
				refreshUnWashStatus(good, tStrengthLv, washnode);				
			}
		}
		else	//无洗练数据
		{
			// No wash data means no deltas, so the first four arrows are hidden.
			for (int i = 0; i < 4; i++)
			{
				Viewer.Arrows[i].gameObject.SetActive(false);
			}
			int tStrengthLv1 = good.getStrengthlevel();
			string washId1 = good.getWash_id().ToString();
			JSONArray washArr1 = _root.getAllDatas("sg_equipwash", "Washid", washId1);
			JSONNode washnode1 = null;
			foreach (JSONNode pN in washArr1)
			{
				washnode1 = pN;
				if (pN["MinLevel"].AsInt <= tStrengthLv1 && tStrengthLv1 <= pN["MaxLevel"].AsInt)
				{
					break;
				}
			}
			if (null != washnode1)
			{
				refreshUnWashStatus(good, tStrengthLv1, washnode1);	
			}
		}
		// isBuckled is also false when wash data exists but has no positive column 2, which shows
		// the three wash buttons.
		intiBtnMenu(btnType, isBuckled);
	}

	/// <summary>
	/// Returns column 1 + column 2 × 0.01 × strength level, truncated to int, for the first row
	/// whose type matches. For base 100, growth 50 and level 4 this is 100 + 2 = 102. It returns -1
	/// when the type has no row.
	/// </summary>
	int getBaseBouns(string[][] abilitydata, int strengthLv, int type)
	{
		int tC = -1;
		foreach (string[] pN in abilitydata)
		{
			if (type == int.Parse(pN[0]))
			{
				tC = (int)(int.Parse(pN[1])+int.Parse(pN[2])*0.01f*strengthLv);
				break;
			}
		}
		return tC;
	}

	/// <summary>
	/// Draws three row-aligned columns (name, base value, "+bonus / cap") with one line per
	/// attribute. Rows come from wash data when present, else from ability data.
	/// </summary>
	void refreshUnWashStatus(Goods good, int strengthLv, JSONNode washnode)
	{
		int i = 0;
		for (i = 0; i < 4; i++)
		{
			Viewer.Arrows[i].gameObject.SetActive(false);
		}


		string[][] usearrdata;
		bool isBuckled = false;
		// A null or empty wash-data string falls through to the ability data.
		if (!string.IsNullOrEmpty(good.getWashdata()))		//创建了洗练数据
		{
			usearrdata = StringUtil.str2Array(good.getWashdata());
			isBuckled = true;
		}
		else 
		{
			usearrdata = StringUtil.str2Array(good.getAbilitydata());
		}

		// Base values always come from ability data, even when the rows come from wash data.
		string[][] basearrdata = StringUtil.str2Array(good.getAbilitydata());

		StringBuilder tSB1 = new StringBuilder();
		StringBuilder tSB2 = new StringBuilder();
		StringBuilder tSB3 = new StringBuilder();
		foreach (string[] arr in usearrdata)
		{
			// Rows with other type ids are skipped, since washNames and washMaxKeys have no entry
			// for them.
			if (int.Parse(arr[0]) == 1 || int.Parse(arr[0]) == 4 || int.Parse(arr[0]) == 5 || int.Parse(arr[0]) == 9
			|| int.Parse(arr[0]) == 29 || int.Parse(arr[0]) == 30)
			{
				if (isBuckled)
				{
					int bouns = getBaseBouns(basearrdata, strengthLv, int.Parse(arr[0]));
					// A wash attribute missing from ability data is shown with a red name and a
					// blank base value.
					if (bouns == -1)
					{
						tSB1.Append(string.Format("[ff0000]{0}:\n", washNames[int.Parse(arr[0])]));
						tSB2.Append("  \n");
					}
					else 
					{
						tSB1.Append(string.Format("[ffff00]{0}:\n", washNames[int.Parse(arr[0])]));
						tSB2.Append(string.Format("{0}\n", bouns));
					}

					// Column 1 of the wash row is the bonus; the cap is read from the config row's
					// column named by washMaxKeys.
					tSB3.Append(string.Format("(+{0}    [ff0000]{1}{2}[ffffff])\n", int.Parse(arr[1]), 
						_root.getLanguageByCode(10616), washnode[washMaxKeys[int.Parse(arr[0])]].AsInt));
				}
				else 
				{
					tSB1.Append(string.Format("[ffff00]{0}:\n", washNames[int.Parse(arr[0])]));
					// Unlike getBaseBouns this is not truncated, so base 100, growth 25 and level
					// 3 shows 100.75.
					float tTemp = int.Parse(arr[1]) + int.Parse(arr[2]) * 0.01f * strengthLv;
					tSB2.Append(string.Format("{0}\n", tTemp));
					tSB3.Append(string.Format("(+{0}    [ff0000]{1}{2}[ffffff])\n", 0, 
						_root.getLanguageByCode(10616), washnode[washMaxKeys[int.Parse(arr[0])]].AsInt));
				}
			}
		}
		Viewer.WashDes.text = tSB1.ToString();
		Viewer.WashDes2.text = tSB2.ToString();
		Viewer.WashDes3.text = tSB3.ToString();
	}

	void refreshUserInfo()
	{
		// Only the first stack of item 60007 is counted.
		List<Goods> tGoods = _root.BagDataInc.getGoodsByItemId(60007);
		if (tGoods.Count > 0)
		{
			Viewer.WashStoneNum.text = string.Format("X{0}", tGoods[0].getCount());
		}
		else
		{
			Viewer.WashStoneNum.text = "X 0";
		}

		Viewer.RoleName.text = (string)_root.UserInfo["nickname"];
		Viewer.RoleLevel.text = (string)_root.UserInfo["level"];
		Viewer.VipLevel.text = (string)_root.UserInfo["vip"];
		Viewer.Coin.text = StringUtil.copperTranslate(_root.UserInfo["copper"].Value);
		Viewer.Gold.text = (string)_root.UserInfo["gold"];
	}
	
	void Php_13_6(EventData _v)
	{
		// Non-zero codes are ignored. On success the bag is refreshed first, so setInfo reads the
		// item's updated wash data.
		int code = (_v.Data as JSONNode)["code"].AsInt;
		if (0 == code)
		{
			JSONNode contentNode = (_v.Data as JSONNode)["content"];
			_root.BagDataInc.analyseArrayDatas(contentNode["itemlist"] as JSONArray, false);
			setInfo(_root.BagDataInc.getGoodsById(int.Parse(this.backId)), this.markTag);
		}
	}

	void Php_13_5(EventData _v)
    {
		// On success this updates the bag, the purse and the header labels, draws the returned
		// results, and forces the Replace/Cancel layout with the last count.
		int code = (_v.Data as JSONNode)["code"].AsInt;
		if (0 == code)
		{
			JSONNode contentNode = (_v.Data as JSONNode)["content"];
			_root.BagDataInc.analyseArrayDatas(contentNode["itemlist"] as JSONArray, false);
			_root.RefreshPurse(contentNode["purse"], false);
			refreshUserInfo();
			refreshWashData(contentNode["washdata"].AsArray);
			intiBtnMenu(btnType, true);

            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10146));
		}
	}

	/// <summary>
	/// Each row is [type, wash value, change]. A null array leaves the labels unchanged.
	/// </summary>
	void refreshWashData(JSONArray arrData)
	{
		StringBuilder tSB1 = new StringBuilder();
		StringBuilder tSB2 = new StringBuilder();
		StringBuilder tSB3 = new StringBuilder();

		if (null != arrData) 
		{
			Goods good = _root.BagDataInc.getGoodsById(int.Parse(backId));
			string abilitydata = good.getAbilitydata();
			string[][] basearrdata = StringUtil.str2Array(abilitydata);
			int iLength = basearrdata.Length;
			int strengthLv = good.getStrengthlevel();

			int i = 0;
			for (i = 0; i < 4; i++)
			{
				Viewer.Arrows[i].gameObject.SetActive(false);
			}
			// The arrow index follows the row index, so row i's change marks Arrows[i].
			i = 0;
			foreach (JSONArray data in arrData)
			{
				int bouns = getBaseBouns(basearrdata, strengthLv, data[0].AsInt);
				if (bouns == -1)
				{
					tSB1.Append(string.Format("[ff0000]{0}:\n", HeroUtil.getBounsNameByType(data[0].AsInt)));
					tSB2.Append("  \n");
				}
				else 
				{
					tSB1.Append(string.Format("[ffff00]{0}:\n", HeroUtil.getBounsNameByType(data[0].AsInt)));
					tSB2.Append(string.Format("{0}\n", bouns));
				}

				// The colour tags are NGUI markup; white resets the colour after each coloured
				// value.
				tSB3.Append(string.Format("[ffffff](+{0}        ", data[1].AsInt));

				// For example, [9, 120, -15] prints "+120" and a red -15 with a "down" arrow; a
				// zero change is green with no arrow.
				if (data[2].AsInt < 0)
				{
					tSB3.Append(string.Format("[ff0000]{0}[ffffff])\n", data[2].AsInt));
                    Viewer.Arrows[i].gameObject.SetActive(true);
                    Viewer.Arrows[i].spriteName = "down";
				}
				else if (data[2].AsInt > 0)
				{
					tSB3.Append(string.Format("[00ff00]{0}[ffffff])\n", data[2].AsInt));
                    Viewer.Arrows[i].gameObject.SetActive(true);
                    Viewer.Arrows[i].spriteName = "up";
				}
				else 
				{
					tSB3.Append(string.Format("[00ff00]{0}[ffffff])\n", data[2].AsInt));
				}
				i++;
			}

			Viewer.WashDes.text = tSB1.ToString();
			Viewer.WashDes2.text = tSB2.ToString();
			Viewer.WashDes3.text = tSB3.ToString();
		}
	}

	/// <summary>
	/// With replace true, all three wash buttons are hidden and only the one matching btnType is
	/// shown at x 0; an unknown value shows none. Otherwise all three are placed at x -200, 0 and
	/// 200.
	/// </summary>
	void intiBtnMenu(string btnType, bool replace)
	{
		if (replace)
		{
			Viewer.CancelBtn.gameObject.SetActive(true);
			Viewer.ReplaceBtn.gameObject.SetActive(true);
			Viewer.WashBtn.gameObject.SetActive(false);
			Viewer.WashBtn5.gameObject.SetActive(false);
			Viewer.WashBtn10.gameObject.SetActive(false);

			switch (btnType)
			{
				case "1":
					Viewer.WashBtn.gameObject.SetActive(true);
					Viewer.WashBtn.transform.localPosition = new Vector3(0, -265, 0);
				break;
				case "5":
					Viewer.WashBtn5.gameObject.SetActive(true);
					Viewer.WashBtn5.transform.localPosition = new Vector3(0, -265, 0);
				break;
				case "10":
					Viewer.WashBtn10.gameObject.SetActive(true);
					Viewer.WashBtn10.transform.localPosition = new Vector3(0, -265, 0);
				break;
			}
		}
		else 
		{
			Viewer.CancelBtn.gameObject.SetActive(false);
			Viewer.ReplaceBtn.gameObject.SetActive(false);
			Viewer.WashBtn.gameObject.SetActive(true);
			Viewer.WashBtn5.gameObject.SetActive(true);
			Viewer.WashBtn10.gameObject.SetActive(true);
			Viewer.WashBtn.transform.localPosition = new Vector3(-200, -265, 0);
			Viewer.WashBtn5.transform.localPosition = new Vector3(0,-265, 0);
			Viewer.WashBtn10.transform.localPosition = new Vector3(200, -265, 0);
		}
	}
	
	/// <summary>
	/// Undoes the listeners added in init and releases the screen's texture.
	/// </summary>
	public void Destroy()
	{
		EventCenter.instance().remove(this, "Php_13_5");
		EventCenter.instance().remove(this, "Php_13_6");
		SceneConfig.instance().ReleaseTexture("EquipWash");
	}
}
