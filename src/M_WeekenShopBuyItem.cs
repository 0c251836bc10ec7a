/*
 * Shows one purchasable weekend shop row. setItemInfo stores the server fields, looks up the
 * item's name, icon, intro and combine_id in the bag data, and paints the row. Clicking the buy
 * button sends a type 2 request carrying the row's index and passes the item's display data to the
 * shop's reward popup. Clicking the icon opens hero info for the combine_id.
 */
using UnityEngine;
using SimpleJSON;

public class M_WeekenShopBuyItem : ModelBase {
  public C_WeekenShopBuyItem Controler;
  public V_WeekenShopBuyItem Viewer;
  
  private string id;
  private string heroId;
  private string intro;
  private string name;
  private string icon;
  /// <summary>
  /// The number of purchases still allowed. At 0, refreshMax greys the row and disables its buy
  /// button.
  /// </summary>
  private int max;
  private string count;
  private string needCost;
  private string type;
  /// <summary>
  /// The row's position in the server list, kept as a string and sent back as data.index on
  /// purchase.
  /// </summary>
  private string index;
  
  public void init() {
    Viewer.ChangeBtn.onClick.Add (new EventDelegate (this, "change_onClick", new EventData (this, null)));
    Viewer.IconBtn.onClick.Add (new EventDelegate (this, "icon_on_Click", new EventData (this, null)));
  }
  
  public void setItemInfo(string _id, string _needCost, string _max, string _type, string _count, string _index)
  {
    count = _count;
    id = _id;
    // int.Parse throws on a non-numeric max, before querySQL or the view are reached.
    max = int.Parse(_max);
    needCost = _needCost;
    type = _type;
    index = _index;
    
    querySQL ();
    setItemView ();
  }
  
  /// <summary>
  /// When the id is not found in the bag data, the four fields keep their earlier values, which are
  /// null on first use.
  /// </summary>
  private void querySQL()
  {
    JSONNode itemInfo = _root.BagDataInc.getItemInfoById (id);
    if (itemInfo != null) {
      icon = itemInfo["icon1"].Value;
      name = itemInfo["name"].Value;
      intro = itemInfo["intro"].Value;
      heroId = itemInfo["combine_id"].Value;
    }
  }
  
  private void setItemView()
  {
    Viewer.Name.text = name;
    Viewer.NeedCost.text = needCost;
    Viewer.Count.text = count;
    Viewer.Icon.spriteName = icon;
    refreshMax (max);
    // Resource type "4" uses the text for code 10520 and its own icon; every other type uses code
    // 10015 followed by a full-width colon.
    if (type == "4") {
      Viewer.NeedType.text = _root.getLanguageByCode(10520);
      Viewer.NeedTypeIcon.spriteName = "w_0310";
    } else {
      Viewer.NeedType.text = _root.getLanguageByCode(10015) + "：";
      Viewer.NeedTypeIcon.spriteName = "w_0202";
    }
  }
  
  /// <summary>
  /// Only the 0 case changes state, and nothing here re-enables the collider, so a later nonzero
  /// max does not restore the button.
  /// </summary>
  public void refreshMax(int max)
  {
    Viewer.Max.text = _root.getLanguageByCode(10521) + max;
    if (max == 0) {
      Viewer.Gray.ChangeGrey ();
      var btnBoxCollider = Viewer.ChangeBtn.transform.GetComponent<BoxCollider>();
      btnBoxCollider.enabled = false;
    }
  }
  
  /// <summary>
  /// Sends the purchase with this row's index, then pushes name, count, icon and intro to
  /// C_WeekenShop.setRewardInfo so the reward popup is ready.
  /// </summary>
  private void change_onClick()
  {
    JSONNode jsNodes = new JSONClass ();
    jsNodes ["code"] = "38-8";
    jsNodes ["data"] ["type"] = "2";
    jsNodes ["data"] ["index"] = index;
    _root.NetProxyInc.send_to_socket_php (jsNodes, true);
    
    JSONNode infoNode = new JSONClass ();
    infoNode ["name"] = name;
    infoNode ["count"] = count;
    infoNode ["icon"] = icon;
    infoNode ["intro"] = intro;
    
    _root.MVCManagerInc.send ("C_WeekenShop", "setRewardInfo", infoNode);
  }
  
  /// <summary>
  /// Builds a sample hero from this item's combine_id and opens it in a new C_HeroInfo panel with
  /// mode 2.
  /// </summary>
  private void icon_on_Click()
  {
    Hero hero = _root.heroService.LoadSampleById(heroId);
    C_HeroInfo csCtrl = new C_HeroInfo ();
    _root.MVCManagerInc.add_control("C_HeroInfo", csCtrl);
    csCtrl.Modeler.SetInfo(hero, 2);
  }
}
