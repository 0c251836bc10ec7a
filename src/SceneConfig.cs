/*
 * Lazy singleton that holds scene-wide state. It loads resources and tracks which owner tags use
 * each texture, so that assets can be unloaded per owner. It counts requests for a shared loading
 * overlay and stacks system-tip popups at rising depths. It checks feature unlocks and guide
 * chains against SQLite tables, and keeps the data version in PlayerPrefs. _root, NGUIRoot, Model,
 * LoadingMc, SystemTipsMc and MainAudio must be set before the methods that use them are called.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class SceneConfig {
	public int isHasVIPGift = 1;
	public int[] activityIds = {8,20,1,9,26,11,27,5,35};

	public static SceneConfig ins;

	public Transform Model;
	public Transform NGUIRoot;

	public Transform LoadingMc;
	public Transform SystemTipsMc;

	public MainCore _root;

	public float fightSpeed;
	public int Mute;

	public int isFirstFightLost;
	public int isFirstGoToArena;

	ArrayList systemTipsDepths;

	Loading loadingObj;

	/// <summary>
	/// textureObjList maps a resource path to its loaded asset, and tagList maps the same path to
	/// the owner tags that requested it. An asset is unloaded once its tag list becomes empty.
	/// </summary>
	Dictionary<string, UnityEngine.Object> textureObjList = new Dictionary<string, UnityEngine.Object> ();
	Dictionary<string, List<string>> tagList = new Dictionary<string, List<string>> ();
	List<int> loadingQueue;

	public SceneConfig() {
		
		loadingQueue = new List<int> ();

		fightSpeed = 3.0f;

		// The settings are stored as floats, and only exactly 1.0 counts as on; a missing key
		// defaults to on.
		PlayMusic = PlayerPrefs.GetFloat ("BgSound", 1.0f) == 1.0f ? true : false;
		PlaySoundEffect = PlayerPrefs.GetFloat ("Sound", 1.0f) == 1.0f ? true : false;

		systemTipsDepths = new ArrayList ();
		// This list acts as a stack of panel depths. The base entry 20 is never removed, because
		// onPopupFinished always removes index 1.
		systemTipsDepths.Add (20);
		
	}
	
	public static SceneConfig instance () {
		
		if(ins == null)
		{
			ins = new SceneConfig();
		}

		return ins;
	}

	public virtual GameObject Load (string _Name)
	{
		GameObject result = Resources.Load(_Name) as GameObject;
		// When a prefab is missing, a fixed effect prefab is returned instead of null.
		if (result == null) {
			result = Resources.Load("Fx/dajizhong") as GameObject;
		}
		return result;
	}

	public virtual Texture2D LoadTexture (string _Name, string _model)
	{
		var texture2d = Resources.Load<Texture2D>(_Name);

		add_pool (_Name, _model, texture2d);
        
		return texture2d;
	}

	/// <summary>
	/// Both loads use the same path. The untyped asset goes into the pool and is released later,
	/// while the returned Sprite comes from a separate typed load.
	/// </summary>
	public virtual Sprite LoadSprite (string _Name, string _model)
	{
		var asset = Resources.Load<UnityEngine.Object>(_Name);

		add_pool (_Name, _model, asset);

		return Resources.Load<Sprite>(_Name);
	}


	/// <summary>
	/// Registers _model as an owner of _Name. Repeating the same tag changes nothing, while a new
	/// tag is appended and the stored asset is replaced. For example, ("a","X") followed by
	/// ("a","Y") leaves the tags [X,Y].
	/// </summary>
	private void add_pool (string _Name, string _model, UnityEngine.Object _obj)
	{
		List<string> tag_lists;
		
		if (!tagList.ContainsKey (_Name)) {
			tag_lists = new List<string>();
			tag_lists.Add (_model);
			tagList [_Name] = tag_lists;

			textureObjList[_Name] = _obj;
		} else {
			tag_lists = tagList[_Name];
			if (!tag_lists.Contains (_model)) {
				tag_lists.Add (_model);
				textureObjList[_Name] = _obj;
				tagList [_Name] = tag_lists;
			}
		}
	}

	/// <summary>
	/// Removes the tag from every path, then unloads and drops the asset of any path left with no
	/// tags. The empty tag lists themselves remain in tagList. For example, with the tags [X,Y],
	/// releasing X keeps the asset, and releasing Y then unloads it.
	/// </summary>
	public void ReleaseTexture (string _model)
	{
		int count = tagList.Count;

		List<string> tag_lists;
		
		foreach (KeyValuePair<string, List<string>> kv in tagList) {
			
			tag_lists = kv.Value;
			
			if (tag_lists.Contains (_model)) {
				tag_lists.Remove (_model);
			}
			
			if (tag_lists.Count == 0) {
				
				string _name = kv.Key;
				
				if (textureObjList.ContainsKey (_name)) {
					
					var object_asset = textureObjList [_name];
					
					textureObjList.Remove (_name);
					
					Resources.UnloadAsset (object_asset);
				}
			}
				
		}
	}


	public virtual AudioClip LoadAudioClip(string _Name)
	{
		return Resources.Load(_Name, typeof(AudioClip)) as AudioClip;
	}

	public virtual GameObject BuildScriptObject (Type _ModelType)
	{
		
		GameObject GameObj  = new GameObject(_ModelType.FullName);
		
		GameObj.AddComponent(_ModelType);
		
		GameObj.transform.parent = this.Model;
		
		return GameObj;
	}


	/// <summary>
	/// Each call pushes one entry, even when isShow is false, so every call needs a matching
	/// hide_loading. The overlay is created on the first show. After that it is re-shown only when
	/// this is the only pending request.
	/// </summary>
	public virtual void show_loading (bool isShow = true)
	{
		loadingQueue.Add (0);

		if (isShow) {
			if (loadingObj == null) {
				var loading_trans = GameObject.Instantiate (LoadingMc) as Transform;
                		loading_trans.parent = NGUIRoot;
				loading_trans.localScale = Vector3.one;
				loading_trans.localPosition = Vector3.zero;
				loadingObj = loading_trans.GetComponent<Loading> ();
			} else {
				if (loadingQueue.Count <= 1) {
					loadingObj.show_loading ();
				}
			}
		}
	}

	public virtual void hide_loading ()
	{
		// Pops one entry and hides the overlay only when no requests remain. On an empty list
		// Remove does nothing, but the overlay is still hidden.
		loadingQueue.Remove (0);

		if (loadingQueue.Count == 0) {
			if (loadingObj != null) {
				loadingObj.hide_loading ();
			}
		}
	}

	/// <summary>
	/// Drops all pending counts without hiding the overlay.
	/// </summary>
	public void cleanLoadingQueue ()
	{
		loadingQueue.Clear ();
	}

	
	public bool PlayMusic  { get ; set; }
	public bool PlaySoundEffect { get ; set; }

	public AudioSource MainAudio;
	public AudioClip ButtonClickAudio;

	public void PlayMainAudio()
	{
		// Music starts only when enabled, but StopMainAudio always stops it.
		if (PlayMusic) {
			MainAudio.Play();
		}
	}
	
	public void StopMainAudio()
	{
		MainAudio.Stop();
	}

	public void show_systemTips (string tips)
	{
		// A new tip takes the top depth and pushes depth+1, so the next tip draws above it. For
		// example, the first tip uses 20 and the stack becomes [20,21]; the second uses 21 and the
		// stack becomes [20,21,22].
		int depth = (int)systemTipsDepths[systemTipsDepths.Count - 1];
		
		var system_tips_trans = GameObject.Instantiate (SystemTipsMc) as Transform;
        system_tips_trans.parent = NGUIRoot;
		system_tips_trans.localPosition = new Vector3 (0, 0, 0);
		system_tips_trans.localScale = new Vector3 (1, 1, 1);

		var system_tips = system_tips_trans.GetComponent ("SystemTips") as SystemTips;
		system_tips.panel.depth = depth;
		system_tips.panel.Refresh ();
		systemTipsDepths.Add (depth + 1);

		system_tips.SetText (tips);

		// Each finished tween removes index 1. From [20,21,22] one finish leaves [20,22], so the
		// next tip gets 22.
		EventDelegate.Add (system_tips.tween.onFinished, new EventDelegate.Callback (onPopupFinished));
	}
	
	public void show_heropropertychange (string tips)
	{
		_root.show_heropropertychange (tips);
	}

	public void onPopupFinished ()
	{
		systemTipsDepths.RemoveAt (1);
	}

	/// <summary>
	/// 检测系统是否开启
	/// </summary>
	/// <returns>The system open.</returns>
	/// <param name="system_id">System_id.</param>
	public bool checkSystemOpen (SystemType system_id, bool showTips = true)
	{
		// The system is open when the user's level is at least the row's needlevel. If no row
		// matches, it returns false with no tip. For example, needlevel 10 with level 8 is closed,
		// and the tip text has "xx" replaced by "10".
		bool isOpen = false;

		var sql = "SELECT * FROM sg_switch WHERE id = " + (int)system_id;

		var sq = new SQLiteQuery (_root.ConnDBInc.DB, sql);

		if (sq.Step()) {
			int need_level = sq.GetInteger("needlevel");
			int my_level = _root.UserInfo["level"].AsInt;

			if (my_level >= need_level) {
				isOpen = true;
			}else{
				if(showTips) {
					string tips = sq.GetString("unlockneed").Replace("xx",need_level.ToString());
					show_systemTips (tips);
				}
			}
		}

		sq.Release ();
		sq = null;

		return isOpen;
	}

	/// <summary>
	/// Works like the enum overload, but a non-numeric id parses to 0 and queries id 0.
	/// </summary>
	public bool checkSystemOpen (string system_id, bool showTips = true)
	{
		bool isOpen = false;

		int id_value;
		int.TryParse (system_id, out id_value);

		var sql = "SELECT * FROM sg_switch WHERE id = " + id_value;

		var sq = new SQLiteQuery (_root.ConnDBInc.DB, sql);
		
		if (sq.Step()) {

			int need_level = sq.GetInteger("needlevel");
			int my_level = _root.UserInfo["level"].AsInt;
			
			if (my_level >= need_level) {
				isOpen = true;
			}else{
				if(showTips) {
					string tips = sq.GetString("unlockneed").Replace("xx",need_level.ToString());
					show_systemTips (tips);
				}
			}
		}

		sq.Release ();
		sq = null;
		
		return isOpen;
	}
	
	JSONNode newSystemNode;
	/// <summary>
	/// 检测新系统
	/// </summary>
	/// <param name="nowlevel">Nowlevel.</param>
	/// <param name="lastlevel">Lastlevel.</param>
	public void checkNewSystem (int nowlevel,int lastlevel)
	{
		// Clears any pending notice, then scans rows from the highest needlevel down. It keeps the
		// first row with show 1 whose needlevel is above lastlevel and at most nowlevel. For
		// example, going from 9 to 12, rows 10, 11 and 12 qualify and 12 is kept.
		newSystemNode = null;

		var sql = "SELECT * FROM sg_switch ORDER BY needlevel DESC";

		var sq = new SQLiteQuery (_root.ConnDBInc.DB, sql);

		int needlevel;
		int isshow;

		while (sq.Step ()) {
		    needlevel = sq.GetInteger ("needlevel");
			isshow = sq.GetInteger ("show");
			if(nowlevel >= needlevel && lastlevel < needlevel && isshow == 1) {
				newSystemNode = sq.GetOneData();
				break;
			}
		}

		sq.Release ();
		sq = null;
	}
	
	public void checkShowNewSystem ()
	{
		// The notice is shown only while no "C_Battle" model is registered; otherwise it stays
		// pending for a later call.
		if (newSystemNode != null) {
			if (_root.MVCManagerInc.get_model ("C_Battle") == null) {
				var conCTR = new C_NewSystem ();
				_root.MVCManagerInc.add_control ("C_NewSystem", conCTR);
				conCTR.Modeler.setInfo (newSystemNode);
				newSystemNode = null;
			}
		}
	}

	public bool checkNew ()
	{
		return newSystemNode != null;
	}


	C_Guide guide;
	/// <summary>
	/// 检测新手引导
	/// </summary>
	/// <param name="id">system_id</param>
	public void checkGuide (SystemType id)
	{

		// The first sg_guide row for the main id starts the guide. The guide controller is built
		// once and reused. Later rows are queued through setGuideList before the starting row is
		// set.
		var sql = "SELECT * FROM sg_guide WHERE mainid = " + (int)id;
		
		var sq = new SQLiteQuery (_root.ConnDBInc.DB, sql);
		
		if (sq.Step ()) {
			int guideid = sq.GetInteger("id");

			if(guide == null) {
				guide = new C_Guide ();
				guide.Build ();
			}

			setGuideList (guideid + 1);
			guide.Modeler.setInfo (sq.GetOneData());
		}

		sq.Release ();
		sq = null;

	}

	public void closeGuide()
	{
		if (guide != null) {
			guide.Destroy();
			guide = null;
		}
	}

	/// <summary>
	/// Passes consecutive rows (id, id+1, and so on) to setNodeList, recursing until a row has
	/// endtag 2 or the id is missing. The recursion depth equals the length of the chain.
	/// </summary>
	void setGuideList (int guideid)
	{
		var sql = "SELECT * FROM sg_guide WHERE id = " + guideid;
		
		var sq = new SQLiteQuery (_root.ConnDBInc.DB, sql);
		
		if (sq.Step ()) {
			int endtag = sq.GetInteger("endtag");
			guide.Modeler.setNodeList (sq.GetOneData());
			if (endtag == 2) {
				sq.Release ();
				return;
			}
			setGuideList (guideid + 1);
		}

		sq.Release ();
		sq = null;

	}

    public int getDataVersion ()
    {
        int ver = 0;
        // The first call seeds the stored version from Config["DataVersion"] and saves it. Later
        // calls return the stored value, which only setDataVersion changes.
        if (PlayerPrefs.HasKey ("LocalDataVersion")) {
            ver = PlayerPrefs.GetInt ("LocalDataVersion");
        } else {
            ver = SceneConfig.instance ()._root.Config ["DataVersion"].AsInt;
            PlayerPrefs.SetInt ("LocalDataVersion", ver);
            PlayerPrefs.Save ();
        }

        return ver;
    }
    
    public void setDataVersion (int ver)
    {
        PlayerPrefs.SetInt ("LocalDataVersion", ver);
        PlayerPrefs.Save ();
    }


}
