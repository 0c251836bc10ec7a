/*
 * Builds the hero-change list. init wires the return button and fills the scroll view with heroes
 * that are off the lineup and share no heroprofit value with a lineup hero. The scroll view
 * control calls initTrsfItem for each index until disposeStopLoop reports the end of dataList.
 * Item views are kept in itemList for reuse, and coroutines then slide the first views in and
 * reset the scroll position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class M_ChangeHero : ModelBase
{
	public V_ChangeHero Viewer;
	public C_ChangeHero Controler;

	private List<C_ChangeHeroItem> itemList;
	private int itemNum;

	private Transform templateTrsf;
	private C_ChangeHeroItem templateItem;
	


	private List<Hero> dataList;


	public M_ChangeHero(){}
	
	public void init()
	{
		if(null == itemList) itemList = new List<C_ChangeHeroItem>();
		Viewer.ReturnBtn.onClick.Add(new EventDelegate (this, "on_return_click", new EventData(this, "ReturnBtn")));
		initScrollView ();
	}


	//初始化scrollView
	private void initScrollView()
	{
		// removeSameTypeHero edits the list returned by getAllUnLineHeros in place before
		// getHeroByGoInfoBattle builds dataList from it.
		List<Hero> lsit = removeSameTypeHero (_root.heroService.getAllUnLineHeros ());
		dataList = _root.heroService.getHeroByGoInfoBattle (lsit, 0);


		Viewer.SVC.onInitDelegate = initTrsfItem;
		Viewer.SVC.onStopDelegate = disposeStopLoop;
		Viewer.SVC.isResetItemPosition (false);
		Viewer.SVC.InitItem ();
		// The grid sits at x -640 while items made within PreInitCount start at local x 0;
		// palyAnimation then moves them to x 640.
		Viewer.Grid.transform.localPosition = new Vector3 (-640, 0, 0);
		StartCoroutine (palyAnimation ());
		StartCoroutine (resetScrollView ());
	}
	private IEnumerator resetScrollView () {
		// Waits 0.1 s of scaled time before resetting, so the reset happens after the first items
		// have been made.
		yield return new WaitForSeconds(0.1f);
		Viewer.ScrollView.ResetPosition ();
	}
	
	private void initTrsfItem(Transform parent, int index)
	{
		// An index already in itemList reuses that view; otherwise a new one is made and appended,
		// so itemList positions match indexes only when new indexes arrive in increasing order.
		if(index < itemList.Count)
		{
			templateItem = itemList[index];

		}
		else
		{
			templateTrsf = UnityEngine.Object.Instantiate(Viewer.ItemObj) as Transform;
			templateTrsf.parent = parent;
			if (index < Viewer.SVC.PreInitCount) {
				// Rows stack downward by cellHeight: with cellHeight 100, index 3 sits at y -300.
				// Rows past PreInitCount start directly at x 640, the place the animation moves
				// earlier rows to.
				templateTrsf.localPosition = new Vector3(0,-1*index*Viewer.Grid.cellHeight,0);
			} else {
				templateTrsf.localPosition = new Vector3(640,-1*index*Viewer.Grid.cellHeight,0);
			}
			templateTrsf.localScale = Vector3.one;
			
			templateItem = new C_ChangeHeroItem ();
			templateItem.Build(templateTrsf.gameObject, transform);
			itemList.Add(templateItem);
		}
		templateItem.SetInfo (dataList[index]);
	}
	
	private bool disposeStopLoop(int index)
	{
		if(index >= dataList.Count)
		{
			return true;
		}
		else
			return false;
	}

	
	private IEnumerator palyAnimation()
	{
		yield return new WaitForEndOfFrame ();
		yield return new WaitForEndOfFrame ();
		yield return new WaitForEndOfFrame ();
		
		// len is read after three frames, so it covers whatever views exist by then.
		int len = itemList.Count;
		for(int i=0; i<len; i++)
		{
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


	public void on_return_click()
	{
		_root.MVCManagerInc.add_control("C_Squad", null);
		_root.MVCManagerInc.del_control("C_ChangeHero");
	}

	public List<Hero> heroListSort(List<Hero> herolist)
	{
		// Heroes whose numeric id appears in the UserInfo site array are dropped; int.Parse throws
		// if an id is not numeric.
		SimpleJSON.JSONArray sitelist = _root.UserInfo ["site"].AsArray;

		int len = sitelist.Count;
		
		List<Hero> snewlist = new List<Hero> ();
		
		foreach (Hero item in herolist) {		
			bool curr = false;
			for (int i=0; i<len; i++) {
				if (sitelist [i].AsInt == int.Parse (item.getId ())) {
					curr = true;
					break;
				}
			}	
			if (!curr) {
				snewlist.Add (item);
			}
		}
		int num = snewlist.Count;
		// Exchange sort, descending by stars, then by forward level, then by strength level.
		for (int first=0; first<num; first++) {
			for (int second=first+1; second<num; second++) {
				bool flag = false;
				if (snewlist [first].getStars () < snewlist [second].getStars ()) {
					flag = true;
				} else if (snewlist [first].getStars () == snewlist [second].getStars ()) {
					if (snewlist [first].getForwardlevel () < snewlist [second].getForwardlevel ()) {
						flag = true;
					} else if (snewlist [first].getForwardlevel () == snewlist [second].getForwardlevel () && snewlist [first].getStrengthlevel () < snewlist [second].getStrengthlevel ()) {
						flag = true;
					}
				}
				if (flag) {
					Hero temp = snewlist [second];
					snewlist [second] = snewlist [first];
					snewlist [first] = temp;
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


	/// <summary>
	/// 从列表里移除同样职业的英雄.
	/// </summary>
	/// <returns>The same type hero.</returns>
	/// <param name="heroList">Hero list.</param>
	private List<Hero> removeSameTypeHero(List<Hero> heroList)
	{
		List<Hero> lineupList = _root.heroService.getAllHerosPositionGreaterThanZero ();
		// Removes each hero whose heroprofit matches that of any hero with position above 0,
		// working on the caller's list, which is also the list returned.
		heroList.RemoveAll (hero => {
				foreach(Hero lineupHero in lineupList)
				{
					if(hero.getHeroprofit() == lineupHero.getHeroprofit())
					{
						return true;
					}
				}
				return false;
			});
		return heroList;
	}
}
