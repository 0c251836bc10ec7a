/*
 * Drives the seven-day event screen. init wires the buttons, subscribes to three server replies
 * and sends request "32-1". Its reply goes to initView, which fills the per-day task lists, the
 * half-price store list, the countdown and the help panel. m_Day and m_CurrentTaskList hold the
 * selected day: clicking a day re-filters its tasks and replays the current tab, and clicking a
 * tab rebuilds the item rows for one of four tabs. The reward replies Php_32_2 (tasks) and
 * Php_12_5 (store) show a reward window, update the in-memory lists and recompute the day and
 * main-scene red dots.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class M_7Days : ModelBase
{
	public C_7Days	Controler;
	public V_7Days	Viewer;

	/// <summary>
	/// Seconds left in the event; finishRemainTime lowers it by one each second.
	/// </summary>
	int m_RemainTime = 0;
	/// <summary>
	/// Index of the selected day, used for both m_OpenTaskList and m_halfPriceList; initDaysView
	/// starts it at the last opened day.
	/// </summary>
	int m_Day = 0;
	/// <summary>
	/// Tab index 0–3, remembered so that switching day reopens the same tab.
	/// </summary>
	int m_CurrentOption = 0;

	/// <summary>
	/// Row objects built for the visible tab; destroyItemList destroys them all before each
	/// rebuild.
	/// </summary>
	List<GameObject> ItemList;

	/// <summary>
	/// Holds one List&lt;OPen7DaysTask&gt; per opened day, in day order; reads cast each entry back
	/// to that type.
	/// </summary>
	ArrayList m_OpenTaskList;
	/// <summary>
	/// filtrateTask assigns a reference to m_OpenTaskList[day], not a copy, so Php_32_2's
	/// Remove/Insert also change that day's stored list.
	/// </summary>
	List<OPen7DaysTask> m_CurrentTaskList;

	/// <summary>
	/// One store entry per day, indexed by day number.
	/// </summary>
	List<Open7DaysStore> m_halfPriceList;

	/// <summary>
	/// 1 when that day shows a red dot, otherwise 0; setMainSceneRedTip reads these flags.
	/// </summary>
	int[] m_totalDayRedCount = new int[7] ;

	/// <summary>
	/// Position at which Php_32_2 reinserts the refreshed task; set from outside through
	/// setGainRewardIndex.
	/// </summary>
	int m_rewardIndex;

	public void init()
	{
		for(int i=0;i<Viewer.DaysBtns.Length;i++)
		{
			// Handlers are bound by method name, and the button index travels as the EventData
			// string, which the handler parses back with Convert.ToInt32.
			Viewer.DaysBtns[i].onClick.Add(new EventDelegate(this, "on_DaysBtns_click", new EventData(this,i.ToString())));
		}

		for(int i=0;i<Viewer.UnPressBtns.Length;i++)
		{
			Viewer.UnPressBtns[i].onClick.Add(new EventDelegate(this, "on_UnPressBtns_click", new EventData(this,i.ToString())));
		}

		Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_ReturnBtn_click", new EventData(this,null)));

		Viewer.HelpBtn.onClick.Add(new EventDelegate(this, "on_HelpBtn_click", new EventData(this,null)));
		Viewer.HelpClostBtn.onClick.Add(new EventDelegate(this, "on_HelpClostBtn_click", new EventData(this,null)));

		// Subscriptions come before the request at the end of init, so the "32-1" reply already
		// has a listener.
		EventCenter.instance().asyn_add(this,"Php_32_1");
		EventCenter.instance().asyn_add(this,"Php_32_2");
		EventCenter.instance().asyn_add(this,"Php_12_5");

		ItemList = new List<GameObject>();
		m_OpenTaskList = new ArrayList();
		m_CurrentTaskList = new List<OPen7DaysTask>();
		m_halfPriceList = new List<Open7DaysStore>();

		send_to_Php_32_1();
	}
	public void Destroy()
	{
		EventCenter.instance().remove(this,"Php_32_1");
		EventCenter.instance().remove(this,"Php_32_2");
		EventCenter.instance().remove(this,"Php_12_5");
	}
	//初始化界面
	void initView(SimpleJSON.JSONNode jsonData)
	{
		SimpleJSON.JSONNode contentData=jsonData["content"];
		SimpleJSON.JSONNode opentasklist=contentData["opentasklist"];
		SimpleJSON.JSONArray opentaskstorelist=contentData["opentaskstorelist"] as SimpleJSON.JSONArray;
		// The store list is built before initDaysView and the red-dot pass, because
		// initRedTipsByCurrentDay indexes it by day.
		m_halfPriceList = OpenTaskDao.getHalfPriceStoreList (opentaskstorelist);

		m_RemainTime = contentData["remainseconds"].AsInt;
		//初始化活动天
		initDaysView(opentasklist);
		//初始化活动倒计时
		initActivityRemainTime();
		//初始化各天的红点
		initAllDaysRedTips ();
		//初始化至尊福利
		everyDayWelfare ();
		//初始化七日帮助界面
		initSeventDayRewardHelpPanel(contentData);
	}
	//初始化七日帮助界面
	void initSeventDayRewardHelpPanel(SimpleJSON.JSONNode contentData){
		
        // rewarddata is pipe-separated and its second field is an sg_item key. That item's
        // rewarddata becomes rows whose second column is a hero id, one row per gift slot.
        // GiftIcons and the matching arrays need at least as many entries as there are rows.
        string[] item11 = contentData["sevendaydata"]["rewarddata"].Value.Split('|');
        SimpleJSON.JSONNode node = _root.getData("sg_item", item11[1]);
        string[][] rewardStrs = StringUtil.str2Array(node["rewarddata"].Value);
        for (int i = 0; i < rewardStrs.Length; i++)
        {
            Hero hero = _root.heroService.LoadSampleById(rewardStrs[i][1]);
            Viewer.GiftIcons[i].spriteName = (hero.getHeadpic());
			int color = hero.getColor();
			Viewer.GiftIconbgs1[i].spriteName = HeroUtil.getIconBgByStar (color);
			Viewer.GiftIconbgs2[i].spriteName = HeroUtil.getIconBgByStar2 (color);
            Viewer.GiftNames[i].text =(HeroUtil.getTextColorBgStar(color) + hero.getName());
        }
		//日常特惠
		StringBuilder strBuilder = new StringBuilder();
		for (int i = 0; i < m_halfPriceList.Count; i++) {
			// Each offer becomes one line, using language template 11068 with its 1-based number
			// and template 11069 with its count.
			string namestr = string.Format (_root.getLanguageByCode (11068), i + 1) + "：" + m_halfPriceList [i].Name + "，" + string.Format (_root.getLanguageByCode (11069), m_halfPriceList [i].Count) + "；\n";
			strBuilder.Append (namestr);
		}
		Viewer.HalfPirceText.text = strBuilder.ToString ();

	}
	//初始化各天的红点
	void initAllDaysRedTips()
	{
		//初始化每日开启任务
		for (int day = 0; day < m_OpenTaskList.Count; day++) {
			// After this loop, the option dots reflect the last day processed, which is the day
			// initDaysView selected.
			List<OPen7DaysTask> oPen7DaysTaskList = m_OpenTaskList [day] as List<OPen7DaysTask>;
			initRedTipsByCurrentDay (oPen7DaysTaskList, day);
		}

	}
	//初始化当前天的红点
	void initRedTipsByCurrentDay(List<OPen7DaysTask> currentOpenList,int day)
	{
		// All option dots are cleared first, because disposeOptionBtnRed can only switch a dot on.
		foreach (GameObject r in Viewer.OptionReds) {
			r.gameObject.SetActive (false);
		}
		//每日福利
		List<OPen7DaysTask> oPen7DaysTaskList = OpenTaskDao.getEveryDayWelfareTask (currentOpenList);
		bool everydayRed = disposeOptionBtnRed (oPen7DaysTaskList, 0);
		//战力突破
		oPen7DaysTaskList = OpenTaskDao.getOpenTask_1 (currentOpenList);
		bool over1Red = disposeOptionBtnRed (oPen7DaysTaskList, 1);

		// Both labels are overwritten on every pass, so they end on the last task in the sorted
		// list; an empty list leaves them unchanged.
		foreach (OPen7DaysTask task in oPen7DaysTaskList) {
			Viewer.OptionTask1 [0].text = task.Name;
			Viewer.OptionTask1 [1].text = task.Name;
		}

		//等级突破
		oPen7DaysTaskList = OpenTaskDao.getOpenTask_2 (currentOpenList);
		bool over2Red = disposeOptionBtnRed (oPen7DaysTaskList, 2);

		foreach (OPen7DaysTask task in oPen7DaysTaskList) {
			Viewer.OptionTask2 [0].text = task.Name;
			Viewer.OptionTask2 [1].text = task.Name;
		}
		//日常特惠
		bool halfPriceRed = m_halfPriceList [day].isCanBuy();
		Viewer.OptionReds [3].gameObject.SetActive (halfPriceRed);

		// One claimable category is enough: for example, everydayRed false and over1Red true still
		// lights the day and stores 1.
		if (everydayRed || over1Red || over2Red || halfPriceRed) {
			Viewer.DaysRedTips [day].gameObject.SetActive (true);
			m_totalDayRedCount [day] = 1;
		} else {
			Viewer.DaysRedTips [day].gameObject.SetActive (false);
			m_totalDayRedCount [day] = 0;
		}
	}
	//计算一类任务，是否存在可领点赞
	bool disposeOptionBtnRed(List<OPen7DaysTask> tempList,int index){
		// Lights the dot at index and returns true at the first claimable task; on an empty list
		// it returns false.
		for (int i = 0; i < tempList.Count; i++) {
			if (tempList [i].IsCanGetReward == true) {
				Viewer.OptionReds [index].gameObject.SetActive (true);
				return true;
			}
		}
		return false;
	}
	//设置主界面红点
	void setMainSceneRedTip()
	{

		// Reset to 0, then set to 1 if any day is flagged, so the main-scene dot clears once every
		// day is clear.
		_root.RedModeulesInfo ["opentask"].AsInt = 0;

		foreach (int redCount in m_totalDayRedCount) {
			if (redCount == 1) {
				_root.RedModeulesInfo ["opentask"].AsInt = 1;
				break;
			}				
		}
	}
	//初始化活动倒计时
	void initActivityRemainTime()
	{
		// Cancelling first keeps a repeated call from running two timers. The first tick fires at
		// once, so with 3 seconds left the text reads 2, 1, 0, and the fourth tick ends the event.
		CancelInvoke("finishRemainTime");
		InvokeRepeating("finishRemainTime", 0.0f, 1f);
	}
	//完成倒计时的操作
	void finishRemainTime()
	{
		if(m_RemainTime > 0)
		{
			m_RemainTime--;
			Viewer.ActivityRemainTime.text = StringUtil.getFormatTimeCN1(m_RemainTime);
		}else
		{
			CancelInvoke("finishRemainTime");
			Viewer.ActivityRemainTime.text = "00:00:00";
			//返回主界面并提示
			returnActivityAndTip();
		}
	}
	//返回主界面并提示
	void returnActivityAndTip()
	{
		// Same controller swap as the return button, plus a system tip with language code 11027.
		_root.MVCManagerInc.del_control("C_7Days");
		_root.MVCManagerInc.add_control("C_PeopleInfo",new C_PeopleInfo());
		_root.MVCManagerInc.add_control("C_MainScene",new C_MainScene());
		
		SceneConfig.instance().show_systemTips (_root.getLanguageByCode(11027));
	}
	//初始化活动天数
	void initDaysView(SimpleJSON.JSONNode openDays)
	{

		// openDays is an array of opened days, each an array of task JSON; only these days'
		// buttons are turned on.
		for(int i=0;i<openDays.Count;i++)
		{
			List<OPen7DaysTask> tempList = new List<OPen7DaysTask> ();
			for(int j=0;j<openDays[i].Count;j++)
			{
				SimpleJSON.JSONNode taskJsondata=openDays[i][j];

				OPen7DaysTask openTask = new OPen7DaysTask ();
				openTask.init (taskJsondata);

				tempList.Add (openTask);
			}
			m_OpenTaskList.Add (tempList);
			//按钮启用
			Viewer.DaysBtns[i].GetComponent<UISprite>().color = new Color (1, 1, 1);
			Viewer.DaysBtns [i].collider.enabled = true; 
		}
		//该天开启
		m_Day = openDays.Count-1;
		Viewer.DaysBtns[openDays.Count-1].GetComponent<UISprite>().spriteName = "bt_002c";
		Viewer.HoverBg [openDays.Count-1].gameObject.SetActive (true);
		//每日任务数据

		filtrateTask (openDays.Count-1);
	}
	//筛选出每天的任务
	void filtrateTask(int day)
	{
		m_CurrentTaskList = m_OpenTaskList [day] as List<OPen7DaysTask>;
	}
	//处理选项按钮
	void disposeOptionBtns(int index)
	{
		// Tabs 0–2 fill the scrolling grid. Tab 3 hides DragObj and places one store row under
		// TipParent.
		switch (index) 
		{
		case 0:
			Viewer.DragObj.gameObject.SetActive (true);
			everyDayWelfare ();
			break;
		case 1:
			Viewer.DragObj.gameObject.SetActive (true);
			fightBreakthought ();
			break;
		case 2:
			Viewer.DragObj.gameObject.SetActive (true);
			levelBreakthought ();
			break;
		case 3:
			Viewer.DragObj.gameObject.SetActive (false);
			halfPriceSnapUp ();
			break;
		default:
			break;
		}

	}
	//至尊福利
	void everyDayWelfare()
	{
		destroyItemList ();
		List<OPen7DaysTask> tempList = OpenTaskDao.getEveryDayWelfareTask (m_CurrentTaskList);
		instantiationItem (tempList, 0);
	}
	//战力突破
	void fightBreakthought()
	{
		destroyItemList ();
		List<OPen7DaysTask> tempList = OpenTaskDao.getOpenTask_1 (m_CurrentTaskList);
		instantiationItem (tempList, 1);
	}
	//等级突破
	void levelBreakthought()
	{
		destroyItemList ();
		List<OPen7DaysTask> tempList = OpenTaskDao.getOpenTask_2 (m_CurrentTaskList);
		instantiationItem (tempList, 2);
	}
	//日常特惠
	void halfPriceSnapUp()
	{
		destroyItemList ();
		Open7DaysStore store = m_halfPriceList [m_Day];
		if (store != null) {
			Transform instantiate = Instantiate (Viewer.DaysItem_HalfPrice) as Transform;
			instantiate.parent = Viewer.TipParent;
			instantiate.localScale = Vector3.one;
			instantiate.localPosition = Vector3.zero;
			// Final local position is the fixed offset (0, -63.75, 0).
			instantiate.transform.localPosition = new Vector3 (0f, -63.75f, 0f);
			SeventDaysItem_HalfPrice seventDaysItem = instantiate.GetComponent<SeventDaysItem_HalfPrice> ();
			seventDaysItem.setInfo (store);
			ItemList.Add (instantiate.gameObject);
		}
	}
	//实例化子物体
	void instantiationItem(List<OPen7DaysTask> tempList ,int comeInType)
	{
		// A null list builds nothing. An empty list builds no rows but still repositions.
		if (tempList != null) {
			for (int i = 0; i < tempList.Count; i++) {

				Transform instantiate = Instantiate (Viewer.DaysItem) as Transform;
				instantiate.parent = Viewer.Grid.transform;
				instantiate.localScale = Vector3.one;
				instantiate.localPosition = Vector3.zero;

				SeventDaysItem seventDaysItem = instantiate.GetComponent<SeventDaysItem>();
				seventDaysItem.setInfo (tempList [i],comeInType,i);

				//存储物品
				ItemList.Add (instantiate.gameObject);
			}
			// The short wait lets the grid count only the new rows, because Unity's Destroy on the
			// old rows takes effect only after the current frame.
			StartCoroutine("resetScrollViewPosition");
		}

	}
	void destroyItemList()
	{
		foreach (GameObject go in ItemList) {
			Destroy (go);
		}
		ItemList.Clear ();
	}
	//重置scrollView的位置
	IEnumerator resetScrollViewPosition()
	{
		yield return new WaitForSeconds (0.1f);
		Viewer.Grid.Reposition ();
		Viewer.ScrollView.ResetPosition ();
	}
	//改变选项按钮状态
	void chgeOptionBtnState(int index)
	{
		// Shows every unpressed button except index, and only the pressed button at index.
		foreach (MVCEventTrigger mvc in Viewer.UnPressBtns) {
			mvc.gameObject.SetActive (true);
		}
		Viewer.UnPressBtns [index].gameObject.SetActive (false);

		foreach (MVCEventTrigger mvc in Viewer.EnPressBtns) {
			mvc.gameObject.SetActive (false);
		}
		Viewer.EnPressBtns [index].gameObject.SetActive (true);
	}
	//改动内部内存数据
	public void chageTaskListItem(OPen7DaysTask data)
	{
		// Marks the matching task in the selected day as claimed and hides that day's dot
		// outright, even if other tasks are still claimable.
		List<OPen7DaysTask> oPen7DaysTaskList = m_OpenTaskList [m_Day] as List<OPen7DaysTask>;
		foreach (OPen7DaysTask task in oPen7DaysTaskList) {
			if (task.RewardId == data.RewardId) {
				task.IsCanGetReward = false;
				Viewer.DaysRedTips [m_Day].gameObject.SetActive (false);
				break;
			}
		}
		m_CurrentTaskList = m_OpenTaskList [m_Day] as List<OPen7DaysTask>;
	}

	public void setGainRewardIndex(int index)
	{
		m_rewardIndex = index;
	}
	//------------------------------------------请求------------------------------------------
	//首次请求，初始化
	void send_to_Php_32_1()
	{
		// Sends "32-1" with empty data; the reply arrives through EventCenter as Php_32_1.
		SimpleJSON.JSONNode jsonData = new SimpleJSON.JSONClass();
		jsonData["code"] = "32-1";
		jsonData["data"] = "";
		_root.NetProxyInc.send_to_socket_php(jsonData, true);
	}

	//------------------------------------------返回------------------------------------------

	public void Php_32_1(EventData e)
	{
		initView (e.Data as SimpleJSON.JSONNode);
	}
	public void Php_32_2(EventData e)
	{

		SimpleJSON.JSONNode content = (e.Data as SimpleJSON.JSONNode)["content"];
		SimpleJSON.JSONNode rewardData = content["rewards"];
		SimpleJSON.JSONNode purse=content["purse"];
		RewardData win_rewards=new RewardData();
		win_rewards.init(_root,rewardData);
		//显示获取到的奖励
		_root.RefreshPurse(purse, false);
		Transform trsf = Instantiate(Viewer.RewardPanel) as Transform;
		trsf.parent=this.Viewer.transform;
		trsf.localPosition=Vector3.zero;
		trsf.localScale=Vector3.one;
		C_RewardWindow controler=new C_RewardWindow();
		_root.MVCManagerInc.add_control("C_RewardWindow",controler);
		controler.Build(trsf.gameObject,this.transform);
		controler.Modeler.setInfo(win_rewards);

		//领取后返回最新数据
		OPen7DaysTask openTask = new OPen7DaysTask ();
		// The reply carries the refreshed task as the first element of opentasklist.
		openTask.init (content["opentasklist"][0]);
		List<OPen7DaysTask> oPen7DaysTaskList = m_CurrentTaskList;
		//首先移除该项任务
		foreach (OPen7DaysTask task in oPen7DaysTaskList) {
			if (task.RewardId == openTask.RewardId) {
				m_CurrentTaskList.Remove(task);
				break;
			}
		}
		m_CurrentTaskList.Insert (m_rewardIndex, openTask);
		//初始化该天的红点
		initRedTipsByCurrentDay (m_CurrentTaskList,m_Day);
		//初始化整个模块的红点
		setMainSceneRedTip();

		EventCenter.instance().asyn_send(this, "checkNextNode", null);
	}

	public void Php_12_5(EventData e)
	{
		SimpleJSON.JSONNode content = (e.Data as SimpleJSON.JSONNode)["content"];
		SimpleJSON.JSONNode rewardData = content["rewards"];
		SimpleJSON.JSONNode purse=content["purse"];
		//日常特惠列表
		SimpleJSON.JSONArray array = content["opentaskstorelist"] as SimpleJSON.JSONArray;
		// The server's list replaces the whole store list before tab 3 is rebuilt from it.
		this.m_halfPriceList = OpenTaskDao.getHalfPriceStoreList (array);
		RewardData win_rewards=new RewardData();
		win_rewards.init(_root,rewardData);
		//显示获取到的奖励
		_root.RefreshPurse(purse, false);
		Transform trsf = Instantiate(Viewer.RewardPanel) as Transform;
		trsf.parent=this.Viewer.transform;
		trsf.localPosition=Vector3.zero;
		trsf.localScale=Vector3.one;
		C_RewardWindow controler=new C_RewardWindow();
		_root.MVCManagerInc.add_control("C_RewardWindow",controler);
		controler.Build(trsf.gameObject,this.transform);
		controler.Modeler.setInfo(win_rewards);
		disposeOptionBtns (3);
		initRedTipsByCurrentDay (m_CurrentTaskList,m_Day);
		setMainSceneRedTip();
	}

	//------------------------------------------事件------------------------------------------
	//选择天数
	public void on_DaysBtns_click(EventData e)
	{
		// The button index comes from the EventData string set in init.
		int day=System.Convert.ToInt32(e.Name);
		m_Day = day;
		foreach(UISprite hoverBg in Viewer.HoverBg)
		{
			hoverBg.gameObject.SetActive (false);
		}
		Viewer.HoverBg [day].gameObject.SetActive (true);

		//筛选出每天的任务
		filtrateTask(day);
		//初始化该天的红点
		initRedTipsByCurrentDay (m_CurrentTaskList,day);
		// Replays the stored tab so the tab buttons and rows refresh for the new day.
		on_UnPressBtns_click (new EventData (this, m_CurrentOption + ""));
	}
	//选项按钮
	void on_UnPressBtns_click(EventData e)
	{
		int index=System.Convert.ToInt32(e.Name);
		m_CurrentOption = index;
		//选择状态转换
		chgeOptionBtnState(index);
		//针对不同按钮请求数据显示操作
		disposeOptionBtns(index);
	}


	//返回按钮
	void on_ReturnBtn_click()
	{
		// Removes this screen's controller and restores the people-info and main-scene
		// controllers.
		_root.MVCManagerInc.del_control("C_7Days");
		_root.MVCManagerInc.add_control("C_PeopleInfo",new C_PeopleInfo());
		_root.MVCManagerInc.add_control("C_MainScene",new C_MainScene());
	}
	//帮助按钮
	void on_HelpBtn_click()
	{
		Viewer.SeventDayHelpPanel.SetActive (true);
	}
	//关闭帮助按钮
	void on_HelpClostBtn_click()
	{
		Viewer.SeventDayHelpPanel.SetActive (false);
	}
}
