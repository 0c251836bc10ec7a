/*
 * Drives the weekend shop. init hooks the buttons and sends a request with code 38-8. Every answer
 * to that code comes back through Php_38_8, which reads the status and tag. When status is
 * "false", the handler builds a display-only list and a countdown. When status is "true", it
 * builds, updates or rebuilds the purchase rows. The purchase rows live in itemList in server
 * order, so a later reply can update them by index. TimerCount ticks once a second and writes the
 * countdown into whichever label belongs to the current status.
 */
using System.Collections;
using UnityEngine;
using SimpleJSON;

public class M_WeekenShop : ModelBase {
  public V_WeekenShop Viewer;
  public C_WeekenShop Controler;
  
  /// <summary>
  /// Counter loaded from remaintime and lowered by one on each once-a-second TimerCount tick. The
  /// timer stops when it reaches 0.
  /// </summary>
  private int coolTime;
  /// <summary>
  /// Raw server string. "true" selects the open panel and the CoolTime2 label; "false" selects the
  /// not-open panel and the CoolTime1 label.
  /// </summary>
  private string status;
  /// <summary>
  /// Chooses how a reply is applied. 1 builds both lists and starts the timer, 2 updates the
  /// purchase limits and shows the reward panel, and 3 rebuilds the purchase list. Any other value
  /// only refreshes the labels and panels.
  /// </summary>
  private int tag;
  /// <summary>
  /// Holds C_WeekenShopBuyItem controllers in the same order as the server's weekendshoplist. The
  /// tag 2 update pairs itemList[i] with listJson[i].
  /// </summary>
  private ArrayList itemList = new ArrayList();
  
  /// <summary>
  /// The Php_38_8 handler is registered before sendPhpMessage, so the reply to the opening request
  /// has a receiver.
  /// </summary>
  public void init() {
    EventCenter.instance ().asyn_add (this, "Php_38_8");
    Viewer.PreviewBtn.onClick.Add (new EventDelegate (this, "open_preview", new EventData (this, null)));
    Viewer.PreviewPanelCloseBtn.onClick.Add (new EventDelegate (this, "close_preview", new EventData (this, null)));
    Viewer.RefreshBtn.onClick.Add (new EventDelegate (this, "refresh_click", new EventData (this, null)));
    Viewer.RewardCloseBtn.onClick.Add (new EventDelegate (this, "close_reward", new EventData (this, null)));
    Viewer.RewardConfirmBtn.onClick.Add (new EventDelegate (this, "close_reward", new EventData (this, null)));
    sendPhpMessage ();
  }
  
  /// <summary>
  /// Opening request: code 38-8 with type "1". Refresh sends type "3" and a purchase sends type
  /// "2"; all three share this code and this reply handler.
  /// </summary>
  private void sendPhpMessage()
  {
    JSONNode jsNodes = new JSONClass ();
    jsNodes ["code"] = "38-8";
    jsNodes ["data"] ["type"] = "1";
    _root.NetProxyInc.send_to_socket_php (jsNodes, true);
  }
  
