/*
 * Acts as the scene's root component: it hands scene objects to the SceneConfig singleton, holds
 * shared player state as JSON, and forwards network and event traffic to the one state machine
 * stored in SM. Awake builds the helpers and registers for events. Start plays a movie and then
 * creates the StateStart machine, and init, when called, sets up the notice queues and game data
 * loading. Table lookups read the SQLite connection and return rows as JSON. A one-second poll
 * turns a socket drop into a disconnect panel, and a small queue animates stacked notice labels.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using SimpleJSON;
using System;

public class MainCore : MonoBehaviour {
	
	public ConnDB ConnDBInc;
	public NetProxy NetProxyInc;

	public JSONNode Config;
	public JSONNode MVCConfig;
	public NetDataPack NetDataPackInc;
	public MVCManager MVCManagerInc;
	public Log LogInc;
	public Transform Model;
	public Transform NGUIRoot;
	public Transform LoadingMc;
	public Transform SystemTipsMc;
	public Transform NoticeMC;
	public Transform NoticePanel;
	public AudioSource Audio;
	public AudioClip ButtonClickAudio;
	public TreasureCombineInfo combineInfo;
	public TurnSwitchUtil turnSwitchUtil;

	/// <summary>
	/// Set by socket_disconnect and cleared by socket_connected or checkReconnect, so the
	/// disconnect panel is raised from the one-second poll rather than inside the disconnect
	/// callback.
	/// </summary>
	private bool is_should_reconnect;
	/// <summary>
	/// Current state machine. Every forwarded event, wait callback and send goes to whatever
	/// instance is stored here at that moment, and create_sm replaces it.
	/// </summary>
	public StateBase SM;
	
	public JSONNode UserInfo;
	public JSONArray CopyListInfo;
	public JSONArray PetListInfo;
	public JSONNode GuildInfo;
	public JSONNode OpenLevel;
	public HeroServiceDao heroService;
	public BagData BagDataInc;
	public JSONNode Modules;
	public JSONNode RedModeulesInfo;
	public JSONNode OnlineGiftInfo;
	/// <summary>
	/// Last level seen by ShowLevelUpPanel; each incoming purse level is compared with it to detect
	/// a change.
	/// </summary>
	public int lastLevel;
	public bool isNewUserFight;
	public JSONNode TeamFightInfo;
	public JSONNode LoginDaysInfo;
	public JSONNode ConfigData;
	public JSONNode ConfigValue;
	public JSONArray PointCopyData;
	public int StoryData;
	public int VersionControl;
	public JSONNode FreeVIP;
	/// <summary>
	/// Five rows of eight values, allocated by init and zeroed by resetTalentNationArray.
	/// </summary>
	public float[][] TalentNationArray;

	/// <summary>
	/// True from the first queued tip until DestroyNotices ends the batch; while it is true, new
	/// tips only join the queue.
	/// </summary>
	private bool isFly = false;
	/// <summary>
	/// Notice layout: offY is the top position used for up to moveNum labels, hight is the gap
	/// between labels, and speed is the SpringPanel strength used in UpdatePosition.
	/// </summary>
	private float offY = 100f;
	private float hight = 40f;
	private int moveNum = 3;
	public int speed = 50;
	private List<string> noticeList;
	private List<UILabel> showList;

	public void init()
	{
		// The notice lists exist only after init, so show_heropropertychange must not run before
		// it.
		showList = new List<UILabel>();
		noticeList = new List<string>();
		// GuildInfo starts out with empty teaminfo and teammemberinfo objects instead of missing
		// keys.
		GuildInfo=new JSONClass();
		GuildInfo["teaminfo"]=new JSONClass();
		GuildInfo["teammemberinfo"]=new JSONClass();
		TalentNationArray=new float[5][];
		for(int i=0;i<5;i++)
		{
			TalentNationArray[i]=new float[8];
		}
		isNewUserFight = false;
		SceneConfig.instance().show_loading(true);

		// Adds InitGameData by name, gives it this root and starts it; the cast yields null if the
		// added component is not an InitGameData.
		InitGameData _InitGameData = gameObject.AddComponent ("InitGameData") as InitGameData;
		_InitGameData._root = this;
		_InitGameData.init ();

		BuglyAgent.ConfigDebugMode (true);    
		BuglyAgent.InitWithAppId ("YOUR_BUGLY_APP_ID");
		BuglyAgent.EnableExceptionHandler ();
	}

	public virtual void Awake() 
	{
		is_should_reconnect = false;

		addEventListener ();
		
		// Gives the scene objects and this root to the SceneConfig singleton, so other code can
		// reach them through it.
		SceneConfig.instance().Model = Model;
		SceneConfig.instance().NGUIRoot = NGUIRoot;
		SceneConfig.instance().LoadingMc = LoadingMc;
		SceneConfig.instance().SystemTipsMc = SystemTipsMc;
		SceneConfig.instance().MainAudio = Audio;
		SceneConfig.instance().ButtonClickAudio = ButtonClickAudio;
		
		SceneConfig.instance()._root = this;

		NetDataPackInc = new NetDataPack(this);
		MVCManagerInc = new MVCManager ();
		MVCManagerInc._root = this;
		LogInc = new Log ();
		LogInc._root = this;

		// Player data starts as empty JSON containers, so later reads and merges find a container
		// instead of null.
		UserInfo=new JSONClass();
		CopyListInfo = new JSONArray();
		PetListInfo = new JSONArray();
		OpenLevel = new JSONNode();
		PointCopyData = new JSONArray();

		// Calls checkReconnect at once and then every second for as long as this component lives.
		InvokeRepeating("checkReconnect", 0, 1);

		combineInfo = new TreasureCombineInfo();
		turnSwitchUtil = new TurnSwitchUtil();
		FreeVIP = new JSONNode();
	}

	/// <summary>
	/// Registers this object under event_in, http_response and file_response, the same names as the
	/// forwarding methods below.
	/// </summary>
	public void addEventListener()
	{
		EventCenter.instance().add (this, "event_in");

		EventCenter.instance ().add (this, "http_response");
		EventCenter.instance ().add (this, "file_response");
	}

	/// <summary>
	/// Plays the intro movie; the state machine is created only afterwards, in PlayVideoCoroutine.
	/// </summary>
	public virtual void Start()
	{
        PlayVideo("CreateRoleCG.mp4");
	}

	private void PlayVideo(string videoPath)
	{
		StartCoroutine(PlayVideoCoroutine(videoPath));
	}

	/// <summary>
	/// Starts the full-screen movie, which input can cancel, waits for the end of the frame, and
	/// then replaces any state machine with a new StateStart.
	/// </summary>
	private IEnumerator PlayVideoCoroutine(string videoPath)
	{
        Handheld.PlayFullScreenMovie(videoPath, Color.black, FullScreenMovieControlMode.CancelOnInput);
		yield return new WaitForEndOfFrame();
		create_sm(typeof(StateStart));
	}


	public virtual void log(object o)
	{
		LogInc.add (o);
	}

	/// <summary>
	/// These forwarders rely on SM, which exists only after create_sm has run.
	/// </summary>
	public virtual void http_response(EventData eventData)
	{
		SM.http_response (eventData);
	}

	public virtual void file_response(EventData eventData){
		SM.file_response(eventData);
	}

	/// <summary>
	/// Clears the pending flag before notifying SM, so a reconnect within the same second shows no
	/// disconnect panel.
	/// </summary>
	public virtual void socket_connected()
	{
		is_should_reconnect = false;
		SM.socket_connected ();
	}

	public virtual void socket_disconnect(){
		print("您已经断线了，请重新连接！");
		is_should_reconnect = true;
		SM.socket_disconnect ();
	}

	public virtual void socket_in(string head,string data){
		SM.socket_in (head, data);
	}

	/// <summary>
	/// Returns true only for a JSONData leaf whose serialized text is the quoted word null, that
	/// is, the string value "null". A JSONClass, a JSONArray or any other leaf gives false.
	/// </summary>
	public virtual bool json_is_null(JSONNode jsonData)
	{
		if (jsonData.GetType ().Name == "JSONData")
		{
			if(jsonData.ToString() == "\"null\"")
			{
				return true;
			}
		}

		return false;
	}

    /// <summary>
    /// Returns every row of the table, or null when the first Step finds no row; the query is
    /// released on both paths.
    /// </summary>
    public JSONArray getData(string _tableName)
    {
        string tempSql = string.Format("{0}{1}", "SELECT * FROM ", _tableName);
        SQLiteQuery query = new SQLiteQuery(ConnDB.ins.DB, tempSql);
        JSONArray ret = null;
        if (query.Step())
        {
            ret = query.GetAllData();
        }
        query.Release();
        query = null;
        return ret;
    }

	/// <summary>
	/// _id goes into the SQL text exactly as given, so a text id must carry its own quotes. Returns
	/// the first matching row or null.
	/// </summary>
	public JSONNode getData(string _tableName,string _id){
		string tempSql = string.Format ("{0}{1}{2}{3}","SELECT * FROM ",_tableName," WHERE id = ",_id);
		SQLiteQuery query = new SQLiteQuery (ConnDB.ins.DB, tempSql);
		JSONNode ret = null;
		if (query.Step()) {
			ret=query.GetOneData();
		}
		query.Release ();
		query = null;
		return ret;
	}

	/// <summary>
	/// Column and value are formatted in unquoted; for example ("t", "star", "5") runs select *
	/// from t where star = 5.
	/// </summary>
	public JSONNode getData(string _tableName,string _column,string _value){
        string temp = "select * from {0} where {1} = {2}";
        string tempSql = string.Format(temp, _tableName, _column, _value);

		SQLiteQuery query = new SQLiteQuery (ConnDB.ins.DB, tempSql);
		JSONNode ret = null;
		if (query.Step()) {
			ret=query.GetOneData();
		}
		query.Release ();
		query = null;
		return ret;
	}

	/// <summary>
	/// No Step check comes before GetAllData here; the query is released after reading.
	/// </summary>
	public JSONArray getAllDatas(string _tableName) {
        string temp = "select * from {0}";
        string tempSql = string.Format(temp, _tableName);
		
		SQLiteQuery query = new SQLiteQuery (ConnDB.ins.DB, tempSql);
		JSONArray ret = null;
		ret=query.GetAllData();
		query.Release ();
		query = null;
		return ret;
	}

	public JSONArray getAllDatas(string _tableName,string _column,string _value) {
        string temp = "select * from {0} where {1} = {2}";
        string tempSql = string.Format(temp, _tableName, _column, _value);

		SQLiteQuery query = new SQLiteQuery (ConnDB.ins.DB, tempSql);
		JSONArray ret = null;
		ret=query.GetAllData();
		query.Release ();
		query = null;
		return ret;
	}

	/// <summary>
	/// Joins the two conditions with And and returns the first row that matches both, or null.
	/// </summary>
	public JSONNode getData(string _tableName,string _column1,string _value1,string _column2,string _value2){
        string temp = "select * from {0} where {1} = {2} And {3} = {4}";
        string tempSql = string.Format(temp, _tableName, _column1, _value1, _column2, _value2);

		SQLiteQuery query = new SQLiteQuery (ConnDB.ins.DB, tempSql);
		JSONNode ret = null;
		if (query.Step()) {
			ret=query.GetOneData();
		}
		query.Release ();
		query = null;
		return ret;
	}

	/// <summary>
	/// Ignores a null purse, the string value "null" and a purse equal to the empty string.
	/// Otherwise it passes the purse as a JSONClass to StringUtil.updateJsonNode along with
	/// UserInfo, broadcasts RefreshUserInfo asynchronously and runs the level check with coming
	/// type -1.
	/// </summary>
	public void RefreshPurse(JSONNode purse, bool isHideLevelUp = false)
	{
		if (purse != null && !json_is_null(purse) && purse!=string.Empty) {
            StringUtil.updateJsonNode(purse as JSONClass, UserInfo);
			EventCenter.instance ().asyn_send (this, "RefreshUserInfo", UserInfo);
			ShowLevelUpPanel (purse,-1, isHideLevelUp);
		}
		
		
	}

	/// <summary>
	/// Example: lastLevel is 10, the purse level is 11 and isHideLevelUp is false. maxexp comes
	/// from getLevelData(2, 12), C_LevelUp opens with comingTyep, checkNewSystem gets (11, 10),
	/// RoleLevelUp(11) runs, and then the user info is sent. With isHideLevelUp true, only
	/// lastLevel becomes 11 and the info is sent.
	/// </summary>
	public void ShowLevelUpPanel(JSONNode purse,int comingTyep, bool isHideLevelUp = false)
	{
		int level = purse["level"].AsInt;
		bool levelChanged = level != lastLevel;
		if (levelChanged && !isHideLevelUp)
		{
			UserInfo["maxexp"] = M_PeopleInfo.getLevelData (2, level + 1).ToString ();
			C_LevelUp _C_LevelUp = new C_LevelUp();
			MVCManagerInc.add_control ("C_LevelUp", _C_LevelUp);
			_C_LevelUp.Modeler.setComingType(comingTyep);
			
			// checkNewSystem must see the old lastLevel, so it runs before lastLevel is
			// overwritten.
			SceneConfig.instance().checkNewSystem(level,lastLevel);
			lastLevel = level;
			
			heroService.RoleLevelUp(level);
		}

		// Uses the change computed before the first block, so it still runs even though that block
		// already updated lastLevel.
		if(levelChanged)
		{
			lastLevel = level;
			SentUsInfoToAn();
		}
	}

	/// <summary>
	/// Reads content from sg_code through ConnDBInc, not ConnDB.ins. A missing code yields the text
	/// for 10025 followed by the number: if code 500 is missing, the result is text(10025) + "500".
	/// </summary>
	public string getLanguageByCode(int _code) {
        string tempSql = "SELECT * FROM sg_code WHERE code = " + _code;
		string ret = string.Empty;
		
		SQLiteQuery query=new SQLiteQuery(ConnDBInc.DB,tempSql);
		if(query.Step()){
			ret = query.GetString("content");
		}else{
			ret = getLanguageByCode(10025) + _code;
		}
		
		query.Release ();
		query = null;
		return ret;
	}
	
	public string getTextColorByStars(int stars) {
		return HeroUtil.getTextColorBgStar(stars);
	}
	
	/// <summary>
	/// stars must be 0 to 7. Values 0 to 2 give an empty sprite name, 3 and 4 each give their own
	/// sprite, and 5 to 7 share one; any other value throws IndexOutOfRangeException.
	/// </summary>
	public string getHeroIconBgSpriteByStars(int stars) {
		string[] _color = new string[8] {string.Empty, string.Empty, string.Empty, "z_ban3_02", "z_ban3_01", "z_ban2", "z_ban2", "z_ban2" };
		return _color [stars];
	}

	/// <summary>
	/// Queues a tip; only the first tip of a batch starts showNotice.
	/// </summary>
	public void show_heropropertychange(string tips)
	{
		noticeList.Add (tips);
		if (!isFly) {
			isFly = true;
			showNotice ();
		}
	}

	/// <summary>
	/// Turns one queued tip into a label under NoticePanel every 0.01 seconds. Once the queue is
	/// empty, it schedules UpdatePosition a single time for the whole batch.
	/// </summary>
	private void showNotice() {
		if (noticeList.Count > 0) {
			Transform notice = Instantiate(NoticeMC) as Transform;
			notice.parent = NoticePanel;
			notice.localPosition=new Vector3 (0, 0, 0);
			notice.localScale=new Vector3 (1, 1, 1);
			notice.GetComponent<UILabel>().text = noticeList[0];
			noticeList.RemoveAt(0);
			showList.Add(notice.GetComponent<UILabel>());
			Invoke("showNotice", 0.01f);
		} else if (isFly) {
			Invoke("UpdatePosition", 0.01f);
		}
	}

	/// <summary>
	/// Spreads the labels downward from HOffY in steps of hight. With 5 labels: (5 - 3) / 2 * 40 +
	/// 100 = 140, so the targets are 140, 100, 60, 20 and -20. With 3 or fewer, the first label
	/// sits at 100. Cleanup follows two seconds later.
	/// </summary>
	private void UpdatePosition ()
	{
		float HOffY = 0f;
		if (showList.Count <= moveNum) {
			HOffY = offY;
		} else {
			HOffY = (showList.Count - moveNum) / 2.0f * hight + offY;
		}
		
		UILabel _label = null;
		for (int i = 0; i < showList.Count; i++) {
			_label = showList [i];
			SpringPanel.Begin (_label.gameObject, new Vector3 (0, HOffY - i * hight, 0), speed);
		}
		Invoke ("DestroyNotices", 2f);
	}

	/// <summary>
	/// Destroys every label of the batch, empties both lists and clears isFly, so the next tip
	/// starts a new batch.
	/// </summary>
	private void DestroyNotices() {
		if (isFly) {
			foreach (UILabel _label in showList) {
				_label.transform.parent = null;
				Destroy (_label.gameObject);
			}
			showList.Clear ();
			noticeList.Clear ();
			isFly = false;
		}
	}
	
	/// <summary>
	/// Destroys the previous machine's GameObject at once, then builds a child GameObject named
	/// after the type and adds the type as a component. It links the component to this root and
	/// calls create before run. _SMType must derive from StateBase, or the cast gives null.
	/// </summary>
	public virtual void create_sm(Type _SMType)
	{
		if (SM != null) {
			DestroyImmediate(SM.gameObject);
		}
		GameObject SM_GameObject = new GameObject(_SMType.Name);
        SM_GameObject.transform.parent = gameObject.transform;
		SM = SM_GameObject.AddComponent(_SMType) as StateBase;
		SM._parent = this;
		SM._root = this;
		SM.create ();
		SM.run ();
	}


	public virtual void wait_frame_end()
	{
		StartCoroutine (wait_frames_callback_yield ());
	}

	/// <summary>
	/// After the frame ends, calls back whichever SM is current at that point; this can be a
	/// different machine from the one that asked if create_sm ran in between.
	/// </summary>
	public virtual IEnumerator wait_frames_callback_yield(){
		yield return new WaitForEndOfFrame (); //等待1帧
		SM.on_wait_frame_end_callback ();
	}

	public virtual void wait_second(float _SecNum)
	{
		StartCoroutine (wait_second_yield (_SecNum));
	}

	/// <summary>
	/// Waits _SecNum seconds of scaled time, then calls the SM that is current at that point.
	/// </summary>
	public virtual IEnumerator wait_second_yield(float _SecNum){
		yield return new WaitForSeconds (_SecNum);
		SM.on_wait_second_callback ();
	}

	public virtual void event_in(EventData _ED)
	{
		SM.event_in (_ED);
	}

	public virtual void send(string _FunctionName)
	{
		send (_FunctionName,null);
	}

	/// <summary>
	/// Calls the named method on every component of SM's GameObject; DontRequireReceiver stops a
	/// missing method from logging an error.
	/// </summary>
	public virtual void send(string _FunctionName,object _Data)
	{
		SM.SendMessage (_FunctionName, _Data, SendMessageOptions.DontRequireReceiver);
	}
	


	/// <summary>
	/// Resets the flag before showing the panel, so one disconnect raises the panel once.
	/// </summary>
	public void checkReconnect(){
		if(is_should_reconnect){
			is_should_reconnect=false;
			showDisconnect();
		}
	}

    public void showDisconnect() {
		string _tips = "[B03030]" + getLanguageByCode(10026);
        creatTipsPanel(_tips, M_CommonTipsPanel.PanelType.Offine);
	}

    /// <summary>
    /// Clears the logged-in flag, so NetProxy stops forwarding later socket drops to
    /// socket_disconnect.
    /// </summary>
    public void showReLoginDisconnect()
    {
        TGameSDK.IsLogined = false;
        string _tips = "[B03030]" + getLanguageByCode(10026);
        creatTipsPanel(_tips, M_CommonTipsPanel.PanelType.LoginError);
    }

    public void showNetError(M_CommonTipsPanel.PanelType type) {
		string _tips = "[B03030]" + getLanguageByCode(10027);
        creatTipsPanel(_tips, type);
	}

	/// <summary>
	/// Opens the AreaList control before the tip. The tip puts the text for code and the text for
	/// 10028 on two lines.
	/// </summary>
	public void showLoginError(int code){
        MVCManagerInc.add_control_json(MVCConfig["AreaList"]);
		
		string _tips = "[B03030]" + getLanguageByCode(code) + "\n" + getLanguageByCode(10028);
        creatTipsPanel(_tips, M_CommonTipsPanel.PanelType.LoginError);
	}

    public void showMaintenance(string tips)
    {
        creatTipsPanel(tips, M_CommonTipsPanel.PanelType.Maintain);
    }

    /// <summary>
    /// Builds a panel only when no C_CommonTipsPanel model is registered; while one is open, later
    /// calls leave its type and text unchanged.
    /// </summary>
    private void creatTipsPanel(string tips, M_CommonTipsPanel.PanelType type)
    {
        
        M_CommonTipsPanel CommonTipsPanelData = MVCManagerInc.get_model("C_CommonTipsPanel") as M_CommonTipsPanel;
        if (CommonTipsPanelData == null)
        {
            C_CommonTipsPanel _C_CommonTipsPanel = new C_CommonTipsPanel();
            MVCManagerInc.add_control("C_CommonTipsPanel", _C_CommonTipsPanel);
            _C_CommonTipsPanel.Modeler.setState(type);
            _C_CommonTipsPanel.Modeler.setTips(tips);
        }
    }
    public void showGuideRecharge(){
                C_GuideRecharge _C_GuideRecharge = new C_GuideRecharge();
                MVCManagerInc.add_control("C_GuideRecharge", _C_GuideRecharge);    
    }

	/// <summary>
	/// The coroutine runs on this component, so it ends if this object is destroyed or deactivated.
	/// </summary>
	public void loadFromServer(int version,string url){
		StartCoroutine (ConnDBInc.loadFromServer (version,url));
	}

	/// <summary>
	/// Zeroes eight entries per row, matching the 5 by 8 shape built in init.
	/// </summary>
	public void resetTalentNationArray(){
		foreach(float[] _temparray in TalentNationArray){
			for(int i=0;i<8;i++)
			_temparray[i]=0;
		}
	}

	/// <summary>
	/// Sends area, role and level data to TGameSDK. NewRole is "1" only on the first send after
	/// TGameSDK.isNewRole was set, because the flag is cleared here.
	/// </summary>
	public void SentUsInfoToAn()
	{
		JSONNode jsonMsg = new JSONClass();
		jsonMsg["AreaId"] = Config["AreaId"];
		jsonMsg["RoleId"] = UserInfo["id"];
		jsonMsg["JoinTime"] = UserInfo["jointime"];
		jsonMsg["Name"] = UserInfo["nickname"];
		jsonMsg["Level"] = UserInfo["level"];
		jsonMsg["AreaName"] = Config["AreaName"];
		jsonMsg["NewRole"] = TGameSDK.isNewRole ? "1" : "0";
		TGameSDK.setUserInfo(jsonMsg.ToString());
        TGameSDK.isNewRole = false;
	}

	/// <summary>
	/// Builds the same payload as SentUsInfoToAn but only returns it, leaving isNewRole untouched.
	/// </summary>
	public string GetUsInfo()
	{
		JSONNode jsonMsg = new JSONClass();
		jsonMsg["AreaId"] = Config["AreaId"];
		jsonMsg["RoleId"] = UserInfo["id"];
		jsonMsg["JoinTime"] = UserInfo["jointime"];
		jsonMsg["Name"] = UserInfo["nickname"];
		jsonMsg["Level"] = UserInfo["level"];
		jsonMsg["AreaName"] = Config["AreaName"];
		jsonMsg["NewRole"] = TGameSDK.isNewRole ? "1" : "0";
		return jsonMsg.ToString();
	}
}
