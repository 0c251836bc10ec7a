/*
 * Interprets a battle script one word at a time. FightParse walks the lexer's word list and pushes
 * each word on a string stack. It runs each word through a FightParseState_ class found by
 * reflection, or through its own switch. Each state reads its arguments with get_next_word, acts
 * on the owning M_Battle (result windows, sounds, banner, timed waits), pops the words it read and
 * pushes "nil". A state that must pause calls no_next, and is resumed when M_Battle calls it back
 * through SM and it calls next().
 */
using UnityEngine;
using SimpleJSON;

public class FightParseState_show : FightParseStateBase
{
	/// <summary>
	/// Sub-command read right after "show": "win" or "lose". Any other value matches no case and
	/// only resets the speed at the end of command().
	/// </summary>
	private string _com;
	
	/// <summary>
	/// Trace for "show win ;": the interpreter has pushed "show" and this reads and pushes "win".
	/// command() pops both, "nil" is pushed, and the following ";" clears the stack.
	/// </summary>
	public override void run()
	{
		_com = _parent.get_next_word_cmd();
		command();
		_parent.stack_push("nil");
	}
	private void command()
	{
		M_FightFx model_fx = _parent._parent.NowFx;		
		M_FightCard model_card = _parent._parent.NowCard;
		string _str;
		string NowCode = _parent._parent.NowCode;
		string PointId = _parent._parent.PointId;
		
		// The window is picked by comparing NowCode as an exact string. Codes without a branch
		// fall through to the generic C_FightWin or C_FightLose window.
		switch( _com )
		{
		case "win":
			if( NowCode.Equals("28-5") || NowCode.Equals("39-5") )
			{
				// PvP result windows are kept in MVCManagerInc under a fixed name and reused. They
				// are built on first use; on later uses the same window is given the new mode and
				// BattleData and shown again.
				M_PvpWin model_input = ( _parent._root.MVCManagerInc.get_model("C_PvpWin") ) as M_PvpWin;
				if(model_input == null){
					C_PvpWin C_PvpWinClass = new C_PvpWin();
					_parent._root.MVCManagerInc.add_control("C_PvpWin", C_PvpWinClass);
					M_PvpWin M_PvpWinClass = C_PvpWinClass.Modeler;
					M_PvpWinClass.setArenaShow();
					M_PvpWinClass.getFileContent(_parent._parent.BattleData);
					model_input = C_PvpWinClass.Modeler;
				}else{
					model_input.setArenaShow();
					model_input.getFileContent(_parent._parent.BattleData);
					model_input.Controler.show();
				}
			}
			else 
			if( NowCode.Equals("27-3") )
			{
				M_PvpWin model_input = ( _parent._root.MVCManagerInc.get_model("C_PvpWin") ) as M_PvpWin;
				if(model_input == null){
					C_PvpWin C_PvpWinClass = new C_PvpWin();
					_parent._root.MVCManagerInc.add_control("C_PvpWin", C_PvpWinClass);
					M_PvpWin M_PvpWinClass = C_PvpWinClass.Modeler;
					M_PvpWinClass.setRobShow();
					M_PvpWinClass.getFileContent(_parent._parent.BattleData);
					model_input = C_PvpWinClass.Modeler;
				}else{
					model_input.setRobShow();
					model_input.getFileContent(_parent._parent.BattleData);
					model_input.Controler.show();
				}
			}
			else 
			if( NowCode.Equals("35-2") )
			{
				// Windows made with Build() are new on every call and go into NowShowWindowList,
				// so M_Battle.clear_sences destroys them with the battle. Windows pooled in
				// MVCManagerInc are not in that list and outlive it.
				C_BossAccount C_BossAccountClass = new C_BossAccount();
				C_BossAccountClass.Build();
				
				_parent._parent.NowShowWindowList.Add( C_BossAccountClass );
				C_BossAccountClass.Modeler.getFileContent(_parent._parent.BattleData);
			}//BOSS战结果
			else 
			if( NowCode.Equals("14-15") || NowCode.Equals("46-5") || NowCode.Equals("36-30") )
			{
				C_FriendPvPWin C_FriendPvPWinClass = new C_FriendPvPWin();
				C_FriendPvPWinClass.Build();
				
				_parent._parent.NowShowWindowList.Add( C_FriendPvPWinClass );
				C_FriendPvPWinClass.Modeler.getFileContent(_parent._parent.BattleData);
			}//好友切磋(跨服切磋)
			else 
			if( NowCode.Equals("33-2") )
			{
				C_FightWin C_FightWinClass = new C_FightWin();
				C_FightWinClass.Build();
				
				_parent._parent.NowShowWindowList.Add( C_FightWinClass );
				C_FightWinClass.Modeler.getFileContent(_parent._parent.BattleData);
			}//镇妖
			else 
			if( NowCode.Equals("17-4") )
			{
				// Within code 17-4 the window depends on the exact point id: "300001" gets
				// C_MoneyTreeRewards, and any other point gets the generic C_FightWin.
				if(PointId.Equals("300001")){
					C_MoneyTreeRewards C_MoneyTreeRewardsClass = new C_MoneyTreeRewards();
					C_MoneyTreeRewardsClass.Build();
				
					_parent._parent.NowShowWindowList.Add( C_MoneyTreeRewardsClass );
					C_MoneyTreeRewardsClass.Modeler.getFileContent(_parent._parent.BattleData);
				}
				else{
					C_FightWin C_FightWinClass = new C_FightWin();
					C_FightWinClass.Build();
					
					_parent._parent.NowShowWindowList.Add( C_FightWinClass );
					C_FightWinClass.Modeler.getFileContent(_parent._parent.BattleData);
				}
			}//摇钱树(困难副本换回)
			else 
			if( NowCode.Equals("11-6") )
			{
				C_CheckPvPWin C_FightWinClass = new C_CheckPvPWin();
				C_FightWinClass.Build();
				
				_parent._parent.NowShowWindowList.Add( C_FightWinClass );
				C_FightWinClass.Modeler.getFileContent(_parent._parent.BattleData);
			}//镇魔台
			else 
			if( NowCode.Equals("29-2") || NowCode.Equals("29-9") )
			{
				// Pooled like C_PvpWin, but on reuse only show() is called. getFileContent runs
				// only when the window is first created, so a reused window is shown without being
				// given the current BattleData.
				M_OccupyFightWin model_input = ( _parent._root.MVCManagerInc.get_model("C_OccupyFightWin") ) as M_OccupyFightWin;
				if(model_input == null){
					C_OccupyFightWin C_PvpWinClass = new C_OccupyFightWin();
					_parent._root.MVCManagerInc.add_control("C_OccupyFightWin", C_PvpWinClass);
					C_PvpWinClass.Modeler.getFileContent(_parent._parent.BattleData);
				}else{
					model_input.Controler.show();
				}
			}//领土与联盟战战报
			else 
			if(NowCode.Equals("47-9"))
			{
				C_CrossServerFightResult C_CrossServerFightResultClass = new C_CrossServerFightResult();
				C_CrossServerFightResultClass.Build();
				
				_parent._parent.NowShowWindowList.Add( C_CrossServerFightResultClass );
				C_CrossServerFightResultClass.Modeler.getFileContent(_parent._parent.BattleData);
			}//萌王争霸战报
			else 
			if(NowCode.Equals("41-4"))
			{
				C_CampFightResult C_CampFightResultClass = new C_CampFightResult();
				C_CampFightResultClass.Build();
				
				_parent._parent.NowShowWindowList.Add( C_CampFightResultClass );
				C_CampFightResultClass.Modeler.getFileContent(_parent._parent.BattleData);
			}//阵营战战报
			else 
			if( NowCode.Equals("29-4")){
				C_GrabFightWin C_GrabFightWinClass = new C_GrabFightWin();
				C_GrabFightWinClass.Build();
				
				_parent._parent.NowShowWindowList.Add( C_GrabFightWinClass );
				C_GrabFightWinClass.Modeler.getFileContent(_parent._parent.BattleData);
			}//抢粮草
			else 
			if(NowCode.Equals("34-7") || NowCode.Equals("34-2")){
				C_PkFightResult C_PkFightResultClass = new C_PkFightResult();
				C_PkFightResultClass.Build();
				
				_parent._parent.NowShowWindowList.Add( C_PkFightResultClass );
				C_PkFightResultClass.Modeler.getFileContent(_parent._parent.BattleData);
				
			}//PK擂台(跨服pvp)
			else{
				C_FightWin C_FightWinClass = new C_FightWin();
				C_FightWinClass.Build();
				
				_parent._parent.NowShowWindowList.Add( C_FightWinClass );
				C_FightWinClass.Modeler.getFileContent(_parent._parent.BattleData);
			}
			
			_parent.stack_pop_num(2);
			break;
		
		case "lose":
			//王宫、镇妖、王城
			if( NowCode.Equals("27-3") || NowCode.Equals("28-5") || NowCode.Equals("39-5") )
			{
				// Codes 27-3, 28-5 and 39-5 share one pooled C_PvpLose window. On reuse it is only
				// shown again, without getFileContent.
				M_PvpLose model_input = ( _parent._root.MVCManagerInc.get_model("C_PvpLose") ) as M_PvpLose;
				if(model_input == null){
					C_PvpLose C_PvpLoseClass = new C_PvpLose();
					_parent._root.MVCManagerInc.add_control("C_PvpLose", C_PvpLoseClass);
					C_PvpLoseClass.Modeler.getFileContent(_parent._parent.BattleData);
				}else{
					model_input.Controler.show();
				}
			}else 
			if( NowCode.Equals("35-2") )
			{
				C_BossAccount C_BossAccountClass = new C_BossAccount();
				C_BossAccountClass.Build();
				
				_parent._parent.NowShowWindowList.Add( C_BossAccountClass );
				C_BossAccountClass.Modeler.getFileContent(_parent._parent.BattleData);
			}//BOSS战结果
			else 
			if( NowCode.Equals("14-15") || NowCode.Equals("46-5") || NowCode.Equals("36-30") )
			{
				C_FriendPvPLost C_FriendPvPLostClass = new C_FriendPvPLost();
				C_FriendPvPLostClass.Build();
				
				_parent._parent.NowShowWindowList.Add( C_FriendPvPLostClass );
				C_FriendPvPLostClass.Modeler.getFileContent(_parent._parent.BattleData);
			}//好友切磋(跨服切磋)
			else 
			if(NowCode.Equals("47-9")){
				C_CrossServerFightResult C_CrossServerFightResultClass = new C_CrossServerFightResult();
				C_CrossServerFightResultClass.Build();
				
				_parent._parent.NowShowWindowList.Add( C_CrossServerFightResultClass );
				C_CrossServerFightResultClass.Modeler.getFileContent(_parent._parent.BattleData);
			}
			else 
			if(NowCode.Equals("41-4")){
				C_CampFightResult C_CampFightResultClass = new C_CampFightResult();
				C_CampFightResultClass.Build();
				
				_parent._parent.NowShowWindowList.Add( C_CampFightResultClass );
				C_CampFightResultClass.Modeler.getFileContent(_parent._parent.BattleData);
			}
			else 
			if( NowCode.Equals("17-4") )
			{ //摇钱树
				if(PointId.Equals("300001")){
					C_MoneyTreeRewards C_MoneyTreeRewardsClass = new C_MoneyTreeRewards();
					C_MoneyTreeRewardsClass.Build();
				
					_parent._parent.NowShowWindowList.Add( C_MoneyTreeRewardsClass );
					C_MoneyTreeRewardsClass.Modeler.getFileContent(_parent._parent.BattleData);
				}
				else{
					C_FightLose C_FightLoseClass = new C_FightLose();
					C_FightLoseClass.Build();
					
					_parent._parent.NowShowWindowList.Add( C_FightLoseClass );
					C_FightLoseClass.Modeler.getFileContent(_parent._parent.BattleData);
				}
			}
			else 
			if( NowCode.Equals("11-6") )
			{
				C_CheckPvPLost C_FightLoseClass = new C_CheckPvPLost();
				C_FightLoseClass.Build();
				
				_parent._parent.NowShowWindowList.Add( C_FightLoseClass );
				C_FightLoseClass.Modeler.getFileContent(_parent._parent.BattleData);
			}//镇魔台
			else 
			if( NowCode.Equals("29-2") || NowCode.Equals("29-9") )
			{
				M_OccupyFightLost model_input = ( _parent._root.MVCManagerInc.get_model("C_OccupyFightLost") ) as M_OccupyFightLost;
				if(model_input == null){
					C_OccupyFightLost C_PvpWinClass = new C_OccupyFightLost();
					_parent._root.MVCManagerInc.add_control("C_OccupyFightLost", C_PvpWinClass);
					C_PvpWinClass.Modeler.getFileContent(_parent._parent.BattleData);
				}else{
					model_input.Controler.show();
				}
			}//领土与联盟战战报
			else 
			if( NowCode.Equals("29-4")){
				C_GrabFightLost C_GrabFightWinClass = new C_GrabFightLost();
				C_GrabFightWinClass.Build();
				
				_parent._parent.NowShowWindowList.Add( C_GrabFightWinClass );
				C_GrabFightWinClass.Modeler.getFileContent(_parent._parent.BattleData);
			}//抢粮草
			else 
			if(NowCode.Equals("34-7") || NowCode.Equals("34-2")){
				C_PkFightResult C_PkFightResultClass = new C_PkFightResult();
				C_PkFightResultClass.Build();
				
				_parent._parent.NowShowWindowList.Add( C_PkFightResultClass );
				C_PkFightResultClass.Modeler.getFileContent(_parent._parent.BattleData);
				
			}//PK擂台(跨服pvp)
			else{
				C_FightLose C_FightLoseClass = new C_FightLose();
				C_FightLoseClass.Build();
				
				_parent._parent.NowShowWindowList.Add( C_FightLoseClass );
				C_FightLoseClass.Modeler.getFileContent(_parent._parent.BattleData);
			}
			
			_parent.stack_pop_num(2);
			break;
		}
		
		// Runs after either case, even for an unknown sub-command. change_speed(1) matches none of
		// the three icon speeds, so the speed icon stays as it was and only Time.timeScale is set
		// to 1.
		_parent._parent.change_speed(1);
	}
}

