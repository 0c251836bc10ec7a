/*
 * Lists where a goods item drops and opens the chosen battle. setInfo fills the header, then
 * initView merges local sg_copy rows into the copy list in _root.CopyListInfo. initHeroDropPanel
 * parses the drop ids; if any are of type "1", it sends a 17-19 request and Php_17_19 builds the
 * items with the returned pass list, and otherwise it builds them directly. Clicking a battle
 * point calls point_click, which records the copy's index and sends 17-11; Php_17_11 then opens
 * the battle-node screen with that copy's data. The listeners added in init are removed in
 * Destroy.
 */
using UnityEngine;
using SimpleJSON;

public class M_HeroPointDrop : ModelBase {
	public V_HeroPointDrop Viewer;
	public C_HeroPointDrop Controler;
	
	private Goods m_Good;
	
	private JSONNode m_CopyData;	// 从sql里取出的副本数据
	private JSONNode m_PointData;	// 从sql里取出的战役数据
	private JSONNode m_OtherData;
	private JSONArray copyData;
	private JSONArray m_DropPointList;// 道具武将掉落ID列表
	/// <summary>
	/// Set by point_click and read by Php_17_11 as an index into copyData; it keeps its previous
	/// value (initially -1) when no copy matches.
	/// </summary>
	private int pointClickIndex = -1;	// 上一个战役的index
	/// <summary>
	/// Passed to M_CopyPoint.setMouseClick so the opened screen selects this point.
	/// </summary>
	public int jumpPointId;	// 掉落页面跳转到指定战役
	
	
	public void init(){
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this)));
		Viewer.BgBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this)));
		Viewer.PropBtn.onClick.Add(new EventDelegate(this, "on_PropBtn_click", new EventData(this)));
		
		// 首次加载事件
		EventCenter.instance().asyn_add(this, "Php_13_16");
		EventCenter.instance().asyn_add(this, "Php_17_11");
		EventCenter.instance().asyn_add(this, "Php_17_19");
		
	}
	
	public void Destroy(){
		EventCenter.instance().remove(this, "Php_13_16");
		EventCenter.instance().remove(this, "Php_17_11");
		EventCenter.instance().remove(this, "Php_17_19");
	}
	
	// 添加道具掉落信息
	public void setInfo(Goods goodData){
		m_Good = goodData;
		Viewer.Icon.spriteName = goodData.getSmallIcon();// 头像
		
		int color = goodData.getColor();
		Viewer.IconBg.spriteName = HeroUtil.getEquipIconBgSprite(color);  // 头像框
		Viewer.Name.text = _root.getTextColorByStars(color) + goodData.getName();
		Viewer.Stars.text = goodData.getStars() + "";
		Viewer.Des.text= goodData.getIntro();
		
		initView();
	}
	
	
	// 显示道具掉落信息
	private void initHeroDropPanel(Goods goodData){
		// Each row is [type, id]: type "1" is a battle point and type "2" is an sg_switch entry.
		// For example, rows (1,101),(2,5),(1,102) send point ids [101,102].
		string [][] dropIds = StringUtil.str2Array(goodData.getDropIds());
		
		if(dropIds != null && dropIds.Length > 0){
			JSONArray copyIdList = new JSONArray();
			int copyLengh = 0;
			for(int i = 0; i < dropIds.Length; i++){
				if(dropIds[i][0] == "1"){
					copyIdList.Add(dropIds[i][1]);
					copyLengh++;
				}
			}

			if(copyLengh > 0){
				send_to_Php_17_19(copyIdList);
			}else{
				setDropPanelInfo(null, dropIds);
			}
		}else{
			// Shows system tip 1874 when the item has no drop entries.
			StringUtil.showSystemTip(1874);
		}		
	}
	
	
	// 查询战役信息
	private void analyCopyPointData(string dropId){
		long pointId;
		// A failed parse leaves 0; the number goes straight into the SQL text. Both queries read
		// row [0], so a matching row must exist.
		long.TryParse(dropId, out pointId);
		string sql =
			"SELECT * FROM sg_copy WHERE id IN(SELECT copy_id FROM sg_point WHERE id = " + pointId + ")";
		SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB, sql);
		m_CopyData = query.GetAllData()[0];
		query.Release();

		sql =
			"SELECT name FROM sg_point WHERE id = " + pointId;
		query = new SQLiteQuery(_root.ConnDBInc.DB, sql);
		m_PointData = query.GetAllData()[0];
		query.Release();
	}
	
	private int check_open(string _copyId){
		// Linear search by copy_id; returns the copyData index or -1.
		for(int i= copyData.Count, j = 0; j < i; j++){
			if(copyData[j]["copy_id"].Value == _copyId){
				return j;
			}
		}
		return -1;
	}
	
	// 匹配战役解锁性并显示
	private void setDropPanelInfo(JSONArray passList, string[][] dropIds){
		string dropType = string.Empty;
		string dropId = string.Empty;
		string copyId = string.Empty;
		
		Transform trsf;
		Transform Grid = Viewer.DropGrid.transform;
		
		if(dropIds != null && dropIds.Length > 0){
			PointDropItem controler;
			// j counts only type "1" rows, in the same order copyIdList was built, so passList[j]
			// matches its point.
			for(int i = 0, j = 0; i < dropIds.Length; i++){
				dropType = dropIds[i][0];
				dropId = dropIds[i][1];
				
				trsf = UnityEngine.Object.Instantiate(Viewer.DropItem) as Transform;
				trsf.parent = Grid;
				trsf.localScale = Vector3.one;
				trsf.localPosition = Vector3.zero;
				controler = trsf.GetComponent<PointDropItem>();
				
				if(dropIds[i][0] == "1" && passList != null){
					// 查询战役信息
					analyCopyPointData(dropId);
					controler.setInfo(m_CopyData, m_PointData, passList[j], copyId, dropType);
					j++;
				}else if(dropIds[i][0] == "2"){
					m_OtherData = _root.getData("sg_switch", dropIds[i][1]);
					controler.setInfo(m_OtherData, dropIds[i][1], dropType);
				}
				
				// Every item is marked with coming type 1.
				controler.setComingType(1);
			}
		}
		Viewer.DropGrid.Reposition();
		Viewer.DropScrollView.ResetPosition();
	}
	
	// 战役点击
	public void point_click(int copyId, int pointId){
		// Keeps the last matching index.
		for(int i = 0; i < copyData.Count; i++){
			if(copyData[i]["copy_id"].AsInt == copyId){
				pointClickIndex = i;
			}
		}
		
		// 设置跳转战役的ID
		jumpPointId = pointId;
		// 访问战役所在副本的服务器信息
		JSONNode jsonNode = new JSONClass();
		jsonNode["code"] = "17-11";
		jsonNode["data"] = new JSONClass();
		jsonNode["data"]["copy_id"] = copyId.ToString();
		_root.NetProxyInc.send_to_socket_php(jsonNode, true);
		
	}
	
	private void send_to_Php_13_16(string dropItemId){
		JSONNode jsonNode = new JSONClass();
		jsonNode["code"] = "13-16";
		jsonNode["data"] = new JSONClass();
		jsonNode["data"]["item_id"] = "1012023";
		_root.NetProxyInc.send_to_socket_php(jsonNode, true);
	}
	
	private void send_to_Php_17_1(){
		JSONNode jsonNode = new JSONClass();
		jsonNode["code"] = "17-1";
		jsonNode["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(jsonNode, true);
	}
	

	// 战役状态
	public void Php_17_11(EventData e){
		JSONNode content = (e.Data as JSONNode)["content"];
		
		M_Duplicate modelerDup = _root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate;
		// A loaded duplicate model whose viewer object is not named "V_Duplicate" has that object
		// destroyed and its tab reset to 1 before the node screen is added.
		if(modelerDup != null && modelerDup.Controler.ViewerGameObj.name != "V_Duplicate"){
			Object.Destroy(modelerDup.Controler.ViewerGameObj);
			modelerDup.setInitSelectTab(1);
			modelerDup.initTabList(1);
		}

		// 加载战役界面
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["DuplicateNode"]);
		
		
		// 存储战役信息
		M_CopyPoint modeler = _root.MVCManagerInc.get_model("C_CopyPoint") as M_CopyPoint;
	    // The model is used without a null check, so add_control_json must have created
	    // C_CopyPoint.
	    modeler.setPointInfo(content["pointlist"] as JSONArray);
		modeler.setCopyInfo(copyData[pointClickIndex]);// 添加副本信息
		
		modeler.setIsShowPeopleInfo(true);//设置是否显示人物信息
	    modeler.setMouseClick(jumpPointId);
		modeler.setBoxRewarData(content["boxstarlist"]);
	}
	
	// 掉落武将列表数据
	private void send_to_Php_17_19(JSONArray jsonArray){
		JSONClass jsonNode = new JSONClass();
		jsonNode["code"] = "17-19";//武将副本掉落列表数据
		jsonNode["data"]["point_ids"] = new JSONArray();
		jsonNode["data"]["point_ids"] = jsonArray;
		
		_root.NetProxyInc.send_to_socket_php(jsonNode, true);
	}
	
	
	private void initView(){
		// copyData points to the shared list in _root.CopyListInfo, so the fields written below
		// land in that list.
		copyData = _root.CopyListInfo;// 从saveNode里读取副本信息，因为此函数只能知道副本ID
		
		int dataLength = copyData.Count;
		
		int i;
		
		string[] copyIdArr = new string[dataLength];
		for(i = 0; i < dataLength; i++){
			long copyId;
			// Each copy_id is turned into a number, and non-numeric values become "0", so the IN
			// list stays numeric; for example "3" and "7" give "3,7".
			long.TryParse((string)copyData[i]["copy_id"], out copyId);
			copyIdArr[i] = copyId.ToString();
		}
		
		string copyIdStr = string.Join(",", copyIdArr);
		
		string sql =
			"SELECT * FROM sg_copy WHERE id IN(" + copyIdStr + ") ORDER BY weigh desc";
		SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB, sql);
		i = 0;
		// Each row is written into the copyData entry whose copy_id matches the row's id, so
		// the server's order is kept.
		while (query.Step()){
			// SQL rows whose id is not in copyData are skipped.
			i = check_open(query.GetInteger("id").ToString());
			if(i < 0){
				continue;
			}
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
			
			copyData[i]["enterstory"].AsInt = query.GetInteger("enterstory");
		}
		query.Release();
		
		
		// The drop panel is built only after the copy rows have been merged.
		initHeroDropPanel(m_Good);
	}
	
	private void Php_13_16(EventData e){
		JSONNode content = (e.Data as JSONNode)["content"];
		
		// Stores the drop point list and rebuilds the panel from m_Good.
		m_DropPointList = content["droppointlist"] as JSONArray;
		
		initHeroDropPanel(m_Good);
		
	}
	
	public void Php_17_19(EventData e){
		JSONNode content = (e.Data as JSONNode)["content"];
		
		JSONArray passList = content["passlist"] as JSONArray;
		// The drop ids are parsed again from m_Good so they pair with the returned pass list in
		// the same order.
		string [][] dropIds = StringUtil.str2Array(m_Good.getDropIds());
		setDropPanelInfo(passList, dropIds);
	}
	
	private void on_CloseBtn_click(){
		_root.MVCManagerInc.del_control("C_HeroPointDrop");
	}
	
	private void on_PropBtn_click(){
		C_HeroInfo controler = new C_HeroInfo();
		_root.MVCManagerInc.add_control("C_HeroInfo", controler);
		// Opens the hero detail panel in preview mode (3) for the hero this item combines into.
		controler.Modeler.SetInfo(_root.heroService.LoadSampleById(m_Good.getCombineHeorId()), 3);
	}
}
