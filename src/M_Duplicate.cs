/*
 * Drives a three-tab copy screen: tab 0 is elite, tab 1 is normal and tab 2 is activity. init
 * registers event listeners, reads VIP purchase pricing from the local SQLite database and sends
 * request 17-1. Php_17_1 stores the server's three lists, fills the normal and elite rows with
 * static columns from sg_copy and sg_elitecopy, then opens the starting tab. Each tab fills
 * copyList with one controller per row, in the same order as its JSON array, so index-based
 * methods expect the matching tab to be showing. Later server pushes patch the JSON rows in place
 * and then refresh or rebuild those controllers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using System;

public class M_Duplicate : ModelBase
{
    /// <summary>
    /// Viewer and Controler are used as soon as the 17-1 reply opens a tab, so both must be set
    /// before that reply arrives.
    /// </summary>
    public V_Duplicate Viewer;
    public C_Duplicate Controler;

    /// <summary>
    /// After Php_17_1 this holds the server rows plus the static fields that setNormalCopyData
    /// adds. When the normal tab is built, row j drives copyList[j].
    /// </summary>
    private JSONArray normalCopyListData;
    private JSONArray eliteCopyListData;
    private JSONArray activityCopyListData;
	
    /// <summary>
    /// Elite summary node; setEliteRed reads remainnums from it and on_AddBtn_click reads
    /// remainnums and buynums.
    /// </summary>
    private JSONNode elitecopy;

    private ArrayList copyList; // 副本列表 normalCopy or eliteCopy or activityCopy	
    /// <summary>
    /// Index into normalCopyListData of the copy last opened or updated. Php_17_11 and
    /// refreshCopyData read it to pick the row for the copy-point model.
    /// </summary>
    private int currentCopyIndex;

    /// <summary>
    /// 0 = elite, 1 = normal, 2 = activity. initSelectTab is the tab that Php_17_1 opens.
    /// </summary>
    private int selectTab;
    private int initSelectTab;
	
    /// <summary>
    /// Pipe-separated text from sg_vip for the player's VIP level. on_AddBtn_click puts field 0
    /// into the dialog text and reads fields 1 and 2 as integers.
    /// </summary>
    private string elitecopyBuyData;
    private string activitycopyBuyData;

    /// <summary>
    /// Elite challenges left, parsed by setEliteRed; other models read it directly or through
    /// getRemainChallengeCount.
    /// </summary>
    public int remainNum;
    private  UIPanel uiPanel;
	
    /// <summary>
    /// Listeners are added before get_copy_list sends 17-1, because the reply is handled through
    /// the Php_17_1 listener. The default tab is normal unless setInitSelectTab is called before
    /// the reply.
    /// </summary>
    public void init()
    {
        selectTab = 1;
        initSelectTab = 1;
        copyList = new ArrayList();

        // 初始化悬赏目录循环事件
        EventCenter.instance().asyn_add(this, "Php_17_1");
        // 购买精英副本挑战次数
        EventCenter.instance().asyn_add(this, "Php_17_14");
        // 购买活动副本挑战次数
        EventCenter.instance().asyn_add(this, "Php_17_15");
        // Lets currency changes made elsewhere update this screen's header labels through
        // setUserInfo.
        EventCenter.instance().asyn_add(this, "RefreshUserInfo");

        // Pricing is read only here, so it reflects the VIP level at the time init runs.
        loadVIPBuyData();
        get_copy_list();
    }

    // 普通副本列表获取点击
    public JSONNode getNormalCopyData(int index)
    {
        // Storing the index makes later handlers such as Php_17_11 use the same row.
        currentCopyIndex = index;

        return normalCopyListData[currentCopyIndex];
    }

    public void RefreshUserInfo()
    {
        setUserInfo();
    }

    private void setUserInfo()
    {
        // On the normal tab (1) the method returns at once; the labels below are written only for
        // tabs 0 and 2.
        if (selectTab == 1) return;

        JSONNode UserInfo = _root.UserInfo;

        // Copper is formatted by StringUtil.copperTranslate, while gold and strength are assigned
        // through SimpleJSON's implicit string conversion.
        Viewer.Copper.text = StringUtil.copperTranslate(UserInfo["copper"].Value);
        Viewer.Gold.text = UserInfo["gold"];
        Viewer.Power.text = UserInfo["strength"];
        // Not every view has a reputation label, so it is written only when present.
        if (Viewer.Reputation != null)
        {
            Viewer.Reputation.text = UserInfo["reputation"].Value;
        }
    }

    public void get_copy_list()
    {
        // Request 17-1 carries no data; its reply comes back to Php_17_1.
        JSONNode req = new JSONClass();
        req["code"] = "17-1";
        req["data"] = string.Empty;

        _root.NetProxyInc.send_to_socket_php(req);
    }

    /// <summary>
    /// Static data for the normal list is loaded before the elite list, because loadElitecopyData
    /// checks elite unlock conditions against passtime in normalCopyListData. Only after both lists
    /// are filled is the starting tab built.
    /// </summary>
    public void Php_17_1(EventData _ED)
    {
        JSONNode node = (_ED.Data as JSONNode)["content"];

        normalCopyListData = node["copylist"] as JSONArray;
        eliteCopyListData = node["elitecopylist"] as JSONArray;
        activityCopyListData = node["activitycopylist"] as JSONArray;
        elitecopy = node["elitecopy"];

        loadCopyData();
        loadElitecopyData();

        initTabList(initSelectTab);
        _root.MVCManagerInc.del_unuse_control();
    }

    /// <summary>
    /// The 17-11 listener is added just before each send and removed by Php_17_11 itself. The index
    /// is stored so the reply can find its row.
    /// </summary>
    public void get_point_list(int _index)
    {
        // 获取战斗详细列表结果
        EventCenter.instance().asyn_add(this, "Php_17_11");
        currentCopyIndex = _index;

        JSONNode req = new JSONClass();
        req["code"] = "17-11";
        req["data"] = new JSONClass();
        req["data"]["copy_id"] = normalCopyListData[_index]["copy_id"];

        _root.NetProxyInc.send_to_socket_php(req);
    }

    /// <summary>
    /// Removes the listener first, so each request produces one handler call. It then opens the
    /// DuplicateNode control and fills its M_CopyPoint model with the points, the copy row, the
    /// index, multi-fight seconds and count, and the box-star rewards.
    /// </summary>
    public void Php_17_11(EventData e)
    {
        EventCenter.instance().remove(this, "Php_17_11");

        JSONNode node = (e.Data as JSONNode)["content"];

        int seconds = node["multifightremainseconds"].AsInt;
        int surplus = node["multifights"].AsInt;

        _root.MVCManagerInc.add_control_json(_root.MVCConfig["DuplicateNode"]);

        M_CopyPoint temp = _root.MVCManagerInc.get_model("C_CopyPoint") as M_CopyPoint;
        temp.setPointInfo(node["pointlist"] as JSONArray);
        temp.setCopyInfo(normalCopyListData[currentCopyIndex]);
        temp.setCurrentIndex(currentCopyIndex);
        temp.setMultiFight(seconds, surplus);
        temp.setBoxRewarData(node["boxstarlist"]);
        // Only the copy at index 1 triggers checkCopyStory.
        if (currentCopyIndex == 1)
        {
            temp.checkCopyStory();
        }

      
    }

    /// <summary>
    /// Runs only on the normal tab with at least two controllers and entry 1 a C_NormalCopy. It
    /// shows that entry's effect object only while the panel's clip offset y is above 0. Example: y
    /// = 0 hides it, y = 35 shows it.
    /// </summary>
    void Update()
    {
        if (selectTab == 1 && Viewer != null && copyList.Count > 1 && copyList[1] is C_NormalCopy)
        {
           uiPanel = Viewer.Scrollview.GetComponent<UIPanel>();
           if (uiPanel.clipOffset.y <= 0)
           {
               (copyList[1] as C_NormalCopy).Viewer.EffectObj.SetActive(false);
           }
           else
           {
               (copyList[1] as C_NormalCopy).Viewer.EffectObj.SetActive(true);
           }
        }
        
    }

    /// <summary>
    /// Changes both the red tip of controller index and the row's hasbox flag, so a later rebuild
    /// keeps the same state. The guards only check that the lists are not empty, so index must be
    /// valid in both.
    /// </summary>
    public void setNormalCopyData(bool isHasBox, int index)
    {
        if (copyList != null && copyList.Count > 0)
        {
            (copyList[index] as C_NormalCopy).Viewer.RedTip.SetActive(isHasBox);
        }
      

        if (normalCopyListData != null && normalCopyListData.Count > 0)
        {
            normalCopyListData[index]["hasbox"].AsBool = isHasBox;
        }
        
        
    }

    //精英副本主界面购买挑战次数

    // 发送精英副本购买请求
    public void buyEliteCopyCount()
    {
        // Request 17-14 carries no data; its reply comes back to Php_17_14.
        JSONNode req = new JSONClass();
        req["code"] = "17-14";
        req["data"] = string.Empty;

        _root.NetProxyInc.send_to_socket_php(req);
    }

    // 获取购买成功返回消息
    public void Php_17_14(EventData e)
    {
        // 弹出购买成功提示
        SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10117));

        // The purse is refreshed first, then the elite summary and its label. An open elite-point
        // panel gets its count raised by one locally.
        JSONNode node = (e.Data as JSONNode)["content"];

        _root.RefreshPurse(node["purse"]);

        refreshEliteData(node["elitecopy"]);

        // 刷新精英副本点面板
        M_ElitePoint temp = _root.MVCManagerInc.get_model("C_ElitePoint") as M_ElitePoint;
        // temp is null when get_model returns nothing or an object of another type, and then the
        // local increment is skipped.
        if (temp != null)
        {
            temp.remainNum = temp.remainNum + 1;
        }
    }

    //活动副本主界面购买挑战次数
    public void buyActivityCopyCount(string activitycopy_id)
    {
        // The id picks which activity copy the extra attempts are bought for; the reply comes back
        // to Php_17_15.
        JSONNode req = new JSONClass();
        req["code"] = "17-15";
        req["data"] = new JSONClass();
        req["data"]["activitycopy_id"] = activitycopy_id;

        _root.NetProxyInc.send_to_socket_php(req);
    }

    // 获取活动副本返回消息
    public void Php_17_15(EventData e)
    {
        // 弹出购买成功提示
        SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10117));

        JSONNode node = (e.Data as JSONNode)["content"];

        // Items in the reply go into bag data before the purse and the returned activity rows are
        // applied.
        _root.BagDataInc.analyseArrayDatas(node["itemlist"] as JSONArray);

        _root.RefreshPurse(node["purse"]);

        refreshActivityCopy(node["activitycopylist"] as JSONArray);
    }
    /// <summary>
    /// Replaces the elite summary and refreshes the remaining-count label and red-dot value from
    /// it.
    /// </summary>
    public void refreshEliteData(JSONNode elitedata)
    {
        elitecopy = elitedata;
        setEliteRed();
    }

    /// <summary>
    /// Removes the four listeners that init added; the 17-11 listener is removed only by Php_17_11.
    /// It then destroys the controllers and releases the Duplicate textures.
    /// </summary>
    public void Destroy()
    {
        EventCenter.instance().remove(this, "Php_17_1");
        EventCenter.instance().remove(this, "Php_17_14");
        EventCenter.instance().remove(this, "Php_17_15");
        EventCenter.instance().remove(this, "RefreshUserInfo");
        cleanControls();

        SceneConfig.instance().ReleaseTexture("Duplicate");
    }

    //////////////////////////刷新数据部分
    public void refreshCopyData(JSONArray mCopys)
    {
        // Applies a server change list, walking from the last entry to the first, so with two
        // entries i = 1 is handled before i = 0. "update" copies every key of the change onto the
        // row with the same copy_id. "insert" merges the cleared copy and its successor from
        // sg_copy.
        int num = mCopys.Count;

        bool bLoadding = false;
        // Before 17-1 has been handled, the cached list on _root is patched instead, and bLoadding
        // skips all controller and scroll-view work.
        if (normalCopyListData == null)
        {
            bLoadding = true;
            normalCopyListData = _root.CopyListInfo;
        }

        // The count is taken once, before any insert grows the list.
        int conNum = normalCopyListData.Count;

        for (int i = num - 1; i >= 0; i--)
        {
            string action = (string)mCopys[i]["action"];

            if (action == "update")
            {
                // 先解析需要更新的字段
                for (int j = 0; j < conNum; j++)
                {
                    // Ids are compared as integers, so "5" and "05" match.
                    if (mCopys[i]["copy_id"].AsInt == normalCopyListData[j]["copy_id"].AsInt)
                    {
                        // 更新字段
                        JSONClass tempData = mCopys[i] as JSONClass;
                        // All keys of the change row, including action, are copied onto the stored
                        // row.
                        foreach (KeyValuePair<string, JSONNode> iObject in tempData)
                        {
                            string key = iObject.Key;
                            normalCopyListData[j][key] = mCopys[i][key];
                        }

                        // 当还未初始化显示列表时不执行
                        if (!bLoadding)
                        {
                            C_NormalCopy nCopy = copyList[j] as C_NormalCopy;
                            // The second number is the reverse position; with 10 copies, j = 0
                            // passes 10.
                            nCopy.Modeler.setInfo(normalCopyListData[j], j, conNum - j);
                        }
                        // Makes the copy-point refresh after the loop use the updated row.
                        currentCopyIndex = j;
                    }
                }
            }
            // 更新后再解析新插入数据
            if (action == "insert")
            {
                // 通关后新生成的数据先增加进队列，再调用新数据解析函数
                currentCopyIndex++;

                // currentCopyIndex was just raised by one, because setNormalCopyData may prepend a
                // successor at index 0, which shifts the existing rows up.
                string tempId = (string)mCopys[i]["copy_id"];

                // Fetches the cleared copy and any copy whose prev_copy_id is that copy, sorted by
                // weigh descending. With two rows, if the successor comes first it is inserted at
                // 0, and row 1, the cleared copy, gets its static fields again.
                string querySelect = "SELECT * FROM sg_copy WHERE id = " + int.Parse(tempId) + " OR prev_copy_id = " + int.Parse(tempId) + " ORDER BY weigh desc";
                SQLiteQuery _Qr = new SQLiteQuery(_root.ConnDBInc.DB, querySelect);
                setNormalCopyData(_Qr, int.Parse(tempId));

                // The list is rebuilt only when it has been built before and the normal tab is
                // showing.
                if (!bLoadding && selectTab == 1)
                {
                    StartCoroutine(normalCopyInit());
                }
            }
        }
        // After any change, an open copy-point panel is given the row at currentCopyIndex.
        if (num > 0)
        {
            M_CopyPoint temp = _root.MVCManagerInc.get_model("C_CopyPoint") as M_CopyPoint;
            if (temp != null)
            {
                temp.setCopyInfo(normalCopyListData[currentCopyIndex]);
            }
            if (!bLoadding)
            {
                Viewer.Scrollview.ResetPosition();
            }
        }
    }

    /// <summary>
    /// Needs eliteCopyListData from 17-1. "update" copies six named fields onto rows with the same
    /// elitecopy_id string. "insert" marks rows and merges new rows from sg_elitecopy. The elite
    /// tab (0) is rebuilt afterwards.
    /// </summary>
    public void refreshEliteCopy(JSONArray mCopys)
    {
        int num = mCopys.Count;

        int conNum = eliteCopyListData.Count;

        for (int i = num - 1; i >= 0; i--)
        {
            string action = (string)mCopys[i]["action"];

            if (action == "update")
            {
                for (int j = 0; j < conNum; j++)
                {
                    // The ids are compared as strings, and every matching row is updated, not only
                    // the first.
                    if (mCopys[i]["elitecopy_id"].Value == eliteCopyListData[j]["elitecopy_id"].Value)
                    {
                        // 更新字段
                        eliteCopyListData[j]["id"] = mCopys[i]["id"];
                        eliteCopyListData[j]["stars"] = mCopys[i]["stars"];
                        eliteCopyListData[j]["nums"] = mCopys[i]["nums"];
                        eliteCopyListData[j]["passtime"] = mCopys[i]["passtime"];
                        eliteCopyListData[j]["lasttime"] = mCopys[i]["lasttime"];
                        eliteCopyListData[j]["dropranditem"] = mCopys[i]["dropranditem"];
                    }
                }
            }
            if (action == "insert")
            {
                // 不能保证插入索引是最后一个所以不进行前期判断
                for (int j = 0; j < conNum; j++)
                {
                    // Rows with no lock text and no positive passtime get passtime "1"; locked
                    // rows keep their values.
                    if (eliteCopyListData[j]["openCond"].Value == string.Empty && eliteCopyListData[j]["passtime"].AsFloat <= 0)
                    {
                        eliteCopyListData[j]["passtime"] = "1";
                    }
                }

                string tempId = (string)mCopys[i]["elitecopy_id"];

                string querySelect = "SELECT * FROM sg_elitecopy WHERE id = " + int.Parse(tempId) + " OR prev_elitecopy_id = " + int.Parse(tempId) + " ORDER BY weigh desc";
                SQLiteQuery _Qr = new SQLiteQuery(_root.ConnDBInc.DB, querySelect);
                

                // The cleared id acts as prev_id, so a successor that names it in
                // prev_elitecopy_id is prepended.
                setEliteCopyData(_Qr, int.Parse(tempId));
            }

           
        }
        // eliteCopyInit reuses the existing controllers by index and adds new ones only for extra
        // rows.
        if (selectTab == 0)
        {
            StartCoroutine(eliteCopyInit());
        }
        
    }

    /// <summary>
    /// Expects copyList to hold activity controllers (tab 2), built from activityCopyListData by
    /// the same index. For each returned row, the first controller with the same id gets new
    /// counts, and row j gets every key. The red-dot total is then summed again.
    /// </summary>
    public void refreshActivityCopy(JSONArray mCopys)
    {
        int num = mCopys.Count;

        for (int i = 0; i < num; i ++)
        {
            string activitycopy_id = mCopys[i]["activitycopy_id"].Value;
            // 查找服务器对应的id进行更新
            int conNum = copyList.Count;
            for (int j = 0; j < conNum; j++)
            {
                C_ActivityCopy tempControl = copyList[j] as C_ActivityCopy;
                if (tempControl.Modeler.getCopyId() == activitycopy_id)
                {
                    tempControl.Modeler.setNums(mCopys[i]);
                    JSONClass tempData = mCopys[i] as JSONClass;
                    foreach (KeyValuePair<string, JSONNode> iObject in tempData)
                    {
                        string key = iObject.Key;
                        activityCopyListData[j][key] = mCopys[i][key];
                    }
                    break;
                }
            }
        }
        setActivityRed();
    }

    /// <summary>
    /// Query row i is written to normalCopyListData[i]. A row whose prev_copy_id equals prev_id is
    /// a newly unlocked copy: a skeleton with stars and passtime "0" is prepended, so it gets its
    /// own fields when it is the first row. The row whose id equals prev_id supplies the lock text,
    /// language text 10001 followed by that copy's name. After the loop, that text is placed on the
    /// new copy.
    /// </summary>
    private void setNormalCopyData(SQLiteQuery _Qr,int prev_id)
    {
        int i = 0;
        string openRank = string.Empty;
        int tag_index = -1;
        while (_Qr.Step())
        {
            // 增加前置副本
            if (_Qr.GetInteger("prev_copy_id") == prev_id)   // 每次向前插入一条数据
            {
                tag_index = i;

                JSONNode temp = new JSONClass();
                temp["copy_id"] = _Qr.GetInteger("id").ToString();
                temp["stars"] = "0";
                temp["passtime"] = "0";
                normalCopyListData.Insert(0, temp);
            }
            else if (_Qr.GetInteger("id") == prev_id)
            {
                openRank = _root.getLanguageByCode(10001) + _Qr.GetString("name");
            }

            normalCopyListData[i]["name"] = _Qr.GetString("name");
            normalCopyListData[i]["boxstars"] = _Qr.GetString("boxstars");
            normalCopyListData[i]["box1"] = _Qr.GetString("box1");
            normalCopyListData[i]["box2"] = _Qr.GetString("box2");
            normalCopyListData[i]["box3"] = _Qr.GetString("box3");
            normalCopyListData[i]["image"] = _Qr.GetString("image");
            normalCopyListData[i]["icon"] = _Qr.GetString("icon");
            normalCopyListData[i]["copybg"] = _Qr.GetString("copybg");
            normalCopyListData[i]["maxStars"] = _Qr.GetInteger("stars").ToString();
            // Every row is left unlocked here; only the prepended copy gets text after the loop.
            normalCopyListData[i]["openCond"] = string.Empty;
            normalCopyListData[i]["enterstory"].AsInt = _Qr.GetInteger("enterstory");
           
            
          
            i++;
        }
        // The query is released once its rows are read; the list is then cached on _root so
        // refreshCopyData can patch it before this screen loads.
        _Qr.Release();
        if (tag_index != -1)
        {
            normalCopyListData[tag_index]["openCond"] = openRank;
        }
        _root.CopyListInfo = normalCopyListData;
    }

    /// <summary>
    /// Joins all copy ids with commas for the IN clause and picks prev_id, so the query also
    /// returns a copy that follows prev_id.
    /// </summary>
    private void loadCopyData()
    {
        // 组合查询sql语句
        int length = normalCopyListData.Count;
        string copyIds;
        int prev_id = -1;
        string[] strArray = new string[length];
        for (int i = 0; i < length; i++)
        {
            strArray[i] = normalCopyListData[i]["copy_id"].AsInt.ToString();
            // Later matches overwrite earlier ones, so the last row with passtime 0 wins. Example:
            // passtimes 0, 0, 90 give the id of row 1. When every row has a passtime, prev_id
            // stays -1.
            if (normalCopyListData[i]["passtime"].AsInt == 0)  // 找到当前应该挑战的副本
            {
                prev_id = normalCopyListData[i]["copy_id"].AsInt;
                
            }
        }
        copyIds = string.Join(",", strArray);

        string querySelect = "SELECT * FROM sg_copy WHERE id IN(" + copyIds + ") OR prev_copy_id = " + prev_id + " ORDER BY weigh desc";

        SQLiteQuery _Qr = new SQLiteQuery(_root.ConnDBInc.DB, querySelect);
        setNormalCopyData(_Qr,prev_id);
    }

    /// <summary>
    /// Unlike the normal list, prev_id is simply the first row's elitecopy_id, or 0 for an empty
    /// list, whatever its pass state.
    /// </summary>
    private void loadElitecopyData()
    {
        // 组合查询sql语句
        int length = eliteCopyListData.Count;
        string copyIds;
        int prev_id = 0;
        string[] strArray = new string[length];
        for (int i = 0; i < length; i++)
        {
            strArray[i] = eliteCopyListData[i]["elitecopy_id"].AsInt.ToString();
           
        }


        if (length > 0)
        {
            prev_id = eliteCopyListData[0]["elitecopy_id"].AsInt;
        }
        copyIds = string.Join(",", strArray);

        string querySelect = "SELECT * FROM sg_elitecopy WHERE id IN (" + copyIds + ") OR prev_elitecopy_id = " + prev_id + " ORDER BY weigh desc";

        SQLiteQuery _Qr = new SQLiteQuery(_root.ConnDBInc.DB, querySelect);
        setEliteCopyData(_Qr,prev_id);
    }

    /// <summary>
    /// Returns true only when a normal row with this id exists and its passtime is above 0. The
    /// first match ends the search, and an unknown id gives false.
    /// </summary>
    private bool getElite_normalPass(int copy_id)
    {
       // 获取该需求通关数据是否通关
        int num = normalCopyListData.Count;
        bool isPass = false;

        for (int i = 0; i < num; i++)
        {
            if (copy_id == normalCopyListData[i]["copy_id"].AsInt)
            {
                if (normalCopyListData[i]["passtime"].AsFloat > 0)
                {
                    isPass = true;
                }
                break;
            }
        }
        return isPass;
    }

    /// <summary>
    /// A row whose prev_elitecopy_id equals prev_id is a new elite copy and is prepended. If its
    /// required normal copy is passed, it later gets the predecessor lock text. Otherwise it gets
    /// language text 10001 followed by the required normal copy's name, read from sg_copy. Each row
    /// then receives its static name, image, icon and point_id.
    /// </summary>
    private void setEliteCopyData(SQLiteQuery _Qr,int prev_id)
    {
        int i = 0;
        string openRank = string.Empty;
        int tag_index = -1;
        while (_Qr.Step())
        {
           
                if (_Qr.GetInteger("prev_elitecopy_id") == prev_id) // 增加前置精英副本
                {                    
                    JSONNode temp = new JSONClass();
                    temp["elitecopy_id"] = _Qr.GetInteger("id").ToString();
                    eliteCopyListData.Insert(0, temp);
                    if (getElite_normalPass(_Qr.GetInteger("need_copy_id"))) // 是否满足开启精英副本的普通副本条件
                    {
                        tag_index = i;
                    }
                    else
                    {
                        string querySelect = "SELECT name FROM sg_copy WHERE id = " + _Qr.GetInteger("need_copy_id");
                        SQLiteQuery _QrNormal = new SQLiteQuery(_root.ConnDBInc.DB, querySelect);
                        if (_QrNormal.Step())
                        {
                            eliteCopyListData[i]["openCond"] = _root.getLanguageByCode(10001) + _QrNormal.GetString("name");
                        }
                    }
                }
                else if (_Qr.GetInteger("id") == prev_id)
                {
                    // 需求前置精英副本名称复制
                    openRank = _root.getLanguageByCode(10001) + _Qr.GetString("name");
                    // The predecessor row and all rows not linked to prev_id have their lock text
                    // cleared.
                    eliteCopyListData[i]["openCond"] = string.Empty;
                }
                else
                {
                    eliteCopyListData[i]["openCond"] = string.Empty; 
                }
            
            eliteCopyListData[i]["name"] = _Qr.GetString("name");
            eliteCopyListData[i]["image"] = _Qr.GetString("image");
            eliteCopyListData[i]["icon"] = _Qr.GetString("icon");
            eliteCopyListData[i]["point_id"] = _Qr.GetInteger("point_id").ToString();

            i++;
        }
        // If no predecessor row was returned, openRank is still empty, so the new copy ends up
        // unlocked.
        if (tag_index != -1)
        {
            eliteCopyListData[tag_index]["openCond"] = openRank;
        }
        _Qr.Release();
    }

    /////////////////////////各个分类显示部分
    public void setInitSelectTab(int tab)
    {
        // Call this before the 17-1 reply, because Php_17_1 opens initSelectTab.
        initSelectTab = tab;
        selectTab = initSelectTab;
    }

    /// <summary>
    /// Tabs 0 and 2 first need their flag in _root.Modules, or a tip is shown and selectTab stays
    /// unchanged; they then pass checkSystemOpen. Any other value does nothing. Button handlers are
    /// added each time tab 0 or 2 opens.
    /// </summary>
    public void initTabList(int nowTab)
    {
        switch (nowTab)
        {
            case 0: // 显示精英副本界面
                if (!_root.Modules["elitecopy"].AsBool)
                {
                    SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
                    return ;
                }

                if (SceneConfig.instance().checkSystemOpen(SystemType.EliteCopy,true))
                {
                    Controler.showView("V_DuplicateElite");
                    selectTab = 0;
                    // eliteCopyInit reuses whatever is in copyList, so the previous tab's
                    // controllers are destroyed first.
                    cleanControls();

                    // selectTab is already 0 here, so setUserInfo passes its tab-1 check.
                    setUserInfo();

                    setEliteRed();

                    StartCoroutine(eliteCopyInit());

                    Viewer.AddBtn.onClick.Add(new  EventDelegate(this, "on_AddBtn_click", new EventData(this, null)));
                    Viewer.BackBtn.onClick.Add(new EventDelegate(this, "on_BackBtn_click", new EventData(this, null)));
                    Viewer.RankBtn.onClick.Add(new EventDelegate(this, "on_RankBtn_click", new EventData(this, null)));
                    Viewer.ShopBtn.onClick.Add(new EventDelegate(this, "on_ShopBtn_click", new EventData(this, null)));
                }
                break;
            case 1: // 显示普通副本界面
                Controler.showView("V_Duplicate");
                selectTab = 1;

                StartCoroutine(normalCopyInit());
                break;
            case 2: // 显示活动副本界面
                if (!_root.Modules["activitycopy"].AsBool)
                {
                    SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
                    return;
                }

                if (SceneConfig.instance().checkSystemOpen(SystemType.ActivityCopy, true))
                {
                    Controler.showView("V_DuplicateActivity");
                    selectTab = 2;

                    setUserInfo();

                    StartCoroutine(activityCopyInit());

                    Viewer.BackBtn.onClick.Add(new EventDelegate(this, "on_BackBtn_click", new EventData(this, null)));
                }
               
                break;
        }

    }

    /// <summary>
    /// e.Data holds the tab index as a boxed int. Choosing the current tab rebuilds nothing, but
    /// the menu red-dot check is still sent.
    /// </summary>
    public void on_TabBtn_click(EventData e)
    {
        int index = (int)e.Data;
        if (index != selectTab)
        {
            initTabList(index);
        }

        // 刷新菜单红点
        EventCenter.instance().asyn_send(this, "checkNextNode");
    }

    public void on_BackBtn_click(EventData e)
    {
        // Back opens the control that MVCConfig lists under Activity.
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Activity"]);
    }

    /// <summary>
    /// With challenges left, only a tip is shown. Otherwise the price is field 1 plus buynums times
    /// field 2. Example: fields 10 and 5 with 2 purchases give 20. The title gets the price and the
    /// currency text, and the message gets the purchase count. The second message joins two
    /// language texts with spaces and gets field 0. These go to a new C_BuyCountTips control with
    /// type 1 and the VIP level.
    /// </summary>
    public void on_AddBtn_click(EventData e)
    {
        if (elitecopy["remainnums"].AsInt > 0) // 如果有剩余次数弹出继续挑战提示
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10118));
        }
        else
        {
            string[] strArray = elitecopyBuyData.Split('|');
            string cost = strArray[0];
            int costNum = int.Parse(strArray[1]);
            int costAdd = int.Parse(strArray[2]);
            string costType = _root.getLanguageByCode(10119);
            int bought = elitecopy["buynums"].AsInt;
            int gold = costNum + bought * costAdd;

            string titleStr = _root.getLanguageByCode(10120);
            titleStr = titleStr.Replace("$Y$", gold.ToString()).Replace("$X$", costType);
            string messageStr = _root.getLanguageByCode(10121);
            messageStr = messageStr.Replace("$X$", bought.ToString());
            string userVip = _root.UserInfo["vip"];
            string messageStr2 = _root.getLanguageByCode(10100) + "             "+ _root.getLanguageByCode(10116);
            messageStr2 = messageStr2.Replace("$X$", cost);
            C_BuyCountTips temp = new C_BuyCountTips();
            _root.MVCManagerInc.add_control("C_BuyCountTips", temp);

            temp.Modeler.setInfo(1, titleStr, messageStr, messageStr2, userVip);

        }

    }

    /// <summary>
    /// Destroys each controller before emptying the list, so their objects do not stay behind when
    /// a tab is rebuilt.
    /// </summary>
    private void cleanControls()
    {
        int conLength = copyList.Count;
        for (int i = 0; i < conLength; i++)
        {
            ControlBase temp = copyList[i] as ControlBase;
            temp.Destroy();
        }
        copyList.Clear();
    }

    // 变更精英副本挑战次数显示
    private void setEliteRed()
    {
        // int.Parse is given the raw remainnums text, and the same text goes into the label and
        // into RedModeulesInfo for the menu red dot.
        string challenge = _root.getLanguageByCode(10123);
        string remainnums = elitecopy["remainnums"];
        remainNum = int.Parse(remainnums);
        Viewer.EliteCopyTips.text = challenge.Replace("$X$",remainnums);

        _root.RedModeulesInfo["elitecopy"] = elitecopy["remainnums"];
    }

    /// <summary>
    /// Returns the value cached by the last setEliteRed, not a fresh server value.
    /// </summary>
    public int getRemainChallengeCount()
    {
        return remainNum;
    }

    // 变更活动副本挑战次数显示
    private void setActivityRed()
    {
        // The red-dot value is the total of remainnums over all activity rows. Example: 2, 0 and 3
        // give 5.
        int num = activityCopyListData.Count;
        int sum = 0;
        for (int i = 0; i < num; i++)
        {
            sum += activityCopyListData[i]["remainnums"].AsInt;
        }
        _root.RedModeulesInfo["activitycopy"].AsInt = sum;
    }

    /// <summary>
    /// Rebuilds the normal list from scratch in a zigzag: even rows at x = 80, odd rows at x = -80,
    /// and y = -i*220. Example: i = 3 gives (-80, -660). setCopyPoint gets the row's position and
    /// the next row's position, so i = 0 links (80, 0) to (-80, -220). The scroll view is reset one
    /// frame later, after the new children are in place.
    /// </summary>
    IEnumerator normalCopyInit()
    {
        cleanControls();

        int _len = normalCopyListData.Count;

        for (int i = 0; i < _len; i ++)
        {
            JSONNode _info = normalCopyListData[i];

            Transform temp = Instantiate(Viewer.NormalcopyObj) as Transform;
            temp.name = i.ToString();
            temp.parent = Viewer.ScrollviewList;
            int _pos_x = (i%2== 0?1:-1) * 80;
            temp.localPosition = new Vector3(_pos_x, -i * 220, 0);
            temp.localScale = new Vector3(1, 1, 1);

            C_NormalCopy tempControl = new C_NormalCopy();
            tempControl.Build(temp.gameObject, this.transform);
            tempControl.Modeler.setCopyPoint(temp.localPosition, new Vector3(-_pos_x, -(i+1) * 220, 0), _len);
            tempControl.Modeler.setInfo(_info, i,_len - i);

            copyList.Add(tempControl);
        }
        yield return new WaitForEndOfFrame();
        Viewer.Scrollview.ResetPosition();
    }

    /// <summary>
    /// Controllers already in copyList are cast to C_EliteCopy and given row i, and new ones are
    /// made only for rows beyond them; initTabList empties the list before the first build.
    /// Grid.Reposition lays them out, and the scroll view is reset a frame later.
    /// </summary>
    IEnumerator eliteCopyInit()
    {
        int _len = eliteCopyListData.Count;
        int _conLen = copyList.Count;

        for (int i = 0; i < _len; i ++)
        {
            JSONNode _info = eliteCopyListData[i];
            C_EliteCopy tempControl;
            if (i < _conLen)
            {
                tempControl = copyList[i] as C_EliteCopy;
                tempControl.Modeler.setInfo(_info,i);
            }
            else
            {
                Transform temp = Instantiate(Viewer.ElitecopyObj) as Transform;
                temp.name = i.ToString();
                temp.parent = Viewer.ScrollviewList;
                temp.localPosition = new Vector3(0, 0, 0);
                temp.localScale = new Vector3(1, 1, 1);


                tempControl = new C_EliteCopy();
                tempControl.Build(temp.gameObject, this.transform);
                tempControl.Modeler.setInfo(_info,i);

                copyList.Add(tempControl);
            }
        }

        Viewer.Grid.Reposition();
        yield return new WaitForEndOfFrame();
        Viewer.Scrollview.ResetPosition();
    }

    /// <summary>
    /// The foreach casts each element to C_EliteCopy, so copyList must hold only elite controllers.
    /// Only the first controller with the same id gets the new stars.
    /// </summary>
    public void setEliteCopyStar(JSONNode SelectPointData,JSONNode fightData)
    {
        // 更新战斗数据
        int stars = fightData["winstars"].AsInt;
        // 更新副本数据
        string elitecopy = SelectPointData["elitecopy_id"].Value;
        foreach (C_EliteCopy temp in copyList)
        {
            if (elitecopy == temp.Modeler.elitecopy_id)
            {
                temp.Modeler.setEliteCopyStar(stars);
                break;
            }
        }
    }

    /// <summary>
    /// sg_activitycopy rows come back sorted by weigh, but server data is taken by position, so
    /// query row i is paired with activityCopyListData[i]. After a frame, the controllers are moved
    /// to fixed slots.
    /// </summary>
    IEnumerator activityCopyInit()
    {
        cleanControls();

        int _len = activityCopyListData.Count;
        string[] ids = new string[_len];
        for (int j = 0; j < _len; j++)
        {
            ids[j] = activityCopyListData[j]["activitycopy_id"].AsInt.ToString();
        }

        string sqlcond = string.Join(",", ids);
        string querySelect = "SELECT * FROM sg_activitycopy WHERE id IN(" + sqlcond + ") ORDER BY weigh desc";
        SQLiteQuery _Qr = new SQLiteQuery(_root.ConnDBInc.DB, querySelect);

        int i = 0;
        while (_Qr.Step())
        {

            Transform temp = Instantiate(Viewer.ActivitycopyObj) as Transform;
            temp.parent = Viewer.ScrollviewList;
            temp.localPosition = Vector3.zero;
            temp.localScale = new Vector3(1, 1, 1);

            JSONNode tempData = activityCopyListData[i];
            
            C_ActivityCopy tempControl = new C_ActivityCopy();
            tempControl.Build(temp.gameObject, this.transform);
            tempControl.Modeler.setInfo(_Qr.GetString("image"), _Qr.GetString("name"),
                (string)tempData["remainnums"], _Qr.GetString("intro"), (string)tempData["status"], (string)tempData["openinfo"],
                (string)tempData["item_id"], (string)tempData["activitycopy_id"],tempData["buynums"].AsInt,activitycopyBuyData);

            tempControl.Modeler.setJSONData(tempData);

            tempControl.Modeler.setBgPosition(i);

            copyList.Add(tempControl);
            i ++;
        }
        _Qr.Release();
        yield return new WaitForEndOfFrame();
        Viewer.Scrollview.ResetPosition();
        resetActivityCopyPosition();
    }

    // 更改前端位置
    private void resetActivityCopyPosition()
    {
        // Four fixed slots, assigned by controller order, so controller i goes to slot i; at most
        // four controllers fit.
        Vector3[] initPsition = new Vector3[]{
                    new Vector3(216,-473,0),
                    new Vector3(-189,-283,0),
                    new Vector3(228,-70,0),
                    new Vector3(-176,107,0)
            };
        int len = copyList.Count;
        for (int i = 0; i < len; i++)
        {
            (copyList[i] as C_ActivityCopy).Viewer.transform.localPosition = initPsition[i];
        }
        Viewer.Scrollview.ResetPosition();
    }

    /// <summary>
    /// Reads the elite and activity pricing columns for the player's VIP level. If there is no such
    /// row, both strings stay unassigned.
    /// </summary>
    private void loadVIPBuyData()
    {
        string querySelect = "SELECT elitecopys,activitycopys FROM sg_vip WHERE id = " + _root.UserInfo["vip"].AsInt ;

        SQLiteQuery _Qr = new SQLiteQuery(_root.ConnDBInc.DB, querySelect);
        if (_Qr.Step())
        {
            elitecopyBuyData = _Qr.GetString("elitecopys");
            activitycopyBuyData = _Qr.GetString("activitycopys");
        }
        _Qr.Release();
    }

    // 连续挑战后次数变更
    public void changeEliteCopyRemainCount(int index)
    {
        (copyList[index] as C_EliteCopy).Modeler.remainNum = remainNum;
    }

   /// <summary>
   /// 精英副本宝箱列表领取面板显示
   /// </summary>
    public void loadElitePushPanel(JSONNode dropRandData,string elitecopy_id)
    {
        // Nothing happens for null drop data. Otherwise a panel is made under PanelParent at the
        // origin with unit scale and given the drop data and the copy id.
        if (dropRandData != null)
        {
            Transform _item = Instantiate(Viewer.ElitePushTrsf) as Transform;

            _item.parent = Viewer.PanelParent;
            _item.localPosition = Vector3.zero;
            _item.localScale = Vector3.one;

            ElitePushPanel showPanel = _item.GetComponent<ElitePushPanel>();
            showPanel.setInfo(dropRandData);
            showPanel.setEliteCopyId(elitecopy_id);
        }
    }

    /// <summary>
    /// Every row with the controller's elitecopy_id gets the text "null" in dropranditem, so a
    /// rebuild does not show the box again. The controller's icon is then hidden.
    /// </summary>
    public void hideHoardIcon(int index)
    {
        M_EliteCopy temp = (copyList[index] as C_EliteCopy).Modeler;
        // 同步修改数据更新宝箱图标
        foreach (JSONNode iObject in eliteCopyListData)
        {
            if (iObject["elitecopy_id"].Value == temp.elitecopy_id)
            {
                iObject["dropranditem"] = "null";
            }
        }
        temp.hideHoardIcon();
    }
    
    /// <summary>
    /// Passes the drop data straight to the elite controller at index.
    /// </summary>
    public void setEliteCopyHoardIcon(JSONNode dropRandData,int index)
    {
        (copyList[index] as C_EliteCopy).Modeler.setHoardShow(dropRandData);
    }

    // 精英副本排行榜界面打开
    private void on_RankBtn_click()
    {
        // Opens the elite rank view and hides both this screen and the game menu.
        C_DuplicateElite_Rank temp = new C_DuplicateElite_Rank();
        _root.MVCManagerInc.add_control("C_DuplicateElite_Rank", temp);

        _root.MVCManagerInc.hide_control("C_Duplicate");
        _root.MVCManagerInc.hide_control("C_GameMenu");
    }

    // 精英副本篝火商店界面打开
    private void on_ShopBtn_click()
    {
        // Opens the elite shop and sends the red-dot check; unlike the rank view, only this screen
        // is hidden.
        C_DuplicateElite_Shop temp = new C_DuplicateElite_Shop();
        _root.MVCManagerInc.add_control("C_DuplicateElite_Shop", temp);
        EventCenter.instance().asyn_send(this, "checkNextNode");
        _root.MVCManagerInc.hide_control("C_Duplicate");
    }
}
