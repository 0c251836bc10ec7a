/*
 * Model for the list of opponents to rob. setInfo refreshes the purse labels, starts the truce
 * countdown and fills the grid with one C_TreasureRobItem per entry, reusing rows and destroying
 * surplus ones. The countdown runs through InvokeRepeating, lowering remaintime once per second
 * until it reaches zero. Row models hand their outgoing request to setBattleParam, and Php_27_3
 * uses that stored request to decide whether a reply belongs to a five-count raid before opening
 * the settlement screen. init registers the handler and OnDestroy removes it.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class M_TreasureRobList : ModelBase
{
	public V_TreasureRobList Viewer;
	public C_TreasureRobList Controler;
	public M_Treasure parent;
	private List<C_TreasureRobItem> controlList;
	private int remaintime;
	/// <summary>
	/// Last request stored by a row; null until a rob button is pressed.
	/// </summary>
	private JSONNode battleParam;

	public void init ()
	{
		controlList = new List<C_TreasureRobItem>();
		Viewer.BackBtn.onClick.Add(new EventDelegate(this,"on_back_click",new EventData(this,null)));
		Viewer.RefreshBtn.onClick.Add(new EventDelegate(this,"on_RefreshBtn_click",new EventData(this,null)));
		EventCenter.instance().asyn_add(this,"Php_27_3");
	}

	/// <summary>
	/// The five-raid sweep (count 5, sent by M_TreasureRobItem without a battle) ends on the
	/// settlement screen. No line reads this reply: its keys are setInfo's names, robresult and
	/// fixedresource as M_PvpWin reads them.
	/// </summary>
	void Php_27_3 (EventData e)
	{
		// Only replies after a stored five-count request go on; a single rob's request keeps its
		// fields at the top level instead of under data.
		if(battleParam == null || battleParam["data"]["count"].Value != "5") return;
		JSONNode content = (e.Data as JSONNode)["content"];
		new RewardData().init(_root, content["rewards"]);
		_root.RefreshPurse(content["purse"]);
		C_TreasureRobSettlement settlement = new C_TreasureRobSettlement();
		_root.MVCManagerInc.add_control("C_TreasureRobSettlement", settlement);
		// The item id comes from the stored request, not from the reply.
		settlement.Modeler.setInfo(content["fightresult"].AsBool, content["robresult"].AsBool, content["robcount"].AsInt,
			battleParam["data"]["item_id"].Value, content["multiluckyinfo"].Value, content["fixedresource"]);
	}

	void OnDestroy ()
	{
		EventCenter.instance().remove(this,"Php_27_3");
	}

	public void setUserInfo ()
	{
		JSONNode info = _root.UserInfo;
		Viewer.Copper.text = StringUtil.copperTranslate(info["copper"]);
		Viewer.Gold.text = info["gold"];
		Viewer.Power.text = info["strength"];
		// Shows endurance against element 2 of endurancedata.
		Viewer.Endrance.text = (string)info["endurance"] + "/" + (string)info["endurancedata"][2];
	}

	void setRobInfo ()
	{
		if(remaintime > 0){
			// The IsInvoking check keeps a repeated call from starting a second one-second timer
			// beside the running one.
			if(!IsInvoking("timecount")){
				InvokeRepeating("timecount",0,1);
			}
		}else{
			Viewer.FreeTime.text = string.Empty;
			CancelInvoke();
		}
	}

	void timecount ()
	{
		// Example: remaintime 3 shows 3, 2, 1 over three ticks, then the fourth tick clears the
		// label and stops the timer.
		if(remaintime <= 0){
			Viewer.FreeTime.text = string.Empty;
			CancelInvoke();
			return;
		}
		Viewer.FreeTime.text = _root.getLanguageByCode(10492) + StringUtil.getFormatTime(remaintime);
		remaintime -= 1;
	}

	public void setRemainTime (int remainTime)
	{
		remaintime = remainTime;
		setRobInfo();
	}

	public void on_back_click (EventData e)
	{
		_root.MVCManagerInc.del_control("C_TreasureRobList");
	}

	public void on_RefreshBtn_click (EventData e)
	{
		(_root.MVCManagerInc.get_model("C_Treasure") as M_Treasure).getRobList();
	}

	public void setInfo (JSONNode info)
	{
		JSONArray listdata = info["armylist"] as JSONArray;
		setUserInfo();
		// truceremainseconds seeds the countdown; zero or less clears the label at once.
		setRemainTime(info["userinfo"]["truceremainseconds"].AsInt);
		setList(listdata);
	}

	private void setList (JSONArray listdata)
	{
		int len = listdata.Count;
		int controlLen = controlList.Count;
		Transform parent = Viewer.Grid.transform;
		Transform itemparent;
		C_TreasureRobItem control;
		for(int i = 0;i < len;i++){
			if(i < controlLen){
				control = controlList[i];
			}else{
				itemparent = (Transform)Object.Instantiate(Viewer.RobItem);
				itemparent.parent = parent;
				itemparent.localPosition = Vector3.zero;
				itemparent.localScale = Vector3.one;
				control = new C_TreasureRobItem();
				control.Build(itemparent.gameObject,this.transform);
				control.Modeler.parent = this;
				controlList.Add(control);
			}
			control.Modeler.setInfo(listdata[i]);
		}

		// Rows beyond the new list length are destroyed from the end so the remaining indices stay
		// valid.
		controlLen--;
		for(;controlLen >= len;controlLen--){
			controlList[controlLen].Destroy();
			controlList.RemoveAt(controlLen);
		}
		// The grid is repositioned after rows change and the scroll view reset to its start.
		Viewer.Grid.Reposition();
		Viewer.ScrollView.ResetPosition();
	}

	public void setBattleParam (JSONNode _param)
	{
		battleParam = _param;
	}

	public JSONNode getBattleParam ()
	{
		return battleParam;
	}
}
