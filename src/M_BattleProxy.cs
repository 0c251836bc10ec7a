/*
 * Sends a battle request to the server for whichever mode the cached request node names, then
 * hands the server's reply to the shared battle model. get_data stores the node in SelectPointData
 * and switches on its "code" string; the first five codes stop early when checkBag reports a full
 * bag. Each get_data_X subscribes "Php_X" and "Php_X_error" on EventCenter, then calls
 * get_battle_data_X, which copies fields from SelectPointData into a {code, data} node and sends
 * it through NetProxyInc. The reply handler Php_X removes its own listener, loads a battle
 * controller configuration from MVCConfig, fetches the "C_Battle" model as M_Battle and passes it
 * the code, an identifier and the event. Reply handlers read SelectPointData again when the reply
 * arrives, so calling get_data before then makes them use the newer node.
 */
using UnityEngine;
using SimpleJSON;
public class M_BattleProxy : ModelBase
{
	public C_BattleProxy Controler;
	/// <summary>
	/// Request node for the battle being started. get_data(JSONNode) replaces it, the overload with
	/// code and round edits it in place, and every reply handler reads it again to pick the
	/// identifier passed to set_data.
	/// </summary>
	public SimpleJSON.JSONNode SelectPointData;
	/// <summary>
	/// Copied from the node's "round" field by get_data; SimpleJSON's AsInt yields 0 when the field
	/// is missing or not numeric. Only the 17-2 sender uses this copy; the 17-3 and 17-4 senders
	/// forward the raw field instead.
	/// </summary>
	public int NowRound ;

	/// <summary>
	/// Assigned only in the 17-3 reply handler, from the event's Data. The "as" cast leaves it null
	/// when Data is not a JSONNode.
	/// </summary>
	public SimpleJSON.JSONNode RecordJsonData ; //战斗录制

	public M_BattleProxy():base(){}


	public virtual void init()
	{
	}

	//设置副本战的对手ID
	public virtual void get_data(SimpleJSON.JSONNode _json)
	{
		bool _pass = false;
		SelectPointData = _json;		
		// Read before the switch, so NowRound is refreshed even when an unknown code or a full bag
		// means no request goes out.
		NowRound =SelectPointData["round"].AsInt; //当前缓存轮数

		// A code not matched by any case does nothing: no listener is added and no request is
		// sent.
		string _comd = SelectPointData["code"];
		switch(_comd)
		{
			case "17-2": //普通副本战
				// Returning here skips the listener registration as well as the send, so nothing
				// is left subscribed when the bag is full. The same guard appears only on the
				// 17-2, 17-3, 17-4, 28-5 and 27-3 cases.
				if(checkBag()) return; //如果背包满了，返回
				get_data_17_2();
				break;		
			case "17-3": //精英副本战
				if(checkBag()) return; //如果背包满了，返回
				get_data_17_3();
				break;		
			case "17-4": //活动副本战
				if(checkBag()) return; //如果背包满了，返回
				get_data_17_4();
				break;		
			case "28-5": //竞技场战斗	
				if(checkBag()) return; //如果背包满了，返回
				get_data_28_5();
				break;		
			case "27-3": //夺宝战斗
				if(checkBag()) return; //如果背包满了，返回
				get_data_27_3();
				break;	
			// From this case on there is no bag check, and the request is sent immediately.
			case "35-2": //BOSS战斗
				get_data_35_2();
				break;	
			case "14-15": //切磋战斗
				get_data_14_15();
				break;	
			case "33-2": //爬塔战斗
				get_data_33_2();
				break;	
			case "33-7": //爬塔战斗
				get_data_33_7();
				break;
			case "11-6": //世界BOSS战斗
				get_data_11_6();
				break;
			case "36-30": //公会战	
				get_data_36_30();
				break;
			case "29-2": //抢占战斗
				get_data_29_2();
				break;
			case "29-9": //抢占战斗
				get_data_29_9();
				break;
			case "29-4": //抢占战斗
				get_data_29_4();
				break;
			case "39-5": //战绩战斗
				get_data_39_5();
				break;
			case "34-7"://竞技场战报
				get_data_34_7();
				break;
			case "34-2":
				get_data_34_2();
				break;
			case "42-2":
				get_data_42_2();
				break;
			case "46-5"://公会活动副本
				get_data_46_5();
				break;
			case "47-9"://跨服阵营赛
				get_data_47_9();
				break;
			case "33-14":
				get_data_33_14();
				break;

		}
	}

	//检查背包
    private bool checkBag() {
        // Any result other than -1 from checkBagFull counts as full. Only -1 lets get_data
        // continue to the request.
        if(_root.BagDataInc.checkBagFull(true)!=-1)
        {//背包满，返回
            return true;
        }
        return false;
    }

