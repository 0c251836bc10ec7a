/*
 * Lists bag equipment or treasure for one slot type in a change screen, reusing item views across
 * calls. init must run before equipInit because it creates itemList. equipInit picks the source
 * list by type and sorts it with equipListSort. It then fills or instantiates views, hides spare
 * ones and starts palyAnimation to slide them in. itemNum carries the filled count from equipInit
 * to the coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class M_ChangeEquip : ModelBase
{
	public V_ChangeEquip Viewer;
	public C_ChangeEquip Controler;

	private List<C_EquipBagItem> itemList;
	private int itemNum;

	public M_ChangeEquip(){}

	public void init()
	{
		if(null == itemList) itemList = new List<C_EquipBagItem>();

		Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_Close_click", new EventData(this, null)));
	}
	
	public void on_Close_click()
	{
		// Adds the squad control back before removing this one, which closes the change screen.
		_root.MVCManagerInc.add_control("C_Squad", null);
		_root.MVCManagerInc.del_control("C_ChangeEquip");
	}

	public void equipInit(int type)
	{
		List<Goods> datalist;
		
		// Types below 5 are equipment categories; from 5 up, type-4 is the treasure category, so 5
		// gives 1 and 6 gives 2.
		if(type < 5)
		{
			Viewer.Title.text = _root.getLanguageByCode(10461);
			datalist = _root.BagDataInc.getEquipsByCategory (type);
		}
		else
		{
			Viewer.Title.text = _root.getLanguageByCode(10462);
			datalist = _root.BagDataInc.getTreasure (type-4,false);
		}

		datalist = equipListSort (datalist);

		int itemNum1 = itemNum = datalist.Count;
		int itemListC = itemList.Count;
		C_EquipBagItem item;
		
		Transform templateTrsf;
		
		Transform equipGrid = Viewer.Grid.transform;

		// Existing item views are filled again and new ones are made only past the old count;
		// spare views beyond itemNum are hidden.
		for(int i=0; i<itemNum1; i++)
		{
			if(i < itemListC)
			{
				item = itemList[i];
				item.Viewer.gameObject.SetActive(true);
				// Reused views get false as the second SetInfo argument, while newly made ones
				// below get true.
				item.Modeler.SetInfo(datalist[i], false, 2);
			}
			else
			{
				templateTrsf = UnityEngine.Object.Instantiate(Viewer.EquipItem) as Transform;
				templateTrsf.parent = equipGrid;
				templateTrsf.gameObject.name = i.ToString();
				templateTrsf.localPosition = new UnityEngine.Vector3(0,0,0);
				templateTrsf.localScale = new UnityEngine.Vector3(1,1,1);
				
				item = new C_EquipBagItem ();
				item.Build(templateTrsf.gameObject, transform);
				item.Modeler.SetInfo(datalist[i], true, 2);

				itemList.Add(item);
			}
		}
		
		for(int i=itemNum1; i<itemListC; i++)
		{
			itemList[i].Viewer.gameObject.SetActive(false);
		}
		
		Viewer.Grid.repositionNow = true;
		StartCoroutine(palyAnimation());
	}
	
	private IEnumerator palyAnimation()
	{
		// Three end-of-frame waits follow the repositionNow request, so the y positions read below
		// are taken after those frames.
		yield return new WaitForEndOfFrame ();
		yield return new WaitForEndOfFrame ();
		yield return new WaitForEndOfFrame ();
		
		for(int i=0; i<itemNum; i++)
		{
			// The first eight items slide to x 640 over 0.3 s, each delayed 0.08 s more than the
			// one before (item 7 starts at 0.56 s and ends at 0.86 s); the rest jump straight
			// there. The curve starts with slope 2 and levels out at the end.
			if(i<8)
			{
				TweenPosition ps = TweenPosition.Begin(itemList[i].Viewer.gameObject, 0.3f, new Vector3(640,itemList[i].Viewer.transform.localPosition.y, 0));
				ps.delay = 0.08f * i;
				ps.animationCurve = new AnimationCurve(new Keyframe(0f,0f,2,2), new Keyframe(1,1,0,0));
			}
			else
			{
				itemList[i].Viewer.transform.localPosition = new Vector3(640,itemList[i].Viewer.transform.localPosition.y, 0);
			}
		}
	}


	/**
	 * 装备 排序
	 */
	public List<Goods> equipListSort(List<Goods> goodslist)
	{
		// Goods with hero id 0 go first, then those with hero id above 0; goods with a negative
		// hero id are left out. index marks where the second group starts.
		List<Goods> snewlist = new List<Goods> ();
		foreach (Goods item in goodslist) {	
			if (0 == item.getHeroId ()) {
				snewlist.Add (item);
			}
		}
		int index = snewlist.Count;

		foreach (Goods item in goodslist) {
			if (0 < item.getHeroId ()) {
				snewlist.Add (item);
			}
		}
		int num = snewlist.Count;

		// Each group is exchange-sorted on its own, highest stars first and, at equal stars,
		// highest strength level first. Example: (5 stars, lv 2), (3, 1), (5, 7) becomes (5, 7),
		// (5, 2), (3, 1).
		for (int indexfirst = 0  ; indexfirst < index  ; indexfirst ++) {
			for (int indexsecond = indexfirst +1 ; indexsecond < index ; indexsecond ++) {
				bool flag = false;

				if (snewlist [indexfirst].getStars () < snewlist [indexsecond].getStars ()) {
					flag = true ;
				}
				else if (snewlist [indexfirst].getStars () == snewlist [indexsecond].getStars ())
				{
					if(snewlist [indexfirst].getStrengthlevel () < snewlist [indexsecond].getStrengthlevel ())
					{
					flag = true ;
					}
				}
				if (flag) {
					Goods temp = snewlist [indexsecond];
					snewlist [indexsecond] = snewlist [indexfirst];
					snewlist [indexfirst] = temp;
				}


			}
		}
		// The same comparison, applied only to the equipped group from index to num.
		for (int indexfirst = index ; indexfirst < num ; indexfirst ++) {
			for (int indexsecond = indexfirst +1 ; indexsecond < num ; indexsecond ++) {
				bool flag = false;

				if (snewlist [indexfirst].getStars () < snewlist [indexsecond].getStars ()) {
					flag = true ;
				}
				else if (snewlist [indexfirst].getStars () == snewlist [indexsecond].getStars ())
				{
					if(snewlist [indexfirst].getStrengthlevel () < snewlist [indexsecond].getStrengthlevel ())
					{
						flag = true ;
					}
				}
				if (flag) {
					Goods temp = snewlist [indexsecond];
					snewlist [indexsecond] = snewlist [indexfirst];
					snewlist [indexfirst] = temp;
				}
				
				
			}
		}
		return snewlist;
	}

	public void Destroy()
	{
		cleanControls();
	}
	
	private void cleanControls()
	{
	}

}