/// <summary>
/// Handles "sound add &lt;name&gt;", "sound play" and "sound delay &lt;seconds&gt;". play and delay
/// act on NowSound, which is the sound made by the latest add, so an add has to come first.
/// </summary>
public class FightParseState_sound : FightParseStateBase
{
	private string _com;
	
	public override void run()
	{
		_com = _parent.get_next_word_cmd();
		command();
		_parent.stack_push("nil");
	}
	private void command()
	{
		M_FightSound model_sound = _parent._parent.NowSound;
		switch( _com )
		{
		case "add":
		{
			// The new sound goes into FightSoundList so that clear_sences can destroy its
			// GameObject. It also becomes NowSound for the play and delay words that follow.
			C_FightSound C_FightSoundClass = new C_FightSound();
			C_FightSoundClass.Build();
			
			M_FightSound M_FightSoundClass = C_FightSoundClass.Modeler;
			_parent._parent.FightSoundList.Add( M_FightSoundClass );
			M_FightSoundClass.MusicName = _parent.get_next_word();
			
			_parent._parent.NowSound = M_FightSoundClass;			
			M_FightSoundClass.NormalLayer = _parent._parent.Viewer.ContentMc;
			// Three words were pushed: "sound", "add" and the name. If the name was missing (";"
			// reached), only two are there and stack_pop_num removes just those.
			_parent.stack_pop_num(3);
		}	
			break;
		case "play":
			model_sound.run();
			_parent.stack_pop_num(2);
			break;
		case "delay":
			model_sound.DelayTime = float.Parse( _parent.get_next_word() );			
			_parent.stack_pop_num(3);
			break;
		}
	}
}