	//获取当前副本点难度是否已经通关
    public bool get_normalcopy_point_pass() {
	  	// The difficulty doubles as an index into passtimes in the count comparison below.
	  	int d = SelectPointData["difficulty"].AsInt;
		//序章的特殊处理
		if(d == -1)
		{
			// Difficulty -1 (the prologue case) always reports not passed and never reads
			// passtimes. Php_17_2 uses the same -1 test to set IsStory.
			return false;
		}
	  	// The node must contain "passtimes" as a JSON array. Otherwise the cast gives null and the
	  	// Count access below throws.
	  	JSONArray a = SelectPointData["passtimes"] as JSONArray;
	  	// Passed means the array has more entries than the difficulty value. For example, with
	  	// difficulty 2, a three-element array returns true and a two-element array returns false.
	  	if(a.Count > d)
	  	{
	  		return true;
	  	}
	  	return false;
    }

	//设置副本战的对手ID
    public virtual void get_data(string _code,int _round)
    {
        // This overload only edits the node already held, so the node overload must have run
        // first. All other fields of the previous request, such as copy_id or user_id, are reused
        // unchanged. The round is stored as text and read back by the dispatch as the same int.
        SelectPointData["round"].AsInt=_round;
        SelectPointData["code"] = _code;
		// Re-entering the node overload repeats the whole dispatch, including NowRound refresh and
		// the bag check for codes that have it.
		get_data(SelectPointData);
    }

	/// <summary>
	/// Both listeners are added before get_battle_data_17_2 sends, so they are in place whichever
	/// event comes back.
	/// </summary>
	public virtual void get_data_17_2(){
        EventCenter.instance().asyn_add(this, "Php_17_2");
        EventCenter.instance().asyn_add(this, "Php_17_2_error");
        get_battle_data_17_2();
	}

	//发送
	public virtual void get_battle_data_17_2()
	{
        // Normal-copy request: copy, point and difficulty are copied from the cached node. The
        // count is always "1", and the round comes from NowRound as text, e.g. a round of 3 is
        // sent as "3".
        JSONNode _node = new JSONClass();
        _node["code"] = "17-2";
		_node["data"] = new JSONClass();
		_node["data"]["copy_id"] = SelectPointData["copy_id"];
		_node["data"]["point_id"] = SelectPointData["point_id"];
		_node["data"]["difficulty"] = SelectPointData["difficulty"];
		_node["data"]["count"] = "1";
		_node["data"]["round"] = NowRound.ToString();
		_root.NetProxyInc.send_to_socket_php(_node,true);
	}	
	public virtual void Php_17_2(EventData _ED)
	{
        // Both listeners are dropped before the battle opens. A later 17-2 battle then adds fresh
        // ones through get_data_17_2 instead of stacking on these.
        EventCenter.instance().remove(this, "Php_17_2");
        EventCenter.instance().remove(this, "Php_17_2_error");
		// The controller configuration is loaded first, and only then is the "C_Battle" model
		// fetched. The "as" cast gives null if the model is not an M_Battle.
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Battle"]);
		M_Battle _Battle = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
        // A difficulty of -1 marks the battle as story, matching the prologue case in
        // get_normalcopy_point_pass.
        bool _isStory = SelectPointData["difficulty"].AsInt == -1;
        _Battle.IsStory = _isStory;
		// set_data receives the code and point_id from the cached node before data_in receives the
		// full reply event.
		_Battle.set_data(SelectPointData["code"], SelectPointData["point_id"]);
		_Battle.data_in(_ED );
	}
	/// <summary>
	/// A failed request only unsubscribes both names. No battle controller is loaded and no model
	/// is touched.
	/// </summary>
	public void Php_17_2_error(EventData e)
	{
        EventCenter.instance().remove(this, "Php_17_2");
        EventCenter.instance().remove(this, "Php_17_2_error");
	}

	public virtual void get_data_17_3(){
        EventCenter.instance().asyn_add(this, "Php_17_3");
        EventCenter.instance().asyn_add(this, "Php_17_3_error");
        get_battle_data_17_3();
	}

	//发送
	public virtual void get_battle_data_17_3()
	{
        JSONNode _node = new JSONClass();
        _node["code"] = "17-3";		
		_node["data"] = new JSONClass();
		// Elite request: it sends elitecopy_id, and the round is forwarded as the raw node field
		// rather than through NowRound.
		_node["data"]["elitecopy_id"] = SelectPointData["elitecopy_id"];
		_node["data"]["round"] = SelectPointData["round"];
		_root.NetProxyInc.send_to_socket_php(_node,true);
	}	