  /// <summary>
  /// int.Parse throws if tag or remaintime is missing or not numeric, and the panels are then left
  /// untouched.
  /// </summary>
  private void Php_38_8(EventData e)
  {
    JSONNode jsonData = new JSONClass ();
    JSONArray listJson = new JSONArray ();
    jsonData = e.Data as JSONNode;
    listJson = jsonData ["content"] ["weekendshoplist"] as JSONArray;
    
    tag = int.Parse (jsonData ["content"] ["tag"]);
    status = jsonData ["content"] ["status"];
    coolTime = int.Parse (jsonData ["content"] ["remaintime"]);
    
    // The three labels are copied as the raw strings the server sent.
    if (status == "true") {
      //time
      Viewer.ChangeTimes.text = jsonData ["content"] ["residue"];
      Viewer.RefreshTimes.text = jsonData ["content"] ["itemcounts"];
      Viewer.JadesoulCount.text = jsonData ["content"] ["purse"] ["jadesoul"];
      
      switch (tag) {
        case 1:
          // A delay of 0 makes the first tick run at once, then one tick follows every 1 second.
          this.InvokeRepeating ("TimerCount", 0.0f, 1.0f);
          // The purchase list and the preview list are both built from the same array.
          setBuyItemList (listJson);
          setPreviewItemList (listJson);
          break;
        case 2:
          // Row i takes its new limit from listJson[i]["max"]. For example, row 2 reads
          // listJson[2]. refreshMax greys the row when that value is 0.
          for (int i = 0; i < itemList.Count; i++) {
            C_WeekenShopBuyItem ciCtrl = itemList [i] as C_WeekenShopBuyItem;
            JSONNode recData = listJson [i];
            int max = int.Parse (recData ["max"]);
            ciCtrl.Modeler.refreshMax (max);
          }
          Viewer.RewardPanel.SetActive (true);
          break;
        case 3:
          // The old rows are destroyed and detached first, so Grid2 holds only the new list and
          // itemList does not keep stale controllers.
          destroyItemList ();
          setBuyItemList (listJson);
          break;
      }
      // Runs for every tag on the open branch and swaps the two panels.
      Viewer.HasOpenPanel.SetActive (true);
      Viewer.NotOpenPanel.SetActive (false);
    } else {
      // On the not-open branch the items are shown as display-only rows in Grid1, and the
      // countdown goes to CoolTime1.
      setItemList (listJson);
      Viewer.HasOpenPanel.SetActive (false);
      Viewer.NotOpenPanel.SetActive (true);
      this.InvokeRepeating ("TimerCount", 0.0f, 1.0f);
    }
  }
  
  private void open_preview()
  {
    Viewer.PreviewPanel.SetActive (true);
  }
  
  private void close_preview()
  {
    Viewer.PreviewPanel.SetActive (false);
  }
  
  /// <summary>
  /// Asks the server to refresh the shop. The answer is handled by Php_38_8 like every other 38-8
  /// reply.
  /// </summary>
  private void refresh_click()
  {
    JSONNode jsNodes = new JSONClass ();
    jsNodes ["code"] = "38-8";
    jsNodes ["data"] ["type"] = "3";
    _root.NetProxyInc.send_to_socket_php (jsNodes, true);
  }
  
  /// <summary>
  /// Builds one display-only row per array entry in the not-open grid, then lays the grid out once.
  /// </summary>
  private void setItemList(JSONArray _jsonArray)
  {
    for (int i = 0; i < _jsonArray.Count; i++) {
      Transform itemTrans = Instantiate (Viewer.Item1) as Transform;
      itemTrans.parent = Viewer.Grid1.transform;
      // Assigning parent keeps the row's world scale, so localScale is reset to one to give it the
      // grid's scale.
      itemTrans.localScale = Vector3.one;
      
      C_WeekenShopItem csCtrl = new C_WeekenShopItem ();
      // The controller is registered with the MVC manager before Build, under a shared name for
      // all rows.
      _root.MVCManagerInc.add_control ("C_WeekenShopItem", csCtrl);
      csCtrl.Build (itemTrans.gameObject, this.transform);
      
      JSONNode jsonData = new JSONClass ();
      jsonData = _jsonArray[i];
      string id = jsonData["id"];
      string count = jsonData["count"];
      
      csCtrl.Modeler.setItemInfo (id, count);
    }
    
    // Reposition lays out every child once all rows exist; ResetPosition moves the scroll view
    // back to its start.
    Viewer.Grid1.Reposition ();
    Viewer.ScrollView1.ResetPosition ();
  }
  