/// <summary>
/// Handles "top_banner round &lt;text&gt;" and "top_banner drop_card" by forwarding to TopBanner,
/// which M_Battle.init_top_banner assigns.
/// </summary>
public class FightParseState_top_banner : FightParseStateBase
{
	private string _com;
	
	public override void run()
	{
		_com = _parent.get_next_word_cmd();
		command();
		_parent.stack_push("nil");
	}
	private void command()
	{
		M_FightMap model_map = _parent._parent.NowBackGround;
		switch( _com )
		{
		case "round":
			_parent._parent.TopBanner.round_text( _parent.get_next_word() );
			_parent.stack_pop_num(3);
			break;
		case "drop_card":
			_parent._parent.TopBanner.drop_card();
			_parent.stack_pop_num(2);
			break;
		}
	}
}

public class FightParseState_wait : FightParseStateBase
{
	private float _sec;
	
	public override void run()
	{
		// The seconds go to WaitForSeconds, which counts scaled time, so the real pause depends on
		// battle speed. For example, "wait 2" at Time.timeScale 4 lasts half a real second.
		_sec = float.Parse(_parent.get_next_word());
		command();
		_parent.stack_pop_num(2);
		_parent.stack_push("nil");
	}
	private void command()
	{
		// The hold is set before the timer starts. The word loop in next() stops after this
		// command, and the remaining words wait for next().
		_parent.no_next();
		_parent._parent.wait_second(_sec);
	}
	
