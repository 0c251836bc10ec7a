/*
 * Drives an equipment bag window with three tabs: equipment (type 1), scales (type 5) and fashion
 * (type 14). The tab index btnType selects the type through equipType, and EquipBagInit dispatches
 * to one tab builder. Each builder sorts goods from BagDataInc, points the shared scroll view's
 * delegates at its own item factory and reuses pooled C_EquipBagItem objects across rebuilds.
 * Server replies for bag expansion (13-2), scale combining (13-7) and the dungeon list (17-1)
 * arrive through EventCenter handlers registered in init, and Destroy removes them. init must run
 * before any other call, because it creates the item pools and the tabInit flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using System;

public class M_EquipBag : ModelBase
{
	public V_EquipBag Viewer;
	public C_EquipBag Controler;

	/// <summary>
	/// Sets up labels, event handlers, button callbacks and empty item pools, then builds the
	/// equipment tab (btnType starts at 0, so equipType[0] = 1) with the slide-in animation.
	/// </summary>
	public void init() 
	{
		//按钮名字
		btnLabel = new string[]{
			_root.getLanguageByCode(10136),
			_root.getLanguageByCode(10137),
			_root.getLanguageByCode(10138)
		};

		EventCenter.instance().asyn_add(this, "Php_13_7");
		EventCenter.instance().asyn_add(this, "Php_13_2");
		EventCenter.instance().asyn_add(this, "Php_17_1");

		for (int i = 0; i < 3; i++)
		{
			// Each menu button passes its index as a string; on_BtnMenuClick parses it back to
			// choose the tab.
			Viewer.BtnMenuM[i].onClick.Add(new EventDelegate(this, "on_BtnMenuClick", new EventData(this, i.ToString())));
		}
		Viewer.SellBtn.onClick.Add(new EventDelegate(this, "on_Sell_Click", new EventData(this, (string)null)));
		Viewer.ExpandBtn.onClick.Add(new EventDelegate(this, "on_Expand_Click", new EventData(this, (string)null)));

		//Equip缓存列表
		itemList = new List<C_EquipBagItem>();
		//EquipPiece缓存列表
		spitemList = new List<C_EquipBagItem>();
		szitemList = new List<C_EquipBagItem>();

		// One "already built" flag per scroll view grid. A false flag makes the next visit to that
		// tab call InitItem and play its entry animation.
		tabInit = new bool[Viewer.SVC.Grids.Length];
		for (int i = 0; i < tabInit.Length; i++)
		{
			tabInit[i] = false;
		}

		EquipBagInit(equipType[btnType], true);
	}

	//切换宝石 鳞片 时装
	public void on_BtnMenuClick(EventData e)
	{
		// Clicking the tab that is already shown does nothing. int.Parse throws if the name is not
		// numeric.
		if (int.Parse(e.Name) == btnType) return;

		for (int i = 0; i < 3; i++)
		{
			if (i.ToString() == e.Name)
			{
				btnType = i;
				EquipBagInit(equipType[btnType], true);
				break;
			}
		}
	}

	private void on_Sell_Click(EventData e)
	{
		// The sell window reads BagParam.bagType, so this must be set before the controller is
		// opened. btnIndex maps tabs 0/1/2 to 1/5/14.
		BagParam.bagType = btnIndex[btnType];
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["SellGoods"]);
	}

	/// <summary>
	/// 扩充背包
	/// </summary>
	private void on_Expand_Click(EventData e)
	{
		Transform trsf = Instantiate(Viewer.TipsPanel) as Transform;
		trsf.parent = SceneConfig.instance().NGUIRoot;
		trsf.localScale = new Vector3(1, 1, 1);
		trsf.localPosition = new Vector3(0, 0, 0);
		TipPanel tp = trsf.GetComponent<TipPanel>();
		tp.confirm = on_Confirm_Click;
		// The price shown is (times already bought + 1) * 25. For example, bagbuy = 2 gives 75.
		// Confirming the panel calls on_Confirm_Click.
		tp.init(_root.getLanguageByCode(10059), string.Format("{0}{1}{2}", _root.getLanguageByCode(10139), ((_root.UserInfo["bagbuy"][BagParam.EquipBagBtnType[btnType]].AsInt + 1) * 25), _root.getLanguageByCode(10015)));
	}

	/// <summary>
	/// 返回背包界面
	/// </summary>
	public void Show()
	{
		EquipBagInit(equipType[btnType], true);
	}

	/// <summary>
	/// 关闭背包界面时缓存数据
	/// </summary>
	public void Hide()
	{
	}

	/// <summary>
	/// Goods whose drop sources were last asked for. It is kept so that the 17-1 reply can still
	/// pass them on.
	/// </summary>
	private Goods dropPointGood;
	/// <summary>
	/// 检查掉落源
	/// </summary>
	/// <param name="_good">Good.</param>
	public void check_drop(Goods _good)
	{
		// The dungeon list is fetched from the server only once; after the first reply, copyData
		// is reused for every later lookup.
		dropPointGood = _good;
		if (copyData == null) {
			// Marks that this model asked for 17-1, so Php_17_1 ignores replies it did not ask
			// for.
			isRequestCopy = true;
			JSONNode messageObj = new JSONClass ();
			messageObj ["code"] = "17-1";
			messageObj ["data"] = string.Empty;
			_root.NetProxyInc.send_to_socket_php (messageObj, true);
		} else {
			show_drop_view();
		}
	}
	
	private bool isRequestCopy = false;
	public void Php_17_1(EventData _v)
	{
		// Clears the flag first, so only one reply is handled for each request.
		if (!isRequestCopy) return;
		isRequestCopy = false;
		copyData = (_v.Data as JSONNode) ["content"] ["copylist"] as JSONArray;
		// The fetched list is also stored globally on _root.
		_root.CopyListInfo = copyData;
		int c = copyData.Count;
		int i = 0;
		string[] p = new string[c];
		
		for (i = 0; i < c; i ++) {
			p [i] = copyData [i] ["copy_id"].AsInt.ToString();
		}
		
		// The ids are joined into an IN list, e.g. "3,7,12". Rows come back ordered by weigh, not
		// in copyData order.
		string cid = string.Join (",", p);
		string sql = "SELECT * FROM sg_copy WHERE id IN(" + cid + ") ORDER BY weigh desc";
		SQLiteQuery query = new SQLiteQuery (_root.ConnDBInc.DB, sql);
		
		i = 0;
		
		// Query rows are matched to copyData entries by copy_id. An entry whose id has no
		// database row is left without these fields.
		while (query.Step()) {
			int rowId = query.GetInteger("id");
			for (i = 0; i < c; i ++) {
				if (copyData[i]["copy_id"].AsInt == rowId) break;
			}
			if (i >= c) continue;
			copyData[i]["name"] = query.GetString("name");
			copyData[i]["boxstars"] = query.GetString("boxstars");
			copyData[i]["box1"] = query.GetString("box1");
			copyData[i]["box2"] = query.GetString("box2");
			copyData[i]["box3"] = query.GetString("box3");
			copyData[i]["image"] = query.GetString("image");
			copyData[i]["icon"] = query.GetString("icon");
			copyData[i]["copybg"] = query.GetString("copybg");
			copyData[i]["maxStars"] = query.GetInteger("stars").ToString();
			copyData[i]["openCond"] = string.Empty;
			// The server list supplies ids; the local sg_copy table supplies names, art, box data
			// and the star limit.
			copyData[i]["enterstory"].AsInt = query.GetInteger("enterstory");
		}
		query.Release();

		show_drop_view();
	}
	
	private JSONArray copyData;
	private void show_drop_view()
	{
		// A new C_PointDrop controller is registered on each call and given the stored goods and
		// dungeon list.
		var opd = new C_PointDrop();
		_root.MVCManagerInc.add_control("C_PointDrop", opd);
		
		opd.Modeler.set_drop_ids(dropPointGood, copyData);
	}

	private void on_Confirm_Click()
	{
		JSONNode messageObj = new JSONClass();
		messageObj["code"] = "13-2"; // 扩充背包
		messageObj["data"] = new JSONClass ();
		// The expand request uses its own index codes: tab 0 sends "1", tab 1 sends "2", tab 2
		// sends "5".
		if (btnType == 0) {
			messageObj["data"]["index"] = "1";
		} else if (btnType == 1) {
			messageObj["data"]["index"] = "2";
		} else if (btnType == 2) {
			messageObj["data"]["index"] = "5";
		}
		
		_root.NetProxyInc.send_to_socket_php(messageObj, true);
	}

	/// <summary>
	/// 鳞片界面中的进行合成请求
	/// 统一进行合成
	/// </summary>
	public void onEquipSpCombine(string _itemId)
	{
		// Asks the server to combine the pieces of one item. The reply is handled by Php_13_7.
		JSONNode messageObj = new JSONClass();
		messageObj["code"] = "13-7";// 统一合成道具请求
		messageObj["data"] = new JSONClass ();
		messageObj["data"]["user_item_id"] = _itemId;
		
		_root.NetProxyInc.send_to_socket_php(messageObj, true);
	}
	
	/// <summary>
	/// 扩充背包处理
	/// </summary>
	/// <param name="_v">V.</param>
	public void Php_13_2(EventData _v)
	{
		// A non-zero code is ignored silently: no state changes and no tip is shown.
		int code = (_v.Data as JSONNode)["code"].AsInt;
		if (code == 0){
			JSONNode json = (_v.Data as JSONNode)["content"];
			_root.RefreshPurse(json["purse"], false);
			// bagsize and bagbuy are replaced as a whole. The capacity label and the next expand
			// price both read them.
			_root.UserInfo["bagsize"] = json["userinfo"]["bagsize"];
			_root.UserInfo["bagbuy"] = json["userinfo"]["bagbuy"];
			
			refreshBagCapacity(btnType);
			
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10140));
		}
	}
	
	/// <summary>
	/// 处理鳞片的统一合成
	/// </summary>
	/// <param name="_v">V.</param>
	public void Php_13_7(EventData _v)
	{
		int code = (_v.Data as JSONNode)["code"].AsInt;
		if (code == 0) {
			JSONNode json = (_v.Data as JSONNode)["content"];
			
			//更新背包
			_root.BagDataInc.analyseArrayDatas(json["itemlist"] as JSONArray, false);

			//设置为需要初始化
			for (int i = 0; i < 2; i++) {
				// Both the equipment and scale tabs are flagged for rebuild, since combining uses
				// pieces and can add equipment.
				tabInit[i] = false;
			}
			Viewer.SVC.resetHasMoreData();
			Viewer.SVC.resetRecodeIndex();
			
			JSONNode rewards = json["rewards"];
			RewardData rd = new RewardData();
			// The reward window is built from the server's rewards node and parented under the
			// NGUI root.
			rd.init(_root, rewards);
			
			Transform trsf = Instantiate(Viewer.CombineReward) as Transform;
			trsf.parent = SceneConfig.instance().NGUIRoot;
			trsf.localPosition = Vector3.zero;
			trsf.localScale = Vector3.one;
			
			var mr = new C_RewardWindow();
			_root.MVCManagerInc.add_control("C_RewardWindow", mr);
			
			mr.Build(trsf.gameObject, transform);
			mr.Modeler.setInfo(rd);
			
			//刷新
			EquipBagInit(5);
			
			//刷新主窗口合成入口的提醒小红点
			var mmc = _root.MVCManagerInc.get_model("C_MainScene") as M_MainScene;
			// If the main scene model is not registered, its controller is created first so the
			// red dot can still be updated.
			if (mmc == null) {
				_root.MVCManagerInc.add_control("C_MainScene", new C_MainScene());
				mmc = _root.MVCManagerInc.get_model("C_MainScene") as M_MainScene;
			}
			mmc.show_EquipRedTip();
		}
	}

	#region 刷新列表
	/// <summary>
	/// The active tab index. It is set by the Init*Bag methods and read by the expand, sell and
	/// capacity code.
	/// </summary>
	private int btnType;//0,装备 ；1，鳞片；2，时装 
	private string[] btnLabel;//按钮名字
	private int equipnum;
	private bool[] tabInit;//是否需要初始化

	/// <summary>
	/// Both arrays are indexed by btnType. They give the bag type code for each tab: 1, 5, 14.
	/// </summary>
	private int[] btnIndex = {1, 5, 14};
	private int[] equipType = {1, 5, 14};

	/// <summary>
	/// Rebuilds a tab without the slide-in animation.
	/// </summary>
	private void EquipBagInit(int _type)
	{
		EquipBagInit(_type, false);
	}

	/// <summary>
	/// Goods shown in the current tab, in display order. Item factories and disposeStopLoop index
	/// into it.
	/// </summary>
	private List<Goods> list;
	private C_EquipInfo equipInfo;
	private C_EquipStrength equipStrength;
	private C_EquipWash equipWash;
	private List<C_EquipBagItem> spitemList;//鳞片
	private List<C_EquipBagItem> szitemList;//时装
	private Transform templateTrsf;
	private C_EquipBagItem templateItem;

	private void InitEquipBag(bool scroll)
	{
		// Equipped goods come first, then unequipped ones, each group sorted by stars and then
		// strength level (see equipListSort).
		list = equipListSort(_root.BagDataInc.getGoodsByType(1));
		equipnum = list.Count;
		btnType = 0;

		Viewer.EquipGrid.gameObject.SetActive(true);
		Viewer.EquipSPGrid.gameObject.SetActive(false);
		Viewer.EquipSZGrid.gameObject.SetActive(false);

		Viewer.SVC.onInitDelegate = new ScrollViewControl.OnInitDelegate(initTrsfItem_Equip);
		// The scroll view calls initTrsfItem_Equip for each row index, and asks disposeStopLoop
		// when to stop.
		Viewer.SVC.onStopDelegate = new ScrollViewControl.OnStopDelegate(disposeStopLoop);
		
		Viewer.SVC.setGridIndex(btnType);
		
		Viewer.SVC.isResetItemPosition(false);
		
		if(tabInit[0] == false)
		{
			tabInit[0] = true;
			
			// InitItem runs only on the first visit or after a reset. Later visits keep the
			// existing rows and only hide extras.
			Viewer.SVC.InitItem();
			
			if(scroll)
			{
				// The grid starts one screen width (640) to the left, and equipPalyAnimation
				// slides the rows in.
				Viewer.EquipGrid.transform.localPosition = new Vector3(-640, 125, 0);
				StartCoroutine(equipPalyAnimation());
			}
			else
			{
				Viewer.EquipGrid.transform.localPosition = new Vector3(0, 125, 0);
			}
		}
		
		int itemL = itemList.Count;
		
		// Pooled rows beyond the current list length are hidden, not destroyed. For example, 10
		// pooled rows and 7 goods hide rows 7 to 9.
		for (int i = list.Count; i < itemL; i++)
		{
			itemList[i].setViewActive(false);
		}
	}

	private void initTrsfItem_Equip(Transform parent, int index)
	{
		// Reuses a pooled row when one exists at this index; otherwise a new row is created and
		// added to the pool.
		if (index < itemList.Count)
		{
			templateItem = itemList[index];
			templateItem.Modeler.SetInfo(list[index], false,1);
		}
		else
		{
			templateTrsf = Instantiate(Viewer.EquipItem) as UnityEngine.Transform;
			templateTrsf.parent = parent;
			if (index < Viewer.SVC.PreInitCount)
			{
				// Rows are stacked downward by cell height, e.g. index 3 with a 120 cell height
				// gives y = -360. Rows within PreInitCount start at x = 0 and are moved by the
				// tween; later rows are placed at x = 640.
				templateTrsf.localPosition = new Vector3(0, 0 - index * Viewer.EquipGrid.cellHeight, 0);
			}
			else
			{
				templateTrsf.localPosition = new Vector3(640, 0 - index * Viewer.EquipGrid.cellHeight, 0);
			}
			templateTrsf.localScale = UnityEngine.Vector3.one;
			
			templateItem = new C_EquipBagItem();
			templateItem.Build(templateTrsf.gameObject, this.transform);
			
			itemList.Add(templateItem);
			
			templateItem.Modeler.SetInfo(list[index],true,1);
		}
	}
	
	private List<C_EquipBagItem> itemList;
	
	private bool disposeStopLoop(int index)
	{
		// Returns true once the index passes the last goods, which tells the scroll view to stop
		// creating rows.
		if (index >= list.Count) return true;
		return false;
	}
	
	private IEnumerator equipPalyAnimation(){
		// Waits three frames, so rows created by InitItem exist and have positions before tweening
		// starts.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		int len = itemList.Count;
		for (int i = 0; i < len; i++) {
			// Only the first 8 rows tween, each starting 0.08 s after the one before (row 7 starts
			// at 0.56 s). Other rows are placed at the end position at once.
			if (i < 8)
			{
				var ps = TweenPosition.Begin(itemList[i].Viewer.gameObject, 0.3f, new Vector3(640, itemList[i].Viewer.transform.localPosition.y, 0));
				ps.delay = 0.08f * i;
				// The start tangent is 2 and the end tangent is 0, so rows move fast at first and
				// slow down into place.
				ps.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 2f, 2f), (new Keyframe(1f, 1f, 0f, 0f)));
			
			}
			else
			{
				itemList[i].Viewer.transform.localPosition = new Vector3(640, itemList[i].Viewer.transform.localPosition.y, 0);
			}
		}
	}

	/// <summary>
	/// 初始化鳞片列表
	/// </summary>
	private void InitEquipPieceBag(bool scroll)
	{
		List<Goods> ps = new List<Goods>();
		
		list = equipListSort(_root.BagDataInc.getEquipPiece());
		
		// Scales are sorted in place by stars and then by count, both descending. This result
		// replaces the equipListSort result on the line above.
		list = equipPieceListSort(_root.BagDataInc.getEquipPiece());
		
		equipnum = list.Count;
		btnType = 1;

		Viewer.EquipGrid.gameObject.SetActive(false);
		Viewer.EquipSPGrid.gameObject.SetActive(true);
		Viewer.EquipSZGrid.gameObject.SetActive(false);
		
		for (int i = 0; i < equipnum; i++)
		{
			// First pass: pieces whose count reaches the combine need, e.g. 7 owned with 5 needed
			// gives 1. These go to the top.
			int c = list[i].getCount() / list[i].getCombineneeds();
			
			if (0 < c)
			{
				ps.Add(list[i]);
			}
		}
		
		for (int i = 0; i < equipnum; i++)
		{
			// Second pass: pieces still short of the need, e.g. 3 owned with 5 needed. A piece
			// with count equal to the need is only in the first pass.
			int c = list[i].getCount() - list[i].getCombineneeds();
			
			if (c < 0)
			{
				ps.Add(list[i]);
			}
		}
		
		// Records the pool size before InitItem runs. initTrsfItem_EquipSP compares indexes
		// against this value.
		spItemLen = spitemList.Count;
		
		list = ps;
		Viewer.SVC.onInitDelegate = new ScrollViewControl.OnInitDelegate(initTrsfItem_EquipSP);
		Viewer.SVC.onStopDelegate = new ScrollViewControl.OnStopDelegate(disposeStopLoop);
		
		Viewer.SVC.setGridIndex(btnType);
		
		Viewer.SVC.isResetItemPosition(false);
		
		if(tabInit[btnType] == false)
		{
			tabInit[btnType] = true;
			
			Viewer.SVC.InitItem();
			
			if(scroll)
			{
				Viewer.EquipSPGrid.transform.localPosition = new Vector3(-640, 125, 0);
				StartCoroutine(spPalyAnimation());
			}
		}
		
		// Hides pooled scale rows beyond the number of pieces now shown.
		for (int i = ps.Count; i < spItemLen; i++)
		{
			spitemList[i].setViewActive(false);
		}
	}

	private void initTrsfItem_EquipSP(Transform parent, int index)
	{
		// Indexes below the recorded pool size reuse a row; higher ones create a new row from the
		// scale prefab.
		if (index < spItemLen)
		{
			templateItem = spitemList[index];
			// The last argument is the display mode: 5 for scales, 1 for equipment, 6 for fashion.
			templateItem.Modeler.SetInfo(list[index], false,5);
		}
		else
		{
			templateTrsf = Instantiate(Viewer.EquipSPItem) as UnityEngine.Transform;
			templateTrsf.parent = parent;
			
			if (index < Viewer.SVC.PreInitCount)
			{
				templateTrsf.localPosition = new Vector3(0, 0 - index * Viewer.EquipSPGrid.cellHeight, 0);
			}
			else
			{
				templateTrsf.localPosition = new Vector3(640, 0 - index * Viewer.EquipSPGrid.cellHeight, 0);
			}
			templateTrsf.localScale = UnityEngine.Vector3.one;
			
			templateItem = new C_EquipBagItem();
			templateItem.Build(templateTrsf.gameObject, this.transform);
			
			spitemList.Add(templateItem);
			
			templateItem.Modeler.SetInfo(list[index],true,5);
		}
	}
	
	private IEnumerator spPalyAnimation(){
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		int len = spitemList.Count;
		for (int i = 0; i < len; i++) {
			if (i < 8)
			{
				var ps = TweenPosition.Begin(spitemList[i].Viewer.gameObject, 0.3f, new Vector3(640, spitemList[i].Viewer.transform.localPosition.y, 0));
				ps.delay = 0.08f * i;
				ps.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 2f, 2f), (new Keyframe(1f, 1f, 0f, 0f)));
			
			}
			else
			{
				spitemList[i].Viewer.transform.localPosition = new Vector3(640, spitemList[i].Viewer.transform.localPosition.y, 0);
			}
		}
	}

	/// <summary>
	/// 初始化时装背包
	/// </summary>
	private void InitFashionDressBag(bool scroll)
	{
		// btnType is set before tabInit is read, so the flag for tab 2 is the one checked.
		btnType = 2;
		list = equipListSort(_root.BagDataInc.getGoodsByType(14));
		
		equipnum = list.Count;

		Viewer.EquipGrid.gameObject.SetActive(false);
		Viewer.EquipSPGrid.gameObject.SetActive(false);
		Viewer.EquipSZGrid.gameObject.SetActive(true);

		Viewer.SVC.onInitDelegate = new ScrollViewControl.OnInitDelegate(initTrsfItem_Fashion);
		Viewer.SVC.onStopDelegate = new ScrollViewControl.OnStopDelegate(disposeStopLoop);
		
		Viewer.SVC.setGridIndex(btnType);
		
		Viewer.SVC.isResetItemPosition(false);
		
		if(tabInit[btnType] == false)
		{
			tabInit[btnType] = true;
			
			Viewer.SVC.InitItem();
			
			if(scroll)
			{
				Viewer.EquipSZGrid.transform.localPosition = new Vector3(-640, 125, 0);
				StartCoroutine(szPalyAnimation());
			}
			else
			{
				Viewer.EquipSZGrid.transform.localPosition = new Vector3(0, 125, 0);
			}
		}
		
		int itemL = szitemList.Count;
		
		// Uses equipnum, which equals list.Count here, to hide extra fashion rows.
		for (int i = equipnum; i < itemL; i++)
		{
			szitemList[i].setViewActive(false);
		}
	}

	private void initTrsfItem_Fashion(Transform parent, int index)
	{
		if (index < szitemList.Count)
		{
			templateItem = szitemList[index];
			templateItem.Modeler.SetInfo(list[index], false,6);
		}
		else
		{
			// Fashion rows use the equipment prefab and are placed at the origin, not stacked by
			// cell height.
			templateTrsf = Instantiate(Viewer.EquipItem) as UnityEngine.Transform;
			templateTrsf.parent = parent;
			templateTrsf.localPosition = Vector3.zero;
			templateTrsf.localScale = Vector3.one;
			
			templateItem = new C_EquipBagItem();
			templateItem.Build(templateTrsf.gameObject, this.transform);
			
			szitemList.Add(templateItem);
			
			templateItem.Modeler.SetInfo(list[index],true,6);
		}
	}

	private IEnumerator szPalyAnimation(){
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		int len = szitemList.Count;
		for (int i = 0; i < len; i++) {
			if (i < 8)
			{
				var ps = TweenPosition.Begin(szitemList[i].Viewer.gameObject, 0.3f, new Vector3(640, szitemList[i].Viewer.transform.localPosition.y, 0));
				ps.delay = 0.08f * i;
				ps.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 2f, 2f), (new Keyframe(1f, 1f, 0f, 0f)));
			
			}
			else
			{
				szitemList[i].Viewer.transform.localPosition = new Vector3(640, szitemList[i].Viewer.transform.localPosition.y, 0);
			}
		}
	}

	private void EquipBagInit(int _type, bool _scroll)
	{
		// The scale red dot is refreshed on every rebuild, whichever tab is shown.
		Viewer.RedTip.gameObject.SetActive (enoughtEquipPiece ());

		// Only types 1, 5 and 14 build a tab. Any other value leaves the lists alone and still
		// refreshes the buttons, capacity and scroll position.
		if (_type == 1)
		{
			InitEquipBag(_scroll);
		}
		else if(_type == 5)
		{
			InitEquipPieceBag(_scroll);
		}
		else if(_type == 14)
		{
			InitFashionDressBag(_scroll);
		}

		// This runs after the builder, so it uses the btnType the builder just set.
		initBtnMenus (btnType);
		
		refreshBagCapacity (btnType);
		
		Viewer.Scroll.ResetPosition ();
	}

	/// <summary>
	/// Puts one scale row at a given index directly under the scale grid. It reuses
	/// spitemList[_index] when _index is below itemL, otherwise it creates the row and appends it
	/// to the pool.
	/// </summary>
	private void initPieceItem(Goods good, int _num, int _index, int itemL)
	{
		C_EquipBagItem v;
		
		if (_index < itemL)
		{
			v = spitemList[_index];
			v.Modeler.SetInfo(good, false, 5);
		}
		else
		{
			Transform trsf = Instantiate(Viewer.EquipSPItem) as Transform;
			trsf.parent = Viewer.EquipSPGrid.transform;
			trsf.name = _index.ToString();
			trsf.localPosition = new Vector3(0, 0, 0);
			trsf.localScale = new Vector3(1, 1, 1);
			
			v = new C_EquipBagItem();
			v.Build(trsf.gameObject, this.transform);
			
			v.Modeler.SetInfo(good, true, 5);
			
			spitemList.Add(v);
		}
		
		v.setViewActive(true);
	}
	
	private void refreshBagCapacity(int _btntype)
	{
		//宝石列表
		int numS = equipnum;
		// The equipment tab counts only goods returned by getUnusedGoodsByType(1); the other tabs
		// count every listed item. The label reads like "12/50".
		if (_btntype == 0)
		{
			numS = _root.BagDataInc.getUnusedGoodsByType(1).Count;
		}
		
		Viewer.Capacity.text = string.Format("{0}{1}{2}", numS, "/", _root.UserInfo["bagsize"][BagParam.EquipBagBtnType[_btntype]].AsInt);
	}
	#endregion
	
	private int spItemLen;

	#region 窗口逻辑
	/// <summary>
	/// equip information
	/// </summary>
	/// <param name="_id">goods _id</param>
	private void EquipInfo(string _id)
	{
		// Looks through the current list for goods with this back id and shows them in a lazily
		// created info panel. Any open strength panel is destroyed, and the bag view is hidden.
		int sobj = list.Count;
		Goods backData;
		for(int i = 0; i < sobj; i++)
		{
			backData = list[i];
			
			if(_id == backData.getBackId())
			{	
				if(equipInfo == null)
				{
					equipInfo = new C_EquipInfo();
					equipInfo.Build();
				}
					
				equipInfo.Modeler.SetInfo(backData, 1);
			}
		}
		
		DestroyEquipStrengthPanel();
		
		
		Viewer.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// wash window
	/// </summary>
	/// <param name="_id">_id.</param>
	public void EquipInfoWash(string _id)
	{
		// _id must parse as an integer; the goods are looked up in the whole bag, not in the
		// current list.
		Goods backData = _root.BagDataInc.getGoodsById(int.Parse(_id));
		if(backData != null && SceneConfig.instance().checkSystemOpen(ModelLevel.EquipRefine, true))
		{
			// This local object is registered with the MVC manager. It is separate from the
			// equipStrength field, so DestroyEquipStrengthPanel does not affect it.
			C_EquipStrength equipStrength = new C_EquipStrength();
			_root.MVCManagerInc.add_control("C_EquipStrength", equipStrength);
			equipStrength.Modeler.setInfo(backData, 1, 1);
			
			// Opens the strength window on its tab 1, hides the people info window, then hides the
			// bag.
			equipStrength.Modeler.chgeTabBtnStatus(1);
			
			
			_root.MVCManagerInc.hide_control("C_PeopleInfo");
			
			Viewer.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Shows an information tip of the given type with no confirm callback.
	/// </summary>
	private void showTipsPanel(int type, string title, string content)
	{
		Transform trsf = Instantiate(Viewer.TipsPanel) as Transform;
		trsf.parent = SceneConfig.instance().NGUIRoot;
		trsf.localScale = new Vector3(1, 1, 1);
		trsf.localPosition = new Vector3(0, 0, 0);
		TipPanel tp = trsf.GetComponent<TipPanel>();
		
		tp.init(title, content);
		
		tp.setType(type);
	}
	
	/// <summary>
	/// equipment strength window
	/// </summary>
	/// <param name="_id">_id.</param>
	private void EquipInfoStrength(string _id)
	{
		int sobj = list.Count;
		Goods backData;
		for(int i = 0; i < sobj; i++)
		{
			backData = list[i];
			
			// A strength panel is created only if goods with this id are in the current list and
			// none exists yet.
			if(_id == backData.getBackId() && equipStrength == null)
			{
				equipStrength = new C_EquipStrength();
				equipStrength.Build();
			}
		}
		
		DestroyEquipInfoPanel();
		
		
		Viewer.gameObject.SetActive(false);
	}
	
	private void initBtnMenus(int _type)
	{
		btnType = _type;
		for(int i = 0; i < 3; i++)
		{
			if(btnType == i)
			{
				// The selected tab uses sprite bt_006 and the others use bt_007. The UISprite and
				// the button's normal sprite are set together so hover states match.
				Viewer.BtnMenuS[i].spriteName = "bt_006";
				Viewer.BtnMenuB[i].normalSprite = "bt_006";
			}
			else
			{
				Viewer.BtnMenuS[i].spriteName = "bt_007";
				Viewer.BtnMenuB[i].normalSprite = "bt_007";
			}
		}

		// Fashion items cannot be sold from this window, so the sell button is hidden on tab 2.
		Viewer.SellBtn.gameObject.SetActive(btnType != 2);
	}
	
	void EquipWashClose()
	{
		DestroyEquipWashPanel();
		// Restores the people info controller before showing the bag again, then rebuilds the
		// equipment tab without animation.
		_root.MVCManagerInc.add_control("C_PeopleInfo", null);
		
		
		Viewer.gameObject.SetActive(true);
		EquipBagInit(1);
	}
	
	void EquipInfoStrengthClose()
	{
		// Rebuilds the equipment tab, since strengthening may have changed stars or levels and so
		// the sort order.
		DestroyEquipStrengthPanel();
		
		Viewer.gameObject.SetActive(true);
		EquipBagInit(1);
	}
	
	
	private void EquipInfoClose()
	{
		DestroyEquipInfoPanel();
		
		Viewer.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Each Destroy*Panel method destroys its panel and clears its field, so the next open creates
	/// a new one.
	/// </summary>
	private void DestroyEquipInfoPanel()
	{
		if(equipInfo != null)
		{
			equipInfo.Destroy();
			equipInfo = null;
		}
	}
	private void DestroyEquipWashPanel()
	{
		if(equipWash != null)
		{
			equipWash.Destroy();
			equipWash = null;
		}
	}
	private void DestroyEquipStrengthPanel()
	{
		if(equipStrength != null)
		{
			equipStrength.Destroy();
			equipStrength = null;
		}
	}
	#endregion
	
	#region 对装备列表进行排序
	/// <summary>
	/// Returns a new list: goods with hero id &gt; 0 (equipped) come first, then goods with id 0.
	/// Goods with a negative hero id fall in neither pass and are left out. The input list is not
	/// changed.
	/// </summary>
	public List<Goods> equipListSort(List<Goods> goodslist)
	{
		List<Goods> goodslistCopy = new List<Goods>();
		
		Goods backData;
		foreach (Goods good in goodslist)
		{
			if (good.getHeroId() > 0)
			{
				goodslistCopy.Add(good);
			}
		}
		
		// indext marks where the unequipped goods start; each group is sorted separately below.
		int indext = goodslistCopy.Count;
		
		foreach (Goods good in goodslist)
		{
			if (good.getHeroId() == 0)
			{
				goodslistCopy.Add(good);
			}
		}
		
		
		int t = goodslistCopy.Count;
		// Exchange sort, descending: higher stars first, and on equal stars higher strength level
		// first. For example, (5★, +3) comes before (5★, +1), which comes before (4★, +9). Equal
		// items may change order.
		for (int i = indext; i < t; i++)
		{
			for (int j = i + 1; j < t; j++)
			{
				bool sortbool = false;
				
				if(goodslistCopy[i].getStars() < goodslistCopy[j].getStars())
				{
					sortbool = true;
				}
				else if(goodslistCopy[i].getStars() == goodslistCopy[j].getStars() && goodslistCopy[i].getStrengthlevel() < goodslistCopy[j].getStrengthlevel())
				{
					sortbool = true;
				}
				
				if(sortbool)
				{
					backData = goodslistCopy[j];
					goodslistCopy[j] = goodslistCopy[i];
					goodslistCopy[i] = backData;
				}
			}
		}
		
		// The same ordering is applied to the equipped group, indexes 0 to indext - 1.
		for (int i = 0; i < indext; i++)
		{
			for (int j = i + 1; j < indext; j++)
			{
				bool sortbool = false;
				
				if(goodslistCopy[i].getStars() < goodslistCopy[j].getStars())
				{
					sortbool = true;
				}
				else if(goodslistCopy[i].getStars() == goodslistCopy[j].getStars() && goodslistCopy[i].getStrengthlevel() < goodslistCopy[j].getStrengthlevel())
				{
					sortbool = true;
				}
				
				if(sortbool)
				{
					backData = goodslistCopy[j];
					goodslistCopy[j] = goodslistCopy[i];
					goodslistCopy[i] = backData;
				}
			}
		}

		return goodslistCopy;
	}
	
	/// <summary>
	/// equiplist sort.
	/// </summary>
	/// <param name="piecelist">Piecelist.</param>
	public List<Goods> equipPieceListSort(List<Goods> piecelist)
	{
		// Sorts the given list in place and returns that same list: stars descending, then owned
		// count descending.
		Goods backData = new Goods();
		int t = piecelist.Count;
		bool sortbool = false;
		for (int i = 0; i < t; i++)
		{
			for (int j = i + 1; j < t; j++)
			{
				sortbool = false;
				
				if(piecelist[i].getStars() < piecelist[j].getStars())
				{
					sortbool = true;
				}
				else if(piecelist[i].getStars() == piecelist[j].getStars() && piecelist[i].getCount() < piecelist[j].getCount())
				{
					sortbool = true;
				}
				
				if(sortbool)
				{
					backData = piecelist[j];
					piecelist[j] = piecelist[i];
					piecelist[i] = backData;
				}
			}
		}

		return piecelist;
	}
	#endregion 对装备列表进行排序
	

	public void Destroy()
	{
		// Unregisters the handlers added in init, so replies no longer reach this destroyed model.
		EventCenter.instance().remove(this, "Php_13_7");
		EventCenter.instance().remove(this, "Php_13_2");
		EventCenter.instance().remove(this, "Php_17_1");
		cleanControls();
	}
	
	/// <summary>
	/// Destroys any open info, strength or wash panel. The fields keep their references.
	/// </summary>
	private void cleanControls()
	{
		if (equipInfo != null) 
		{
			equipInfo.Destroy ();
		}
		if (equipStrength != null) 
		{
			equipStrength.Destroy ();
		}
		if (equipWash != null) 
		{
			equipWash.Destroy ();
		}
	}

	/// <summary>
	/// 鳞片是否需要红点提示
	/// </summary>
	/// <returns><c>true</c>, if equip piece was enoughted, <c>false</c> otherwise.</returns>
	private bool enoughtEquipPiece(){
		// True when any scale piece has at least as many copies as its combine needs. An empty or
		// null list gives false.
		List<Goods> equip_pieces = _root.BagDataInc.getEquipPiece();
		if (equip_pieces != null && equip_pieces.Count > 0)
		{
			foreach (var item in equip_pieces)
			{
				if (item.getCount() >= item.getCombineneeds())
				{
					return true;
				}
			}
		}
		return false;
	}

}