	public virtual void Php_17_3(EventData _ED)
	{
		// The reply data is kept in RecordJsonData before the listeners are removed and the battle
		// is loaded.
		RecordJsonData=(_ED.Data as JSONNode);		
        EventCenter.instance().remove(this, "Php_17_3");
        EventCenter.instance().remove(this, "Php_17_3_error");
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Battle"]);
		M_Battle _Battle = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
		_Battle.set_data(SelectPointData["code"], SelectPointData["elitecopy_id"]);
		_Battle.data_in(_ED );
	}
	public void Php_17_3_error(EventData e)
	{
        EventCenter.instance().remove(this, "Php_17_3");
        EventCenter.instance().remove(this, "Php_17_3_error");
	}

	public virtual void get_data_17_4(){
        EventCenter.instance().asyn_add(this, "Php_17_4");
        EventCenter.instance().asyn_add(this, "Php_17_4_error");
        get_battle_data_17_4();
	}
	//发送
	public virtual void get_battle_data_17_4()
	{
        JSONNode _node = new JSONClass();
        _node["code"] = "17-4";	
		_node["data"] = new JSONClass();
		// Activity request: it sends activitycopy_id and the raw round field from the cached node.
		_node["data"]["activitycopy_id"] = SelectPointData["activitycopy_id"];
		_node["data"]["round"] = SelectPointData["round"];
		_root.NetProxyInc.send_to_socket_php(_node,true);
	}		
	public virtual void Php_17_4(EventData _ED)
	{
        EventCenter.instance().remove(this, "Php_17_4");
        EventCenter.instance().remove(this, "Php_17_4_error");
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Battle"]);
		M_Battle _Battle = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
		// The point id is not part of the request. It is looked up in the "sg_activitycopy" table
		// row keyed by the activitycopy_id string, and that row's point_id goes to set_data.
		var _point_id = _root.getData("sg_activitycopy", SelectPointData["activitycopy_id"].Value)["point_id"].Value;
		_Battle.set_data(SelectPointData["code"], _point_id);
		_Battle.data_in(_ED );
	}
	public void Php_17_4_error(EventData e)
	{
        EventCenter.instance().remove(this, "Php_17_4");
        EventCenter.instance().remove(this, "Php_17_4_error");
	}

		public virtual void get_data_27_3()
		{
            EventCenter.instance().asyn_add(this, "Php_27_3");
            EventCenter.instance().asyn_add(this, "Php_27_3_error");
            get_battle_data_27_3();
		}

		//发送
		public virtual void get_battle_data_27_3()
		{
			// Treasure request: count is fixed at "1". Item, army, level and isnpc are copied from
			// the cached node as they stand.
			JSONNode _node = new JSONClass();
			_node["code"] = "27-3";
			_node["data"] = new JSONClass();
			_node["data"]["count"] = "1";
			_node["data"]["item_id"] = SelectPointData["item_id"];
			_node["data"]["army_id"] = SelectPointData["army_id"];
			_node["data"]["level"] = SelectPointData["level"];
			_node["data"]["isnpc"] = SelectPointData["isnpc"];
			_root.NetProxyInc.send_to_socket_php(_node,true);
		}	

