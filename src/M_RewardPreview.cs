/*
 * Shows a list of reward entries in a scroll view. setInfo destroys the previous
 * C_ContestRewardItem controllers, builds one per array element from Viewer.ItemTrsf and fills it
 * from that element, then lays the grid out after a short delay. The close button removes the
 * C_RewardPreview control.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class M_RewardPreview : ModelBase 
{
	public C_RewardPreview Controler;
	public V_RewardPreview Viewer;
	
	List<C_ContestRewardItem> m_itemList;
	
	public void init()
	{
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this,"on_CloseBtn_click",new EventData(this,null)));
		
		// init must run before setInfo, because destroyGoodList iterates this list.
		m_itemList=new List<C_ContestRewardItem>();
	}
	
	public void Destroy()
	{
		
	}
	
	public void setInfo(JSONArray jsonArray)
	{
		initScrollView(jsonArray);
	}
	
	private void initScrollView(JSONArray tempList)
	{
		// Old controllers are destroyed first so a second setInfo replaces the list instead of
		// adding to it.
		destroyGoodList();
		for(int i=0;i<tempList.Count;i++)
		{
			Transform item=(Transform)Instantiate(Viewer.ItemTrsf);
			item.parent=Viewer.Grid.transform;
			item.localPosition=Vector3.zero;
			item.localScale=Vector3.one;
			
			C_ContestRewardItem rewardItemControler=new C_ContestRewardItem();
			rewardItemControler.Build(item.gameObject ,this.transform);
			rewardItemControler.Modeler.setRewardPreviewInfo(tempList[i] as JSONNode);
			m_itemList.Add(rewardItemControler);
		}
		
		StartCoroutine("resetPosition");
	}
	
	/// <summary>
	/// Waits 0.1 seconds of scaled time before Reposition, then resets the scroll view to the
	/// laid-out grid.
	/// </summary>
	private IEnumerator resetPosition()
	{
		yield return new WaitForSeconds(0.1f);
		Viewer.Grid.Reposition();
		Viewer.ScrollView.ResetPosition();
	}
	
	private void destroyGoodList()
	{
		foreach(C_ContestRewardItem itemModel in m_itemList)
		{
			itemModel.Destroy();
		}
		m_itemList.Clear();
	}
	
	private void on_CloseBtn_click()
	{
		_root.MVCManagerInc.del_control("C_RewardPreview");
	}
}
