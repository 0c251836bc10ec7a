/*
 * Drives the data load at startup. init registers one-shot handlers and sends requests for user
 * info, squad, bag, copy list, notices over HTTP, and the 11-4 data (update flags, online gifts,
 * team fight, login days and config values). The user-info handler then requests pet data only
 * when the player's level allows it. Five responses (bag, squad, user info, 11-4 and notices) each
 * call checkInitOver. The fifth of these, in any arrival order, opens either a first battle or the
 * home screen, hides the loading view and destroys this component. The copy-list and pet responses
 * only store their data and are not counted.
 */
using UnityEngine;
using SimpleJSON;
using System;

public class InitGameData : MonoBehaviour {

    public MainCore _root ;

    private int receiverNums = 0;       //记录回调的数量;
    /// <summary>
    /// Must equal the number of checkInitOver call sites: Php_13_1, Php_18_1, Php_11_1, Php_11_4
    /// and http_response. Adding a counted response without raising this, or the reverse, makes
    /// startup finish too early or never.
    /// </summary>
    private int sendNums = 5;           //记录需要返回回调的数量;

    private  SimpleJSON.JSONNode noticeListData;
    private SimpleJSON.JSONNode redInfo;

    public void init() {
        receiverNums = 0;
        // Handlers are registered before any request goes out, so no response arrives unhandled;
        // each handler removes its own registration on its first call.
        EventCenter.instance().asyn_add(this, "Php_13_1");
        EventCenter.instance().asyn_add(this, "Php_26_1");
        EventCenter.instance().asyn_add(this, "Php_18_1");
        EventCenter.instance().asyn_add(this, "Php_17_1");
        EventCenter.instance().asyn_add(this, "Php_11_1");
        EventCenter.instance().asyn_add(this, "Php_11_4");
        get_user_info();
        get_squad_data();
        get_bag_data();
        get_copy_data();
        noticeList();
        getRedInfo();
    }

    public void get_bag_data (){
        JSONNode bag_Data = new JSONClass ();
        bag_Data  ["code"] =    "13-1";
        bag_Data  ["data"] =    string.Empty;
        _root.NetProxyInc.send_to_socket_php(bag_Data,true);
    }
    
    public void Php_13_1(EventData _v) {
        EventCenter.instance().remove(this, "Php_13_1");
        JSONNode data = _v.Data as JSONNode;
            JSONArray items = data["content"]["items"] as JSONArray;
            
            BagData bag = BagData.instance ();
            bag._root=_root;
            //装备信息列表
            bag.setItemInfoList(data["content"]["iteminfolist"] as JSONArray);
            _root.BagDataInc = bag;
            bag.init(items);
            checkInitOver();
             _root.combineInfo.refreshData();
    }

    public void get_copy_data (){
        JSONNode copy_data = new JSONClass ();
        copy_data  ["code"] =   "17-1";
        copy_data  ["data"] =    string.Empty;
        _root.NetProxyInc.send_to_socket_php(copy_data,true);
    }
    
    public void Php_17_1 (EventData e){
        EventCenter.instance().remove(this, "Php_17_1");

        // This response is not counted by checkInitOver, so startup can complete before the copy
        // list is loaded.
        loadCopyData((e.Data as JSONNode) ["content"]["copylist"] as JSONArray);
    }
    
    private void loadCopyData(JSONArray normalCopyListData)
    {
        int size           = normalCopyListData.Count;
        int i              = 0;

        string idList      = string.Empty;
        // Ends as the copy_id of the last entry with passtime 0, or -1 when every entry has a pass
        // time.
        int prev_id        = -1;
        string[] normalIds = new string[size];
        for (i = 0; i < size; ++i) {
            normalIds[i] = normalCopyListData[i]["copy_id"].AsInt.ToString();
            if(normalCopyListData[i]["passtime"].AsInt==0)
            {
                prev_id =normalCopyListData[i]["copy_id"].AsInt ;
            }
        }

        idList = string.Join(",", normalIds);
        // Loads rows for all listed copies plus any copy whose prev_copy_id is prev_id. Example:
        // entries 1 (passtime 500) and 2 (passtime 0) give idList "1,2" and prev_id 2, so the
        // query returns rows 1 and 2 and any row following 2, with the heaviest weigh first.
        string nCommand = "SELECT * FROM sg_copy WHERE id IN(" + idList+")"+ " OR prev_copy_id = "+prev_id+ " ORDER BY weigh desc";
        SQLiteQuery  _Qr = new SQLiteQuery (_root.ConnDBInc.DB, nCommand );

        setNormalCopyData(normalCopyListData,_Qr,prev_id);
    }