	/// <summary>
	/// Called by M_Battle.wait_second_yield through SM, which run_word pointed at this state.
	/// next() restarts the word loop at the word after the argument.
	/// </summary>
	public override void on_wait_second_callback ()
	{
		_parent.next();
	}
}

/// <summary>
/// The battle script (DTS) interpreter. It reads the lexer's words in order: ";" ends a statement
/// and clears the stack; any other word is a command, run by its FightParseState_&lt;word&gt; state
/// or, for add, animation, delete_after, button, camera and skip_fight_end, here. Every word read
/// is pushed on the stack; a command pops the words it read and pushes "nil". Words that are no
/// command (such as the text after "log") are passed over one by one. A command that calls
/// no_next holds the script until someone calls next().
/// </summary>
public class FightParse
{
	public MainCore _root;
	public M_Battle _parent;
	// Set by the skip button: the words up to "skip_fight_end" are passed over unplayed.
	public bool IsSkipping;
	
	private System.Collections.Generic.List<string> _words = new System.Collections.Generic.List<string>();
	/// <summary>
	/// Index of the next word to read. run_word and get_next_word both advance it, so arguments
	/// read by a command are never run as commands.
	/// </summary>
	private int _index;
	private System.Collections.Generic.List<string> _stack = new System.Collections.Generic.List<string>();
	/// <summary>
	/// _wait is the hold set by no_next. _running marks that the loop in next() is already on the
	/// call stack, so a nested next() does not start a second loop.
	/// </summary>
	private bool _wait;
	private bool _running;
	/// <summary>
	/// Maps each command word to its state type. states() builds it once, and every FightParse
	/// shares it.
	/// </summary>
	private static System.Collections.Generic.Dictionary<string, System.Type> _states;
	
