/*
 * Drives a screen with a daily-task tab and an achievement tab. init wires the tab, back and box
 * buttons, registers four server replies and requests 16-1. That reply stores the content node in
 * m_contentData, and each later reply patches keys into it before the lists, score bar, box states
 * and red dots are redrawn. Each list reuses its TaskNewItem rows by index and instantiates only
 * the extra ones, sorted so claimable entries come first. Box claims go out from here as 16-2,
 * while row claims (16-4, 16-5) are sent by TaskNewItem. Each of those replies opens a reward
 * window and refreshes the purse.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using System.Collections.Generic;
public class M_Task_New : ModelBase {
	public C_Task_New Controler;
	public V_Task_New Viewer;
	private JSONNode m_contentData;
	private List<JSONNode> m_taskData;
	private List<JSONNode> m_achievemenData;
	private JSONArray m_boxData;
	private List<TaskNewItem> m_taskList;
	private List<TaskNewItem> m_giftList;
	private string m_currentBoxId;
	private int currentScore;
	/// <summary>
	/// Reward strings per box, filled by initTaskBox at the same index as dailyscorelist; the array
	/// holds four entries.
	/// </summary>
	private string[] boxRewardData = new string[4];
	/// <summary>
	/// Count of boxes in the completed state; setTaskBoxStatus only increments it, and only
	/// Php_16_2 resets it to zero.
	/// </summary>
	private int boxRewardCount = 0;
	/// <summary>
	/// Per-box state passed to the box popup's button: 0 inprogress, 1 completed, 2 finished.
	/// </summary>
	private int[] boxStatus = new int[4];
	private int m_progressWidth = 567;
	/// <summary>
	/// progressLen[i] pairs with progressScore[i]: a score up to progressScore[i] gets that
	/// fraction of progressLen[i].
	/// </summary>
	private float[] progressLen = new float[]{ 133, 266, 399, 532, 9000 };
	private int[] progressScore = new int[]{ 30, 60, 90, 120, 200 };
	/// <summary>
	/// Last drawn width and score, used as the start values of the next bar and number animations;
	/// both are zeroed when the achievement tab opens.
	/// </summary>
	private int oldWidth = 0;
	private int oldScore = 0;
	/// <summary>
	/// Stays -1 until a tab is clicked, so the first click on either tab always builds its list.
	/// </summary>
	private int currentTab = -1;
	
	public void init(){
		Viewer.TaskBtn.onClick.Add(new EventDelegate(this,"on_OptionBtns_click",new EventData(this,"0")));
		Viewer.AchievementBtn.onClick.Add(new EventDelegate(this,"on_OptionBtns_click",new EventData(this,"1")));
		Viewer.BackBtn.onClick.Add(new EventDelegate(this,"on_BackBtn_click",new EventData(this,null)));
		// Each box has an open and a closed button, and both route to the same handler with the
		// box index as event data.
		for(int i = 0;i < Viewer.TaskBoxs_Open.Length;i++){
			Viewer.TaskBoxs_Open[i].onClick.Add(new EventDelegate(this,"on_TaskBoxs_Open_click",new EventData(this,null,i)));
			Viewer.TaskBoxs_Close[i].onClick.Add(new EventDelegate(this,"on_TaskBoxs_Open_click",new EventData(this,null,i)));
		}
		EventCenter.instance().asyn_add(this,"Php_16_1");
		EventCenter.instance().asyn_add(this,"Php_16_2");
		EventCenter.instance().asyn_add(this,"Php_16_4");
		EventCenter.instance().asyn_add(this,"Php_16_5");
		// The lists are created before 16-1 goes out, because the reply's handlers read them.
		m_taskData = new List<JSONNode>();
		m_achievemenData = new List<JSONNode>();
		m_taskList = new List<TaskNewItem>();
		m_giftList = new List<TaskNewItem>();
		send_to_Php_16_1();
	}
	/// <summary>
	/// Unregisters the four replies that init added and destroys every pooled row object.
	/// </summary>
	public void Destroy(){
		EventCenter.instance().remove(this,"Php_16_1");
		EventCenter.instance().remove(this,"Php_16_2");
		EventCenter.instance().remove(this,"Php_16_4");
		EventCenter.instance().remove(this,"Php_16_5");	
		destroyTaskList();
		destroyAchievementList();
	}
	/// <summary>
	/// Runs after 16-1. It draws the task tab with the slide-in animation but only sets the
	/// achievement red dot, so achievement rows are built on the first click of that tab.
	/// </summary>
	private void initView(){
		initTaskView(true);
		//初始化成就红点
		listRedDot( (m_contentData["achievementlist"] as JSONArray), 1 );
	}
	//初始化每日任务列表
	private void initTaskView(bool isPlayAnima){
		// The score and bar are drawn first. initTaskBox has to run before listRedDot(..., 0),
		// because listRedDot adds boxRewardCount, which initTaskBox updates.
		currentScore = m_contentData["dailytaskscore"].AsInt;
		setTaskProgress(currentScore);
		m_boxData = (m_contentData["dailyscorelist"] as JSONArray);
		initTaskBox( m_boxData );
		//初始化任务红点
		listRedDot( (m_contentData["dailytasklist"] as JSONArray), 0 );
		m_taskData = sortListDataByCount( (m_contentData["dailytasklist"] as JSONArray) );
		
		Transform t_taskItem;
		TaskNewItem t_taskNewItem;
		int t_length = m_taskList.Count;
		// Indexes below the current pool size reuse and refill a row; higher indexes instantiate a
		// new row under TaskGrid. Pooled rows beyond the new data count are left untouched.
		for(int i = 0; i < m_taskData.Count; i ++){
			if(i < t_length){
				t_taskNewItem = m_taskList[i];
				t_taskNewItem.setTaskInfo( m_taskData[i], i, 0 );
			}else{
				t_taskItem = UnityEngine.Object.Instantiate(Viewer.TaskNewItemTrsf) as Transform;
				t_taskItem.parent = Viewer.TaskGrid.transform;
				t_taskItem.localPosition = Vector3.zero;
				t_taskItem.localScale = Vector3.one;
				t_taskNewItem = t_taskItem.GetComponent<TaskNewItem>();
				t_taskNewItem.setTaskInfo( m_taskData[i], i, 0 );
				m_taskList.Add( t_taskNewItem );
			}
		}
		Viewer.TaskGrid.repositionNow = true;
		// The grid is shifted to x = -640. itemMoveAnima then either tweens each row to local x =
		// 640 so the offsets cancel, or moves the grid back to x = 0.
		Viewer.TaskGrid.transform.localPosition = new Vector3(-640, 0, 0);
		
		StartCoroutine(itemMoveAnima( m_taskList, isPlayAnima ));
		// The scroll view is reset 0.1 s later, after the grid has repositioned.
		StartCoroutine("resetTaskPosition");
	}
	//刷新进度条
	private void setTaskProgress(int newScore){
		int width = 0;
		// Takes the first bucket the score fits. For example, 45 fits the 60 bucket, so 45/60*266
		// = 199.5, which rounds to 200. A score of 150 gives 6750, which is clamped to 567. A
		// score above 200 matches no bucket and leaves width at 0.
		for(int i = 0; i < progressLen.Length; i++){
			if(newScore <= progressScore[i]){
				width = Mathf.RoundToInt( newScore/(progressScore[i]*1f) * progressLen[i] );
				break;
			}
		}
		if(width >= m_progressWidth){
			width = m_progressWidth;
		}
		// Animates from the previous width and score to the new ones, then stores the new values
		// as the start of the next update.
		Viewer.ProgressPic.GetComponent<ProgressPicChgeAnima>().setInfo( oldWidth, width, true );
		Viewer.CurrentScore.GetComponent<NumberChangeAnima>().setInfo( oldScore, newScore );
		oldWidth = width;
		oldScore = newScore;
	}
	//初始化任务宝箱信息
	private void initTaskBox(JSONArray jsonData){
		string t_dailyscore_id;
		JSONNode t_dailyscore;
		// The suffix text is fetched once and appended to every box's configured score.
		string scoreText = _root.getLanguageByCode(10349);
		// Box k of the reply drives view slot k and boxRewardData[k]; its config row is looked up
		// in sg_dailyscore by the reply's dailyscore_id.
		for(int k = 0; k < jsonData.Count; k++){
			t_dailyscore_id = jsonData[k]["dailyscore_id"].Value;
			t_dailyscore = _root.getData("sg_dailyscore", t_dailyscore_id);
			Viewer.TaskBoxNeedScore[k].text = t_dailyscore["score"].Value + scoreText;
			boxRewardData[k] = t_dailyscore["dailyscorerewards"].Value;
			//初始化每个宝箱的状态
			setTaskBoxStatus(k, jsonData[k]["status"].Value);
		}
		//初始化任务红点
		Viewer.RedDot[0].SetActive(boxRewardCount > 0);
	}
	//设置宝箱状态
	private void setTaskBoxStatus(int whitchBox, string status){
		// Only completed and finished change visuals; inprogress just records 0, and any other
		// status string changes nothing. A completed box counts towards boxRewardCount and shows
		// open with its effect, while a finished box shows closed without the effect.
		if(status == "inprogress"){
			boxStatus[whitchBox] = 0;
		}else if(status == "completed"){
			boxRewardCount ++;
			boxStatus[whitchBox] = 1;
			//宝箱开
			Viewer.TaskBoxs_Close[whitchBox].gameObject.SetActive(false);
			Viewer.TaskBoxs_Open[whitchBox].gameObject.SetActive(true);
			//开启特效显示
			Viewer.TaskBoxEffects[whitchBox].gameObject.SetActive(true);
		}else if(status == "finished"){
			boxStatus[whitchBox] = 2;
			//宝箱闭
			Viewer.TaskBoxs_Close[whitchBox].gameObject.SetActive(true);
			Viewer.TaskBoxs_Open[whitchBox].gameObject.SetActive(false);
			//关闭特效显示
			Viewer.TaskBoxEffects[whitchBox].SetActive(false);
		}
	}
	//初始化每日任务内容
	private IEnumerator resetTaskPosition(){
		yield return new WaitForSeconds(0.1f);
		Viewer.TaskScrollView.ResetPosition();
	}
	//清空Task列表
	private void destroyTaskList(){
		foreach(TaskNewItem item in m_taskList){
			GameObject.Destroy(item.gameObject);
		}
		m_taskList.Clear();
	}
	//根据count排序，已完成、未完成、已领取
	private List<JSONNode> sortListDataByCount( JSONArray dataArray ){
		// Output order is completed entries in input order, then the remaining non-finished
		// entries, then finished ones, with the last two groups ordered by count descending. For
		// example, [inprogress 2, completed 1, finished 5, inprogress 7] becomes [completed 1,
		// inprogress 7, inprogress 2, finished 5].
		List<JSONNode> tempListOne = new List<JSONNode>();	//存储已完成条目
		List<JSONNode> tempList = new List<JSONNode>();		//存储进行中、已领取条目
		for(int i = 0; i < dataArray.Count; i++ ){
			if(dataArray[i]["status"].Value == "completed"){
				tempListOne.Add( dataArray[i] );
			}else{
				tempList.Add( dataArray[i] );
			}
		}
		//根据count从大到小排序
		for(int j = 0; j < tempList.Count; j ++){
			for(int k = j + 1; k < tempList.Count; k ++){
				if(tempList[j]["count"].AsInt < tempList[k]["count"].AsInt){
					JSONNode tempOne = tempList[j];
					tempList[j] = tempList[k];
					tempList[k] = tempOne;
				}
			}
		}
		// Two passes over the sorted list so that finished entries end up last.
		foreach(JSONNode jsonData in tempList){
			if(jsonData["status"].Value != "finished"){
				tempListOne.Add( jsonData );
			}
			
		}
		foreach(JSONNode jsonData in tempList){
			if(jsonData["status"].Value == "finished"){
				tempListOne.Add( jsonData );
			}
		}
		return tempListOne;
	}
	//初始化奖励列表红点
	private void listRedDot( JSONArray dataList, int index ){
		// The loop stops at the first completed entry, so the list adds at most 1; only the task
		// dot (index 0) also adds boxRewardCount.
		int t_redDotCount = 0;
		//任务是否可以领取奖励
		foreach( JSONNode jsonData in dataList ){
			if(jsonData["status"].Value == "completed"){
				t_redDotCount ++;
				break;
			}
		}
		//宝箱是否可以领取奖励
		if(index == 0){
			t_redDotCount += boxRewardCount;
		}
		Viewer.RedDot[index].SetActive( t_redDotCount > 0 );
	}
	//初始化成就列表
	private void initAchievementView(bool isPlayAnima){
		// Uses the same pool-and-refill scheme as initTaskView, but with m_giftList and
		// AchievementGrid, parking the grid at (-640, -125).
		m_achievemenData = sortListDataByCount( (m_contentData["achievementlist"] as JSONArray) );
		//初始化成就红点
		listRedDot( (m_contentData["achievementlist"] as JSONArray), 1 );
		
		Transform t_taskItem;
		TaskNewItem t_taskNewItem;
		int t_length = m_giftList.Count;
		for(int i = 0; i < m_achievemenData.Count; i ++){
			if(i < t_length){
				t_taskNewItem = m_giftList[i];
				t_taskNewItem.setAchievementInfo( m_achievemenData[i], i, 1 );
			}else{
				t_taskItem = UnityEngine.Object.Instantiate(Viewer.TaskNewItemTrsf) as Transform;
				t_taskItem.parent = Viewer.AchievementGrid.transform;
				t_taskItem.localPosition = Vector3.zero;
				t_taskItem.localScale = Vector3.one;
				t_taskNewItem = t_taskItem.GetComponent<TaskNewItem>();
				t_taskNewItem.setAchievementInfo( m_achievemenData[i], i, 1 );
				m_giftList.Add( t_taskNewItem );
			}
			
		}
		Viewer.AchievementGrid.repositionNow = true;
		Viewer.AchievementGrid.transform.localPosition = new Vector3(-640, -125, 0);
		
		StartCoroutine(itemMoveAnima( m_giftList, isPlayAnima ));
		StartCoroutine("resetAchievementPosition");
	}
	//初始化成就内容
	private IEnumerator resetAchievementPosition(){
		yield return new WaitForSeconds(0.1f);
		Viewer.AchievementScrollView.ResetPosition();
	}
	//清空Achievement列表
	private void destroyAchievementList(){
		foreach(TaskNewItem item in m_giftList){
			GameObject.Destroy(item.gameObject);
		}
		m_giftList.Clear();
	}
	//Item动画
	private IEnumerator itemMoveAnima( List<TaskNewItem> list, bool isPlayAnima ){
		// Three end-of-frame waits let the grid reposition before the rows' y positions are read.
		// Only the first eight rows tween in, 0.08 s apart (row 7 starts at 0.56 s); later rows
		// jump straight to x = 640.
		if(isPlayAnima){
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
			TweenPosition tp;
			for(int m = 0; m < list.Count; m ++){
				if(m < 8){
					tp = TweenPosition.Begin(list[m].gameObject, 0.3f, new Vector3(640, list[m].transform.localPosition.y, 0));
					tp.delay = 0.08f * m;
					// Starts with slope 2 and flattens to 0 at the end, giving an ease-out.
					tp.animationCurve = new AnimationCurve(new Keyframe(0, 0, 2, 2), new Keyframe(1, 1, 0, 0));
				}else{
					list[m].transform.localPosition = new Vector3(640, list[m].transform.localPosition.y, 0);
				}
				
			}
		}else{
			// Without animation both grids are moved to x = 0, whichever tab is showing.
			Viewer.TaskGrid.transform.localPosition = new Vector3(0, Viewer.TaskGrid.transform.localPosition.y, 0);
			Viewer.AchievementGrid.transform.localPosition = new Vector3(0, Viewer.AchievementGrid.transform.localPosition.y, 0);
		}
	}
	//推荐红点
	private void recommondRedDot(){
		// Reads both tab dots, so callers run this after setting them. The result is stored in
		// RedModeulesInfo["dailytask"] and shown on the main scene's DailytaskRed when that model
		// exists.
		bool t_isRed = false;
		if(Viewer.RedDot[0].activeInHierarchy == true || Viewer.RedDot[1].activeInHierarchy == true){
			t_isRed = true;
			_root.RedModeulesInfo["dailytask"] = "1";
		}else{
			t_isRed = false;
			_root.RedModeulesInfo["dailytask"] = "0";
		}
		if( _root.MVCManagerInc.get_model("C_MainScene") != null )
			(_root.MVCManagerInc.get_model("C_MainScene") as M_MainScene).Viewer.DailytaskRed.SetActive(t_isRed);
	}
	/*
	 * 消息监听
	 * */
	//接收协议返回值
	public void Php_16_1(EventData e){
		// Replaces the whole content node; later replies patch single keys into it.
		m_contentData = (e.Data as JSONNode)["content"];
		initView();
		recommondRedDot();
	}
	public void Php_16_2(EventData e){
		JSONNode t_content = (e.Data as JSONNode)["content"];
		JSONNode rewards = t_content["rewards"];
		JSONNode purse = t_content["purse"];
		// Zeroed before initTaskBox recounts completed boxes from the new dailyscorelist.
		boxRewardCount = 0;	//清空领取宝箱已领奖提示
		
		// Parses the rewards, refreshes the purse and opens a reward window under NGUIRoot;
		// Php_16_4 and Php_16_5 repeat the same steps.
		RewardData m_rewardData = new RewardData();
		m_rewardData.init(_root, rewards);
		_root.RefreshPurse( purse, false );
		
		Transform insObj = UnityEngine.Object.Instantiate(Viewer.SignInRewardPanelTrsf) as Transform;
		insObj.parent = SceneConfig.instance().NGUIRoot;
		insObj.localPosition = Vector3.zero;
		insObj.localScale = Vector3.one;
		C_RewardWindow insCon =new C_RewardWindow();
		_root.MVCManagerInc.add_control("C_RewardWindow", insCon);
		insCon.Build(insObj.gameObject, this.transform);
		insCon.Modeler.setInfo(m_rewardData);
		//根据新的数据刷新列表
		m_contentData["dailyscorelist"] = t_content["dailyscorelist"];
		JSONArray t_dailyscorelist = (t_content["dailyscorelist"] as JSONArray);
		m_boxData = t_dailyscorelist;
		initTaskBox( t_dailyscorelist );
		listRedDot( (m_contentData["dailytasklist"] as JSONArray), 0 );
		recommondRedDot();
	}
	public void Php_16_4(EventData e){
		JSONNode t_content = (e.Data as JSONNode)["content"];
		// Only the achievement list is patched before the achievement rows are refilled without
		// animation.
		m_contentData["achievementlist"] = t_content["achievementlist"];
		JSONNode rewards = t_content["rewards"];
		JSONNode purse = t_content["purse"];
		RewardData m_rewardData = new RewardData();
		m_rewardData.init(_root, rewards);
		_root.RefreshPurse( purse, false );
		
		Transform insObj = UnityEngine.Object.Instantiate(Viewer.SignInRewardPanelTrsf) as Transform;
		insObj.parent = SceneConfig.instance().NGUIRoot;
		insObj.localPosition = Vector3.zero;
		insObj.localScale = Vector3.one;
		C_RewardWindow insCon =new C_RewardWindow();
		_root.MVCManagerInc.add_control("C_RewardWindow", insCon);
		insCon.Build(insObj.gameObject, this.transform);
		insCon.Modeler.setInfo(m_rewardData);
		
		initAchievementView( false );
		recommondRedDot();
	}
	public void Php_16_5(EventData e){
		JSONNode t_content = (e.Data as JSONNode)["content"];
		// The task list, box list and score are all patched, so initTaskView can redraw rows,
		// boxes and bar without animation.
		m_contentData["dailytasklist"] = t_content["dailytasklist"];
		m_contentData["dailyscorelist"] = t_content["dailyscorelist"];
		m_contentData["dailytaskscore"] = t_content["dailytaskscore"];
		JSONNode rewards = t_content["rewards"];
		JSONNode purse = t_content["purse"];
		RewardData m_rewardData = new RewardData();
		m_rewardData.init(_root, rewards);
		_root.RefreshPurse( purse, false );
		
		Transform insObj = UnityEngine.Object.Instantiate(Viewer.SignInRewardPanelTrsf) as Transform;
		insObj.parent = SceneConfig.instance().NGUIRoot;
		insObj.localPosition = Vector3.zero;
		insObj.localScale = Vector3.one;
		C_RewardWindow insCon =new C_RewardWindow();
		_root.MVCManagerInc.add_control("C_RewardWindow", insCon);
		insCon.Build(insObj.gameObject, this.transform);
		insCon.Modeler.setInfo(m_rewardData);
		
		initTaskView( false );
		recommondRedDot();
	}
	/*
	 * 发送协议
	 * */
	//发送协议16-1
	private void send_to_Php_16_1(){
		// data is an empty string; the reply arrives through Php_16_1.
		JSONNode msgObj=new JSONClass();
		msgObj["code"] = "16-1";
		msgObj["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(msgObj,true);
	}
	//发送协议16-2
	private void send_to_Php_16_2(){
		// Sends the box id stored by the last box click, then removes the box popup's control; the
		// reply arrives through Php_16_2.
		JSONNode msgObj=new JSONClass();
		msgObj["code"] = "16-2";
		msgObj["data"] = new JSONClass();
		msgObj["data"]["dailyscore_id"] = m_currentBoxId;
		_root.NetProxyInc.send_to_socket_php(msgObj,true);
		_root.MVCManagerInc.del_control("C_ShowBoxReward");
	}
	/*
	 * 事件监听
	 * */
	//返回按钮事件监听
	private void on_BackBtn_click(){
		_root.MVCManagerInc.del_control("C_Task_New");
	}
	//选项卡Btns对应事件
	private void on_OptionBtns_click(EventData e){
		// e.Name holds "0" or "1", as attached in init.
		int m_clickTabIndex = int.Parse(e.Name);
		if(currentTab == m_clickTabIndex){
			return;	//不刷新当前选项卡内容
		}else{
			currentTab = m_clickTabIndex;
			if(currentTab == 0){
				Viewer.TaskPanelObj.SetActive(true);
				Viewer.AchievementPanelObj.SetActive(false);
				initTaskView(true);
			}else{
				Viewer.TaskPanelObj.SetActive(false);
				Viewer.AchievementPanelObj.SetActive(true);
				initAchievementView(true);
				// Zeroed here, so the next task tab draw animates the bar and the score from 0.
				oldWidth = 0;
				oldScore = 0;
			}
		}
	}
	//打开宝箱事件
	private void on_TaskBoxs_Open_click(EventData e){
		// e.Data is the box index attached in init; it selects the box id, reward string and state
		// for the popup.
		int t_boxIndex = (int)e.Data;//当前点击宝箱索引
		m_currentBoxId = m_boxData[t_boxIndex]["dailyscore_id"].Value;
		Transform insObj = UnityEngine.Object.Instantiate(Viewer.ShowBoxRewardPanelTrsf) as Transform;
		insObj.parent = SceneConfig.instance().NGUIRoot;
		insObj.localPosition = Vector3.zero;
		insObj.localScale = Vector3.one;
		C_ShowBoxReward insCon =new C_ShowBoxReward();
		_root.MVCManagerInc.add_control("C_ShowBoxReward", insCon);
		insCon.Build(insObj.gameObject, this.transform);
		insCon.Modeler.setInfo( boxRewardData[t_boxIndex], 98 );
		insCon.Modeler.setPanelBtnState(boxStatus[t_boxIndex]);
		// The popup's confirm calls send_to_Php_16_2, which reads the m_currentBoxId set above.
		insCon.Modeler.OnConfirmClick = send_to_Php_16_2;
	}
}