    private void setNormalCopyData(JSONArray normalCopyListData,SQLiteQuery _Qr,int prev_id){
        int i=0;

        string openCond=string.Empty;
        int prev_index = -1;

        while (_Qr.Step()){
            // A row that follows prev_id is not in the server list, so a placeholder with zero
            // stars and zero passtime is inserted at the front, shifting every existing entry up
            // by one.
            if (_Qr.GetInteger ("prev_copy_id") == prev_id)
            {
                prev_index = i;
                JSONNode node = new JSONClass ();
                node["copy_id"] = _Qr.GetInteger ("id").ToString();
                node["stars"] = "0";
                node["passtime"] = "0";
                normalCopyListData.Insert(0,node);
            }
            else if(_Qr.GetInteger ("id") == prev_id)
            {
                openCond=_root.getLanguageByCode(10001)+_Qr.GetString ("name");
            }

            // Row fields are written by position i and not matched by copy_id, so the list order
            // must match the query's weigh order after any insert.
            normalCopyListData[i]["name"] = _Qr.GetString ("name");
            normalCopyListData[i]["boxstars"] = _Qr.GetString ("boxstars");
            normalCopyListData[i]["box1"] = _Qr.GetString ("box1");
            normalCopyListData[i]["box2"] = _Qr.GetString ("box2");
            normalCopyListData[i]["box3"] = _Qr.GetString ("box3");
            normalCopyListData[i]["image"] = _Qr.GetString ("image");
            normalCopyListData[i]["icon"] = _Qr.GetString ("icon");
            normalCopyListData[i]["copybg"] = _Qr.GetString ("copybg");
            normalCopyListData[i]["maxStars"] = _Qr.GetInteger ("stars").ToString();
            normalCopyListData[i]["openCond"] = string.Empty;
            normalCopyListData[i]["enterstory"].AsInt=_Qr.GetInteger ("enterstory");
            i++;
        }
        _Qr.Release ();
         if(prev_index!= -1)
        {
            // Only the entry at the placeholder's position gets an open condition. It is built
            // from a language text and the name of the row whose id is prev_id; all other entries
            // keep the empty value set in the loop.
            normalCopyListData[prev_index]["openCond"]=openCond;
        }
        _root.CopyListInfo = normalCopyListData;
    }

    public void get_pet_data (){
        // Called only from Php_11_1, because it reads the level in UserInfo, which that response
        // stores.
        if(_root.UserInfo["level"].AsInt >= StringUtil.getModelNeedLevelById(ModelLevel.Pet)) {
            JSONNode copy_data = new JSONClass ();
            copy_data  ["code"] =  "26-1";
            copy_data  ["data"] =  string.Empty;
            _root.NetProxyInc.send_to_socket_php(copy_data,true);
        }
    }
    
    public void Php_26_1(EventData e) {
        EventCenter.instance().remove(this, "Php_26_1");

        JSONNode data = e.Data as JSONNode;
        JSONNode petInfoData=data["content"];
        _root.PetListInfo = petInfoData["petlist"]as JSONArray;
    }

    public void get_squad_data (){
        JSONNode squad_data = new JSONClass ();
        squad_data  ["code"] =   "18-1";
        squad_data  ["data"] =    string.Empty;
        _root.NetProxyInc.send_to_socket_php(squad_data,true);
    }
    
    public void Php_18_1 (EventData _v){
        EventCenter.instance().remove(this, "Php_18_1");
        JSONNode data = _v.Data as JSONNode;

        JSONNode content = data["content"];
        HeroServiceDao hs = HeroServiceDao.instance ();
        _root.heroService = hs;
        hs.init (_root);
        JSONArray herolist = content["herolist"] as JSONArray;
        _root.heroService.initHeroList(herolist);
        // Only the first pet entry is kept, and only when the list is non-empty.
        if (0 < content["petlist"].AsArray.Count) {
            hs.Petlist = content["petlist"][0];
        }
        checkInitOver();
        HeroUtil.CalcTalentNationInfo();
    }

    public void get_user_info(){
        JSONNode _iu = new JSONClass ();
        _iu  ["code"] =  "11-1";
        _iu  ["data"] =  string.Empty;
        _root.NetProxyInc.send_to_socket_php(_iu, true);
    }
    
    public void Php_11_1(EventData e) {
        EventCenter.instance().remove(this, "Php_11_1");

        JSONNode data = e.Data as JSONNode;
        JSONNode content = data["content"];
        _root.UserInfo = content["userinfo"];
        _root.Modules = content["modules"];
        _root.ConfigData = content["configdata"];
        // UserInfo is stored before checkInitOver and get_pet_data run, and both of them read its
        // level.
        _root.lastLevel = content["userinfo"]["level"].AsInt;
        _root.OpenLevel = content["openlevel"];
        _root.FreeVIP = content["freevip"];
        setSpeedData();
        checkInitOver();
        get_pet_data();
    }

