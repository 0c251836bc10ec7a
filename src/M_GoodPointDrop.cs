/*
 * Shows where an item can be obtained. setInfo draws the item header, then reads the item's drop
 * ids, where each row is a type and an id: type "1" is a copy point and type "2" is another
 * source. If any point rows exist, it sends one 17-19 request and Php_17_19 builds a PointDropItem
 * per row from the reply; otherwise the rows are built at once. An open point entry calls
 * point_click, which stores the chosen copy row and point and sends 17-11. Php_17_11 then opens
 * the duplicate screen and hands that state to M_CopyPoint. Destroy removes the two event
 * registrations that init makes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 材料副本掉落 
/// </summary>
public class M_GoodPointDrop : ModelBase
{
    public C_GoodPointDrop Controler;
    public V_GoodPointDrop Viewer;
    
    /// <summary>
    /// Entries created by setDropPanelInfo, recorded so destroyGoodList can remove them before a
    /// new 17-19 reply is drawn.
    /// </summary>
    private List<PointDropItem> m_dropList;
    private Goods m_good;

    /// <summary>
    /// Scratch rows filled by analyCopyPointData and read right after it by setDropPanelInfo; each
    /// point row overwrites them.
    /// </summary>
    private JSONNode m_CopyData, m_PointData, m_OtherData;
    /// <summary>
    /// Opened-copy rows taken from _root.CopyListInfo in setInfo; point_click searches them and
    /// Php_17_11 indexes them.
    /// </summary>
    private JSONArray copyData;
    public int jumpPointId;
    
    /// <summary>
    /// Stays -1 until point_click finds a matching copy row; Php_17_11 uses it as the copyData
    /// index.
    /// </summary>
    private int pointClickIndex = -1;
    
    #region 初始化

    public void init()
    {
    	// Handlers are bound by method name strings, so these strings must keep matching the
    	// method names below.
    	Viewer.ClostBtn.onClick.Add (new EventDelegate (this, "on_ClostBtn_click", new EventData(this, null)));
        EventCenter.instance ().asyn_add (this, "Php_17_11");
        EventCenter.instance ().asyn_add (this, "Php_17_19");
        m_dropList = new List<PointDropItem>();
    }
    
    public void Destroy()
    {
        EventCenter.instance ().remove (this, "Php_17_11");
        EventCenter.instance ().remove (this, "Php_17_19");
    }
    
    /// <summary>
    /// 设置道具信息并进行掉落显示
    /// </summary>
    public void setInfo(Goods good,int count)
    {
    	m_good = good;
        copyData = _root.CopyListInfo;
    	// Pipe-separated string of a leading 3, the item id and the good's own count; the count
    	// parameter is only shown in OwnCount.
    	string str = 3 + "|" + good.getItemId() + "|" + good.getCount();
    	C_CommonIcon cci = new C_CommonIcon();
    	cci.Build(Viewer.CommonIconTrsf.gameObject,transform);  	
    	cci.Modeler.setRewardInfoWithoutBgAndCount(str);
        cci.Modeler.setIconBg2();
    	Viewer.Name.text = _root.getTextColorByStars(good.getColor())+good.getName();
    	Viewer.OwnCount.text = count.ToString();
    	initScrollView();
    }
    
    private void initScrollView()
    {
    	// Each row is read as [type, id]. Example: rows {1,101},{2,7},{1,205} put 101 and 205 into
    	// the request, count becomes 2, and the list is built only when the 17-19 reply arrives.
    	string[][] dropId = StringUtil.str2Array(m_good.getDropIds());
        if (dropId != null && dropId.Length > 0)
        {
            JSONArray yqjc = new JSONArray();
            int count = 0;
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
                // With no point rows nothing is asked of the server, so passList is null and only
                // type 2 rows are filled.
                setDropPanelInfo(null, dropId);
            }
        }
        else
        {
            // Missing or empty drop ids show system tip 1874 and build no entries.
            StringUtil.showSystemTip(1874);
        }
    }
    
    IEnumerator resetPosition()
    {
    	// Runs 0.1 s after being started, so the grid and scroll view are laid out after the
    	// entries created in the same frame are in place.
    	yield return new WaitForSeconds(0.1f);
    	Viewer.Grid.Reposition();
    	Viewer.ScrollView.ResetPosition();
    }
    
   private void destroyGoodList()
   {
   		// Destroys each recorded PointDropItem component and empties the list.
   		foreach (PointDropItem pdi in m_dropList)
		{
			GameObject.Destroy(pdi);
		}
		m_dropList.Clear();
   }
   
   private void analyCopyPointData(string dropId)
    {
        int pointId;
        // A non-numeric id leaves pointId at 0.
        int.TryParse(dropId, out pointId);
        //根据副本ID查找副本信息
        string sql = "SELECT * FROM sg_copy WHERE id IN(SELECT copy_id FROM sg_point WHERE id = " + pointId + ")";
        // Only the first row of each query is used, so the point must exist in sg_point and its
        // copy in sg_copy.
        SQLiteQuery qr = new SQLiteQuery(_root.ConnDBInc.DB, sql);
        m_CopyData = (JSONNode)qr.GetAllData()[0];
        qr.Release();
        //根据副本ID查找关卡信息
        sql = "SELECT name FROM sg_point WHERE id = " + pointId ;
        qr = new SQLiteQuery(_root.ConnDBInc.DB, sql);
        m_PointData = (JSONNode)qr.GetAllData()[0];
        qr.Release();
    }
    
    #endregion 初始化
    #region 进入副本

    /// <summary>
    /// 检查用户是否开启
    /// </summary>
    /// <returns>The open.</returns>
    /// <param name="_copyId">_copy identifier.</param>
    private int check_open(string _copyId) {
        //遍历已开放副本,如果当前点击的副本已开放,记录开放副本ID
        int size = copyData.Count;
        // Returns the first matching index and compares ids as strings, while point_click compares
        // integers and keeps the last match.
        for (int i = 0; i < size; ++i) {
            if (copyData[i]["copy_id"].Value == _copyId) {
                return i;
            }
        }
        return -1;
    }

    #endregion 进入副本
    #region 网络交互
    
    /// <summary>
    /// 发送17_19协议
    /// </summary>
    /// <param name="jsonArray">Json array.</param>
    private void send_to_Php_17_19(JSONArray jsonArray)
    {
        JSONClass jc = new JSONClass();
        jc["code"] = "17-19";
        jc["data"]["point_ids"] = new JSONArray();
        jc["data"]["point_ids"] = jsonArray;

        _root.NetProxyInc.send_to_socket_php(jc);
    }

    /// <summary>
    /// 接收17_19协议
    /// </summary>
    /// <param name="e">E.</param>
    public void Php_17_19(EventData e)
    {
        JSONNode msg = e.Data as JSONNode;
        // passlist entries are consumed in order, one per type 1 row, so they must follow the
        // order of the point ids sent.
        JSONArray passList = msg["content"]["passlist"] as JSONArray;
        destroyGoodList();
        string[][] dropId = StringUtil.str2Array(m_good.getDropIds());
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
        // strName is never assigned, so point entries get an empty challenge-count text.
        string strName = string.Empty;
        if (dropIds != null && dropIds.Length > 0)
        {
            int index = 0;
            for (int i = 0; i < dropIds.Length; i++)
            {
                strType = dropIds[i][0];
                content = dropIds[i][1];

                //取副本数据
                Transform item = Instantiate(Viewer.PointDropItemTrsf) as Transform;
                item.parent = Viewer.Grid.transform;
                item.localPosition = Vector3.zero;
                item.localScale = Vector3.one;
                PointDropItem pdi = item.GetComponent<PointDropItem>();

                // index advances only on filled point rows, pairing the k-th type 1 row with
                // passList[k]. A type 1 row with a null passList, or a row of any other type,
                // still gets an instantiated entry that is never filled.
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
                m_dropList.Add(pdi);
                // Coming type 2 makes PointDropItem send clicks back to this model's point_click.
                pdi.setComingType(2);
            }
        }
        else
        {
        	// With no drop ids the not-open text is shown instead of a list.
        	Viewer.UnOpenTxtObj.SetActive(true);
        }
        // Started by name, so the coroutine method must keep the name resetPosition.
        StartCoroutine("resetPosition");  
    }
    
    #endregion 界面显示更新
    #region 界面按钮响应

    /// <summary>
    /// If several entries share the copy id, the last match wins. No match leaves pointClickIndex
    /// at its previous value and sends no request.
    /// </summary>
    public void point_click(int copyId, int pointId)
    {
        int matchIndex = -1;
     	for (int i = 0; i < copyData.Count; i++)
        {
            if (copyData[i]["copy_id"].AsInt == copyId)
            {
                matchIndex = i;
            }
        }
        if (matchIndex < 0)
        {
            return;
        }
        pointClickIndex = matchIndex;

        // Kept for Php_17_11, which passes it to setMouseClick.
        jumpPointId = pointId;
        //发送协议
        JSONNode jc = new JSONClass();
        jc["code"] = "17-11";
        jc["data"] = new JSONClass();
        jc["data"]["copy_id"] = copyId.ToString();
        _root.NetProxyInc.send_to_socket_php(jc);
    }
    
    public void Php_17_11(EventData e) {
        JSONNode msg = e.Data as JSONNode;
        JSONNode content = msg["content"];
        M_Duplicate dupilcate = _root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate;
        // An existing duplicate screen whose viewer is not named V_Duplicate has that viewer
        // destroyed and is reset to tab 1 before DuplicateNode is added.
        if (dupilcate != null && dupilcate.Controler.ViewerGameObj.name != "V_Duplicate") {
            GameObject.Destroy(dupilcate.Controler.ViewerGameObj);
            dupilcate.setInitSelectTab(1);
            dupilcate.initTabList(1);
        }
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["DuplicateNode"]);

        // Looked up after DuplicateNode is added. It receives the point list, the copy row picked
        // in point_click, the jump point and the box star list.
        M_CopyPoint mcp = _root.MVCManagerInc.get_model("C_CopyPoint") as M_CopyPoint;
        mcp.setPointInfo(content["pointlist"] as JSONArray);
        mcp.setCopyInfo(copyData[pointClickIndex]);
        mcp.setIsShowPeopleInfo(true);
        mcp.setMouseClick(jumpPointId);
        mcp.setBoxRewarData(content ["boxstarlist"]);
    }
    
    /// <summary>
    /// 关闭按钮
    /// </summary>
    private void on_ClostBtn_click()
    {
        _root.MVCManagerInc.del_control("C_GoodPointDrop");
    }
    
    #endregion 界面按钮响应
}
