/*
 * Model for one recharge row. init hooks up the claim button. setItemInfo fills the labels, stores
 * the row index as the claim index, sets the button state and builds the reward icons.
 * setRewardData parses a comma-separated list of pipe-separated reward fields. It reuses icon
 * controllers from earlier calls and creates only the missing ones. A lone reward whose goods type
 * is 15 is shown as a gift instead, and the gift's own rewards fill a separate grid.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class M_SingleRechargeItem : ModelBase
{

	public C_SingleRechargeItem Controler = null;
	public V_SingleRechargeItem Viewer = null;

	/// <summary>
	/// Set from the row's "candraw" value on each setItemInfo call.
	/// </summary>
	private bool CanDraw = false;
	/// <summary>
	/// Icon controllers persist across calls, so later refreshes update them in place instead of
	/// creating duplicates.
	/// </summary>
	List<C_CommonIcon> iconList;
	private bool isInit = false;
	/// <summary>
	/// Holds the row's list index as text, not a value from the row data.
	/// </summary>
	private string ActvitityId = string.Empty;

	public M_SingleRechargeItem ()
	{
	}

	public void init()
	{
		// The click is delivered to on_GerReward_Click with an EventData that wraps this model.
		Viewer.RewardBtn.onClick.Add(new EventDelegate(this,"on_GerReward_Click",new EventData(this)));
		iconList = new List<C_CommonIcon> ();
	}

	/// <summary>
	/// Sends 38-23 with type "2" and this row's index, the code M_SingleRecharge listens for to
	/// refresh rows and show rewards.
	/// </summary>
	public void on_GerReward_Click(EventData e){
		JSONNode jsobj = new JSONClass ();
		jsobj ["code"] = new JSONData ("38-23");
		jsobj ["data"] ["type"] = new JSONData ( "2");
		jsobj ["data"] ["index"] = new JSONData(ActvitityId + string.Empty);
		_root.NetProxyInc.send_to_socket_php (jsobj, true);
	}

	public void setItemInfo(JSONNode ItemInfo, int Index)
	{
		Viewer.ActivityTitle.text = ItemInfo ["name"];

		Viewer.ActivityDes.text = ItemInfo ["name"] + "(" + ItemInfo ["current"] + "/" + ItemInfo ["target"] + ")";
		// starttime and endtime must be numeric strings, because long.Parse throws on anything
		// else.
		Viewer.ActivityTime.text = DateTimeUtil.time_to_string_e8_short(long.Parse(ItemInfo["starttime"])) + "~" + DateTimeUtil.time_to_string_e8_short(long.Parse(ItemInfo["endtime"]));
		Viewer.IconSprite.spriteName = ItemInfo ["icoin"].Value;
		Viewer.IconSprite.gameObject.SetActive (true);
		// For example, Index 2 becomes "2" and is later sent as the claim index.
		ActvitityId = Index + string.Empty;
		
		CanDraw = ItemInfo["candraw"].AsBool;
		// Both status and candraw are read as booleans before the button state is chosen.
		setButtonStatus(ItemInfo["status"].AsBool, CanDraw);
		
		// While isInit is false, each call rebuilds the icons from rewarddata.
		if(!isInit)
		{
			setRewardData(ItemInfo["rewarddata"]);
		}
	}

	/// <summary>
	/// Three cases are handled. Both true enables the button with text 10480. Both false greys it
	/// out, disables it and shows FinishTip. Status false with Draw true greys and disables it with
	/// text 11116. Status true with Draw false matches no branch, so the button keeps its earlier
	/// state.
	/// </summary>
	public void setButtonStatus(bool Status, bool Draw)
	{
		if (Status && Draw) 
		{
			Viewer.RewardBtnColor.ResetColor();
			Viewer.RewardBtnCollider.enabled = true;
			Viewer.RewardBtnTips.text = _root.getLanguageByCode(10480);
			
			Viewer.FinishTip.gameObject.SetActive(false);
		} 
		else if (!Status && !Draw)
		{
			Viewer.RewardBtnColor.ChangeGrey();
			Viewer.RewardBtnCollider.enabled = false;
			
			Viewer.RewardBtnTips.text = _root.getLanguageByCode(10202);
			Viewer.FinishTip.gameObject.SetActive(true);
		}
		else if (!Status && Draw)
		{
			Viewer.RewardBtnColor.ChangeGrey();
			Viewer.RewardBtnCollider.enabled = false;
			Viewer.RewardBtnTips.text = _root.getLanguageByCode(11116);
			Viewer.FinishTip.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Entries are separated by commas and fields by pipes: "1|100|5,2|300|1" gives two entries,
	/// the second splitting into "2", "300" and "1".
	/// </summary>
	public void setRewardData(string RewardData)
	{
		string[] Rewards = RewardData.Split (',');
		int ArrLen = Rewards.Length;
		// num stays null unless the gift branch runs, and only then are icon counts overridden.
		var num = null as string;
		Transform bg = Viewer.IconGrid.transform;
		// The gift check runs only when exactly one entry is present.
		if (ArrLen == 1) {
						string[] reward = Rewards [0].Split ('|');
						// For "2|300|4", the first field is not "1", so goods "300" is looked up
						// and, if found with type 15, num becomes "4".
						if (reward [0] != "1") {
								Goods godds = _root.BagDataInc.LoadSampleById (reward [1]);
								if (godds != null && godds.getType () == 15) {
										num = reward [2];
										C_CommonIcon ctl = new C_CommonIcon ();
										ctl.Build (Viewer.GiftTrsf.gameObject, this.transform);
										ctl.Modeler.setRewardInfo (Rewards [0]);
										// From here the icons go into GiftGrid, the normal scroll
										// view is hidden and the gift panel is shown.
										bg = Viewer.GiftGrid.transform;
										Viewer.ScrollView.gameObject.SetActive (false);
										Viewer.SelectGiftObj.SetActive (true);
										// Rewards is replaced by the gift's own reward list, so
										// the loop below draws its contents, each with count num.
										Rewards = godds.getRewardData ().Split (',');
										ArrLen = Rewards.Length;
								}
						}
		}

		
		// Up to IconLen entries reuse existing icons; any further entries create new ones.
		int IconLen = iconList.Count;

		for (int Length = 0; Length < ArrLen; Length++) {
			
			if(Length < IconLen)
			{
				iconList[Length].Modeler.setRewardInfo(Rewards[Length]);
				if(num != null)
				{
					iconList[Length].Modeler.ChangeNum(num);
				}
			}
			else
			{
				Transform obj = Instantiate(Viewer.CommonIconTrsf) as Transform;
				obj.parent = bg;
				obj.localPosition = Vector3.zero;
				// New icons are drawn at 80 percent size with a zero z scale.
				obj.localScale = new Vector3(0.8f, 0.8f, 0f);
				
				C_CommonIcon IconControl = new C_CommonIcon();
				IconControl.Build(obj.gameObject, this.transform);
				IconControl.Modeler.setRewardInfo(Rewards[Length]);

				if(num != null)
				{
					IconControl.Modeler.ChangeNum(num);
				}

				iconList.Add(IconControl);
			}
			
		}
		
		// Only IconGrid is laid out here, even when the gift branch placed the icons in GiftGrid.
		Viewer.IconGrid.Reposition ();
		Viewer.ScrollView.ResetPosition();
	}


	
	/// <summary>
	/// No body: the click listener and iconList are left as they are.
	/// </summary>
	public void Destroy()
	{

	}
}
