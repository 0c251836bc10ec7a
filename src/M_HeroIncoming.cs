/*
 * Model for the hero-draw activity. init hooks the score-exchange button, subscribes to Php_38_26
 * and Socket_38_26, then requests the content. Php_38_26 stores the reply content and branches on
 * its tag: 1 fills the score, time range and list; 2 shows draw results through the shop-card
 * model; 3 shows exchange rewards and passes the new score to the exchange model. Socket_38_26
 * only rebuilds the list.
 */
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class M_HeroIncoming : ModelBase
{
    public C_HeroIncoming Controler;
    public V_HeroIncoming Viewer;

    /// <summary>
    /// Content of the latest Php_38_26 reply. The score-exchange button passes it on, so it stays
    /// null until the first reply arrives.
    /// </summary>
    private JSONNode m_contentData;
    private JSONArray m_goodDatas;
    private List<GameObject> m_goodList;
    private string oneCost;
    private string tenCost;
    /// <summary>
    /// Zero-based godraidlist index as a string, set by whichever row last sent a draw request.
    /// </summary>
    private string m_index;

    public void init()
    {
        Viewer.ScoreExchangeBtn.onClick.Add(new EventDelegate(this, "on_ScoreExchangeBtn_click", new EventData(this)));

        EventCenter.instance().asyn_add(this, "Php_38_26");
        EventCenter.instance().asyn_add(this, "Socket_38_26");

        // Created before the request below so the list exists when a reply rebuilds the scroll
        // view.
        m_goodList = new List<GameObject>();

        send_to_Php_38_26();
    }

    public void Destroy()
    {
        EventCenter.instance().remove(this, "Php_38_26");
        EventCenter.instance().remove(this, "Socket_38_26");
        // Frees the head textures that the rows loaded under the HeroIncomingItem tag.
        SceneConfig.instance().ReleaseTexture("HeroIncomingItem");

    }

    private void initView()
    {
        Viewer.CurrentScore.text = m_contentData["score"].Value;
        int startTime = m_contentData["starttime"].AsInt;
        int endTime = m_contentData["endtime"].AsInt;
        Viewer.ActivityTime.text = StringUtil.getFormatTimeCN2(startTime) + " - " + StringUtil.getFormatTimeCN2(endTime);
        m_goodDatas = m_contentData["godraidlist"] as JSONArray;
        initScrollView();
    }

    private void initScrollView()
    {
        destroyGoodList();

        // Rows get i + 1, so the first row is position 1 and derives index "0".
        for (int i = 0; i < m_goodDatas.Count; i++)
        {
            Transform heroIncomingItem = Instantiate(Viewer.HeroIncomingItem) as Transform;
            heroIncomingItem.parent = Viewer.Grid.transform;
            heroIncomingItem.localPosition = Vector3.zero;
            heroIncomingItem.localScale = Vector3.one;

            m_goodList.Add(heroIncomingItem.gameObject);

            HeroIncomingItem script = heroIncomingItem.GetComponent<HeroIncomingItem>();
            script.setInfo(m_goodDatas[i],i+1);
        }
        StartCoroutine("resetPosition");
    }

    /// <summary>
    /// Waits 0.1 seconds before laying out. Destroy on the old rows takes effect later in the
    /// frame, so the wait keeps them out of Reposition.
    /// </summary>
    private IEnumerator resetPosition()
    {
        yield return new WaitForSeconds(0.1f);
        Viewer.Grid.Reposition();
        Viewer.ScrollView.ResetPosition();
    }

    private void destroyGoodList()
    {
        foreach (GameObject go in m_goodList)
        {
            Destroy(go);
        }
        m_goodList.Clear();
    }

    //兑换物品显示
    private void exchgeGoodsShow()
    {
        string score = m_contentData["score"].Value;
        Viewer.CurrentScore.text = score;
        (_root.MVCManagerInc.get_model("C_HeroScoreExchge") as M_HeroScoreExchge).setScore(score);
        _root.RefreshPurse(m_contentData["purse"], false);
        JSONNode rewards = m_contentData["rewards"];
        RewardData rewardData = new RewardData();
        rewardData.init(_root, rewards);
        Transform signRewardPanel = Instantiate(Viewer.SignRewardPanel) as Transform;
        signRewardPanel.parent = Viewer.transform;
        signRewardPanel.localPosition = Vector3.zero;
        signRewardPanel.localScale = Vector3.one;
        C_RewardWindow controler = new C_RewardWindow();
        _root.MVCManagerInc.add_control("C_RewardWindow", controler);
        controler.Build(signRewardPanel.gameObject, transform);
        // Only the first itemlist entry's rewarddata reaches the reward window.
        string rewardData_ = rewards["itemlist"][0]["rewarddata"].Value;
        controler.Modeler.setInfo(rewardData_, 125);
    }

    //高贵抽卡物品显示
    private void DrawCardGoodsShow()
    {
        Viewer.CurrentScore.text = m_contentData["score"].Value;
        m_goodDatas = m_contentData["godraidlist"] as JSONArray;
        initScrollView();
        JSONNode rewards = m_contentData["rewards"];
        RewardData rewardData = new RewardData();
        rewardData.init(_root, rewards);
        _root.RefreshPurse(m_contentData["purse"], false);
        // Reuses a registered shop-card model; when there is none, it adds a new C_ShopCard
        // control and takes that control's model.
        M_ShopCard modeler = _root.MVCManagerInc.get_model("C_ShopCard") as M_ShopCard;

        if (modeler == null)
        {
            C_ShopCard controler = new C_ShopCard();
            _root.MVCManagerInc.add_control("C_ShopCard", controler);
            modeler = controler.Modeler;
        }
        JSONArray btndatas = new JSONArray();
        btndatas[0]["id"] = "3";
        btndatas[0]["whichComing"] = "2";
        btndatas[0]["index"] = m_index;
        JSONArray herodata = m_contentData["rewards"]["herolist"] as JSONArray;
        // With m_index "0" both costs come from the first godraidlist entry, so a row must have
        // set m_index before this reply.
        oneCost = m_contentData["godraidlist"][System.Convert.ToInt32(m_index)]["cost"].Value;
        tenCost = m_contentData["godraidlist"][System.Convert.ToInt32(m_index)]["10cost"].Value;

        // When herolist holds more than one hero, the ten-draw cost is added as tengold; with one
        // hero only gold is sent.
        if (herodata.Count > 1)
        {
            btndatas[0]["tengold"] = tenCost;
            btndatas[0]["gold"] = oneCost;
            modeler.setInfo(rewardData.getRewardHeros(), btndatas[0], 1);
        }
        else
        {
            btndatas[0]["gold"] = oneCost;
            modeler.setInfo(rewardData.getRewardHeros(), btndatas[0], 1);
        }

    }

    public void setDrawCardIndex(string index)
    {
        m_index = index;
    }

    public void Php_38_26(EventData e)
    {
        m_contentData = (e.Data as JSONNode)["content"];
        // Any tag other than 1, 2 or 3 is ignored, though m_contentData has already been replaced.
        int tag = m_contentData["tag"].AsInt;
        if (tag == 1)
        {
            initView();
        }
        else if (tag == 2)
        {
            DrawCardGoodsShow();
        }
        else if (tag == 3)
        {
            exchgeGoodsShow();
        }
    }

    public void Socket_38_26(EventData e)
    {
        // Unlike Php_38_26, this keeps m_contentData, so the exchange screen still gets the last
        // Php reply.
        JSONNode contentData = (e.Data as JSONNode)["content"];
        m_goodDatas = contentData["godraidlist"] as JSONArray;
        initScrollView();
    }

    private void send_to_Php_38_26()
    {
        JSONNode json = new JSONClass();
        json["code"] = "38-26";
        // Data is sent empty, without the type, count and index that the draw and exchange
        // requests carry.
        json["data"] = string.Empty;
        _root.NetProxyInc.send_to_socket_php(json, true);
    }

    private void on_ScoreExchangeBtn_click()
    {
        _root.MVCManagerInc.hide_control("C_WonderfulActivity");
        (_root.MVCManagerInc.get_model("C_GameMenu") as M_GameMenu).Viewer.GetComponent<UIPanel>().sortingOrder = 2;

        C_HeroScoreExchge controler = new C_HeroScoreExchge();
        _root.MVCManagerInc.add_control("C_HeroScoreExchge", controler);
        // The exchange screen reads score and exchangelist from the stored content.
        controler.Modeler.setInfo(m_contentData);
    }
}
