/*
 * Shows a good's detail popup with two switchable panels: a property panel with the equipment's
 * attributes and suit set, and a drop panel listing where the good comes from. set_drop_ids stores
 * the good and the opened-copy rows, fills the header and property panel through setInfo, then
 * starts the drop list. Point rows go out in a 17-19 request and are drawn from the reply, while
 * other rows are drawn at once. Entries send clicks back to point_click, whose 17-11 reply opens
 * the duplicate screen at the chosen point. Textures that entries load under the PointDrop key are
 * released in Destroy.
 */
using UnityEngine;
using SimpleJSON;
using System;

/// <summary>
/// 副本掉落 
/// </summary>
public class M_PointDrop : ModelBase
{
    public V_PointDrop Viewer;
    public C_PointDrop Controler;
    private Goods drop_point_good;  //掉落好物
    private Goods m_equip;  //该好物生成的装备
    /// <summary>
    /// Opened-copy rows passed to set_drop_ids; point_click and Php_17_11 read them, so
    /// set_drop_ids must run first.
    /// </summary>
    private JSONArray copyData;
    /// <summary>
    /// Starts at 0 and keeps its last value when point_click finds no matching copy.
    /// </summary>
    private int pointClickIndex;

    private JSONNode m_CopyData, m_PointData, m_OtherData;
    private JSONArray m_DropPointList;
    public int jumpPointId;
    
    /// <summary>
    /// Set in setInfo when the good's type is 5. It decides which id loads the equipment sample and
    /// whether the description block is shown.
    /// </summary>
    private bool isEquipPiece = true;
    private bool isNeedPeopleInfo = true;
    
    #region 初始化

    public void init()
    {
        // CloseBtn and BgBtn share one close handler; every binding refers to its handler by a
        // method name string.
        Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
        Viewer.BgBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
        Viewer.DrogBtn.onClick.Add(new EventDelegate(this, "on_DrogBtn_click", new EventData(this, null)));
        Viewer.PropBtn.onClick.Add(new EventDelegate(this, "on_PropBtn_click", new EventData(this, null)));
        
        EventCenter.instance().asyn_add(this, "Php_13_16");
        EventCenter.instance().asyn_add(this, "Php_17_11");
        EventCenter.instance().asyn_add(this, "Php_17_19");
    }

    public void Destroy()
    {
        EventCenter.instance().remove (this, "Php_13_16");
        EventCenter.instance().remove (this, "Php_17_11");
        EventCenter.instance().remove (this, "Php_17_19");

        // Frees textures loaded under the PointDrop key, which M_PointDropItem uses for its
        // backgrounds and icons.
        SceneConfig.instance().ReleaseTexture("PointDrop");
    }

    /// <summary>
    /// 设置掉落点信息(分为 副本/其他)
    /// </summary>
    public void set_drop_ids(Goods _good, JSONArray _copyData)
    {
        drop_point_good = _good;
        copyData = _copyData;

        // The header and property panel are filled first; the drop list may finish later, when the
        // 17-19 reply arrives.
        setInfo();
        //初始化掉落面板
        initDropPanel(drop_point_good);
    }

    #endregion 初始化
    #region 进入副本

    /// <summary>
    /// 点击进入副本
    /// </summary>
    public void point_click(int copyId, int pointId)
    {
        // Every row is scanned, so the last matching copy id wins. Without a match the request is
        // still sent and pointClickIndex keeps its previous value.
        for (int i = 0; i < copyData.Count; i++)
        {
            if (copyData[i]["copy_id"].AsInt == copyId)
            {
                pointClickIndex = i;
            }
        }

        jumpPointId = pointId;
        //发送协议
        JSONNode jc = new JSONClass();
        jc["code"] = "17-11";
        jc["data"] = new JSONClass();
        jc["data"]["copy_id"] = copyId.ToString();
        _root.NetProxyInc.send_to_socket_php(jc);
    }
    #endregion 进入副本
    #region 网络交互

    /// <summary>
    /// 发送13_16协议
    /// </summary>
    /// <param name="dropItemId">userGoodsId.</param>
    public void send_to_Php_13_16(string dropItemId)
    {
        JSONNode jc = new JSONClass();
        jc["code"] = "13-16";
        jc["data"] = new JSONClass();
        jc["data"]["item_id"] = "1012023";

        _root.NetProxyInc.send_to_socket_php(jc);
    }

