/*
 * Shows one button in the activity hub strip. init takes the entry's id, tips flag and open level,
 * and chooses a sprite. For ids 31 and 32 the sprite depends on the day value and comes from a
 * second atlas; for other ids it is taken from the hub's icon table by numeric id. A click is
 * checked against the player's level and then reported to C_WonderfulActivity.showActivity.
 * refreshButtonItem switches the row between its selected and clickable states.
 */
using UnityEngine;
using SimpleJSON;

public class M_WonderfulActivityItem : ModelBase {
  public C_WonderfulActivityItem Controler;
  public V_WonderfulActivityItem Viewer;
  
  private Color[] colors = new Color[2];
  private int index;
  private string iconName;
  private string id;
  private int openLevel;
  
  /// <summary>
  /// The index parameter hides the field of the same name, which is why the field is assigned
  /// through this.index.
  /// </summary>
  public void init(JSONNode jsonData, string[] iconNames, int index) {
    id = jsonData["id"].Value;
    string name = jsonData["name"].Value;
    string status = jsonData["status"].Value;
    string isTips = jsonData["tips"].Value;
    openLevel = jsonData["openlevel"].AsInt;
    
    // Day brackets: 0–2 gives the first sprite, 3–4 the second and 5–6 the third. A day above 6
    // matches no bracket and leaves iconName unset.
    if (id == "31") {
      int day = jsonData["day"].AsInt;
      if (0 <= day && day <= 2) {
        iconName = "btn_zhe001";
      } else if (day <= 4) {
        iconName = "btn_zhe002";
      } else if (day <= 6) {
        iconName = "btn_zhe003";
      }
      Viewer.Icon.atlas = Viewer.ActivityAtlas2;
    }
    else if (id == "32") {
      int day = jsonData["day"].AsInt;
      if (0 <= day && day <= 2) {
        iconName = "btn_ban001";
      } else if (day <= 4) {
        iconName = "btn_ban002";
      } else if (day <= 6) {
        iconName = "btn_ban003";
      }
      Viewer.Icon.atlas = Viewer.ActivityAtlas2;
    }
    else
    {
      // The id must be numeric and within the icon table's range (0–33), otherwise int.Parse or
      // the index throws.
      iconName = iconNames[int.Parse(id)];
    }
    
    this.index = index;
    
    // The red dot is only switched on here. Hiding it is done by the hub.
    if (isTips == "true") {
      Viewer.RedDot.SetActive(true);
    }
    
    Viewer.Icon.spriteName = iconName;
    Viewer.Icon.MakePixelPerfect ();
    Viewer.IconBtn.onClick.Add (new EventDelegate (this, "on_click", new EventData (this, null)));
    
    // The row at position 0 starts selected, which matches the hub selecting jsonList[0] by
    // default.
    if (index == 0) {
      refreshButtonItem(id);
    }
  }
  
  /// <summary>
  /// Below openlevel, the click only shows a tip built from the template for code 10561 and sends
  /// nothing.
  /// </summary>
  private void on_click()
  {
    JSONNode currentData = _root.UserInfo;
    int currentLevel = currentData["level"].AsInt;
    if(currentLevel < openLevel)
    {
      SceneConfig.instance().show_systemTips(string.Format(_root.getLanguageByCode(10561),openLevel));
      return;
    }
    
    JSONNode jsonData = new JSONClass ();
    jsonData ["id"] = id;
    jsonData["index"] = (index).ToString();
    _root.MVCManagerInc.send ("C_WonderfulActivity", "showActivity", jsonData);
  }
  
  /// <summary>
  /// The selected row's collider is disabled so it cannot be clicked again, and every other row's
  /// collider is enabled.
  /// </summary>
  public void refreshButtonItem(string _currentId)
  {
    if (_currentId == id) {
      var btnBoxCollider = Viewer.IconBtn.transform.GetComponent<BoxCollider>();
      btnBoxCollider.enabled = false;
      Viewer.SelectedState.SetActive(true);
    } else {
      var btnBoxCollider = Viewer.IconBtn.transform.GetComponent<BoxCollider>();
      btnBoxCollider.enabled = true;
      Viewer.SelectedState.SetActive(false);
    }
  }
}
