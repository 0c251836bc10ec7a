/*
 * Drives a refine selection window. setInfo takes a grid of data lists indexed by an outer tab and
 * a window tab, applies the chosen window tab, and a coroutine fills the grid with hero items on
 * tab 0 or goods items on any other tab, checking the given indexes. onSelectChange keeps
 * selectIndexList within a limit of 5 when tabIndex is 0 and 1 otherwise. Confirm sends the sorted
 * indexes to C_Refine and removes this control; a tab change clears the selection, rebuilds the
 * list and tells C_Refine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class M_RefineChoose : ModelBase 
{
	public V_RefineChoose Viewer;
	public C_RefineChoose Controler;
	
	/// <summary>
	/// Window tab currently shown; it picks the hero or goods list, the style slot that setTab
	/// swaps and the chooseTips entry.
	/// </summary>
	private int currentTab;
	/// <summary>
	/// Indexed [tabIndex, currentTab]; element 0 of each ArrayList is read as a List&lt;Hero&gt;
	/// when currentTab is 0 and as a List&lt;Goods&gt; otherwise.
	/// </summary>
	private ArrayList[,] dataList;
	/// <summary>
	/// Tab passed in by setInfo; 0 allows five selections, any other value allows one.
	/// </summary>
	private int tabIndex;
	
	/// <summary>
	/// Checked positions in the current list; they match controlList positions because items are
	/// added in list order.
	/// </summary>
	private List<int> selectIndexList;
	private ArrayList controlList;
	
	private string[] chooseTips;
	
	public void init()
	{
		// Must be a valid tab index before the first setTab, which reads the styles at currentTab.
		currentTab = 0;
		controlList = new ArrayList();
		selectIndexList = new List<int>();
		
		// setTab shows chooseTips[currentTab], one tip per window tab.
		chooseTips = new string[]{_root.getLanguageByCode(10446),_root.getLanguageByCode(10447),_root.getLanguageByCode(10448),
		_root.getLanguageByCode(10449)};
		
		for(int i=0;i<Viewer.TabBtns.Length;i++)
		{
			// Each button carries its own index i as event data, which on_TabBtn_click unboxes.
			Viewer.TabBtns[i].onClick.Add(new EventDelegate(this,"on_TabBtn_click",new EventData(this,null,(object)i)));
		}
		Viewer.BackBtn.onClick.Add(new EventDelegate(this,"on_BackBtn_click",new EventData(this,null)));
		Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this,"on_ConfirmBtn_click",new EventData(this,null)));
	}
	
	public void Destroy()
	{
	}
	
	/// <summary>
	/// Destroys every item controller built by initItemList and empties the list, so controlList
	/// positions restart at zero.
	/// </summary>
	private void clearList()
	{
		int tempLen=controlList.Count;
		for(int j=0;j<tempLen;j++)
		{
			ControlBase control=(ControlBase)controlList[j];
			control.Destroy();
		}
		controlList.Clear();
	}
	
	/// <summary>
	/// setTab runs with isinit true so the first tab is applied without sending confirmSelectTab
	/// back to C_Refine.
	/// </summary>
	public void setInfo(ArrayList[,] _dataList,int _currentTab,int selectCurrentTab,List<int> selectList)
	{
		tabIndex=_currentTab;
		dataList=_dataList;
		
		setTab(selectCurrentTab,true);
		
		StartCoroutine(initItemList(selectList));
	}
	
	/// <summary>
	/// Rebuilds the grid for currentTab; each clone is parented under Grid at the origin with unit
	/// scale so Reposition can lay it out.
	/// </summary>
	private IEnumerator initItemList(List<int> selectList)
	{
		clearList();
		Transform parentMc=Viewer.Grid.transform;
		if(currentTab==0)
		{
			List<Hero> herolist=(List<Hero>)dataList[tabIndex,currentTab][0];
			int len=herolist.Count;
			for(int i=0;i<len;i++)
			{
				Transform tempMc=(Transform)Instantiate(Viewer.HeroItem);
				tempMc.parent=parentMc;
				tempMc.localPosition=Vector3.zero;
				tempMc.localScale=Vector3.one;
				C_HeroSelectItem heroControl=new C_HeroSelectItem();
				heroControl.Build(tempMc.gameObject,this.transform);
				// The list position i is passed along with the hero and is what selectList is
				// checked against.
				heroControl.Modeler.setInfo(herolist[i],i,1);
				if(selectList.Contains(i))
				{
					heroControl.Modeler.setValue(true);
				}
				controlList.Add(heroControl);
			}
			// Hero rows and goods rows use different cell heights, 158 and 166.
			Viewer.Grid.cellHeight = 158;
		}
		else
		{
			List<Goods> goodlist=(List<Goods>)dataList[tabIndex,currentTab][0];
			int len=goodlist.Count;
			for(int i=0;i<len;i++)
			{
				Transform tempMc=(Transform)Instantiate(Viewer.GoodItem);
				tempMc.parent=parentMc;
				tempMc.localPosition=Vector3.zero;
				tempMc.localScale=Vector3.one;
				C_GoodSelectItem goodControl=new C_GoodSelectItem();
				goodControl.Build(tempMc.gameObject,this.transform);
				goodControl.Modeler.setInfo(goodlist[i],i,1);
				if(selectList.Contains(i))
				{
					goodControl.Modeler.setValue(true);
				}
				controlList.Add(goodControl);
			}
			Viewer.Grid.cellHeight = 166;
		}
		
		Viewer.Grid.Reposition();
		// ResetPosition waits until the end of the frame, after the new items have been
		// repositioned.
		yield return new WaitForEndOfFrame();
		Viewer.ScrollView.ResetPosition();
	}
	
	public void onSelectChange(JSONNode info)
	{
		int index=info["index"].AsInt;
		bool value=info["value"].AsBool;
		// Limit of 5 when tabIndex is 0, otherwise 1; it is also shown as the denominator of
		// SelectNums.
		int tempNum=(tabIndex==0)?5:1;
		if(value==true)
		{
			// At the limit, a limit of 5 unchecks the newly checked item and shows a tip; a limit
			// of 1 swaps the old choice out. Example: limit 1, list [3], checking 7 makes the list
			// [7] and unchecks item 3.
			if(selectIndexList.Count>=tempNum)
			{
				int tempIndex;
				if(tabIndex==0)
				{
					tempIndex=index;
					SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10450));
				}
				else
				{
					tempIndex=selectIndexList[0];
					selectIndexList[0]=index;
				}
				if(currentTab==0)
				{
					// tempIndex is a controlList position, which matches the position in the data
					// list.
					C_HeroSelectItem tempControl=(C_HeroSelectItem)controlList[tempIndex];
					tempControl.Modeler.setValue(false);
				}
				else
				{
					C_GoodSelectItem tempControl=(C_GoodSelectItem)controlList[tempIndex];
					tempControl.Modeler.setValue(false);
				}
			}
			else
			{
				selectIndexList.Add(index);
				Viewer.SelectNums.text=selectIndexList.Count+"/"+tempNum;
			}
		}
		else
		{
			// Remove drops only the first match; unchecking an index that is not in the list
			// changes nothing.
			selectIndexList.Remove(index);
			Viewer.SelectNums.text=selectIndexList.Count+"/"+tempNum;
		}
	}
	
	public void on_ConfirmBtn_click(EventData e)
	{
		// Sorted so C_Refine receives the indexes in ascending list order.
		selectIndexList.Sort();
		_root.MVCManagerInc.send("C_Refine","confirmSelect",selectIndexList);
		_root.MVCManagerInc.del_control("C_RefineChoose");
	}
	
	public void on_BackBtn_click(EventData e)
	{
		_root.MVCManagerInc.del_control("C_RefineChoose");
	}
	
	public void on_TabBtn_click(EventData e)
	{
		int selectTab=(int)e.Data;
		if(selectTab!=currentTab)
		{
			// The old indexes refer to the previous tab's list, so they are dropped before the
			// rebuild.
			selectIndexList.Clear();
			setTab(selectTab);
			StartCoroutine(initItemList(selectIndexList));
		}
	}
	
	/// <summary>
	/// Swaps the sprite name and label color between the old tab and the new one, so the selected
	/// look moves. Example: tab 0 styled on and tab 2 off; selecting 2 leaves 0 off and 2 on.
	/// Selecting the current tab swaps the values onto themselves and nothing changes.
	/// </summary>
	private void setTab(int selectTab,bool isinit=false)
	{
		Color oldColor=Viewer.TabLabels[currentTab].color;
		string oldIcon=Viewer.TabSprites[currentTab].spriteName;
		Viewer.TabSprites[currentTab].spriteName=Viewer.TabSprites[selectTab].spriteName;
		Viewer.TabLabels[currentTab].color=Viewer.TabLabels[selectTab].color;
		
		currentTab=selectTab;
		Viewer.TabSprites[currentTab].spriteName=oldIcon;
		Viewer.TabLabels[currentTab].color=oldColor;
		
		Viewer.SelectTips.text=chooseTips[currentTab];
		Viewer.SelectNums.text=selectIndexList.Count+"/"+((tabIndex==0)?5:1);
		
		if(!isinit)
		{
			// Tells C_Refine which window tab is now shown; skipped during setInfo.
			_root.MVCManagerInc.send("C_Refine","confirmSelectTab",currentTab);
		}
	}
}
