/*
 * Model for the announcement list. init creates the item list and sends both the enter and close
 * buttons to on_Entergame, which removes the announcement controller. SetInfo destroys any earlier
 * items, then instantiates one LabelItem per entry of content.noticelist under the table, opening
 * only the first.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class M_Announce : ModelBase  {
	public V_Announce Viewer;
	public  C_Announce  Controler;
	public List<LabelItem> controlList;

	public void init() {
		controlList = new List<LabelItem>();
		Viewer.EntergameBtn.onClick.Add(new EventDelegate(this,"on_Entergame",new EventData(this, null)));
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this,"on_Entergame",new EventData(this, null)));
	}

	public void on_Entergame(EventData e)  {
		_root.MVCManagerInc.del_control("C_Announce");
	}

	//设置信息
	public void SetInfo (JSONNode ServerReturnData) {
		int Height = 105;
		clearControlList();
		JSONNode content = ServerReturnData ["content"];
		JSONNode noticelist = content ["noticelist"] as JSONArray;
		int total = noticelist.Count;
	
		for (int i=0; i<total; i++) {
			JSONNode info = noticelist [i];
			Transform tfInstance = Instantiate(Viewer.Item) as Transform;
			tfInstance.parent = Viewer.Table.transform;
			tfInstance.localScale  = Vector3.one;
			LabelItem newobj = tfInstance.GetComponent("LabelItem") as LabelItem;
			Height = Height - newobj.SetInfo(info,i,this);	
			if (i == 0) {
				newobj.newobj.PlayForward();
				newobj.isShow = true;
			} else {
				newobj.isShow = false;
			}
			controlList.Add(newobj);
		}
		// Repositioning after every item is added lets the table lay out all entries at once, and
		// the scroll view is then reset to match.
		Viewer.Table.Reposition();//可以容纳全部的scrollview
		Viewer.scro.ResetPosition();
	}

	/// <summary>
	/// 清理数据
	/// </summary>
	private void clearControlList() {
		int total = controlList.Count;
		for (int i = 0; i < total; i++) {
			LabelItem newobj = controlList[i];
			newobj.Destroy();
		}
		controlList.Clear();
	}
}
