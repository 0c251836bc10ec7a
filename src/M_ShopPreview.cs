/*
 * Lists the heroes for each tab in a preview window, reading tab id lists and hero rows from the
 * local SQLite database. init loads the three id lists and tip texts first, because setTab reads
 * tips and loadHeroDatas reads heroIds for currentTab. Switching tabs swaps sprite names and
 * reloads the rows into a pool of ShopHeroIcon objects, which is grown or trimmed to match the row
 * count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class M_ShopPreview : ModelBase
{
	public V_ShopPreview Viewer;
	public C_ShopPreview Controler;
	
	private string[] heroIds;
	private ArrayList controlList;
	private int currentTab;
	private string[] tips = new string[3];

	public void init()
	{
		controlList = new ArrayList ();
		currentTab = 0;
		loadHeroIds ();
		setTab (0);
		loadHeroDatas ();
		Viewer.CloseBtn.onClick.Add (new EventDelegate (this, "on_close_click", new EventData (this, null)));
		for ( int i = 0; i<Viewer.TabBtns.Length; ++i ) {
			Viewer.TabBtns[i].onClick.Add (new EventDelegate (this, "on_TabBtn_click", new EventData (this, null, i)));
		}
	}
	public void Destroy(){
	}
	public void on_close_click(EventData e){
		_root.MVCManagerInc.del_control("C_ShopPreview");	
	}
	public void on_TabBtn_click(EventData e) {
		int index = (int)e.Data;
		if (index != currentTab) {
			setTab(index);
			loadHeroDatas();
		}
	}
	private void setTab(int selectTab) {
		// Swaps the two buttons' sprite names: if tab 0 shows sprite A and tab 2 sprite B,
		// selecting tab 2 leaves tab 0 with B and tab 2 with A. In init, setTab(0) swaps tab 0
		// with itself and changes nothing.
		string last = Viewer.TabBtnsSprite[currentTab].spriteName;
		string selectedSpriteName = Viewer.TabBtnsSprite [selectTab].spriteName;
		Viewer.TabBtnsSprite [currentTab].spriteName = selectedSpriteName;
		currentTab = selectTab;
		Viewer.TabBtnsSprite [currentTab].spriteName = last;
		Viewer.Tips.text = tips [currentTab];
	}
	private void loadHeroIds() {
		heroIds = new string[3];
		string sqlStr = "SELECT * FROM sg_hero_view ORDER BY id desc";
		SQLiteQuery sql = new SQLiteQuery (_root.ConnDBInc.DB, sqlStr);
		// Rows fill heroIds in descending id order, so the row with the highest id feeds tab 0;
		// the array has three slots.
		int index = 0;
		while (sql.Step()) {
			heroIds[index] = (string)sql.GetOneData()["drop_hero_ids"];
			index++;
		}
		sql.Release ();

		tips [0] = _root.getLanguageByCode (10008);
		tips [1] = _root.getLanguageByCode (10009);
		tips [2] = _root.getLanguageByCode (10010);
	}
	/// <summary>
	/// Keeps only entries that parse as integers and writes them back out, so " 12, x,7" becomes
	/// "12,7"; null input or no valid entry gives an empty string. This result is the only text
	/// placed in the IN clause.
	/// </summary>
	private static string toIdList(string ids) {
		List<string> safeIds = new List<string> ();
		if (ids != null) {
			foreach (string each in ids.Split(',')) {
				int id;
				if (int.TryParse(each.Trim(), out id)) {
					safeIds.Add(id.ToString());
				}
			}
		}
		return string.Join(",", safeIds.ToArray());
	}
	private void loadHeroDatas(){
		string heroSqlStr = "SELECT id,name,stars,headpic,heromark,color FROM sg_hero WHERE id IN (" + toIdList(heroIds[currentTab]) + ") ORDER BY stars desc";
		SQLiteQuery heroSql = new SQLiteQuery (_root.ConnDBInc.DB, heroSqlStr);
		int controlListNum = controlList.Count;
		int iconIndex = 0;
		ShopHeroIcon eachIcon;
		while (heroSql.Step()) {
			// Existing icons are reused in order; a new one is instantiated, wired once with
			// addEventLisener and added to the pool.
			if(iconIndex < controlListNum) {
				eachIcon = controlList[iconIndex] as ShopHeroIcon;
			}else {
				Transform temp = (Transform)UnityEngine.Object.Instantiate(Viewer.HeroIconMC);
				temp.parent = Viewer.HeroIconParent;
				temp.localPosition = new Vector3(0, 0, 0);
				temp.localScale = new Vector3(1, 1, 1);
				eachIcon = temp.GetComponent("ShopHeroIcon") as ShopHeroIcon;
				eachIcon.addEventLisener();
				controlList.Add(eachIcon);
			}
			eachIcon.heroId = heroSql.GetInteger("id").ToString ();
			int color = int.Parse(heroSql.GetString("color"));
			eachIcon.Icon.spriteName = heroSql.GetString("headpic");
			eachIcon.IconBg.spriteName = HeroUtil.getIconBgByStar(color);
			eachIcon.Name.text = _root.getTextColorByStars(color) + heroSql.GetString("name");
			int heroMark = int.Parse(heroSql.GetString("heromark"));
			if(heroMark > 0){
				eachIcon.Tag.spriteName = StringUtil.getTagNameByHeromark(heroMark);
				eachIcon.Tag.gameObject.SetActive(true);
			}else{
				eachIcon.Tag.gameObject.SetActive(false);
			}
			iconIndex++;
		}
		heroSql.Release ();
		// Destroys pooled icons past the rows read, starting from the end: with 8 pooled and 5
		// rows, indexes 7, 6 and 5 are removed. DestroyImmediate removes them before
		// Grid.Reposition lays out the rest.
		controlListNum--;
		for (; controlListNum >= iconIndex; controlListNum--) {
			eachIcon = controlList[controlListNum] as ShopHeroIcon;
			UnityEngine.Object.DestroyImmediate(eachIcon.gameObject);
			controlList.RemoveAt(controlListNum);
		}
		Viewer.Grid.Reposition ();
		Viewer.Scrollview.ResetPosition ();
	}
}
