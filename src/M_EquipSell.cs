/*
 * Runs a sell screen for bag items. On init it subscribes to the "Php_13_3" server reply, wires
 * the sell, return and star-sort buttons, and fills a recycled scroll list with the goods for
 * BagParam.bagType. Row widgets are created by the scroll controller's init delegate and reused on
 * later refills. Rows send selection toggles through onSelectChange, which keeps selectIds and
 * recomputes the shown count and price. Selling sends the selected ids as request "13-3", and a
 * successful reply updates bag and purse, shows a tip and rebuilds the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class M_EquipSell : ModelBase
{

	public V_GoodsSell Viewer;
	public	C_EquipSell 		Controler;
	
	//出售列表
	private List<C_GoodSelectItem> itemList;
	//出售列表
	private List<int> selectIds;
	private Transform templateTrsf;
	private C_GoodSelectItem templateItem;

	private int m_type;

	private List<Goods> list;
	//总共的出售金钱
	private int sellPrice;
	private SellEquipByStar sortSellEquip;
	#region M_Base

	public void init(){
		// The lists are created only while itemList is null, so they are rebuilt after
		// cleanControls has nulled them.
		if (itemList == null) {
			itemList = new List<C_GoodSelectItem> ();
			selectIds = new List<int> ();
			sellPrice = 0;
		
		}
		EventCenter.instance ().asyn_add (this, "Php_13_3");
		
	
		Viewer.SellBtn.onClick.Add(new EventDelegate(this, "on_Sell_Click", new EventData(this, null)));
		Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_Return_Click", new EventData(this, null)));
		Viewer.StarSortBtn.onClick.Add (new EventDelegate (this, "on_StarSort_Click", new EventData(this, null)));
		
		SellBagInit (BagParam.bagType);
	}

	public void onSellEquipByStarClose(){
		GameObject.Destroy (this.sortSellEquip.gameObject);
		this.sortSellEquip = null;
	}

	/// <summary>
	/// Passes the chosen flags to every existing row, including rows hidden after a shorter refill.
	/// </summary>
	public void onSellEquipByStarConfirm(bool[] boos){
		for (int i = 0; i < itemList.Count; i ++) {
			itemList [i].Modeler.setValueByColor (boos);
		}
	}
	//出售结果返回
	void Php_13_3(EventData _v){
		// A non-zero code does nothing here, and selectIds was already emptied when the request
		// was sent.
		int code = (_v.Data as JSONNode) ["code"].AsInt;
		if(code == 0){
			JSONNode content = (_v.Data as JSONNode) ["content"];
			
			//从背包里单独删除物品
			_root.BagDataInc.analyseArrayDatas(content["itemlist"] as JSONArray,false);

			//刷新金钱数目
			_root.RefreshPurse(content["purse"],false);
			
			string goodStr = "";
			// The tip ends with a label picked by bag type: types 5 and 7 have their own text
			// codes, and every other type uses 10014.
			if(BagParam.bagType == 5){
				goodStr = _root.getLanguageByCode(11063);
			}else if(BagParam.bagType == 7){
				goodStr = _root.getLanguageByCode(10018);
			}else{
				goodStr = _root.getLanguageByCode(10014);
			}
			// Resets the scroll controller's paging state so that InitItem in SellBagInit starts
			// again from the first row.
			this.Viewer.SVC.resetHasMoreData ();
			this.Viewer.SVC.resetRecodeIndex ();
			// The copper gained is read from the reward as text and placed between message 10144
			// and the type label.
			string num = content["rewards"]["resource"]["increment"]["copper"].Value;
			SceneConfig.instance().show_systemTips(string.Format("{0}{1}{2}",_root.getLanguageByCode (10144),num,goodStr));
			SellBagInit(BagParam.bagType);
		}
	}
	
	/// <summary>
	/// 出售选中物品
	/// </summary>
	void on_Sell_Click(EventData e){
		int _length = selectIds.Count;
		if (_length == 0) {
			SceneConfig.instance ().show_systemTips (_root.getLanguageByCode (10646));
			return;
		}
		
		JSONNode _json = new JSONClass ();
		_json ["code"] = "13-3";
		
		_json ["data"] = new JSONClass ();
		JSONArray arr = new JSONArray ();
		for (int i = 0; i < _length; i++) {
			arr [i] = selectIds [i].ToString();
		}
		// The selection is cleared as soon as the request is built. The shown count and price
		// change only on the next refrashSellNums call.
		selectIds.Clear ();
		_json ["data"]["user_item_ids"] = arr;
		_root.NetProxyInc.send_to_socket_php (_json, true);
	}

	void on_Return_Click(EventData e){
		// Goes back to the screen the bag type came from: types 10 and 11 return to Bag, type 7 to
		// Generals, and any other type to EquipBag.
		if(BagParam.bagType == 10 || BagParam.bagType == 11){
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["Bag"]);
		}else if(BagParam.bagType == 7){
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["Generals"]);
		}else{
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["EquipBag"]);
		}
	}

	void on_StarSort_Click(EventData e){
		// The star-sort popup is parented to the NGUI root and kept in sortSellEquip until
		// onSellEquipByStarClose destroys it.
		Transform tf = GameObject.Instantiate (Viewer.SellByStar) as Transform;
		tf.parent = SceneConfig.instance().NGUIRoot;
		tf.localScale = new Vector3 (1, 1, 1);
		tf.localPosition = new Vector3 (1, 1, 1);
		this.sortSellEquip = tf.GetComponent<SellEquipByStar> ();
		this.sortSellEquip.init (this._root);
		this.sortSellEquip.setMarkTag (1);
	}
	
	/// <summary>
	/// 出售栏的栏内数据
	/// </summary>
	private void SellBagInit(int _type){
		// m_type is stored because initTrsfItem uses it to choose the row prefab.
		m_type = _type;
		if(_type == 10){
			list = _root.BagDataInc.getSellProps();
			
		}else if(_type == 11){
			list = _root.BagDataInc.getSellTreasures();
			
		}else if(_type == 5){
			
			this.Viewer.SellIconPic.atlas = this.Viewer.Btn2Atlas;
			this.Viewer.SellIconPic.spriteName = "button_2_002";
			
			list = _root.BagDataInc.getEquipPiece();
			
		}else if(_type == 7){
			this.Viewer.SellIconPic.spriteName = "w_0310";
			
			list = _root.BagDataInc.getMuhon();
		}else{
			
			list = _root.BagDataInc.getSellGoods(_type);
			
		}
		list = HeroUtil.goodsListSort(list, 1, true);
		
		int _length = list.Count;
		
		// This is the number of rows that already exist. Rows past the new list length are hidden
		// below.
		int _beforeLength = this.itemList.Count;
		
		// The delegates must be set before InitItem, which calls them while it lays out rows.
		this.Viewer.SVC.onInitDelegate = this.initTrsfItem;
		this.Viewer.SVC.onStopDelegate = this.disposeStopLoop;
		this.Viewer.SVC.InitItem();
		
		this.refrashSellNums();

		if(_type == 1){
			this.Viewer.StarSortBtn.gameObject.SetActive(true);
		}else{
			this.Viewer.StarSortBtn.gameObject.SetActive(false);
		}
		// For example, with 12 old rows and 8 new goods, rows 8 to 11 are hidden.
		for (int i = _length; i < _beforeLength; i ++) {
			templateItem = itemList[i];
			templateItem.setViewActive(false);
		}
		StartCoroutine (this.resetScrollView ());
		
	}
	
	private IEnumerator resetScrollView(){
		// The scroll view is reset after a short delay of 0.05 seconds.
		yield return new WaitForSeconds(0.05f);
		this.Viewer.Scroll.ResetPosition ();
	}
	
	private void initTrsfItem(Transform parent,int index){
		// An existing row at this index is reused. Otherwise a row is built from SpSellItem for
		// types 5, 10 and 7, or from SellItem for the other types.
		if(index < itemList.Count){
			templateItem = itemList[index];
		}else{

			if(m_type == 5 || m_type == 10 || m_type == 7){
				templateTrsf = GameObject.Instantiate(this.Viewer.SpSellItem) as Transform;
				
			}else{
				templateTrsf = GameObject.Instantiate(this.Viewer.SellItem) as Transform ;
			}
			templateTrsf.parent = parent;
			templateTrsf.localPosition = Vector3.zero;
			templateTrsf.localScale = Vector3.one;
			
			templateItem = new C_GoodSelectItem();
			
			templateItem.Build(templateTrsf.gameObject ,  this.transform);
			
			itemList.Add(templateItem);
		}
		
		templateItem.Viewer.gameObject.SetActive (true);
		
		// Every filled row is unchecked, so a refill starts with no row shown as selected.
		templateItem.Modeler.setInfo(this.list[index],index,2);
		
		templateItem.Modeler.setValue(false);
	}	
	
	//默认规则
	private bool disposeStopLoop(int _index){
		// Tells the scroll controller to stop once the index reaches the end of list.
		if(_index >= list.Count){
			return true;
		}
		return false;
	}
	
	private void refrashSellNums(){
		this.sellPrice = 0;
		this.Viewer.SellNum.text = selectIds.Count.ToString();
		
		Goods _goods;
		foreach (int _id in selectIds) {
			_goods = _root.BagDataInc.getGoodsById(_id);
			// Types 5 and 7 are priced as count times sellexp. Other goods are priced as count
			// times sell copper plus strengthen copper, so 3 goods at 100 plus 20 add 360.
			if(_goods.getType() == 5 || _goods.getType() == 7){
				this.sellPrice += _goods.getCount() * _goods.getSellexp();
			}else{
				this.sellPrice += _goods.getCount() * (_goods.getSellcoppper() + _goods.getStrengthcoppers());
			}
		}	
		//计算总价格
		
		this.Viewer.SellMoney.text = this.sellPrice.ToString();
	}
	
	//选中、去除列表
	public void onSelectChange(int _id,bool boo){
		if(boo == true){
			selectIds.Add(_id);
		}
		else{
			// Remove drops only the first matching id.
			selectIds.Remove(_id);
		}
		this.refrashSellNums();
	}
	
	
	public void Destroy(){
		
		EventCenter.instance().remove(this, "Php_13_3");
		
		cleanControls();
	}
	
	
	
	private void cleanControls(){
		
		// The lists are nulled after clearing.
		this.itemList.Clear();
		this.itemList = null;
		
		
		this.selectIds.Clear();
		this.selectIds = null;
	}
	#endregion
}
