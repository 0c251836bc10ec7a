/*
 * Runs the point detail popup with three difficulty rows. setInfo fills the name, cost and icon,
 * works out each row's remaining fights, then unlocks, grays out or hides rows by the pass count,
 * and shrinks the panel for hidden rows and a missing drop list. The fight, sweep, reset and close
 * buttons forward to C_CopyPoint through MVCManagerInc. resetIndex and todayresetnums carry the
 * chosen row and the used reset counts into the reset dialog, so setInfo or refresh_reset must run
 * before a reset is shown.
 */
using UnityEngine;

public class M_PointDifficult : ModelBase
{
	public V_PointDifficult Viewer;
	public C_PointDifficult Controler;
	private SimpleJSON.JSONArray todayresetnums;
	private int remainResetNum;
	/// <summary>
	/// Fights left per difficulty, maxfight minus the day's count; the click handlers read it to
	/// choose between fighting and the reset dialog.
	/// </summary>
	private int[] leftTimes = new int[3];

	public void init()
	{
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this, null)));

		for (int i = 0; i < Viewer.Fight.Length; i++)
		{
			// Each fight button carries its row index both as the name string, which
			// on_fight_click parses, and as data, which is forwarded to C_CopyPoint.
			Viewer.Fight[i].onClick.Add(new EventDelegate(this, "on_fight_click", new EventData(this, i.ToString(), i)));
			Viewer.MupFight[i].onClick.Add(new EventDelegate(this, "on_tenfight_click", new EventData(this, null, i)));
		}

		for (int i = 0; i < Viewer.ResetBtns.Length; i++)
		{
			Viewer.ResetBtns[i].onClick.Add(new EventDelegate(this, "on_ResetBtns_click", new EventData(this, i.ToString())));
		}
		
		Viewer.ConfirmResetBtn.onClick.Add(new EventDelegate(this, "on_ConfirmResetBtn_click", new EventData(this, null)));
		Viewer.CancelResetBtn.onClick.Add(new EventDelegate(this, "on_CancelResetBtn_click", new EventData(this, null)));
		Viewer.LineupBtn.onClick.Add(new EventDelegate(this, "on_LineupBtn_click", new EventData(this, null)));
		Viewer.BgBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this, null)));
	}
	
		private string resetIndex = string.Empty;

		private float[] copperRatio = new float[] {0.5f, 0.8f, 1};
	public void setInfo(SimpleJSON.JSONNode info, int multime)
	{
		Viewer.Name.text = (string)info["name"];
		Viewer.CostPhy.text = (string)info["physical0"];
		Viewer.Icon.spriteName = (string)info["headicon"];

		int maxfight = info["maxfight"].AsInt;
		
		// setTodayNums pads the counts to three entries, so a missing or short todaynums counts as
		// zero fights for the absent rows.
		SimpleJSON.JSONArray todayNums = setTodayNums(info["todaynums"] as SimpleJSON.JSONArray);
		for (int i = 0; i < todayNums.Count; i++)
		{
			leftTimes[i] = maxfight - todayNums[i].AsInt;
			Viewer.TodayNums[i].text = leftTimes[i] + "/" + maxfight;
		}

		if (maxfight == 5)
		{
			Viewer.IconBg.spriteName = "props_6";

			Viewer.Icon.transform.localPosition = Vector3.zero;
			Viewer.Icon.width = 120;
			Viewer.Icon.height = 120;
			
			Viewer.BossTag.gameObject.SetActive(true);
			
			Viewer.StarsObj.localPosition = new Vector3(-173, -91.71f, 0);
		}
		else if (maxfight == 10)
		{
			Viewer.IconBg.spriteName = "props_5";
			Viewer.Icon.transform.localPosition = Vector3.zero;
			Viewer.BossTag.gameObject.SetActive(true);
			Viewer.StarsObj.localPosition = new Vector3(-173, -91.71f, 0);
		}
		else
		{
			Viewer.IconBg.spriteName = "props_3";
		}

		string maxfightstr = _root.getLanguageByCode(10003);
		int passTime = info["passtimes"].AsArray.Count;
		int notpass = 0;
		todayresetnums = info["todayresetnums"] as SimpleJSON.JSONArray;
		int level = _root.UserInfo["level"].AsInt;
		// passtimes counts cleared difficulties. Rows below that count are cleared and show a
		// max-fights label, plus a reset button in place of the sweep button once out of fights.
		// The row equal to the count is playable without sweep. Rows above it are grayed, with
		// their fight collider turned off.
		for (int i = 0; i < 3; i++)
		{
			if (info["winstar" + i].AsInt == 1)
			{
				Viewer.Stars[i].gameObject.SetActive(true);
				
				if (passTime > i)
				{
					Viewer.Stars[i].color = Color.white;
					if (leftTimes[i] <= 0)
					{
						Viewer.MupFight[i].gameObject.SetActive(false);
						Viewer.ResetBtns[i].gameObject.SetActive(true);
					}

					// The label shows the fights left, capped at 10.
					Viewer.Maxfights[i].text = maxfightstr.Replace("$X$", Mathf.Min(leftTimes[i], 10).ToString());
				}
				else if (passTime < i)
				{
					Viewer.TodayNums[i].color = Color.gray;
					Viewer.Gray[i].ChangeGrey();
					(Viewer.Fight[i].transform.GetComponent("BoxCollider") as BoxCollider).enabled = false;
					Viewer.MupFight[i].gameObject.SetActive(false);
				}
				else
				{
					Viewer.MupFight[i].gameObject.SetActive(false);
				}
				
				// Copper grows by 50 for each level above 1 and is scaled by row; at level 3 the
				// middle row shows 480 * 0.8 = 384.
				Viewer.Coppers[i].text = ((380 + 50 * (level - 1)) * copperRatio[i]).ToString();
				Viewer.Souls[i].text = (string)info["soul" + i];
			}
			else
			{
				// Rows without a winstar flag are hidden and counted, so the layout below shrinks
				// by one row for each.
				notpass++;
				Viewer.Stars[i].gameObject.SetActive(false);
				Viewer.DiffObjs[i].gameObject.SetActive(false);
			}
		}
			
		int nodropInfoHeight = 0;
		string dropinfolist = (string)info["dropinfo"];
		if (dropinfolist == string.Empty)
		{
			nodropInfoHeight = 180;
			Viewer.DropObj.gameObject.SetActive(false);

			if (maxfight == 10)
			{
				Viewer.HeadIconObj.localPosition = new Vector3(-154, 9, 0);
				Viewer.StarsObj.localPosition = new Vector3(-173, -80, 0);
			}
		}
		else
		{
			setDropInfo(dropinfolist);
		}
		
		// Each hidden row removes 122 units and an empty drop list removes 180. With one hidden
		// row and no drops, the background is 854 - 302 = 552 and the top sits at 285 - 151 = 134,
		// using integer division.
		Viewer.BgObj.height = 854 - (nodropInfoHeight + notpass * 122);
		Viewer.TopObj.localPosition = new Vector3(0, 285 - (nodropInfoHeight + notpass * 122) / 2, 0);
		Viewer.DropObj.localPosition = new Vector3(0, 100 - notpass * 61, 0);
		Viewer.DiffBgObj.height = 372 - notpass * 122;
		Viewer.DiffBgObj.transform.localPosition = new Vector3(0, 16 + nodropInfoHeight / 2 - notpass * 61, 0);
		
		setFirstPassPlayer(info["firstpass"] as SimpleJSON.JSONArray);
	}

	private void setFirstPassPlayer(SimpleJSON.JSONArray jsonArray)
	{
		// Each first-pass entry's difficulty must be 0 to 2 to index the row arrays; its nickname
		// replaces the placeholder for that row.
		if( jsonArray != null && jsonArray.Count > 0)
		{		int diff = -1;
			foreach(SimpleJSON.JSONNode obj in jsonArray)
			{
				diff = obj["difficulty"].AsInt;
				Viewer.FirstPasseNone[diff].SetActive(false);
				Viewer.FirstPassPlayerNames[diff].gameObject.SetActive(true);
				Viewer.FirstPassPlayerNames[diff].text = obj["userinfo"]["nickname"].Value;
			}
		}
	}
	
	private void setDropInfo(string dropinfo) 
	{
		// The drop string holds '#'-separated groups, and the group at _root.VersionControl is
		// used. In each comma-separated entry, the text before '|' is the item id, and ids with no
		// item info are skipped.
		string firstStr = dropinfo.Split('#')[_root.VersionControl];
		string[] itemarr = firstStr.Split(new char[] { ',' });
		int itemlen = itemarr.Length;
		
		Transform grid = Viewer.RewardGrid.transform;
		
		for (int i = 0; i < itemlen; i++) 
		{
			var itemInfo = _root.BagDataInc.getItemInfoById(itemarr[i].Split("|"[0])[0]);
			if (itemInfo != null)
			{
				int stars = itemInfo["stars"].AsInt;
				string iconBgSprite = HeroUtil.getEquipIconBgSprite(stars);

				Transform item = Instantiate(Viewer.RewardMC) as Transform;
				item.name = "icon";
				item.parent = grid;
				item.localPosition = Vector3.zero;
				item.localScale = Vector3.one;

				C_CommonIcon Controler = new C_CommonIcon();
				Controler.Build(item.gameObject, this.transform);
				Controler.Modeler.setUIInfo(3, itemInfo["color"].AsInt, (string)itemInfo["icon1"],
				                            iconBgSprite, stars, (string)itemInfo["name"], string.Empty, itemInfo);
			}
		}
		
		Viewer.RewardGrid.Reposition();
	}
	
	/// <summary>
	/// Recomputes fights left after a reset. On cleared rows that have fights again, it brings back
	/// the sweep button and hides the reset one. It does not gray or hide rows.
	/// </summary>
	public void refresh_reset(SimpleJSON.JSONNode info)
	{
		int passTime = info["passtimes"].AsArray.Count;
		int maxfight = info["maxfight"].AsInt;
		
		SimpleJSON.JSONArray todayNums = setTodayNums(info["todaynums"] as SimpleJSON.JSONArray);
		todayresetnums = info["todayresetnums"] as SimpleJSON.JSONArray;
		for (int i = 0; i < todayNums.Count; i++)
		{
			leftTimes[i] = maxfight - todayNums[i].AsInt;
			Viewer.TodayNums[i].text = leftTimes[i] + "/" + maxfight;
		}

		string maxfightstr = _root.getLanguageByCode(10003);
		for (int i = 0; i < 3; i++)
		{
			if (info["winstar" + i].AsInt == 1)
			{
				if (passTime > i)
				{
					Viewer.Maxfights[i].text = maxfightstr.Replace("$X$", Mathf.Min(leftTimes[i], 10).ToString());
					
					if (leftTimes[i] > 0)
					{
						Viewer.MupFight[i].gameObject.SetActive(true);
						Viewer.ResetBtns[i].gameObject.SetActive(false);
					}
				}
			}
		}
	}
	
	private void resetViewData(SimpleJSON.JSONArray resetNum)
	{
		// The VIP entry's pointreset value is split on '|': part 0 is the reset allowance, part 1
		// the base cost, and part 2 is added to the cost once todayresetnums shows a reset for
		// this row. resetIndex must already hold a row index.
		SimpleJSON.JSONNode viplevel = _root.getData("sg_vip", _root.UserInfo["vip"].Value);
		string[] resetInfo = viplevel["pointreset"].Value.Split("|"[0]); 
		
		int resetDiamondNum = int.Parse(resetInfo[1]);
		if (resetNum[int.Parse(resetIndex)].AsInt > 0)
		{
			resetDiamondNum += int.Parse(resetInfo[2]);
		}
		
		Viewer.ResetCost.text = resetDiamondNum + string.Empty;
		
		// Remaining resets are the allowance minus this row's used count; an allowance of 3 with 1
		// used leaves 2, and on_ConfirmResetBtn_click refuses at 0 or below.
		remainResetNum = int.Parse(resetInfo[0]) - resetNum[int.Parse(resetIndex)].AsInt;
		Viewer.ResetNum.text = remainResetNum + string.Empty;
	}
	
	private SimpleJSON.JSONArray setTodayNums(SimpleJSON.JSONArray todayNums)
	{
		// Starts with three "0" entries and overwrites them in order with todayNums; a null input
		// leaves all three at zero.
		SimpleJSON.JSONArray newfightNums = new SimpleJSON.JSONArray();
		newfightNums[0] = "0";
		newfightNums[1] = "0";
		newfightNums[2] = "0";

		for (int i = 0; todayNums != null && i < todayNums.Count; i++)
		{
			if (todayNums != null)
			{
				newfightNums[i] = todayNums[i];
			}
		}

		return newfightNums;
	}

	public void on_close_click(EventData e)
	{
		_root.MVCManagerInc.send("C_CopyPoint", "closePointDiff", resetIndex);
	}

	public void on_CancelResetBtn_click(EventData e)
	{
			Viewer.ResetObj.SetActive(false);
	}

	public void on_ResetBtns_click(EventData e)
	{
		resetIndex = e.Name;

		show_reset();
	}

	public void on_ConfirmResetBtn_click(EventData e)
	{
		// Reads remainResetNum from the last resetViewData; the dialog stays open when the reset
		// is refused.
		if (remainResetNum <= 0)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(3350));
			return;
		}
		
		_root.MVCManagerInc.send("C_CopyPoint", "resetFightCount", resetIndex);

		Viewer.ResetObj.SetActive(false);
	}

	private void show_reset()
	{
		var kbList = _root.BagDataInc.getGoodsByItemId(60014);

		resetViewData(todayresetnums);

		Viewer.ResetObj.SetActive(true);
	}

	public void on_fight_click(EventData e)
	{
		int index = int.Parse(e.Name);

		// With no fights left, the click opens the reset dialog for that row instead of sending
		// battleOnce.
		if (leftTimes[index] <= 0)
		{
			resetIndex = index.ToString();
			show_reset();
		}
		else
		{
			_root.MVCManagerInc.send("C_CopyPoint", "battleOnce", e.Data);
		}
	}
		
		public void on_tenfight_click(EventData e)
		{
				// Sweeping is gated by the CopySweep unlock level; below that level, a tip
				// formatted with the level is shown instead.
				int levelNeed = StringUtil.getModelNeedLevelById(ModelLevel.CopySweep);
				if (_root.UserInfo["level"].AsInt >= levelNeed)
				{
						_root.MVCManagerInc.send("C_CopyPoint", "battleMultiple", e.Data);
				}
				else
				{
						string tip = string.Format(_root.getLanguageByCode(10561), levelNeed);
						SceneConfig.instance().show_systemTips(tip);
				}
		}
		
		private void on_LineupBtn_click()
		{
			C_LineUp controler = new C_LineUp();
			_root.MVCManagerInc.add_control("C_LineUp", controler);
			controler.Modeler.setCopyBg();
		}
}
