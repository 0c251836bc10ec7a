/*
 * Drives the game's bottom menu. init binds the six buttons to the click handlers below,
 * subscribes redTipsInfo to the event center and runs it once, so the red dots match current data
 * before any event arrives. The red dots come from the root's RedModeulesInfo JSON and the hero
 * service. Most handlers open a screen from its MVCConfig entry and then send checkNextNode.
 * Destroy removes the subscription that init adds.
 */
using UnityEngine;
using System;
using LitJson;
using SimpleJSON;
public class M_GameMenu : ModelBase {
    //ui prefab
    public V_GameMenu Viewer;//ui
    public C_GameMenu Controler;

    public M_GameMenu() {
    }


    public void init() {
		// Each handler is bound by a string, which must match a method name in this class.
		Viewer.HomeBtn.onClick.Add (new EventDelegate(this,"on_HomeBtn_click",new EventData(this,null)));
		Viewer.BattleArrayBtn.onClick.Add (new EventDelegate(this,"on_BattleArrayBtn_click",new EventData(this,null)));
		Viewer.DuplicateBtn.onClick.Add (new EventDelegate(this,"on_DuplicateBtn_click",new EventData(this,null)));
		Viewer.ActivityBtn.onClick.Add (new EventDelegate(this,"on_ActivityBtn_click",new EventData(this,null)));
		Viewer.ShopBtn.onClick.Add (new EventDelegate(this,"on_ShopBtn_click",new EventData(this,null)));
		Viewer.BagBtn.onClick.Add (new EventDelegate(this,"on_BagBtn_click",new EventData(this,null)));
		EventCenter.instance ().asyn_add (this, "redTipsInfo");
		redTipsInfo (null);
    }

    public void Destroy() {
		EventCenter.instance ().remove (this, "redTipsInfo");
    }

    public void redTipsInfo(EventData e){
		JSONNode temp = _root.RedModeulesInfo;
		bool temp1;
        // A dot changes only when its key is present: props 3 shows BagRed, props 0 hides it, and
        // a missing key leaves it as it was.
        if (temp["props"] != null)
        {
            temp1 =  temp["props"].AsInt > 0;
            Viewer.BagRed.SetActive(temp1);
        }
        if (temp["store"] != null)
        {
            temp1 = temp["store"].AsInt > 0;
            Viewer.ShopRed.SetActive(temp1);
        }
        if (temp["activity"] != null)
        {
            temp1 = temp["activity"].AsInt > 0;
            Viewer.ActivityRed.SetActive(temp1);
        }

        // The squad dot is only updated once the equipment-strength system is open.
        if (SceneConfig.instance().checkSystemOpen(SystemType.EquipStrength, false))
        {
            Viewer.SquadRed.SetActive(_root.heroService.isHasSeniorEquip > 0);
        }
	}

	/// <summary>
	/// Applies the same squad rule as redTipsInfo, but with a count the caller passes in instead of
	/// the hero service value.
	/// </summary>
	public void setSquadRed(int isHasSeniorEquip){
		if (SceneConfig.instance ().checkSystemOpen (SystemType.EquipStrength, false)) {
			Viewer.SquadRed.SetActive (isHasSeniorEquip > 0);
		}
	}

	#region click
	public void on_HomeBtn_click (EventData _ED){
		_root.MVCManagerInc.add_control_json (_root.MVCConfig ["Home"]);
	}
	public void on_BattleArrayBtn_click (EventData _ED){
        if (SceneConfig.instance().checkSystemOpen(SystemType.Squads,true))
        {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["Squad"]);
            EventCenter.instance().asyn_send(this, "checkNextNode", null);
        }
	}
	public void on_DuplicateBtn_click (EventData _ED){
		M_Duplicate temp = _root.MVCManagerInc.get_model ("C_Duplicate") as M_Duplicate;
		if (temp != null) {
			// If a duplicate model exists whose viewer object is not named V_Duplicate, that
			// viewer is destroyed and the tabs are reset to 1 before the screen is added again.
			if (temp.Controler.ViewerGameObj.name != "V_Duplicate") {
				UnityEngine.Object.Destroy (temp.Controler.ViewerGameObj);
				temp.setInitSelectTab (1);
                temp.initTabList(1);
			}
		}
		_root.MVCManagerInc.add_control_json (_root.MVCConfig ["Duplicate"],false);
		EventCenter.instance ().asyn_send (this, "checkNextNode", null);
	}
	public void on_ActivityBtn_click (EventData _ED){
		_root.MVCManagerInc.add_control_json (_root.MVCConfig ["Activity"]);
		EventCenter.instance ().asyn_send (this, "checkNextNode", null);
        // When StoryData is 11, the activity list is scrolled to a fixed offset just after the
        // screen is added.
        if (_root.StoryData == 11) {
            (_root.MVCManagerInc.get_model("C_Activity") as M_Activity).Viewer.ScrollObj.localPosition = new Vector3(0, 390, 0);
        }
	}
	public void on_ShopBtn_click (EventData _ED){
		// The store flag is checked first. When it is off, text code 10071 is shown and nothing
		// opens.
		if (!_root.Modules["store"].AsBool) {
			SceneConfig.instance ().show_systemTips(_root.getLanguageByCode(10071));
			return;
		}
		if (SceneConfig.instance().checkSystemOpen(SystemType.Shop,true))
        {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["Shop"]);
            EventCenter.instance().asyn_send(this, "checkNextNode", null);
			Viewer.ShopRed.SetActive(false);
        }	
	}

	public void on_BagBtn_click (EventData _ED){
		if (!_root.Modules["bag"].AsBool) {
			SceneConfig.instance ().show_systemTips(_root.getLanguageByCode(10071));
			return;
		}
		// bagType is set before the bag screen is added.
		BagParam.bagType = 10;
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Bag"]);
		Viewer.BagRed.SetActive(false);
		// Zeroing props as well as hiding BagRed keeps a later redTipsInfo from showing the dot
		// again.
		_root.RedModeulesInfo ["props"].AsInt = 0;
	}
	#endregion
}
