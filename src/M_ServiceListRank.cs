/*
 * Fetches and shows the server ranking list. init registers Php_38_30 and sends request 38-30. The
 * reply sets the header texts, starts a per-second countdown when time remains, and builds one
 * C_ServiceListRankItem per ranking entry in a coroutine. controlList owns those row controllers:
 * cleanList destroys them and detaches the grid's children before each rebuild, and Destroy
 * unregisters the handler and cleans up.
 */
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class M_ServiceListRank : ModelBase
{
	public C_ServiceListRank Controler = new C_ServiceListRank();
	public V_ServiceListRank Viewer;
	
	List<ControlBase> controlList;
	
	private int coolTime;
	
	private JSONArray jsonRewardArray = new JSONArray();
	
	public void init()
	{
		this.controlList = new List<ControlBase>();

	    EventCenter.instance().asyn_add(this, "Php_38_30");

		GetRewardItem();
	}
	
	public void Destroy(){
		EventCenter.instance().remove(this, "Php_38_30");
		cleanList();
	}
	
	private void GetRewardItem()
	{
		JSONNode jsonObj = new JSONClass();
		jsonObj["code"]="38-30";
		jsonObj["data"]= "";
		_root.NetProxyInc.send_to_socket_php( jsonObj,true );

	}
	
	private void Php_38_30(EventData e)
	{
		JSONNode jsonData0 = new JSONClass();
		jsonData0 = e.Data as JSONNode;
		JSONNode jsonData =jsonData0["content"];
		
		coolTime = int.Parse(jsonData["remainseconds"]);
		string _day = jsonData["day"].Value;
		Viewer.upInfoTip.text = "竞技排行，开服第" +_day + "天，邮件发送所有排名奖励" ;
		
		// The countdown only starts for a positive remainseconds.
		if( coolTime > 0)
		{
			InvokeRepeating("TimerCount",0,1);
		}
		// A myranking of 0 means the player is not on the list; any other value is shown as the
		// rank number.
		if(jsonData["myranking"].AsInt == 0)
		{
			Viewer.downInfoTip.text = "您当前的排名：未进榜" ;
		}else
			Viewer.downInfoTip.text = "您当前的排名："+jsonData["myranking"].AsInt ;
		
		StartCoroutine(setItemList(jsonData["ranklist"] as JSONArray,2));
	}
	
	private IEnumerator setItemList(JSONArray datas, int mType)
	{
		cleanList();
		int len = datas.Count;
		var parentMc = this.Viewer.Grid.transform;
		for (int i=0; i<len; i++)
		{
			Transform tempMc = Instantiate(this.Viewer.serviceListRankItem)as Transform;
			tempMc.parent = parentMc;
			tempMc.localPosition = Vector3.zero;
		    tempMc.localScale = Vector3.one;
		    C_ServiceListRankItem tempControl = new C_ServiceListRankItem();
		    tempControl.Build(tempMc.gameObject, this.transform);
		    tempControl.Modeler.setInfo(datas[i]);
		    this.controlList.Add(tempControl);


		}
		this.Viewer.Grid.Reposition();
		
		yield return new WaitForEndOfFrame();
		// ResetPosition waits until the end of the frame, after the grid has repositioned the new
		// rows.
		this.Viewer.ScrollView.ResetPosition();
	}

	private void cleanList()
	{
		int len =this.controlList.Count;
		for (int i=0; i<len; i++)
		{
			ControlBase item = this.controlList[i];
			item.Destroy();
		}
		this.controlList.Clear();
		
		// Unparents every remaining child of the grid, so the next Reposition lays out only rows
		// added afterwards.
		this.Viewer.Grid.transform.DetachChildren();

	}

	private void TimerCount()
	{
		if( coolTime <= 0)
		{
			CancelInvoke();
		}
		else
		{
			Viewer.timeRest.text = StringUtil.getFormatTime(coolTime);
			coolTime--;
		}
	}
}
