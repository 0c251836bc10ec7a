/*
 * Shows a list of rewards to pick from and reports the pick. setInfo splits a comma-separated
 * reward string into one toggle item per entry. The confirm button finds the first toggled item
 * and passes its position index, as a string, to the onConfirm callback before closing the panel
 * through the MVC manager. m_itemList owns the created items and is emptied before each refill and
 * on Destroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class M_SelectGoodPanel : ModelBase {
	
	public C_SelectGoodPanel Controler;
	public V_SelectGoodPanel Viewer;
	
	/// <summary>
	/// Receives the selected item's index string, not an id.
	/// </summary>
	public OnConfirmClick onConfirm;
	public delegate void OnConfirmClick(string id);
	
	private string m_id;
	private string m_itemIndex;
	private List<SelectGoodPanelItem> m_itemList;
	
	public void init()
	{
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click",new EventData(this,null)));
		Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_ConfirmBtn_click",new EventData(this,null)));
		m_itemList = new List<SelectGoodPanelItem>();
	}
	
	public void Destroy()
	{
		destroyGoodList();
		m_itemList = null;
		GC.Collect();
	}
	
	/// <summary>
	/// 设置显示数据
	/// </summary>
	/// <param name="rewardStr">rewardStr</param>
	public void setInfo(string rewardStr)
	{
		string[] temp = rewardStr.Split(new char[]{','});
		initScrollView(temp);	
	}
	
	private void initScrollView(string[] tempList)
	{
		//在使用之前触发，用来确保scrollview之前的子对象都已经被删除
		destroyGoodList();
		/*设置显示ui*/
		int len = tempList.Length;
		// Each entry becomes one item with its position as index, e.g. "a,b" gives items with
		// indexes 0 and 1.
		for(int i=0;i<len;i++)
		{
			//复制模型
			Transform prefab_item = Instantiate(Viewer.ItemTrsf)as Transform;
			prefab_item.parent = Viewer.Grid.transform;
			prefab_item.localPosition = Vector3.zero;
			prefab_item.localScale = Vector3.one;
			//获取Item控件实例
			SelectGoodPanelItem itemI = prefab_item.GetComponent<SelectGoodPanelItem>();
			//将模型加入到容器中
			itemI.setInfo(tempList[i],i);
			m_itemList.Add(itemI);
		}
		// The grid and scroll view are reset 0.1 seconds later by the resetPosition coroutine
		// rather than right away.
		StartCoroutine("resetPosition");

	}

	/// <summary>
	/// 延时重置滚动条
	/// </summary>
	private IEnumerator resetPosition()
	{
		yield return new WaitForSeconds(0.1f);
		Viewer.Grid.Reposition();
        Viewer.ScrollView.ResetPosition();
	}
	
	private void destroyGoodList()
	{
		foreach(SelectGoodPanelItem item in m_itemList)
		{
			GameObject.Destroy(item.gameObject);
		}
		m_itemList.Clear();
	}

	private void getSelectedItemId()
	{
		foreach(SelectGoodPanelItem item in m_itemList)
		{
			if(item.getToggleState())
			{
				m_id = item.getItemId();
				break;
			}
		}
	}
	
	/// <summary>
	/// Stops at the first toggled item; when none is toggled, m_itemIndex keeps whatever it held
	/// before.
	/// </summary>
	private void getSelectedItemIndex()
	{
		foreach(SelectGoodPanelItem item in m_itemList)
		{
			if(item.getToggleState())
			{
				m_itemIndex = item.getItemIndex();
				break;
			}
		}
	}
	
	private void on_CloseBtn_click()
	{
		_root.MVCManagerInc.del_control("C_SelectGoodPanel");
	}
	
	/// <summary>
	/// With a callback set and nothing ever selected, shows system tip 11103 and leaves the panel
	/// open; otherwise any callback gets the index and the panel closes. With no callback the panel
	/// closes whatever the selection.
	/// </summary>
	private void on_ConfirmBtn_click()
	{
		getSelectedItemIndex();
		if(onConfirm != null)
		{
			if(m_itemIndex != null)
				onConfirm(m_itemIndex);
			else
			{
				StringUtil.showSystemTip(11103);
				return;
			}
		}	
		
		on_CloseBtn_click();
	}
}
