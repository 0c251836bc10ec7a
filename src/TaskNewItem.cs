/*
 * Fills one list row from either a daily task (setTaskInfo) or an achievement
 * (setAchievementInfo), looking up static config by id. It builds a C_CommonIcon in a RewardIcons
 * slot for each comma-separated reward. m_comingType, set by the fill method, decides which claim
 * message the reward button sends: 16-5 for tasks, 16-4 for achievements. The go button jumps to
 * the module given by the task config's switchid.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Task item.当前任务项的逻辑控制和数据展示
/// </summary>
public class TaskNewItem : MonoBehaviour {
	public UISprite Icon;
	public UISprite IconBg;
	public UILabel Name;
	public UILabel Progress;
	public GameObject ProgressObj;
	public MVCEventTrigger GotoBtn;
	public GameObject GotoBtnObj;
	public MVCEventTrigger GainRewardBtn;
	public GameObject GainRewardBtnObj;
	public GameObject InprogressObj;
	public Transform[] RewardIcons;
	public GameObject HasFinishedPicObj;
	public UIAtlas[] IconAtlas;
	private MainCore m_rootInc;
	private int m_index;
	private string m_id;
	private int m_currentType = -1;	//type = 0 代表成就进行中，type = 1 代表成就可领取
	private int m_comingType = -1;	//type = 0 代表每日任务，type = 1 代表成就
	/// <summary>
	/// Set only by setTaskInfo from the config's switchid.
	/// </summary>
	private int m_switchId = -1;
	/// <summary>
	/// Handlers and the root reference are set once per instance, so the same row can be refilled
	/// many times.
	/// </summary>
	void Awake(){
		GotoBtn.onClick.Add(new EventDelegate(this,"on_GotoBtn_click", new EventData(this, null)));
		GainRewardBtn.onClick.Add(new EventDelegate(this,"on_GainRewardBtn_click", new EventData(this, null)));
		m_rootInc = SceneConfig.instance()._root;
	}
	public void setTaskInfo( JSONNode jsonData, int index, int comingType ){
		m_index = index;
		m_comingType = comingType;
		m_id = jsonData["dailytask_id"].Value;
		JSONNode t_dailytaskCfg = m_rootInc.getData("sg_dailytask", m_id);
		m_switchId = t_dailytaskCfg["switchid"].AsInt;
		//显示任务图标
		Icon.atlas = IconAtlas[comingType];
		Icon.spriteName = t_dailytaskCfg["icon"].Value;
		//显示任务名称
		Name.text = t_dailytaskCfg["name"].Value;
		//显示任务进度
		string t_count = jsonData["count"].Value;
		// Shows, for example, "3 / 5" from the reply's count and the config's complete value.
		Progress.text = t_count + " / " + t_dailytaskCfg["complete"].Value;
		//显示按钮状态
		string t_status = jsonData["status"].Value;
		if(t_status == "inprogress"){
			GotoBtnObj.SetActive(true);
			GainRewardBtnObj.SetActive(false);
			HasFinishedPicObj.SetActive(false);
		}else if(t_status == "completed"){
			//领取的y轴的坐标变换
			Vector3 temp = GainRewardBtnObj.transform.localPosition;
			// The claim button is moved to y = -10 every time a completed task is shown.
			GainRewardBtnObj.transform.localPosition = new Vector3(temp.x, -10, 0);
			GainRewardBtnObj.SetActive(true);
			GotoBtnObj.SetActive(false);
			HasFinishedPicObj.SetActive(false);
		}else if(t_status == "finished"){
			HasFinishedPicObj.SetActive(true);
			GainRewardBtnObj.SetActive(false);
			GotoBtnObj.SetActive(false);
		}
		//显示奖励: 格式如下
		//"dailytask":
		//{
		//	"dailytask_id":"d11",
		//	"count":0,
		//	"status":"inprogress",
		//	"rewarddata":"1034,4000,471,5,null"
		//}
		foreach( Transform t_rewardIcon in RewardIcons){
			t_rewardIcon.gameObject.SetActive(false);
		}
		string[] t_rewardData = jsonData["rewarddata"].Value.Split(',');
		C_CommonIcon t_commonIcon;
		// For tasks, slot 0 shows the activity score with its collider off, and rewards start at
		// slot 1. The example above splits into five parts, filling slots 1 to 5.
		if(comingType == 0){
			t_commonIcon = new C_CommonIcon();
			t_commonIcon.Build( RewardIcons[0].gameObject, this.transform );
			t_commonIcon.Viewer.Nums.text = t_dailytaskCfg["score"].Value;
			t_commonIcon.Viewer.IconBtn.GetComponent<BoxCollider>().enabled = false;
			RewardIcons[0].gameObject.SetActive(true);
		}
		for(int j = 0; j < t_rewardData.Length; j ++){
			t_commonIcon = new C_CommonIcon();
			t_commonIcon.Build( RewardIcons[j+1].gameObject, this.transform );
			t_commonIcon.Modeler.setRewardInfo(t_rewardData[j]);
			RewardIcons[j+1].gameObject.SetActive(true);
		}
	}
	public void setAchievementInfo( JSONNode jsonData, int index, int comingType ){
		m_index = index;
		//成就id
		m_id = jsonData["achievement_id"].Value;
		m_comingType = comingType;
		JSONNode t_achievementCfg = m_rootInc.getData("sg_achievement", m_id);
		//显示成就图标
		Icon.atlas = IconAtlas[comingType];
		Icon.spriteName = t_achievementCfg["icon"].Value;
		//显示成就名称
		Name.text = t_achievementCfg["intro"].Value;
		GotoBtnObj.gameObject.SetActive(false);
		//显示按钮状态
		string t_status = jsonData["status"].Value;
		// Only inprogress and completed set m_currentType and the status objects; other statuses
		// leave them as they were.
		if(t_status == "inprogress"){
			m_currentType = 0;
			InprogressObj.SetActive(true);
			GainRewardBtnObj.SetActive(false);
		}else if(t_status == "completed"){
			m_currentType = 1;
			ProgressObj.SetActive(false);
			InprogressObj.SetActive(false);
			GainRewardBtnObj.SetActive(true);
		}
		
		int m_conditionType = t_achievementCfg["type"].AsInt;
		// For these condition types the progress text is hidden and the in-progress mark is
		// centred at y = 0; other types show count / total.
		if( m_conditionType==101 || m_conditionType==103 || m_conditionType==105 || m_conditionType==215){
			ProgressObj.SetActive(false);
			Vector3 t_temp = InprogressObj.transform.localPosition;
			InprogressObj.transform.localPosition = new Vector3( t_temp.x, 0, 0 );
		}else{
			
			int m_total;
			if( m_conditionType==214 || m_conditionType==307 ){
				// content is pipe-separated here and the total is its second field, so "a|10"
				// gives 10.
				string[] str = t_achievementCfg["content"].Value.Split('|');
				m_total = int.Parse(str[1]);
			}else{
				m_total = t_achievementCfg["content"].AsInt;
			}
			int m_finished = jsonData["count"].AsInt;
			Progress.text = m_finished + " / " + m_total;
		}
		
		//显示奖励
		foreach( Transform t_rewardIcon in RewardIcons){
			t_rewardIcon.gameObject.SetActive(false);
		}
		string[] t_rewardData = jsonData["rewarddata"].Value.Split(',');
		// Achievement rewards start at slot 0, and slot 0's icon takes the view's first atlas
		// before setRewardInfo runs.
		for(int j = 0; j < t_rewardData.Length; j ++){
			C_CommonIcon t_commonIcon = new C_CommonIcon();
			t_commonIcon.Build( RewardIcons[j].gameObject, this.transform );
			if(j==0){
				t_commonIcon.Viewer.Icon.atlas = t_commonIcon.Viewer.Atlas[0];
			}
			t_commonIcon.Modeler.setRewardInfo(t_rewardData[j]);
			RewardIcons[j].gameObject.SetActive(true);
		}
	}
	//发送协议16-2:领取宝箱奖励
	private void send_to_Php_16_2( ){
		JSONNode msgObj=new JSONClass();
		msgObj["code"] = "16-2";
		msgObj["data"] = new JSONClass();
		msgObj["data"]["dailyscore_id"] = m_id;
		m_rootInc.NetProxyInc.send_to_socket_php(msgObj,true);
		
	}
	//发送协议16-4:领取成就类任务奖励
	private void send_to_Php_16_4(){
		JSONNode msgObj=new JSONClass();
		msgObj["code"] = "16-4";
		msgObj["data"] = new JSONClass();
		msgObj["data"]["achievement_id"] = m_id;
		m_rootInc.NetProxyInc.send_to_socket_php(msgObj,true);
	}
	//发送协议16-5:领取每日类任务奖励
	private void send_to_Php_16_5(){
		JSONNode msgObj=new JSONClass();
		msgObj["code"] = "16-5";
		msgObj["data"] = new JSONClass();
		msgObj["data"]["dailytask_id"] = m_id;
		m_rootInc.NetProxyInc.send_to_socket_php(msgObj,true);
	}
	/// <summary>
	/// Navigation is handed to TurnSwitchUtil with the config's switchid.
	/// </summary>
	private void on_GotoBtn_click(){
		TurnSwitchUtil tsc = new TurnSwitchUtil();
		tsc.jumpToOtherModel(m_switchId);
	}
	//点击领取奖励按钮
	private void on_GainRewardBtn_click(){
		// A row that was never filled keeps type -1 and sends nothing.
		if(m_comingType == 0){
			send_to_Php_16_5();
		}else if(m_comingType == 1){
			send_to_Php_16_4();
		}
	}
}
