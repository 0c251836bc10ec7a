/*
 * Plays one battle. Input arrives as round JSON (data_in), a story id (story_in), a script string
 * (file_in, replay) or a test file (tdd). Each path builds the view as needed, turns the input
 * into a DTS script and passes it to DTS_init, which starts a new FightParse. While the script
 * plays, its commands read and change the state kept here: NowCard, the card, effect, sound,
 * dialog and window lists, and TopBanner. SM, the current parser state, receives timer callbacks
 * and "event_in" events. Speed is applied through Time.timeScale, and Destroy and clear_sences
 * tear the scene down.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using SimpleJSON;

public class M_Battle : ModelBase
{		
	private const float speed_x1 = 1.6f;
	private const float speed_x2 = 2.5f;
	private const float speed_x3 = 4f;
	private const float speed_normal = 0.9f;
	//对视图层的引用
	public V_Battle Viewer;//模型层引用视图层
	public C_Battle Controler;//模型层引用控制层
	public JSONNode BattleData;//战报数据
	public FightParse DTS;//脚本解析器
	private AudioSourceCode FightSkillVoice;//战斗技能配音源
	private AudioSourceCode DialogVoice; //战斗对话配音源
	
	public List<M_FightCard> CardList;//卡牌列表
	/// <summary>
	/// Starts at 1. data_in does its one-time view setup only while the value is 1, and next_round
	/// raises it before asking for more data.
	/// </summary>
	public int NowRound = 1;//当前回合
	public string NowCode = string.Empty;//本战斗的功能Code，如34-1
	public string PointId = string.Empty;//本战斗的副本id
	public M_FightCard NowCard;//卡牌
	public Vector3 NowCardPosition;//卡牌播放动画时的默认位置
	public M_FightFx NowFx;//本次播放的特效
	public M_FightMusic NowMusic;//背景音乐
	public M_FightSound NowSound;//音效
	public M_Dialog NowDialog;//对话
	public M_FightMap NowBackGround;//地图
	public List<ControlBase> NowShowWindowList;//本次需要显示的AE窗口列表
	public M_FightTop TopBanner;//顶部通栏
	
	public List<M_FightFx> FightFxList;//特效列表
	public List<M_FightSound> FightSoundList;//音效列表
	public List<M_Dialog> FightDialogList;//对话列表
	public bool IsStory;
	public BattleStoryDecode StoryDecodeInc;
	public JSONNode AllHero;
	public JSONNode AllSurvivalHero;
	public M_FightYaoQianShu MoneyTree;
	/// <summary>
	/// Handed to BattleDecode on the next decode and then cleared, so a value set here affects only
	/// one decode.
	/// </summary>
	public string LastOwnCardName = string.Empty;
	
	//基本方法
	//整个战斗完全初始准备
	public virtual void init(){
		// Script commands and clear_sences fill and walk these lists, so init has to run before
		// any playback.
		NowShowWindowList = new List<ControlBase>();
		FightFxList = new List<M_FightFx>();
		FightSoundList = new List<M_FightSound>();
		FightDialogList = new List<M_Dialog>();
		
		init_card();
	}
	//初始化战斗顶部通栏UI组件
	public virtual void init_top_banner(){
		C_FightTop C_FightTopClass = new C_FightTop();
		C_FightTopClass.Build();
		TopBanner = C_FightTopClass.Modeler;
	}
	//进入下一个回合
	public virtual void next_round(){
		NowRound ++;
		// NowRound is raised first, so the proxy is asked for the new round, for example round 2
		// after the first.
		M_BattleProxy mBattleProxy = ( _root.MVCManagerInc.get_model("C_BattleProxy") ) as M_BattleProxy;
		mBattleProxy.get_data(NowCode, NowRound);
	}
	//设置战斗属性
	public virtual void set_data( string _code, string _point ){
		NowCode = _code;
		PointId = _point;
	}
	//播放战报文件
	public virtual void file_in( string _fileStr ){
		// A view left from an earlier battle is torn down before the new one is made: listener,
		// cards, windows, effects and textures.
		if(Viewer != null)
		{
			Destroy();
			GameObject.Destroy(Controler.ViewerGameObj);
		}
		Controler.create_view();
		event_add_BackwardBt();
		
		DTS_init(_fileStr);
	}
	//播放剧情动画
	public virtual void story_in(string _StoryId)
	{
		Controler.create_view();
		StoryDecodeInc = new BattleStoryDecode();
		StoryDecodeInc.PointId = PointId;
		StoryDecodeInc.NowRound = NowRound;
		StoryDecodeInc.ConnDBInc = _root.ConnDBInc;
		StoryDecodeInc.HeroName = _root.UserInfo["nickname"].Value;
		
		StoryDecodeInc.run(_StoryId);
		// These two commands run before the story's own script, so the skip and speed buttons
		// start hidden for the story.
		string storyBattleStr = "button hide_skip;\n";
		storyBattleStr += "button hide_speed;\n";
		
		storyBattleStr = storyBattleStr + StoryDecodeInc.DTSstr;
		
		DTS_init(storyBattleStr);
	}
	//播放json数据格式战报
	public virtual void data_in( EventData _ED ){
		
		// Only round 1 builds the view, binds both buttons, makes the top banner and restores the
		// saved speed. Later rounds keep all of that.
		if(NowRound == 1){
			if(Viewer != null)
			{
				Destroy();
				GameObject.Destroy(Controler.ViewerGameObj);
			}
			Controler.create_view();
			event_add_BackwardBt();
			event_add_SpeedUpBt();
			init_top_banner();
			Speed = SceneConfig.instance().fightSpeed;
			change_speed( Speed );
		}
		BattleData = _ED.Data as JSONNode;
		// Without IsStory the decoder is cleared, so BattleDecode never receives a story decoder
		// left over from an earlier round.
		if(IsStory)
		{
			StoryDecodeInc = new BattleStoryDecode();
			StoryDecodeInc.PointId = PointId;
			StoryDecodeInc.NowRound = NowRound;
			StoryDecodeInc.ConnDBInc = _root.ConnDBInc;
			StoryDecodeInc.HeroName = _root.UserInfo["nickname"].Value;
			
			StoryDecodeInc.run();
		}
		else
		{
			StoryDecodeInc = null;
		}
		
		// SaveLoad.str first holds the round's JSON, which is written to Input.txt. It is then
		// overwritten with the decoded script, which is what replay() plays.
		SaveLoad.str = BattleData.ToString();
		SaveLoad.Save("Input.txt");
		
		BattleDecode BattleDecodeInc = new BattleDecode();
		BattleDecodeInc.InputJson = _ED.Data as JSONNode;
		BattleDecodeInc.ConnDBInc = _root.ConnDBInc;
		BattleDecodeInc.Point = PointId;
		BattleDecodeInc.IsStory = IsStory;
		BattleDecodeInc.StoryDecodeInc = StoryDecodeInc;
		BattleDecodeInc.NowRound = NowRound;
		BattleDecodeInc.LastOwnCardName = LastOwnCardName;
		BattleDecodeInc._parent = this;
		
		BattleDecodeInc.run();
		LastOwnCardName = string.Empty;
		
		SaveLoad.str = BattleDecodeInc.DTSstr;
		SaveLoad.Save();	
		
		DTS_init( BattleDecodeInc.DTSstr );
	}
	//回放刚才的战报
	public void replay(){
		DTS_init( SaveLoad.str );
	}
	//战斗演绎join
	public virtual void tdd(){
		// Test path: registers for the response event, then loads Input.txt from StreamingAssets.
		// battle_file_response removes the listener after one response.
		EventCenter.instance().add( this, "battle_file_response" );
		load_test();
	}
	
	private void load_test(){
		string Filename = "Input.txt";	
		_root.NetProxyInc.file_load( Path.Combine( Application.streamingAssetsPath, Filename ), "battle_file_response" );
	}
	
	public virtual void battle_file_response( EventData _ED ){
		JSONNode node = SimpleJSON.JSON.Parse( _ED.Data as string );
		set_data( "17-2", "12009" );
		// Unlike data_in, no earlier view is torn down and nothing is saved.
		if( NowRound == 1 )
		{
			Controler.create_view();
			
			event_add_BackwardBt();
			event_add_SpeedUpBt();
			
			init_top_banner();
			Speed = SceneConfig.instance().fightSpeed;
			change_speed( Speed );
		}
	
		BattleDecode BattleDecodeInc = new BattleDecode();
		BattleDecodeInc.InputJson = node;
		BattleDecodeInc.ConnDBInc = _root.ConnDBInc;
		BattleDecodeInc.Point = PointId;
		BattleDecodeInc.IsStory = IsStory;
		BattleDecodeInc.StoryDecodeInc = StoryDecodeInc;
		BattleDecodeInc.NowRound = NowRound;
		BattleDecodeInc.LastOwnCardName = LastOwnCardName;
		BattleDecodeInc._parent = this;
		
		BattleDecodeInc.run();
		LastOwnCardName = string.Empty;
		
		DTS_init( BattleDecodeInc.DTSstr );
		
		EventCenter.instance().remove( this, "battle_file_response" );
	}
	
	public virtual void DTS_init( string _in_str ){
		//DTS主要是读取战报脚本
		DTS = new FightParse();
		DTS._root = _root;//特别指定根节点_root供内部连接sceneconfig
		DTS._parent = this;
		FightLexer FightLexerClass = new FightLexer();
		
		//完成词法解析后，执行底层状态机
		FightLexerClass.run( _in_str );
		// std_in runs the script straight away up to its first hold, so DTS_init can return while
		// the script is still waiting on a timer.
		DTS.std_in( FightLexerClass );
		
		//释放
		System.GC.Collect();
	}
	
	//视图操作
	//建立地图
	public virtual void init_map(){
		NowBackGround = new M_FightMap();
		NowBackGround.Viewer = Viewer.BackGround.GetComponent("V_FightMap") as V_FightMap;
		NowBackGround.TopPointPostion = Viewer.TopPoint;
		NowBackGround._parent = this;
		
		NowBackGround.init();
	}
	//建立卡牌
	private void init_card(){
		CardList = new List<M_FightCard>();
	}
	//战场卡牌位置复位
	public virtual void finish_map_tween(){
	}
	
	//初始化战斗界面
	public virtual void init_fight(){
		//复原敌方只包括将卡牌移动到上方站位
		clear_enemy();
		Viewer.LocationUp.localPosition = NowBackGround.get_enemy_location_point();	
	}
	//清空敌方所有卡牌
	public virtual void clear_enemy(){
		// Removes the first enemy card found and then starts over by recursion, so index shifts
		// from RemoveAt never skip a card. With [own, enemy, enemy] it takes three calls, and the
		// last finds none.
		for(int card_index = 0;card_index < CardList.Count; card_index++)
		{
			if(CardList[card_index].CardType == "enemy"){
				CardList[card_index].Controler.Destroy();
				CardList.RemoveAt(card_index);
				clear_enemy();//递归调用
				return;
			}
		}
	}
	//清空非本次保留的所有己方卡牌
	public virtual void clear_own(string keep_ids){
		// Uses the same restart-by-recursion as clear_enemy, and never touches enemy cards.
		for(int card_index = 0 ; card_index < CardList.Count; card_index ++ )
		{
			if(CardList[card_index].CardType == "own")
			{
				// keep_ids is a comma-separated list that needs a trailing comma: for "3,12," card
				// 3 matches ",3," in ",3,12," and is kept. A search for ",2," does not match there.
				if(("," + keep_ids).IndexOf("," + CardList[card_index].Id + ",")==-1){
					CardList[card_index].Controler.Destroy();
					CardList.RemoveAt(card_index);
					clear_own(keep_ids);//递归调用
					return;
				}
			}
		}
	}
	//数据操作获取当前数据
	//得到卡牌
	public virtual M_FightCard get_card( string _type, int _location ){
		for(int card_index = 0; card_index < CardList.Count; card_index++)
		{
			if(CardList[card_index].CardType == _type && CardList[card_index].Location == _location )
			{				
				return CardList[card_index];			
			}
		}
		
		return null;
	}
	//得到卡牌的json数据
	public virtual JSONNode get_card_json( string _type, int _location ){
		// Searches the hero JSON, not the live cards. "type" "attacker" counts as "own" and any
		// other type as "enemy", and "site" must equal the location. Returns null when AllHero is
		// unset or nothing matches.
		if( AllHero == null ) return null;
		foreach( JSONNode item in AllHero.Childs ){
			if( get_card_type( item ) == _type && item["site"].AsInt == _location ){
				return item;
			}
		}
		return null;
	}
	
	private string get_card_type( JSONNode _card ){
		if( _card["type"].Value == "attacker" ){
			return "own";
		}
		
		return "enemy";
	}
	public virtual void set_now_card( M_FightCard _card ){
		NowCard = _card;
		// The position is stored before the card is raised, so NowCardPosition keeps the card's z
		// from before it is set to 1.
		NowCardPosition = NowCard.Viewer.transform.position;
		set_now_card_order_top();
	}
	
	public virtual void set_now_card_order_top(){
		//设置当前卡牌最顶层
		set_card_order_normal();
		Vector3 V3 = NowCard.Viewer.transform.position; V3.z = 1;
		NowCard.Viewer.transform.position = V3;
	}
	public virtual void set_card_order_normal(){
		for(int i = 0; i < CardList.Count; i++){
			CardList[i].Viewer.set_highlight_off();
			Vector3 V3 = CardList[i].Viewer.transform.position; V3.z = 0;
			CardList[i].Viewer.transform.position = V3;
		}
	}
	//主摄像机动画
	public virtual void play_camera_animation( string _name )
	{
		Camera.main.animation.Play( _name );		
	}
	//移除自身fx
	public virtual void remove_fx_by_name( string _name )
	{
		for(int i = 0; i < FightFxList.Count; i++)
		{
			// Entries are left in the list after their controller is destroyed. The null test
			// skips entries whose Unity object is already gone.
			if(FightFxList[i] != null && FightFxList[i].Name == _name )
			{
				FightFxList[i].Controler.Destroy();
			}
		}
	}	
	//基本方法
	//初始化
	public virtual void Awake ()
	{
		//视图响应战斗数据来源
		EventCenter.instance().add( this, "event_in" );
	}
	
	//视图响应战斗数据
	//事件响应
	#region
	public virtual void on_BackwardBt_click(EventData _ED){//跳过战斗
		// Skipping is gated by NowCode. For 17-2, an unpassed point needs vip 3 or more. For 17-3
		// and 17-4, level 50 or vip 5 is enough. For 42-2, level above 54 or vip above 4 is
		// needed. A blocked click shows a tip and leaves the button visible.
		if(NowCode=="17-2")
		{
			M_BattleProxy mBattleProxy = ( _root.MVCManagerInc.get_model("C_BattleProxy") ) as M_BattleProxy;
			bool is_pass = mBattleProxy.get_normalcopy_point_pass();
			if(!is_pass)
			{
				if(_root.UserInfo["vip"].AsInt<3)
				{
					SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10029));
					return;
				}
			}
		}
		else if((NowCode=="17-3") || (NowCode=="17-4"))
		{
			if((_root.UserInfo["level"].AsInt<50) && (_root.UserInfo["vip"].AsInt<5))
			{
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10030));
				return;
			}
		}
		else if( (NowCode=="42-2") && (_root.UserInfo["level"].AsInt<=54) && (_root.UserInfo["vip"].AsInt<=4))
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10030));
			return ;
		}
		
		// The parser's word loop does the actual skipping, dropping words up to skip_fight_end.
		// Hiding the button stops a second press.
		DTS.IsSkipping = true;
		hide_skipfight_bt();
	}

	private float Speed = 2;
	public int EliteSliverCoin = 200;//本次困难副本消耗银币
	public virtual void on_SpeedUpBt_click(EventData _ED){
		// Cycles 1.6, 2.5, 4, then 1.6 again. 1.6 plus 0.9 is 2.5; 2.5 plus 0.9 is 3.4, which is
		// raised to 4; 4 plus 0.9 is 4.9, which is over 4, so it goes back to 1.6. From the field
		// default 2, a click gives 2.9 and then 4.
		Speed = Speed + 0.9f;
		if(Speed>4)
		{
			Speed = 1.6f;
		}
		if(Speed>2.5f)
		{
			Speed = 4;
		}
		// A blocked switch to 4 returns before being applied or saved. The field already holds 4,
		// so the next click moves on to 1.6.
		if((Speed>2.5f) && (_root.UserInfo["level"].AsInt<=29) && _root.UserInfo["vip"].AsInt<=2)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10032));
			return;
		}
		SceneConfig.instance().fightSpeed = Speed;
		change_speed( Speed );
		//增加发送战斗播放设置
		JSONNode config = new JSONClass();
		config["speed"] = Speed.ToString();
		config["mute"] = SceneConfig.instance().Mute.ToString();
		
		JSONNode son = new JSONClass();
		son["code"] = "11-8";
		son["data"]["config"] = config;
		_root.NetProxyInc.send_to_socket_php(son, true);
	}
	
	public virtual void change_speed( float Speed ){
		// The exact float compares hold for the values on_SpeedUpBt_click produces. Any other
		// value, such as the 1 from the show command, keeps the current icon and only sets
		// Time.timeScale.
		if(Speed == 1.6f){
			Viewer.SpeedUpPic.spriteName = "w_0181";
		}
		else if(Speed == 2.5f){
			Viewer.SpeedUpPic.spriteName = "w_0183";
		}
		else if(Speed == 4){
			Viewer.SpeedUpPic.spriteName = "w_0185";
		}
		Time.timeScale = Speed * 1.0f;
	}
	
	//事件绑定
	public virtual void event_add_BackwardBt(){
		Viewer.BackwardBt.onClick.Add( new EventDelegate( this, "on_BackwardBt_click", new EventData( this ) ) );
	}
	public virtual void event_add_SpeedUpBt(){
		Viewer.SpeedUpBt.onClick.Add( new EventDelegate( this, "on_SpeedUpBt_click", new EventData( this ) ) );
	}
	#endregion
	
	//显示/隐藏加速button
	#region
	//显示、隐藏加速button
	public virtual void hide_speedup_bt(){
		Viewer.SpeedUpBt.active = false;
	}
	public virtual void show_speedup_bt(){
		Viewer.SpeedUpBt.active = true;
	}
	//显示、隐藏跳过战斗button
	public virtual void hide_skipfight_bt(){
		Viewer.BackwardBt.active = false;
	}
	public virtual void show_skipfight_bt(){
		Viewer.BackwardBt.active = true;
	}
	//显示、隐藏上部战斗力
	public virtual void show_toppower(){
	}
	public virtual void hide_toppower(){
	}
	public virtual void set_toppower(string _s){
	}
	//设置第一次的战斗力
	public virtual void set_toppower_first(){
	}
	//显示、隐藏下部战斗力
	public virtual void show_bottompower(){
	}
	public virtual void hide_bottompower(){
	}
	public virtual void set_bottompower(string _s){
	}
	//设置第一次的战斗力
	public virtual void set_bottompower_first(){
	}
	#endregion

	//控制层来源
	public virtual void Destroy(){
		// Removes the listener added in Awake, destroys the scene's objects and releases the
		// "Battle" textures. file_in and data_in call this before building a new view.
		EventCenter.instance().remove( this, "event_in" );
		clear_sences();
		SceneConfig.instance().ReleaseTexture("Battle");
	}
	//恢复正常时间速度
	public virtual void OnDestroy(){
		// Resets the global time scale so that battle speed does not carry over after this object
		// is destroyed.
		Time.timeScale = 1f;
	}
	
	public virtual void clear_sences()
	{
		// Windows pooled in MVCManagerInc are not in NowShowWindowList, so they survive this.
		for( int card_index = 0; card_index < CardList.Count; card_index++ )
		{
			CardList[card_index].Controler.Destroy();//C_FightCard
		}
		for( int this_window_index = 0; this_window_index < NowShowWindowList.Count; this_window_index++ )
		{
			NowShowWindowList[this_window_index].Destroy();
		}
		for( int EffectIndex = 0; EffectIndex < FightFxList.Count; EffectIndex++ )
		{
			if( FightFxList[EffectIndex] != null ){
				GameObject.Destroy( FightFxList[EffectIndex].gameObject );//C_FightFx
			}
		}
		for( int SoundIndex = 0; SoundIndex < FightSoundList.Count; SoundIndex++ )
		{
			if( FightSoundList[SoundIndex] != null ){
				GameObject.Destroy( FightSoundList[SoundIndex].gameObject );//C_FightSound
			}
		}
		
		for( int Index = 0; Index < FightDialogList.Count; Index++ )
		{
			if( FightDialogList[Index] != null ){
				GameObject.Destroy( FightDialogList[Index].gameObject );//C_Dialog
			}
		}
		
		if( NowMusic != null ){
			NowMusic.stop();
			GameObject.Destroy( NowMusic.gameObject );//C_FightMusic
		}
		
		// Only the card and window lists are replaced. The effect, sound and dialog lists keep
		// their entries, and their loops test each entry for null.
		CardList = new List<M_FightCard>();
		NowShowWindowList = new List<ControlBase>();
		if(TopBanner != null){
			TopBanner.Controler.Destroy();
		}
	}
	#region 
	public virtual void wait_frame_end(){
		StartCoroutine( wait_frames_callback_yield() );
	}
	//等待回调
	public virtual IEnumerator wait_frames_callback_yield(){
		//wait one frame end
		yield return new WaitForEndOfFrame();
		SM.on_wait_frame_end_callback();
	}
	
	public virtual void wait_second( float _SecNum ){
		StartCoroutine( wait_second_yield( _SecNum ) );
	}
	//等待回调
	public virtual IEnumerator wait_second_yield( float _SecNum ){
		yield return new WaitForSeconds( _SecNum );
		// SM is read when the timer ends, so the callback goes to whichever state ran last,
		// normally the wait that started the timer.
		SM.on_wait_second_callback();
	}
	#endregion
	//播放战报数据
	#region
	public FightParseStateBase SM;
	public virtual void event_in( EventData _ED ){
		// Forwards each "event_in" event to the current state, which is null until a parser has
		// run a state command.
		SM.event_in( _ED );
	}
	#endregion
	
	public void PlayFightSkillVoice(M_FightFx fightFx){
		// Plays only with sound effects on and a non-empty name. A single GameObject named
		// "FightSkillVoice" under the NGUI root is found, or created with both audio components on
		// first use, and then reused.
		if(SceneConfig.instance().PlaySoundEffect && fightFx.SkillVoiceName != string.Empty){
			GameObject fightSkillVoiceObj = GameObject.Find("FightSkillVoice");
			if(fightSkillVoiceObj != null){
				FightSkillVoice = fightSkillVoiceObj.GetComponent<AudioSourceCode>();
			}else{
				GameObject fightSkillVoice = new GameObject();
				fightSkillVoice.AddComponent<AudioSourceCode>();
				fightSkillVoice.AddComponent<AudioSource>();
				fightSkillVoice.name = "FightSkillVoice";
				fightSkillVoice.transform.parent = SceneConfig.instance().NGUIRoot;
				fightSkillVoice.transform.localPosition = Vector3.zero;
				fightSkillVoice.transform.localScale = Vector3.one;
				FightSkillVoice = fightSkillVoice.GetComponent<AudioSourceCode>();
				FightSkillVoice.asource = fightSkillVoice.GetComponent<AudioSource>();
			}
			FightSkillVoice.isDialogVoice = false;
			FightSkillVoice.InitAudioSourceName("Sounds/skillvoice/",fightFx.SkillVoiceName);
			FightSkillVoice.Play();
		}
		
	}
	
	public void PlayDialogVoice(M_Dialog dialog){
		// Uses the same find-or-create pattern under the name "DialogVoice", but marks the source
		// as a dialog voice and hands it the current parser before playing.
		if(SceneConfig.instance().PlaySoundEffect && dialog.TalkVoice != string.Empty){
			GameObject dialogVoiceObj = GameObject.Find("DialogVoice");
			if(dialogVoiceObj != null){
				DialogVoice = dialogVoiceObj.GetComponent<AudioSourceCode>();
			}else{
				GameObject dialogVoice = new GameObject();
				dialogVoice.AddComponent<AudioSourceCode>();
				dialogVoice.AddComponent<AudioSource>();
				dialogVoice.name = "DialogVoice";
				dialogVoice.transform.parent = SceneConfig.instance().NGUIRoot;
				dialogVoice.transform.localPosition = Vector3.zero;
				dialogVoice.transform.localScale = Vector3.one;
				DialogVoice = dialogVoice.GetComponent<AudioSourceCode>();
				DialogVoice.asource = dialogVoice.GetComponent<AudioSource>();
			}
			DialogVoice.isDialogVoice = true;
			DialogVoice.InitAudioSourceName("Sounds/talkvoice/",dialog.TalkVoice);
			DialogVoice.setFightParse(DTS);
			DialogVoice.Play();
		}
		
	}
}
