/*
 * Shows one display-only weekend shop item. The caller passes an id and a count. The id is looked
 * up in the bag data for the name, icon and combine_id, and clicking the icon opens the hero info
 * panel for that combine_id.
 */
using UnityEngine;
using SimpleJSON;

public class M_WeekenShopItem : ModelBase {
  public C_WeekenShopItem Controler;
  public V_WeekenShopItem Viewer;
  
  private string heroId;
  private string name;
  private string icon;
  private string count;
  
  public void init() {
    Viewer.IconBtn.onClick.Add (new EventDelegate (this, "icon_on_click", new EventData (this, null)));
  }
  
  public void setItemInfo(string _id, string _count)
  {
    count = _count;
    
    // If the id is not found, the name and icon keep their earlier values, which are null the
    // first time, and setItemView still runs.
    JSONNode itemInfo = _root.BagDataInc.getItemInfoById (_id);
    if (itemInfo != null) {
      icon = itemInfo["icon1"].Value;
      name = itemInfo["name"].Value;
      heroId = itemInfo["combine_id"].Value;
    }
    
    setItemView ();
  }
  
  private void setItemView()
  {
    Viewer.Name.text = name;
    Viewer.Count.text = count;
    Viewer.Icon.spriteName = icon;
  }
  
  public void Destroy()
  {
    
  }
  
  private void icon_on_click()
  {
    // The controller is added to the MVC manager before its Modeler is used, so its model exists
    // before SetInfo is called.
    C_HeroInfo infoCtrl = new C_HeroInfo ();
    _root.MVCManagerInc.add_control ("C_HeroInfo", infoCtrl);
    Hero hero = _root.heroService.LoadSampleById(heroId);
    infoCtrl.Modeler.SetInfo(hero, 2);
  }
}