  /// <summary>
  /// Builds the purchase rows in Grid2. Each row receives its array position as a string, which it
  /// sends back when bought; for example, the third row gets "2". Each controller is appended to
  /// itemList.
  /// </summary>
  private void setBuyItemList(JSONArray _jsonArray)
  {
    for (int i = 0; i < _jsonArray.Count; i++) {
      Transform itemTrans = Instantiate (Viewer.Item2) as Transform;
      itemTrans.parent = Viewer.Grid2.transform;
      itemTrans.localScale = Vector3.one;
      
      C_WeekenShopBuyItem csCtrl = new C_WeekenShopBuyItem ();
      _root.MVCManagerInc.add_control ("C_WeekenShopBuyItem", csCtrl);
      csCtrl.Build (itemTrans.gameObject, this.transform);
      
      JSONNode jsonData = new JSONClass ();
      jsonData = _jsonArray[i];
      string id = jsonData["id"];
      string max = jsonData["max"];
      string needCost = jsonData["needcost"];
      string type = jsonData["resourcetype"];
      string count = jsonData["count"];
      string index = i.ToString();
      
      csCtrl.Modeler.setItemInfo (id, needCost, max, type, count, index);
      itemList.Add(csCtrl);
    }
    
    Viewer.Grid2.Reposition ();
    Viewer.ScrollView2.ResetPosition ();
  }
  
  /// <summary>
  /// Same construction as setItemList, but the rows go into the preview popup's grid.
  /// </summary>
  private void setPreviewItemList(JSONArray _jsonArray)
  {
    for (int i = 0; i < _jsonArray.Count; i++) {
      Transform itemTrans = Instantiate (Viewer.Item1) as Transform;
      itemTrans.parent = Viewer.PreviewGrid.transform;
      itemTrans.localScale = Vector3.one;
      
      C_WeekenShopItem csCtrl = new C_WeekenShopItem ();
      _root.MVCManagerInc.add_control ("C_WeekenShopItem", csCtrl);
      csCtrl.Build (itemTrans.gameObject, this.transform);
      
      JSONNode jsonData = new JSONClass ();
      jsonData = _jsonArray[i];
      string id = jsonData["id"];
      string count = jsonData["count"];
      
      csCtrl.Modeler.setItemInfo (id, count);
    }
    
    Viewer.PreviewGrid.Reposition ();
    Viewer.PreviewScrollView.ResetPosition ();
  }
  
  /// <summary>
  /// Example with coolTime 3: the label shows 3, 2 and 1 on the first three ticks, and the fourth
  /// tick finds 0 and stops. CancelInvoke with no arguments stops every Invoke on this component.
  /// </summary>
  private void TimerCount()
  {
    if (coolTime <= 0) {
      CancelInvoke ();
    } else {
      if (status == "false") {
        Viewer.CoolTime1.text = StringUtil.getFormatTime (coolTime);
      } else {
        Viewer.CoolTime2.text = StringUtil.getFormatTime (coolTime);
      }
      coolTime --;
    }
  }
  
  /// <summary>
  /// Destroys each purchase-row controller, empties itemList and detaches Grid2's children, so the
  /// next Reposition does not lay out the old row objects.
  /// </summary>
  private void destroyItemList()
  {
    if (itemList != null) {
      for (int i = 0; i < itemList.Count; i++) {
        C_WeekenShopBuyItem ciCtrl = itemList[i] as C_WeekenShopBuyItem;
        ciCtrl.Destroy ();
      }
      itemList.Clear ();
      Viewer.Grid2.transform.DetachChildren ();
    }
  }
  
  /// <summary>
  /// Called by name through MVCManagerInc.send when a purchase button is clicked. It fills the
  /// reward popup at click time, and the popup is made visible when a tag 2 reply arrives.
  /// </summary>
  public void setRewardInfo(JSONNode _jsonData)
  {
    Viewer.RewardName.text = _jsonData ["name"];
    Viewer.RewardIntro.text = _jsonData ["intro"];
    Viewer.RewardIcon.spriteName = _jsonData ["icon"];
    // The count is shown after the localized text for code 10142.
    Viewer.RewardCount.text = _root.getLanguageByCode(10142) + _jsonData ["count"];
  }
  
  /// <summary>
  /// The close button and the confirm button both use this handler.
  /// </summary>
  private void close_reward()
  {
    Viewer.RewardPanel.SetActive (false);
  }
}
