/*
 * Drives a treasure plate. setInfo shows a treasure's name and picture, then lays out its combine
 * pieces on a circle, reusing or creating C_TreasureIcon controls and flash markers and trimming
 * any surplus. controlList and flashMcList follow the piece order from the last setInfo call,
 * which isEnougth checks and showCombineEffect animates. showCombineEffect clones every piece icon
 * and tweens the clones to the plate centre; delectEffect removes them after a delay and asks the
 * treasure model to refresh. init must run first because it creates the lists and seeds
 * flashMcList with the view's own flash marker.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class M_TreasurePlate : ModelBase
{
	public V_TreasurePlate Viewer;
	public C_TreasurePlate Controler;

	private List<C_TreasureIcon> controlList;
	/// <summary>
	/// Starts with the view's FlashMC so the first piece reuses that marker; further markers are
	/// clones of it.
	/// </summary>
	private List<Transform> flashMcList;
	private int index;
	/// <summary>
	/// Treasure id from the last setInfo, used to look up the item when the icon is clicked.
	/// </summary>
	private string id;
	/// <summary>
	/// Clones made by showCombineEffect; created on first use and emptied by delectEffect.
	/// </summary>
	private List<GameObject> tempEffectObjs;

	public void init ()
	{
		controlList = new List<C_TreasureIcon>();
		flashMcList = new List<Transform>();
		flashMcList.Add(Viewer.FlashMC);
		Viewer.IconBtn.onClick.Add(new EventDelegate(this,"on_IconBtn_click",new EventData(this,null)));
	}

	public void Destroy ()
	{
		foreach(C_TreasureIcon info in controlList){
			info.Destroy();
		}
		controlList.Clear();
	}

	private void on_IconBtn_click (EventData e)
	{
		Goods goods = _root.BagDataInc.LoadSampleById(id);
		C_TreasureInfo ctreInfo = new C_TreasureInfo();
		_root.MVCManagerInc.add_control("C_TreasureInfo",ctreInfo);
		ctreInfo.Modeler.setInfo(goods,9);
	}

	public void setInfo(JSONNode info,int mIndex)
	{
		index = mIndex;
		id = info["id"];
		int stars = info["color"].AsInt;
		Viewer.Name.text = _root.getTextColorByStars(stars) + (string)info["name"];
		string pic2 = info["icon2"];
		Viewer.Icon.mainTexture = SceneConfig.instance().LoadTexture("Treasure/"+pic2,"TreasurePlate");
		Viewer.Icon.MakePixelPerfect();
		
		// The id is read again as an integer for the queries in setPieceInfo.
		setPieceInfo(info["id"].AsInt);
	}

	public void showCombineEffect ()
	{
		if(tempEffectObjs == null){
			tempEffectObjs = new List<GameObject>();
		}
		Transform effect;
		int len = controlList.Count;
		Transform parent = Viewer.transform;
		Transform icon;
		V_TreasureIcon flyIcon = null;
		for(int i = 0;i < len;i++){
			icon = controlList[i].ViewerGameObj.transform;
			// The clone copies the whole piece icon, so its frame, count and count background are
			// hidden to leave only the picture moving.
			effect = (Transform)Object.Instantiate(icon);
			effect.parent = parent;
			effect.localPosition = icon.localPosition;
			effect.localScale = Vector3.one;
			flyIcon = effect.GetComponent<V_TreasureIcon>();
			flyIcon.BgBoard.SetActive(false);
			flyIcon.Num.gameObject.SetActive(false);
			flyIcon.NumBg.gameObject.SetActive(false);
			// The target is zero in the plate's local space, the centre where all clones meet.
			TweenPosition.Begin(effect.gameObject,0.8f,Vector3.zero);
			tempEffectObjs.Add(effect.gameObject);
		}

		StartCoroutine(delectEffect());
	}

	public IEnumerator delectEffect ()
	{
		// Waits 0.9 s, just longer than the 0.8 s tween, so the clones finish moving before they
		// are removed.
		yield return new WaitForSeconds(0.9f);
		int len = tempEffectObjs.Count;
		for(int i = 0;i < len;i++){
			Object.Destroy(tempEffectObjs[i]);
			tempEffectObjs[i] = null;
		}
		tempEffectObjs.Clear();
		// The refresh runs only while the C_Treasure model is registered.
		if(_root.MVCManagerInc.get_model("C_Treasure") != null){
			(_root.MVCManagerInc.get_model("C_Treasure") as M_Treasure).showTreasureInfo();
		}
	}

	private void setPieceInfo (int itemid)
	{
		string sql = "SELECT combine_ids FROM sg_treasure WHERE id = " + itemid;
		SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB,sql);
		string ids = string.Empty;
		string[] idarr;
		// If the treasure row is missing, ids stays empty and length stays 1, which keeps
		// 360/length from dividing by zero.
		int length = 1;
		if(query.Step()){
			ids = query.GetString("combine_ids");
			idarr = ids.Split(","[0]);
			// Example: combine_ids "11,12,13" gives length 3, so degreeAdd becomes 120.
			length = idarr.Length;
		}
		query.Release();

		// Pieces are placed in id order, not in the order written in combine_ids.
		sql = "SELECT id,icon1,stars,color FROM sg_item WHERE id IN (" + ids + ") ORDER BY id";
		query = new SQLiteQuery(_root.ConnDBInc.DB,sql);
		int itemIndex = 0;
		int controlLen = controlList.Count;
		int flashMcLen = flashMcList.Count;
		Transform itemparent;
		Transform parent = Viewer.transform;
		C_TreasureIcon control;
		int degreeAdd = 360/length;
		float radian;
		float sin,cos;
		while(query.Step()){
			// Angle in degrees is (length-itemIndex)*degreeAdd+90. With 3 pieces at 120: index 0
			// gives 450 (top), index 1 gives 330, index 2 gives 210, so pieces step clockwise from
			// the top.
			radian = (Mathf.PI*((length-itemIndex)*degreeAdd+90))/180;
			cos = Mathf.Cos(radian);
			sin = Mathf.Sin(radian);

			if(itemIndex < controlLen){
				control = controlList[itemIndex];
				// Pieces sit on radius 210 and flash markers on radius 130, both along the same
				// angle.
				control.Viewer.transform.localPosition = new Vector3(210*cos,210*sin,0f);
			}else{
				itemparent = (Transform)Object.Instantiate(Viewer.IconMC);
				itemparent.parent = parent;
				itemparent.localPosition = new Vector3(210*cos,210*sin,0f);
				itemparent.localScale = Vector3.one;
				control = new C_TreasureIcon();
				control.Build(itemparent.gameObject,this.transform);
				controlList.Add(control);
			}
			control.Modeler.setInfo(query.GetOneData(),itemIndex,2);

			if(itemIndex < flashMcLen){
				flashMcList[itemIndex].localPosition = new Vector3(130*cos,130*sin,0f);
			}else{
				itemparent = (Transform)Object.Instantiate(Viewer.FlashMC);
				itemparent.parent = parent;
				itemparent.localPosition = new Vector3(130*cos,130*sin,0f);
				itemparent.localScale = Vector3.one;
				flashMcList.Add(itemparent);
			}
			// The marker's rotation is the piece angle minus 30 degrees, since it uses 60 where
			// the position uses 90.
			flashMcList[itemIndex].localEulerAngles = new Vector3(0,0,60+(length-itemIndex)*degreeAdd);
			itemIndex++;
		}
		query.Release();

		// Removes controls left from a plate with more pieces, working from the end so the
		// remaining indices stay valid.
		controlLen--;
		for(;controlLen >= itemIndex;controlLen--){
			control = controlList[controlLen];
			control.Destroy();
			controlList.RemoveAt(controlLen);
		}
		flashMcLen--;
		for(;flashMcLen >= itemIndex;flashMcLen--){
			// Flash markers have no controller, so their objects are destroyed directly.
			Object.Destroy(flashMcList[flashMcLen].gameObject);
			flashMcList.RemoveAt(flashMcLen);
		}
	}

	public bool isEnougth ()
	{
		// True only if every piece control has Num above zero; an empty list returns true because
		// 0 equals Count.
		int num = 0;
		foreach(C_TreasureIcon item in controlList){
			if(item.Modeler.Num > 0){
				num += 1;
			}else{
				return false;
			}
		}
		return num == controlList.Count;
	}
}