	public virtual void std_in( FightLexer _lexer )
	{
		_words = _lexer.Words;
		_index = 0;
		next();
	}
	
	public virtual void next()
	{
		_wait = false;
		// A next() from inside a running command only clears the hold; the running loop goes on.
		if( _running ) return;
		_running = true;
		try
		{
			while( !_wait && _index < _words.Count )
			{
				// _index moves before the word runs, so a command's get_next_word calls start at
				// its first argument.
				run_word( _words[_index++] );
			}
		}
		finally
		{
			_running = false;
		}
	}
	
	public virtual void no_next()
	{
		_wait = true;
	}
	
	// The next word of the statement, or "" at its ";" (which is left for the interpreter).
	public virtual string get_next_word()
	{
		// When no word is consumed nothing is pushed, so a command missing an argument has one
		// word fewer on the stack.
		if( _index >= _words.Count || _words[_index] == ";" ) return string.Empty;
		string _w = _words[_index++];
		stack_push( _w );
		return _w;
	}
	
	public virtual string get_next_word_cmd()
	{
		return get_next_word();
	}
	
	public virtual void stack_push( string _s )
	{
		_stack.Add( _s );
	}
	
	public virtual void stack_pop_num( int _num )
	{
		// Clamped to the stack size: popping 3 from a two-word stack empties it instead of
		// throwing.
		int n = System.Math.Min( _num, _stack.Count );
		_stack.RemoveRange( _stack.Count - n, n );
	}
	
