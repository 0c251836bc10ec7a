/*
 * Model for the limited-discount screen. init registers for 38-31 replies and sends a type "1"
 * list request. Each reply is handled by Php_38_31, which stores its content and runs initView. A
 * tag of 1 rebuilds the rows. A tag of 2 shows a reward window and decrements the row whose id was
 * recorded through setItemId. A one-second repeating timer counts down remainseconds, and at zero
 * it requests the list again. Destroy unregisters the listener and destroys all rows.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;
using System;
using System.Collections;

public class M_LimitZheKou : ModelBase {
    public C_LimitZheKou Controler;
    public V_LimitZheKou Viewer;
    private JSONNode m_contentData;
    private List<LimitDiscountItem> m_itemList;
    private int remainTime;
    /// <summary>
    /// Set by a LimitDiscountItem just before it sends an exchange, and read when a tag 2 reply
    /// arrives.
    /// </summary>
    private string m_itemId;

    public void init()
    {
        EventCenter.instance().asyn_add(this, "Php_38_31");
        send_to_Php_38_31("1");
        // The list is created after the request is sent. Php_38_31 reads it, so it must exist
        // before any reply is handled.
        m_itemList = new List<LimitDiscountItem>();
    }


    public void Destroy()
    {
        EventCenter.instance().remove(this, "Php_38_31");
        destroyGoodList();
        m_itemList = null;
        m_contentData = null;
        // The row references and content are dropped before a full garbage collection is forced.
        System.GC.Collect();
    }
    
    private void initView()
    {
        JSONArray tempList = m_contentData["limitbuylist"] as JSONArray;
        _root.RefreshPurse(m_contentData["purse"]);
        remainTime = m_contentData["remainseconds"].AsInt;
        setCoolTime();
        int tag = m_contentData["tag"].AsInt;
        // Tag 1 carries the full list. Tag 2 is the reply to an exchange and carries rewards, and
        // the row list is not rebuilt for it.
        if (tag == 1) {
            initScrollView(tempList);
        } else if (tag == 2) {
            RewardData rewardData = new RewardData();
            rewardData.init(_root,m_contentData["rewards"]);
            Transform trsf = Instantiate(Viewer.SignInRewardPanelTrsf) as Transform;
            trsf.parent = SceneConfig.instance().NGUIRoot;
            trsf.localPosition = Vector3.zero;
            trsf.localScale = Vector3.one;
            C_RewardWindow c_RewardWindow = new C_RewardWindow();
            _root.MVCManagerInc.add_control("C_RewardWindow", c_RewardWindow);
            c_RewardWindow.Build(trsf.gameObject, transform);
            c_RewardWindow.Modeler.setInfo(rewardData);

			foreach (LimitDiscountItem item in m_itemList)
			{
                if (item.getItemId() == m_itemId)
				{
                    item.refreshRemainCount();
                    break;
                }
			}
        }
    }

    void setCoolTime()
    {
        // Cancelling first stops a second timer from starting when a new reply arrives while a
        // countdown is still running.
        CancelInvoke("finishRemainTime");
        // Shows remainseconds now and ticks once a second after that; with nothing left, no
        // timer runs.
        Viewer.ActivityRemainTime.text = StringUtil.getFormatTimeCN1(remainTime);
        if (remainTime > 0)
        {
            InvokeRepeating("finishRemainTime", 1.0f, 1.0f);
        }
    }

    void finishRemainTime()
    {
        // For example, with remainTime 2 the display shows 2, then 1 after one second and 0 after
        // two. On the next tick it shows "00:00:00" and re-requests the list.
        if (remainTime > 0)
        {
            remainTime--;
            Viewer.ActivityRemainTime.text = StringUtil.getFormatTimeCN1(remainTime);
        }
        else
        {
            CancelInvoke("finishRemainTime");
            Viewer.ActivityRemainTime.text = "00:00:00";
            finishOperation();
        }
    }

    void finishOperation()
    {
        send_to_Php_38_31("1");
    }

    void initScrollView(JSONArray tempList) {
        int length = tempList.Count;
        int len = m_itemList.Count;
        // Extra rows are trimmed from the end. For example, with 5 old rows and 3 new entries,
        // indices 4 and 3 are destroyed.
        for (int i = len - 1; i >= length; i--) {
            GameObject.Destroy(m_itemList[i].gameObject);
            m_itemList.RemoveAt(i);
        }
        for (int i = 0; i < length; i++) {
            LimitDiscountItem item;
            // Existing rows are reused by position. Rows beyond the new list length are removed
            // above.
            if (i < len)
            {
                item = m_itemList[i];
            }
            else
            {
                Transform trsf = Instantiate(Viewer.ItemTrsf) as Transform;
                trsf.parent = Viewer.Grid.transform;
                trsf.localPosition = Vector3.zero;
                trsf.localScale = Vector3.one;
                item = trsf.GetComponent<LimitDiscountItem>();
                m_itemList.Add(item);
            }
            item.setInfo(tempList[i], i);
            // Type 0 makes every row send 38-31 exchanges, which come back to this model's
            // Php_38_31.
            item.setType(0);
        }
        StartCoroutine("resetPosition");
    }
    IEnumerator resetPosition()
    {
        // The grid is repositioned after a 0.1-second wait rather than immediately.
        yield return new WaitForSeconds(0.1f);
        Viewer.Grid.Reposition();
        Viewer.ScrollView.ResetPosition();
    }
    private void destroyGoodList()
    {
        foreach (LimitDiscountItem item in m_itemList)
        {
            GameObject.Destroy(item.gameObject);
        }
        m_itemList.Clear();
    }

    public void setItemId(string id) {
        m_itemId = id;
    }
    public void Php_38_31(EventData e)
    {
        // Only the "content" node is kept, and initView reads its limitbuylist, purse,
        // remainseconds, tag and rewards fields.
        m_contentData=(e.Data as JSONNode)["content"];
        initView();
    }

    private void send_to_Php_38_31(string type)
    {
        JSONClass sendData = new JSONClass();
        sendData["code"] = "38-31";
        sendData["data"]["type"] = type;
        _root.NetProxyInc.send_to_socket_php(sendData);
    }
}