    /// <summary>
    /// 通过协议查询副本信息
    /// </summary>
    /// <param name="e">E.</param>
    public void Php_17_11(EventData e)
    {
        JSONNode msg = e.Data as JSONNode;
        JSONNode content = msg["content"];
        M_Duplicate dupilcate = _root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate;
        if (dupilcate != null && dupilcate.Controler.ViewerGameObj.name != "V_Duplicate") {
            GameObject.Destroy(dupilcate.Controler.ViewerGameObj);
            dupilcate.setInitSelectTab(1);
            dupilcate.initTabList(1);
        }
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["DuplicateNode"]);

        M_CopyPoint mcp = _root.MVCManagerInc.get_model("C_CopyPoint") as M_CopyPoint;
        mcp.setPointInfo(content["pointlist"] as JSONArray);
        // Uses the row chosen in point_click, so this reply is expected only after a click.
        mcp.setCopyInfo(copyData[pointClickIndex]);
        mcp.setIsShowPeopleInfo(true);
        mcp.setMouseClick(jumpPointId);
        mcp.setBoxRewarData(content ["boxstarlist"]);
    }

    /// <summary>
    /// 接收13_16协议
    /// </summary>
    /// <param name="e">E.</param>
    public void Php_13_16(EventData e)
    {
        JSONNode msg = e.Data as JSONNode;
        JSONNode content = msg["content"];
        // The point list is stored, then the drop list is rebuilt from the good's own drop ids.
        m_DropPointList = content["droppointlist"] as JSONArray;
        initDropPanel(drop_point_good);
    }
    
    private void send_to_Php_17_19(JSONArray jsonArray)
    {
        JSONClass jc = new JSONClass();
        jc["code"] = "17-19";
        jc["data"]["point_ids"] = new JSONArray();
        jc["data"]["point_ids"] = jsonArray;

        _root.NetProxyInc.send_to_socket_php(jc);
    }
    
    public void Php_17_19(EventData e)
    {
        JSONNode msg = e.Data as JSONNode;
        JSONArray passList = msg["content"]["passlist"] as JSONArray;
        // Reparsing the same drop ids keeps the reply's passlist lined up with the type 1 rows
        // that initDropPanel sent.
        string[][] dropId = StringUtil.str2Array(drop_point_good.getDropIds());
        setDropPanelInfo(passList, dropId);
    }
    #endregion 网络交互
    #region 界面显示更新

    /// <summary>
    /// 设置掉落面板
    /// </summary>
    /// <param name="passList">Pass list.</param>
    /// <param name="dropIds">Drop identifiers.</param>
    private void setDropPanelInfo(JSONArray passList, string[][] dropIds)
    {
        string content=string.Empty;
        string strType = string.Empty;
        string strName = string.Empty;
        Transform item = null;
        // Type 1 rows take passList entries in order, one per row, and type 2 rows load their
        // sg_switch record by id. Every entry gets coming type 0, so its clicks come back to this
        // model. The grid is laid out again right after building, without a delay.
        Transform target = Viewer.DropGrid.transform;
        if (dropIds != null && dropIds.Length > 0)
        {
            int index = 0;
            for (int i = 0; i < dropIds.Length; i++)
            {
                strType = dropIds[i][0];
                content = dropIds[i][1];

                //取副本数据
                item = Instantiate(Viewer.DropItem) as Transform;
                item.parent = target;
                item.localScale = Vector3.one;
                item.localPosition = Vector3.zero;
                PointDropItem pdi = item.GetComponent<PointDropItem>();

                if (dropIds[i][0] == "1" && passList != null)//副本
                {
                    analyCopyPointData(content);
                    pdi.setInfo(m_CopyData, m_PointData, passList[index], strName, strType);
                    index++;
                }
                else if (dropIds[i][0] == "2")//其他
                {
                    //获取数据
                    m_OtherData = _root.getData("sg_switch", content);
                    pdi.setInfo(m_OtherData, dropIds[i][1], strType);
                }

                pdi.setComingType(0);
            }
        }
        Viewer.DropGrid.Reposition();
        Viewer.DropScrollView.ResetPosition();
    }
    
    /// <summary>
    /// 关闭按钮
    /// </summary>
    /// <param name="e">E.</param>
    public void on_CloseBtn_click(EventData e)
    {
        _root.MVCManagerInc.del_control("C_PointDrop");
    }

    private void setInfo()
    {
        // The star count sets the name color, the icon frame and the Stars label.
        int starColor = drop_point_good.getColor();
        Viewer.Name.text = _root.getTextColorByStars(starColor) + drop_point_good.getName();
        Viewer.Icon.spriteName = drop_point_good.getSmallIcon();
        Viewer.IconBg.spriteName = HeroUtil.getEquipIconBgSprite(starColor);
        Viewer.Desc.text = drop_point_good.getIntro();
        Viewer.Stars.text = starColor.ToString();
        
        bool isSuitEquip = drop_point_good.getSuit_id() > 0;
        Viewer.SuitEffect.SetActive(isSuitEquip);
        // Type 5 goods load their sample by getCombineHeorId, and other goods by their own item
        // id. The sample found feeds the attribute labels and the suit panel.
        isEquipPiece = drop_point_good.getType() == 5;
        Goods equip = null;
        if (isEquipPiece)
        {
            equip = _root.BagDataInc.LoadSampleById(drop_point_good.getCombineHeorId());
        }
        else
        {
            equip = _root.BagDataInc.LoadSampleById(drop_point_good.getItemId()+"");
        }
        m_equip = equip;
        Viewer.CurrentProp.text = HeroUtil.getEquipBasicAttr(equip);
        Viewer.NextProp.text = HeroUtil.calculate_equip_eachLv_add_type(equip, "[00ff00]");
        initSuitEquipPanel(equip);
    }

    /// <summary>
    /// 点击查看掉落
    /// </summary>
    public void on_DrogBtn_click()
    {
        // Null or empty drop ids show tip 1874 and leave the property panel visible.
        if (drop_point_good.getDropIds() == null || drop_point_good.getDropIds() == string.Empty)
        {
        	SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1874));
        }
        else
        {
            Viewer.DropPanel.SetActive(true);
            Viewer.PropPanel.SetActive(false);
        }
    }
    
    public void setIsNeedPeopleInfo(bool isNeedPeopleInfo)
    {
        this.isNeedPeopleInfo = isNeedPeopleInfo;
    }
    
    private void on_PropBtn_click()
    {
        Viewer.DropPanel.SetActive(false);
        Viewer.PropPanel.SetActive(true);
    }

    /// <summary>
    /// 初始化显示成套装备Panel
    /// </summary>
    private void initSuitEquipPanel(Goods equip)
    {
        bool isSuitEquip = equip.getSuit_id() > 0;

        if (isSuitEquip)
        {
            JSONNode suitEquipProperty = _root.heroService.getSuitEquipProperty(equip);
            if (null != suitEquipProperty)
            {
                Viewer.SuitTitle.text = suitEquipProperty["title"].Value;
                int actived = suitEquipProperty["actived"].AsInt;
                string suitIds = suitEquipProperty["suitids"].Value;
                string[] strIds = suitIds.Split(',');
                // The loop reads exactly four ids, so suitids needs at least four comma-separated
                // entries and every Suit array needs at least four elements.
                for (int i = 0; i < 4; i++)
                {
                    Goods equipData = _root.BagDataInc.LoadSampleById(strIds[i]);
                    Viewer.SuitIcons[i].spriteName =  equipData.getSmallIcon();
                    Viewer.SuitIconBgs[i].spriteName = HeroUtil.getEquipIconBgSprite(equipData.getColor());
                    Viewer.SuitNames[i].text = _root.getTextColorByStars(equipData.getColor()) + equipData.getName();
                    // << binds tighter than &, so bits 1 to 4 of actived are tested for slots 0 to
                    // 3. Example: actived 6 sets bits 1 and 2, so slots 0 and 1 lose their effect,
                    // turn grey and get a grey name, while slots 2 and 3 get an outline.
                    if ((1 << (i + 1) & actived) > 0)
                    {
                    	Viewer.SuitEffects[i].SetActive(false);
                        Viewer.SuitGrays[i].ChangeGrey();
                        Viewer.SuitNames[i].text = "[747474]"+equipData.getName();
                    }
                    else
                    {
                    	Viewer.SuitNames[i].effectStyle = UILabel.Effect.Outline;
                    }
                }
                // int.Parse throws if hasEquipNum is not numeric. The three bonuses need 2, 3 and
                // 4 pieces; for example, 3 leaves bouns1 and bouns2 plain and greys bouns3.
                int hasEquipNum = int.Parse(suitEquipProperty["hasEquipNum"]); ;
                Viewer.SuitBouns[0].text = (2 <= hasEquipNum ? string.Empty : "[747474]") + suitEquipProperty["bouns1"].Value;
                Viewer.SuitBouns[1].text = (3 <= hasEquipNum ? string.Empty : "[747474]") + suitEquipProperty["bouns2"].Value;
                Viewer.SuitBouns[2].text = (4 <= hasEquipNum ? string.Empty : "[747474]") + suitEquipProperty["bouns3"].Value;
                
                // A type 5 good shows the equipment's intro; other goods hide the block and reset
                // the scroll view.
                if (isEquipPiece)
                {
                	Viewer.DescObj.SetActive(true);
                	Viewer.EquipDesc.text = equip.getIntro();
                }
                else
                {
                	Viewer.DescObj.SetActive(false);
                	Viewer.PropScrollView.ResetPosition();
                }
            }
            else
            {
            	// Without a suit property row only a system tip is shown, and the suit labels keep
            	// their prefab content.
            	SceneConfig.instance().show_systemTips("database bug, take weapon to fuck designer");
            }
        }
        else
        {
            // Goods that are not part of a suit hide the suit block and move the description block
            // to the world origin before the scroll view is reset.
            Viewer.SuitEquipObj.SetActive(false);
            Viewer.EquipDescObj.transform.position = Vector3.zero;
            Viewer.PropScrollView.ResetPosition();
        }
    }
    
    #endregion 界面显示更新
    #region 点击查看掉落来源

    /// <summary>
    /// 初始化掉落面板
    /// </summary>
    /// <param name="goodData">包裹数据</param>
    private void initDropPanel(Goods goodData)
    {
        // Type 1 ids are batched into one 17-19 request; if there are none, entries are built now
        // with a null passList. Empty drop ids build nothing here, because on_DrogBtn_click shows
        // the tip instead.
        string[][] dropId = StringUtil.str2Array(goodData.getDropIds());
        if (dropId != null && dropId.Length > 0)
        {
            int count = 0;
            JSONArray yqjc = new JSONArray();
            for (int i = 0; i < dropId.Length; i++)
            {
                if (dropId[i][0] == "1")
                {
                    yqjc.Add(dropId[i][1]);
                    count++;
                }
            }
            if (count > 0)
            {
                send_to_Php_17_19(yqjc);
            }
            else
            {
                setDropPanelInfo(null, dropId);
            }
        }
    }
    
    private void analyCopyPointData(string dropId)
    {
        int pointId;
        // A non-numeric id parses to 0. The first row of each query is used, so the point and its
        // copy must exist.
        int.TryParse(dropId, out pointId);
        //根据副本ID查找副本信息
        string sql = "SELECT * FROM sg_copy WHERE id IN(SELECT copy_id FROM sg_point WHERE id = " + pointId + ")";
        SQLiteQuery qr = new SQLiteQuery(_root.ConnDBInc.DB, sql);
        m_CopyData = (JSONNode)qr.GetAllData()[0];
        qr.Release();
        //根据副本ID查找关卡信息
        sql = "SELECT name FROM sg_point WHERE id = " + pointId ;
        qr = new SQLiteQuery(_root.ConnDBInc.DB, sql);
        m_PointData = (JSONNode)qr.GetAllData()[0];
        qr.Release();
    }
    
    /// <summary>
    /// 检查用户是否开启
    /// </summary>
    /// <returns>The open.</returns>
    /// <param name="_copyId">_copy identifier.</param>
    private int check_open(string _copyId) {
        //遍历已开放副本,如果当前点击的副本已开放,记录开放副本ID
        int size = copyData.Count;
        // Returns the first row whose copy_id string equals _copyId, or -1 if none does.
        for (int i = 0; i < size; ++i) {
            if (copyData[i]["copy_id"].Value == _copyId) {
                return i;
            }
        }
        return -1;
    }

    #endregion 点击查看掉落来源
}
