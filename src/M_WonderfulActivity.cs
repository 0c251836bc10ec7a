/*
 * Runs the activity hub. init sends a 38-1 request. Php_38_1 keeps only the entries whose status
 * is "true" and builds one button per entry. It then selects either the first entry or the id set
 * earlier by returnActivity. Selecting an id deletes the previous sub-panel, recorded by name in
 * previewStr, and adds the controller for the new id. Each button click comes back through
 * showActivity, which selects that id and updates every button's selected state. jsonList and
 * itemList are filled together, so position i in one matches position i in the other.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class M_WonderfulActivity : ModelBase {
  public V_WonderfulActivity Viewer;
  public C_WonderfulActivity Controler;
  
  /// <summary>
  /// The open activity entries in server order, aligned index for index with itemList.
  /// </summary>
  private List<JSONNode> jsonList = new List<JSONNode>();
  private List<C_WonderfulActivityItem> itemList = new List<C_WonderfulActivityItem>();
  /// <summary>
  /// The MVC name of the sub-panel currently shown; empty means none has been added yet.
  /// </summary>
  private string previewStr = string.Empty;
  /// <summary>
  /// Set by returnActivity; makes the next Php_38_1 reply reselect retrunId instead of the first
  /// entry.
  /// </summary>
  private bool isRetrun;
  private string retrunId;
  /// <summary>
  /// Sprite names indexed by numeric activity id, for example id "7" uses element 7. Entries 11, 14
  /// and 18 come from the language table, and some entries are empty. The initializer calls
  /// SceneConfig.instance(), so that instance must exist when this component is created.
  /// </summary>
  private string[] iconNameArr = new string[] {"0","btn_shouchong","btn_grow","btn_eat","btn_welfare","btn_vip_welfare","btn_mystery_shop","btn_sign","btn_mystery_people"
      ,"btn_tanbao","btn_xianshishenjiang",SceneConfig.instance()._root.getLanguageByCode(10558),"btn_a_001","btn_denglulibao"
      ,SceneConfig.instance()._root.getLanguageByCode(10559),"btn_zhuanpan","btn_yueka","btn_a_002",SceneConfig.instance()._root.getLanguageByCode(10560),string.Empty,string.Empty,"btn_a_003","btn_a_004"
      ,"btn__0001_kaifupaihang","btn__0002_xianshihuodong","xianshisd2","btn_a_005","btn_herocoming","btn_jubaopen",string.Empty,string.Empty
      ,string.Empty,string.Empty,"btn__0001_lianxuqiandao"};
  
  private static Dictionary<string,int> mn;
  
  /// <summary>
  /// The test button is hooked first, then the Php_38_1 handler is registered before the request is
  /// sent.
  /// </summary>
  public void init() {
    Viewer.TestBtn.onClick.Add (new EventDelegate (this, "on_TestBtn_click", new EventData (this, null)));
    
    EventCenter.instance ().asyn_add (this, "Php_38_1");
    
    sendPhp ();
  }
  
  /// <summary>
  /// Called from C_WonderfulActivity.Destroy to unregister the reply handler.
  /// </summary>
  public void Destroy()
  {
    EventCenter.instance ().remove (this, "Php_38_1");
  }
  
  private void sendPhp()
  {
    JSONNode jsonNode = new JSONClass ();
    jsonNode ["code"] = "38-1";
    jsonNode ["data"] = string.Empty;
    _root.NetProxyInc.send_to_socket_php (jsonNode, true);
  }
  
  
  /// <summary>
  /// Without a return id, at least one open entry is required, because jsonList[0] is read
  /// directly.
  /// </summary>
  private void Php_38_1(EventData e)
  {
    JSONNode jsonData = e.Data as JSONNode;
    JSONArray listJson = jsonData["content"] as JSONArray;
    
    getOpenList (listJson);
    
    // Each row's init marks position 0 as selected. In the return branch, refreshButtonState then
    // moves the selection to the returned id.
    initItmeList ();
    
    if (!isRetrun) {
      selectActivity((string)jsonList[0]["id"]);
    } else {
      int lastIndex = getIndexById(retrunId);
      
      selectActivity(retrunId);
      refreshButtonState(retrunId, lastIndex);
      // Scrolls the strip to x = -121.5 × lastIndex. For example, lastIndex 3 gives -364.5.
      SpringPanel.Begin(Viewer.ScrollView.gameObject, new Vector3(-121.5f * lastIndex, -19, 0), 100);
    }
  }
  
  /// <summary>
  /// Appends each entry whose status is exactly "true". The list is not cleared first.
  /// </summary>
  private void getOpenList(JSONArray jsonArray)
  {
    for (int i = 0; i < jsonArray.Count; i++) {
      JSONNode jsonNode = jsonArray[i];
      string status = jsonNode["status"];
      if (status == "true") {
        jsonList.Add (jsonNode);
      }
    }
  }
  
  /// <summary>
  /// Creates one button per open entry. Each row is given its position i, and the rows are not
  /// registered with the MVC manager.
  /// </summary>
  private void initItmeList()
  {
    for (int i = 0; i < jsonList.Count; i++) {
      Transform itemTrans = Instantiate (Viewer.Item) as Transform;
      itemTrans.parent = Viewer.Grid.transform;
      itemTrans.localPosition = Vector3.zero;
      // Assigning parent keeps the world transform, so the local position and scale are reset
      // before the grid lays the rows out.
      itemTrans.localScale = Vector3.one;
      
      C_WonderfulActivityItem csCtrl = new C_WonderfulActivityItem ();
      csCtrl.Build(itemTrans.gameObject, this.transform);
      csCtrl.Modeler.init(jsonList[i], iconNameArr, i);
      itemList.Add(csCtrl);
    }
    
    Viewer.Grid.Reposition ();
    Viewer.ScrollView.ResetPosition ();
  }
  
  /// <summary>
  /// Hides the red dot of the row at this position in itemList.
  /// </summary>
  public void receiveRedDotMsg(int index)
  {
    itemList [index].Viewer.RedDot.gameObject.SetActive (false);
  }
  
  /// <summary>
  /// Reached through MVCManagerInc.send from a button click, with data carrying id and index; AsInt
  /// reads the index string.
  /// </summary>
  public void showActivity(JSONNode jsonData)
  {
    selectActivity((string)jsonData ["id"]);
    refreshButtonState((string)jsonData["id"], jsonData["index"].AsInt);
  }
  
  /// <summary>
  /// Every row compares its own id with the one given: the match is shown as selected and its
  /// collider disabled, and the others are re-enabled.
  /// </summary>
  private void refreshButtonState(string id, int index)
  {
    for (int i = 0; i < itemList.Count; i++) {
      C_WonderfulActivityItem ciCtrl = itemList[i];
      ciCtrl.Modeler.refreshButtonItem(id);
    }
  }
  
  /// <summary>
  /// The previous sub-panel is deleted before the switch runs. Ids 11 and 14, and any id not
  /// listed, add no new panel and leave previewStr unchanged.
  /// </summary>
  public void selectActivity(string id)
  {
    if (previewStr != string.Empty) {
      _root.MVCManagerInc.del_control (previewStr);
    }
    switch(id){
      //7
      case "7":
        C_MonthSign csMonthSign = new C_MonthSign ();
      _root.MVCManagerInc.add_control ("C_MonthSign", csMonthSign);
        previewStr = "C_MonthSign";
        break;
      //5
      case "5":
        C_VIPWelfare csVIP = new C_VIPWelfare ();
      _root.MVCManagerInc.add_control ("C_VIPWelfare", csVIP);
        previewStr = "C_VIPWelfare";
        break;
      //6
      case "6":
        C_MysticalShop csMystical = new C_MysticalShop ();
      _root.MVCManagerInc.add_control ("C_MysticalShop", csMystical);
        previewStr = "C_MysticalShop";
        break;
      //8
      case "8":
        C_MysticalPeople csMysticalPeople = new C_MysticalPeople ();
      _root.MVCManagerInc.add_control ("C_MysticalPeople", csMysticalPeople);
        previewStr = "C_MysticalPeople";
        break;
      //11
      case "11":
        break;
      //16
      case "16":
        C_MonthGift csMonthGift = new C_MonthGift ();
        _root.MVCManagerInc.add_control("C_MonthGift", csMonthGift);
        previewStr = "C_MonthGift";
        break;
      //18
      case "18":
        C_WeekenShop csWeekenShop = new C_WeekenShop ();
        _root.MVCManagerInc.add_control("C_WeekenShop", csWeekenShop);
        previewStr = "C_WeekenShop";
        break;
      //10
      case "10":
        C_LimitHero csLimitHero = new C_LimitHero ();
        _root.MVCManagerInc.add_control("C_LimitHero", csLimitHero);
        previewStr = "C_LimitHero";
        break;
      //9
      case "9":
        C_SearchTreasure csSearchTreasure = new C_SearchTreasure ();
        _root.MVCManagerInc.add_control("C_SearchTreasure", csSearchTreasure);
        previewStr = "C_SearchTreasure";
        break;
      //14
      case "14":
        break;
      //4
      case "4":
        C_WelfareActivity csWelfareActivity = new C_WelfareActivity ();
        _root.MVCManagerInc.add_control("C_WelfareActivity", csWelfareActivity);
        previewStr = "C_WelfareActivity";
        break;
      //17
      case "17":
        C_LimitExchange csLimitExchange = new C_LimitExchange ();
      _root.MVCManagerInc.add_control ("C_LimitExchange", csLimitExchange);
        previewStr = "C_LimitExchange";
        break;
      //15
      case "15":
        C_LuckyTurn csLuckyTurn = new C_LuckyTurn ();
        _root.MVCManagerInc.add_control("C_LuckyTurn", csLuckyTurn);
        previewStr = "C_LuckyTurn";
        break;
      //13
      case "13":
        C_TotalLoginReward C_TotalLoginReward = new C_TotalLoginReward();
        _root.MVCManagerInc.add_control("C_TotalLoginReward", C_TotalLoginReward);
        previewStr = "C_TotalLoginReward";
        break;
      //33
      case "33":
        C_SignInReward C_SignInReward = new C_SignInReward();
        _root.MVCManagerInc.add_control("C_SignInReward", C_SignInReward);
        previewStr = "C_SignInReward";
        break;
      //12
      case "12":
        C_RechargeGift csRechargeGift = new C_RechargeGift ();
        _root.MVCManagerInc.add_control("C_RechargeGift", csRechargeGift);
        previewStr = "C_RechargeGift";
        break;
      //3
      case "3":
        C_AddPhysical csAddPhysical = new C_AddPhysical ();
      _root.MVCManagerInc.add_control ("C_AddPhysical", csAddPhysical);
        previewStr = "C_AddPhysical";
        break;
      //2
      case "2":
        C_GrowthProject csGrow = new C_GrowthProject ();
      _root.MVCManagerInc.add_control ("C_GrowthProject", csGrow);
        previewStr = "C_GrowthProject";
        break;
      //1
      case "1":
        C_FirstRecharge csFirstPackage = new C_FirstRecharge ();
        _root.MVCManagerInc.add_control("C_FirstRecharge", csFirstPackage);
        previewStr = "C_FirstRecharge";
        break;
      //23
      case "23":
        C_ServiceListRank csServerList = new C_ServiceListRank ();
      _root.MVCManagerInc.add_control ("C_ServiceListRank", csServerList);
        previewStr = "C_ServiceListRank";
        break;
      //21 22
      case "21":case "22":
        C_RechargeActivity csRange = new C_RechargeActivity ();
          _root.MVCManagerInc.add_control ("C_RechargeActivity", csRange);
          previewStr = "C_RechargeActivity";
          string typeStr = "38-"+id;
          csRange.Modeler.initType(typeStr);
        break;
      //24
      case "24":
        C_SingleRecharge csSingleRecharge = new C_SingleRecharge();
        _root.MVCManagerInc.add_control("C_SingleRecharge", csSingleRecharge);
        previewStr = "C_SingleRecharge";
        break;
      //25
      case "25":
        C_LimitShop csLimitShop = new C_LimitShop();
        _root.MVCManagerInc.add_control("C_LimitShop", csLimitShop);
        previewStr = "C_LimitShop";
        break;
        //26
      case "26":
        C_LimitWheel csLimitWheel = new C_LimitWheel();
        _root.MVCManagerInc.add_control("C_LimitWheel", csLimitWheel);
        previewStr = "C_LimitWheel";
        break;
      //27
      case "27":
        C_HeroIncoming csHeroIncoming = new C_HeroIncoming();
        _root.MVCManagerInc.add_control("C_HeroIncoming", csHeroIncoming);
        previewStr = "C_HeroIncoming";
        break;
      case "28":
        // These three panels are built from MVCConfig entries, and previewStr is set to the name
        // that del_control will receive later.
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["JuBaoPen"]);
        previewStr = "C_JuBaoPen";
        break;
      case "31":
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["LimitZheKou"]);
        previewStr = "C_LimitZheKou";
        break;
      case "32":
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["LimitBanJia"]);
        previewStr = "C_LimitBanJia";
        break;
    }
  }
  
  /// <summary>
  /// Only records the id; it takes effect when the next Php_38_1 reply arrives.
  /// </summary>
  public void returnActivity(string id)
  {
    isRetrun = true;
    retrunId = id;
  }
  
  /// <summary>
  /// Returns the position of the id in jsonList, limited to at most count - 4 so that the scroll
  /// fills the view. For example, with count 10: an id at 8 gives 6, an id at 3 gives 3, and an id
  /// that is not found gives -1.
  /// </summary>
  private int getIndexById(string id)
  {
    int count = jsonList.Count;
    int index = -1;
    
    for (int i = 0; i < count; i++) {
      string currentId = jsonList[i]["id"];
      
      if (id == currentId) {
        if (i > count-4) {
          index = count - 4;
        } else {
          index = i;
        }
        break;
      }
    }
    
    return index;
  }
  
  /// <summary>
  /// The index parameter is compared with each entry's numeric id, so 18 matches id "18". The red
  /// dot's active state is set to isHide directly.
  /// </summary>
  public void setWonderfulItemRedHide(int index, bool isHide) {
    for (int i = 0; i < jsonList.Count; i++) {
      if (jsonList[i]["id"].AsInt == index) {
        itemList[i].Viewer.RedDot.SetActive(isHide);
      }
    }
  }
  
  /// <summary>
  /// Deletes the current sub-panel and opens the JuBaoPen panel from MVCConfig.
  /// </summary>
  private void on_TestBtn_click()
  {
    _root.MVCManagerInc.del_control (previewStr);
    _root.MVCManagerInc.add_control_json(_root.MVCConfig["JuBaoPen"]);
  }
}