		public virtual void Php_27_3(EventData _ED)
		{
            EventCenter.instance().remove(this, "Php_27_3");
            EventCenter.instance().remove(this, "Php_27_3_error");
			// This mode loads the "TreasureBattle" configuration instead of "Battle", and it
			// passes item_id as the identifier.
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["TreasureBattle"]);
			M_Battle _Battle = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
			_Battle.set_data(SelectPointData["code"], SelectPointData["item_id"]);
			_Battle.data_in(_ED );
		}
		public void Php_27_3_error(EventData e)
		{
            EventCenter.instance().remove(this, "Php_27_3");
            EventCenter.instance().remove(this, "Php_27_3_error");
		}	
		
	public void get_data_28_5()
	{
        EventCenter.instance().asyn_add(this, "Php_28_5");
        EventCenter.instance().asyn_add(this, "Php_28_5_error");
        get_battle_data_28_5();
	}

	//发送
	public virtual void get_battle_data_28_5()
	{
        JSONNode _node = new JSONClass();
        _node["code"] = "28-5";
		_node["data"] = new JSONClass();
		// Arena request: init is always sent as "0", together with the opponent's user_id from the
		// cached node.
		_node["data"]["init"] = "0";
		_node["data"]["user_id"] = SelectPointData["user_id"];
		_root.NetProxyInc.send_to_socket_php(_node,true);
	}	

	public virtual void Php_28_5(EventData _ED)
	{
        EventCenter.instance().remove(this, "Php_28_5");
        EventCenter.instance().remove(this, "Php_28_5_error");
		// The arena reply loads "ArenaBattle", and user_id from the cached node becomes the
		// identifier.
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["ArenaBattle"]);
		M_Battle _Battle = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
		_Battle.set_data(SelectPointData["code"], SelectPointData["user_id"]);
		_Battle.data_in(_ED );
	}
	public void Php_28_5_error(EventData e)
	{
        EventCenter.instance().remove(this, "Php_28_5");
        EventCenter.instance().remove(this, "Php_28_5_error");
	}

	//进入战斗
	public void get_data_36_30()
	{
        EventCenter.instance().asyn_add(this, "Php_36_30");
        EventCenter.instance().asyn_add(this, "Php_36_30_error");
        get_battle_data_36_30();
	}

	//发送
	public void get_battle_data_36_30()
	{
        JSONNode _node = new JSONClass();
        _node["code"] = "36-30";
		_node["data"] = new JSONClass();
		// Guild battle request: the only field sent is user_id.
		_node["data"]["user_id"] = SelectPointData["user_id"];
		_root.NetProxyInc.send_to_socket_php(_node,true);
	}	
	
	public virtual void Php_36_30(EventData _ED)
	{
        EventCenter.instance().remove(this, "Php_36_30");
        EventCenter.instance().remove(this, "Php_36_30_error");
		// The guild battle reply loads the "GuildBattle" configuration and passes user_id as the
		// identifier.
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["GuildBattle"]);
		M_Battle _Battle = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
		_Battle.set_data(SelectPointData["code"], SelectPointData["user_id"]);
		_Battle.data_in(_ED );
	}
	public void Php_36_30_error(EventData e)
	{
        EventCenter.instance().remove(this, "Php_36_30");
        EventCenter.instance().remove(this, "Php_36_30_error");
	}

	//世界BOSS
	public void get_data_35_2()
	{
        EventCenter.instance().asyn_add(this, "Php_35_2");
        EventCenter.instance().asyn_add(this, "Php_35_2_error");
        get_battle_data_35_2();
	}

	//发送
	public virtual void get_battle_data_35_2()
	{
        JSONNode _node = new JSONClass();
        _node["code"] = "35-2";
		_node["data"] = new JSONClass();
		// Boss request: the only field sent is bossfight_id from the cached node.
		_node["data"]["bossfight_id"] = SelectPointData["bossfight_id"];
		_root.NetProxyInc.send_to_socket_php(_node,true);
	}	
	
	public virtual void Php_35_2(EventData _ED)
	{
        EventCenter.instance().remove(this, "Php_35_2");
        EventCenter.instance().asyn_add(this, "Php_35_2_error");
		// The boss reply reuses the "ArenaBattle" configuration, and bossfight_id is the
		// identifier.
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["ArenaBattle"]);
		M_Battle _Battle = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
		_Battle.set_data(SelectPointData["code"], SelectPointData["bossfight_id"]);
		_Battle.data_in(_ED );
	}
	public void Php_35_2_error(EventData e)
	{
        EventCenter.instance().remove(this, "Php_35_2");
        EventCenter.instance().asyn_add(this, "Php_35_2_error");
	}

	//切磋
	public void get_data_14_15()
	{
        EventCenter.instance().asyn_add(this, "Php_14_15");
        EventCenter.instance().asyn_add(this, "Php_14_15_error");
        get_battle_data_14_15();
	}

	/// <summary>
	/// This method and the ones after it only subscribe and send. Their senders and reply handlers
	/// are defined further down.
	/// </summary>
	public void get_data_11_6()
	{
        EventCenter.instance().asyn_add(this, "Php_11_6");
        EventCenter.instance().asyn_add(this, "Php_11_6_error");
        get_battle_data_11_6();
	}

	public void get_data_34_7()
	{
        EventCenter.instance().asyn_add(this, "Php_34_7");
        EventCenter.instance().asyn_add(this, "Php_34_7_error");
        get_battle_data_34_7();
	}

	public void get_data_34_2()
	{
        EventCenter.instance().asyn_add(this, "Php_34_2");
        EventCenter.instance().asyn_add(this, "Php_34_2_error");
        get_battle_data_34_2();
	}

	public void get_data_42_2()
	{
        EventCenter.instance().asyn_add(this, "Php_42_2");
        EventCenter.instance().asyn_add(this, "Php_42_2_error");
        get_battle_data_42_2();
	}

	public void get_data_46_5()
	{
        EventCenter.instance().asyn_add(this, "Php_46_5");
        EventCenter.instance().asyn_add(this, "Php_46_5_error");
        get_battle_data_46_5();
	}

	public void get_data_47_9()
	{
        EventCenter.instance().asyn_add(this, "Php_47_9");
        EventCenter.instance().asyn_add(this, "Php_47_9_error");
        get_battle_data_47_9();
	}

	public void get_data_33_14()
	{
        EventCenter.instance().asyn_add(this, "Php_33_14");
        EventCenter.instance().asyn_add(this, "Php_33_14_error");
        get_battle_data_33_14();
	}

	//发送
	public virtual void get_battle_data_33_14()
	{
        JSONNode _node = new JSONClass();
        _node["code"] = "33-14";
		_node["data"] = new JSONClass();
		// Unlike most senders, this one reads tower_elite_id from the nested "data" object of the
		// cached node and sends its string Value.
		_node["data"]["tower_elite_id"] = SelectPointData["data"]["tower_elite_id"].Value;
		_root.NetProxyInc.send_to_socket_php(_node,true);
	}

	//发送
	public virtual void get_battle_data_14_15()
	{
        JSONNode _node = new JSONClass();
        _node["code"] = "14-15";
		_node["data"] = new JSONClass();
		// Friendly-match request: the only field sent is friend_user_id, which the reply handler
		// also passes as the identifier.
		_node["data"]["friend_user_id"] = SelectPointData["friend_user_id"];
		_root.NetProxyInc.send_to_socket_php(_node,true);
	}	
	
	public virtual void Php_14_15(EventData _ED)
	{
        EventCenter.instance().remove(this, "Php_14_15");
        EventCenter.instance().asyn_add(this, "Php_14_15_error");
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Battle"]);
		M_Battle _Battle = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
		_Battle.set_data(SelectPointData["code"], SelectPointData["friend_user_id"]);
		_Battle.data_in(_ED );
	}
	public void Php_14_15_error(EventData e)
	{
        EventCenter.instance().remove(this, "Php_14_15");
        EventCenter.instance().asyn_add(this, "Php_14_15_error");
	}	

		//查看攻略战报
		public virtual void get_battle_data_11_6()
		{
			JSONNode _node = new JSONClass();
			_node["code"] = "11-6";
			_node["data"] = new JSONClass();
			// Strategy-report request: the only field sent is reporter_id from the top level of
			// the cached node.
			_node["data"]["reporter_id"] = SelectPointData["reporter_id"];
			_root.NetProxyInc.send_to_socket_php(_node,true);
		}	
		
		public virtual void Php_11_6(EventData _ED)
		{
            EventCenter.instance().remove(this, "Php_11_6");
            EventCenter.instance().asyn_add(this, "Php_11_6_error");

			// The report is played back through the plain "Battle" configuration, with reporter_id
			// as the identifier.
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["Battle"]);
			M_Battle _Battle = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
			_Battle.set_data(SelectPointData["code"], SelectPointData["reporter_id"]);
			_Battle.data_in(_ED );
		}
		public void Php_11_6_error(EventData e)
		{
            EventCenter.instance().remove(this, "Php_11_6");
            EventCenter.instance().asyn_add(this, "Php_11_6_error");
		}	

		//查看战报
		public virtual void get_battle_data_34_7()
		{
			JSONNode _node = new JSONClass();
			_node["code"] = "34-7";
			_node["data"] = new JSONClass();
			// All four fields come from the nested "data" object of the cached node, not from its
			// top level.
			_node["data"]["championship_id"] = SelectPointData["data"]["championship_id"];
			_node["data"]["race"] = SelectPointData["data"]["race"];
			_node["data"]["attacker_user_id"] = SelectPointData["data"]["attacker_user_id"];
			_node["data"]["defender_user_id"] = SelectPointData["data"]["defender_user_id"];
			_root.NetProxyInc.send_to_socket_php(_node,true);
		}	
		
		public virtual void Php_34_7(EventData _ED)
		{
            EventCenter.instance().remove(this, "Php_34_7");
            EventCenter.instance().remove(this, "Php_34_7_error");
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["Battle"]);
			M_Battle _Battle = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
			// The identifier is read from the top level of the cached node, while the request
			// itself was built from the nested "data" object.
			_Battle.set_data(SelectPointData["code"], SelectPointData["reporter_id"]);
			_Battle.data_in(_ED );
		}
		public void Php_34_7_error(EventData e)
		{
            EventCenter.instance().remove(this, "Php_34_7");
            EventCenter.instance().remove(this, "Php_34_7_error");
		}	

		//进攻据点
		public virtual void get_battle_data_34_2()
		{
			JSONNode _node = new JSONClass();
			_node["code"] = "34-2";
			_node["data"] = new JSONClass();
			// The stronghold attack sends only the index from the nested "data" object.
			_node["data"]["index"] = SelectPointData["data"]["index"];
			_root.NetProxyInc.send_to_socket_php(_node,true);
		}	
		
		public virtual void Php_34_2(EventData _ED)
		{
            EventCenter.instance().remove(this, "Php_34_2");
            EventCenter.instance().remove(this, "Php_34_2_error");
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["Battle"]);
			M_Battle _Battle = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
			// The identifier passed to the battle is create_id from the top level of the cached
			// node.
			_Battle.set_data(SelectPointData["code"], SelectPointData["create_id"]);
			_Battle.data_in(_ED );
		}
		public void Php_34_2_error(EventData e)
		{
			// The failure is logged before both listeners are removed.
			UnityEngine.Debug.Log("Now in Php_34_2_error");
            EventCenter.instance().remove(this, "Php_34_2");
            EventCenter.instance().remove(this, "Php_34_2_error");
		}	

		//夺城
		public void get_battle_data_42_2()
		{
			JSONNode _node = new JSONClass();
			_node["code"] = "42-2";
			_node["data"] = new JSONClass();
			// invade_id and type are both read from the nested "data" object of the cached node.
			_node["data"]["invade_id"] = SelectPointData["data"]["invade_id"];
			_node["data"]["type"] = SelectPointData["data"]["type"];
			_root.NetProxyInc.send_to_socket_php(_node,true);
		}	
		
		public virtual void Php_42_2(EventData _ED)
		{
            EventCenter.instance().remove(this, "Php_42_2");
            EventCenter.instance().remove(this, "Php_42_2_error");
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["Battle"]);
			M_Battle _Battle = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;

			// A null identifier is passed to set_data, so this mode gives the battle only the
			// code.
			_Battle.set_data(SelectPointData["code"], null);
			_Battle.data_in(_ED );
		}
		public void Php_42_2_error(EventData e)
		{
            EventCenter.instance().remove(this, "Php_42_2");
            EventCenter.instance().remove(this, "Php_42_2_error");
		}	

		public virtual void get_battle_data_46_5()
		{
			JSONNode _node = new JSONClass();
			_node["code"] = "46-5";
			_node["data"] = new JSONClass();
			// The sender for 46-5 reads user_id from the top level of the cached node.
			_node["data"]["user_id"] = SelectPointData["user_id"];
			_root.NetProxyInc.send_to_socket_php(_node,true);
		}	

		public virtual void get_battle_data_47_9()
		{
			// match_id and reporter_id are read from the nested "data" object of the cached node.
			JSONNode _node = new JSONClass();
			_node["code"] = "47-9";
			_node["data"]["match_id"] = SelectPointData["data"]["match_id"];
			_node["data"]["reporter_id"] = SelectPointData["data"]["reporter_id"];
			_root.NetProxyInc.send_to_socket_php(_node,true);
		}	

		//查看公会副本战报也走这里
		public virtual void Php_46_5(EventData _ED)
		{
            EventCenter.instance().remove(this, "Php_46_5");
            EventCenter.instance().remove(this, "Php_46_5_error");
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["Battle"]);
			M_Battle _Battle = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;

			// The reply for 46-5 uses create_id from the cached node as the identifier.
			_Battle.set_data(SelectPointData["code"], SelectPointData["create_id"]);
			_Battle.data_in(_ED );
		}
		public void Php_46_5_error(EventData e)
		{
            EventCenter.instance().remove(this, "Php_46_5");
            EventCenter.instance().remove(this, "Php_46_5_error");
		}	

		public virtual void Php_47_9(EventData _ED)
		{
            EventCenter.instance().remove(this, "Php_47_9");
            EventCenter.instance().remove(this, "Php_47_9_error");
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["Battle"]);
			M_Battle _Battle = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
			// The reply for 47-9 passes a null identifier and loads the plain "Battle"
			// configuration.
			_Battle.set_data(SelectPointData["code"], null);
			_Battle.data_in(_ED );
		}
		public void Php_47_9_error(EventData e)
		{
            EventCenter.instance().remove(this, "Php_47_9");
            EventCenter.instance().remove(this, "Php_47_9_error");
		}	

		public virtual void Php_33_14(EventData _ED)
		{
            EventCenter.instance().remove(this, "Php_33_14");
            EventCenter.instance().remove(this, "Php_33_14_error");
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["Battle"]);
			M_Battle _Battle = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
			// The reply for 33-14 also passes a null identifier. Only the code and the reply event
			// reach the battle model.
			_Battle.set_data(SelectPointData["code"], null);
			_Battle.data_in(_ED );
		}
		public void Php_33_14_error(EventData e)
		{
            EventCenter.instance().remove(this, "Php_33_14");
            EventCenter.instance().remove(this, "Php_33_14_error");
		}	

		/// <summary>
		/// Plays back recorded battle data without any request or listener. The code is fixed at
		/// "41-4", SelectPointData is not read, and the caller's event goes straight to data_in.
		/// </summary>
		public void analyBattleData_Php_41_4(EventData e){//战斗录制回放数据解析
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["Battle"]);
			M_Battle _Battle = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
			_Battle.set_data("41-4", null);
			_Battle.data_in(e );
		}

		//爬塔战斗
	public virtual void get_data_33_2(){
        EventCenter.instance().asyn_add(this, "Php_33_2");
        EventCenter.instance().asyn_add(this, "Php_33_2_error");
        get_battle_data_33_2();
	}

	//发送
	public virtual void get_battle_data_33_2()
	{
        JSONNode _node = new JSONClass();
        _node["code"] = "33-2";
		// The tower request carries an empty string as data instead of an object, so nothing from
		// the cached node is sent.
		_node["data"] = ""; 
		_root.NetProxyInc.send_to_socket_php(_node,true);
	}
	public virtual void Php_33_2(EventData e)
	{
        EventCenter.instance().remove(this, "Php_33_2");
        EventCenter.instance().asyn_add(this, "Php_33_2_error");
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Battle"]);
		M_Battle _Battle = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
		// The identifier is null, so the tower battle receives only the code and the reply.
		_Battle.set_data(SelectPointData["code"], null);
		_Battle.data_in (e);
	}
	public void Php_33_2_error(EventData e)
	{
        EventCenter.instance().remove(this, "Php_33_2");
        EventCenter.instance().asyn_add(this, "Php_33_2_error");
	}	

	//爬塔战斗
	public virtual void get_data_33_7(){
        EventCenter.instance().asyn_add(this, "Php_33_7");
        EventCenter.instance().asyn_add(this, "Php_33_7_error");
        get_battle_data_33_7();
	}

	//发送
	public virtual void get_battle_data_33_7()
	{
		JSONClass _node = new JSONClass();
		_node["code"] = "33-7";
		_node["data"] = new JSONClass();
		// The second tower request sends index and difficulty from the top level of the cached
		// node.
		_node["data"]["index"] = SelectPointData["index"];
		_node["data"]["difficulty"] = SelectPointData["difficulty"];
		_root.NetProxyInc.send_to_socket_php(_node,true);
	}
	public virtual void Php_33_7(EventData e)
	{
        EventCenter.instance().remove(this, "Php_33_7");
        EventCenter.instance().asyn_add(this, "Php_33_7_error");
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Battle"]);
		M_Battle _Battle = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
		_Battle.set_data(SelectPointData["code"], null);
		_Battle.data_in (e);
	}
	public void Php_33_7_error(EventData e)
	{
        EventCenter.instance().remove(this, "Php_33_7");
        EventCenter.instance().asyn_add(this, "Php_33_7_error");
	}

	public virtual void get_data_29_2(){
        EventCenter.instance().asyn_add(this, "Php_29_2");
        EventCenter.instance().asyn_add(this, "Php_29_2_error");
        get_battle_data_29_2();
	}

	//发送
	public virtual void get_battle_data_29_2()
	{
        JSONNode _node = new JSONClass();
        _node["code"] = "29-2";
		_node["data"] = new JSONClass();
		// The seizure request sends only flying_id.
		_node["data"]["flying_id"] = SelectPointData["flying_id"];
		_root.NetProxyInc.send_to_socket_php(_node,true);
	}
	public virtual void Php_29_2(EventData e)
	{
        EventCenter.instance().remove(this, "Php_29_2");
        EventCenter.instance().asyn_add(this, "Php_29_2_error");
		// The three seizure modes (29-2, 29-9, 29-4) load "MineralBattle" and all pass
		// send_user_id as the identifier, which none of their requests send.
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["MineralBattle"]);
		M_Battle _Battle = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
		_Battle.set_data(SelectPointData["code"],SelectPointData["send_user_id"]);
		_Battle.data_in (e);
	}
	public void Php_32_2_error(EventData e)
	{
        EventCenter.instance().remove(this, "Php_32_2");
        EventCenter.instance().asyn_add(this, "Php_32_2_error");
	}
	public void Php_29_2_error(EventData e)
	{
        EventCenter.instance().remove(this, "Php_29_2");
        EventCenter.instance().remove(this, "Php_29_2_error");
	}

	//进攻抢占队伍
	public virtual void get_data_29_9(){
        EventCenter.instance().asyn_add(this, "Php_29_9");
        EventCenter.instance().asyn_add(this, "Php_29_9_error");
        get_battle_data_29_9();
	}

	//发送
	public virtual void get_battle_data_29_9()
	{
        JSONNode _node = new JSONClass();
        _node["code"] = "29-9";
		_node["data"] = new JSONClass();
		// flying_id and location are both copied from the top level of the cached node.
		_node["data"]["flying_id"] = SelectPointData["flying_id"];
		_node["data"]["location"] = SelectPointData["location"];
		_root.NetProxyInc.send_to_socket_php(_node,true);
	}
	public virtual void Php_29_9(EventData e)
	{
        EventCenter.instance().remove(this, "Php_29_9");
        EventCenter.instance().asyn_add(this, "Php_29_9_error");
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["MineralBattle"]);
		M_Battle _Battle = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
		_Battle.set_data(SelectPointData["code"],SelectPointData["send_user_id"]);
		_Battle.data_in (e);
	}
	public void Php_29_9_error(EventData e)
	{
        EventCenter.instance().remove(this, "Php_29_9");
        EventCenter.instance().asyn_add(this, "Php_32_9_error");
	}	

	//雇佣战斗
	public virtual void get_data_29_4(){
        EventCenter.instance().asyn_add(this, "Php_29_4");
        EventCenter.instance().asyn_add(this, "Php_29_4_error");
        get_battle_data_29_4();
	}

	//发送
	public virtual void get_battle_data_29_4()
	{
        JSONNode _node = new JSONClass();
        _node["code"] = "29-4";
		_node["data"] = new JSONClass();
		_node["data"]["flying_id"] = SelectPointData["flying_id"];
		_node["data"]["location"] = SelectPointData["location"];
		// Beyond flying_id and location, this request also names the helping user through
		// help_user_id.
		_node["data"]["help_user_id"] = SelectPointData["help_user_id"];
		_root.NetProxyInc.send_to_socket_php(_node,true);
	}
	public virtual void Php_29_4(EventData e)
	{
        EventCenter.instance().remove(this, "Php_29_4");
        EventCenter.instance().asyn_add(this, "Php_29_4_error");
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["MineralBattle"]);
		M_Battle _Battle = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
		_Battle.set_data(SelectPointData["code"],SelectPointData["send_user_id"]);
		_Battle.data_in (e);
	}
	public void Php_29_4_error(EventData e)
	{
        EventCenter.instance().remove(this, "Php_29_4");
        EventCenter.instance().asyn_add(this, "Php_29_4_error");
	}

	//竞技场战绩
	public void get_data_39_5()
	{
        EventCenter.instance().asyn_add(this, "Php_39_5");
        EventCenter.instance().asyn_add(this, "Php_39_5_error");
        get_battle_data_39_5();
	}

	//发送
	public virtual void get_battle_data_39_5()
	{
        JSONNode _node = new JSONClass();
        _node["code"] = "39-5";
		_node["data"] = new JSONClass();
		// The record-battle request forwards type and user_id from the cached node.
		_node["data"]["type"] = SelectPointData["type"];
		_node["data"]["user_id"] = SelectPointData["user_id"];
		_root.NetProxyInc.send_to_socket_php(_node,true);
	}	
	public virtual void Php_39_5(EventData e)
	{
        EventCenter.instance().remove(this, "Php_39_5");
        EventCenter.instance().remove(this, "Php_39_5_error");
		// The record reply uses "ArenaBattle" with a null identifier.
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["ArenaBattle"]);
		M_Battle _Battle = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
		
		_Battle.set_data(SelectPointData["code"], null);
		_Battle.data_in (e);
	}
	public void Php_39_5_error(EventData e)
	{
        EventCenter.instance().remove(this, "Php_39_5");
        EventCenter.instance().remove(this, "Php_39_5_error");
	}

	/// <summary>
	/// Stays 0 until setClickType runs. It is stored apart from SelectPointData and is read only
	/// through getClickType.
	/// </summary>
	private int clickType=0;//用于区分是哪个页签的战报界面 /1为个人战报 
	public void setClickType(SimpleJSON.JSONNode _node){
		// Taken from the node's "typevalue" field. A missing or non-numeric value sets 0.
		clickType = _node["typevalue"].AsInt;
	}

	public int getClickType(){
		return clickType;
	}

	public virtual void Destroy()
	{}
}