	private void run_word( string _word )
	{
		// While skipping, every word including ";" is dropped before it reaches the stack, until
		// skip_fight_end arrives. Without that word the rest of the script is dropped. A hold
		// already set stays in place until its callback calls next().
		if( IsSkipping && _word != "skip_fight_end" ) return;
		if( _word == ";" )
		{
			_stack.Clear();
			return;
		}
		// _at marks where this command's words begin, so a built-in command can be trimmed back
		// exactly, however many arguments it read.
		int _at = _stack.Count;
		stack_push( _word );
		System.Type _type;
		// States are looked up first. A word with no FightParseState_ class falls through to the
		// switch below.
		if( states().TryGetValue( _word, out _type ) )
		{
			FightParseStateBase _sm = System.Activator.CreateInstance( _type ) as FightParseStateBase;
			_sm._parent = this;
			// M_Battle sends wait callbacks and "event_in" events to SM, so it is pointed at the
			// latest state this parser ran. States pop their own words and push "nil", hence the
			// early return.
			_parent.SM = _sm;
			_sm.run();
			return;
		}
		switch( _word )
		{
		case "add":
			C_FightCard _card = new C_FightCard();
			_card.Build();
			// The card's model gets the battle as its parent and becomes NowCard, which later
			// "animation" and "delete_after" words act on.
			_card.Modeler._parent = _parent;
			_parent.set_now_card( _card.Modeler );
			break;
		case "animation":
			_parent.NowCard.play_animation( get_next_word() );
			break;
		case "delete_after":
			// NowCard is read now and passed into the coroutine, so a later "add" does not change
			// which card is removed. The delay counts scaled time, like wait.
			_parent.StartCoroutine( delete_after( _parent.NowCard, float.Parse( get_next_word() ) ) );
			break;
		case "button":
			switch( get_next_word_cmd() )
			{
			case "show_speed": _parent.show_speedup_bt(); break;
			case "hide_speed": _parent.hide_speedup_bt(); break;
			case "show_skip": _parent.show_skipfight_bt(); break;
			case "hide_skip": _parent.hide_skipfight_bt(); break;
			}
			break;
		case "camera":
			if( get_next_word_cmd() == "animation" ) _parent.play_camera_animation( get_next_word() );
			break;
		case "skip_fight_end":
			IsSkipping = false;
			break;
		}
		// Removes the command and every argument it read, then leaves "nil" as the result. From an
		// empty stack, "button show_skip" goes from [button, show_skip] to [nil].
		_stack.RemoveRange( _at, _stack.Count - _at );
		stack_push( "nil" );
	}
	
	private System.Collections.IEnumerator delete_after( M_FightCard _card, float _sec )
	{
		yield return new WaitForSeconds( _sec );
		_parent.CardList.Remove( _card );
		_card.Controler.Destroy();
	}
	
	private static System.Collections.Generic.Dictionary<string, System.Type> states()
	{
		if( _states == null )
		{
			_states = new System.Collections.Generic.Dictionary<string, System.Type>();
			foreach( System.Type t in typeof(FightParse).Assembly.GetTypes() )
			{
				// "FightParseState_" is 16 characters long, so FightParseState_wait is stored
				// under "wait". Every type in the assembly with that prefix becomes a command.
				if( t.Name.StartsWith( "FightParseState_" ) ) _states[t.Name.Substring( 16 )] = t;
			}
		}
		return _states;
	}
}