    private void getRedInfo (){
        JSONNode  node = new JSONClass ();
        node ["code"] =  "11-4";
        node ["data"] = string.Empty;
        _root.NetProxyInc.send_to_socket_php (node, true);
    }

    public void Php_11_4 (EventData e){
        EventCenter.instance().remove(this,"Php_11_4");

        redInfo = (e.Data as JSONNode) ["content"];
        _root.RedModeulesInfo = redInfo ["update"];
        _root.OnlineGiftInfo = redInfo["onlinegiftlist"][0];
        _root.TeamFightInfo = redInfo ["teamfightinfo"];
        _root.LoginDaysInfo = redInfo ["logindaysinfo"];
        _root.ConfigValue = redInfo ["configvalue"];
        // VersionControl comes from this response; Goods.getDropIds reads a field of that name to
        // choose among '#'-separated drop ids.
        _root.VersionControl = _root.ConfigValue ["versioncontrol"].AsInt;
        checkInitOver();
    }

    private  void noticeList (){
        string url = (string)_root.Config ["MainServerURL"]+ "public/notice?code=" + _root.NetDataPackInc.main_server_notice_list ();
        _root.NetProxyInc.http_request (url);
    }

    public void http_response (EventData _ED)
    {
        // A code of 0 keeps the notice data for the announcement panel; any other code shows a tip
        // looked up by that code. The count advances in both cases, so a failed notice fetch does
        // not stall startup.
        JSONNode data = JSONNode.Parse (_ED.Data as string);
        int code = data ["code"].AsInt;
        if (code == 0)
        {
            noticeListData = data;
        } else {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode (code));
        }
        checkInitOver();
    }

    public void setSpeedData(){
        if(_root.ConfigData["isfirstfightlost"] != null) {
            SceneConfig.instance().isFirstFightLost = _root.ConfigData["isfirstfightlost"].AsInt;
        }
        if(_root.ConfigData["isfirstgotoarena"] != null) {
            SceneConfig.instance().isFirstGoToArena = _root.ConfigData["isfirstgotoarena"].AsInt;
        }
        if(_root.ConfigData["ishasvipgift"] != null) {
            SceneConfig.instance().isHasVIPGift = _root.ConfigData["ishasvipgift"].AsInt;
        }
        // When a speed is stored, both speed and mute are applied. Otherwise the fight speed
        // defaults to 2 locally and a 11-8 request saves speed 2.0 and mute 1 on the server, while
        // Mute is left unchanged here.
        if(_root.ConfigData["speed"] != null) {
            float speed=_root.ConfigData["speed"].AsFloat;
            int mute=_root.ConfigData["mute"].AsInt;
            SceneConfig.instance().fightSpeed=speed;
            SceneConfig.instance().Mute=mute;
        } else {
            JSONNode configData = new JSONClass();
            SceneConfig.instance().fightSpeed=2;
            configData["speed"] = "2.0";
            configData["mute"] = "1";

            JSONNode node = new JSONClass();
            node["code"] = "11-8";
            node["data"]["config"] = configData;
            _root.NetProxyInc.send_to_socket_php(node,true);
        }
    }

    private void checkInitOver (){
        receiverNums ++;
        // Runs once, when the fifth counted response arrives.
        if (receiverNums == sendNums) {
            _root.SentUsInfoToAn();
            BuglyAgent.SetUserId(_root.GetUsInfo());

            // A level of 1 skips the home screen and instead sends a battle request through a
            // newly registered battle proxy, with fixed copy, point, round and difficulty values.
            if(_root.UserInfo["level"].AsInt == 1) {
                _root.isNewUserFight=true;
                C_BattleProxy cBattle = new C_BattleProxy();
                _root.MVCManagerInc.add_control("C_BattleProxy", cBattle);
                JSONNode data    = new JSONClass();
                data["code"]         = "17-2";
                data["round"].AsInt     = 1;
                data["copy_id"]      = "1";
                data["point_id"]     = "1001";
                data["difficulty"]   = "-1";
                _root.MVCManagerInc.send("C_BattleProxy", "get_data", data);
            } else {
                _root.MVCManagerInc.add_control_json(_root.MVCConfig ["Home"]);
                
                // noticeListData is non-null only if the notice request returned code 0.
                if(noticeListData!=null)
                {
                    C_Announce _announce = new C_Announce ();
                    _root.MVCManagerInc.add_control ("C_Announce", _announce);
                    _announce.Modeler.SetInfo(noticeListData);
                }
                SceneConfig.instance().PlayMainAudio();
            }

            SceneConfig.instance().hide_loading();
            // Removes this component once startup has completed.
            Destroy(this);
        }
    }
}
