/*
 * Model for the score-exchange screen. setInfo rebuilds one ScoreExchgeItem per exchangelist
 * entry, giving each its zero-based index as a string and the current score. setScore updates the
 * stored score and its label after an exchange reply. The return button re-adds
 * C_WonderfulActivity and deletes this control, and Destroy puts the game menu panel's sorting
 * order back to 0.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class M_HeroScoreExchge : ModelBase
{
    public V_HeroScoreExchge Viewer;
    public C_HeroScoreExchge Controler;
    private List<GameObject> m_goodList;
    private string score; 

    public void init()
    {
        Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_ReturnBtn_click", new EventData(this)));
        m_goodList = new List<GameObject>();
    }

    public void Destroy()
    {
        (_root.MVCManagerInc.get_model("C_GameMenu") as M_GameMenu).Viewer.GetComponent<UIPanel>().sortingOrder = 0;
    }

    public void setInfo(JSONNode contentData)
    {
        score = contentData["score"].Value;
        Viewer.CurrentScore.text =score;
        JSONArray exchangeList = contentData["exchangelist"] as JSONArray;
        // Old rows are destroyed first, so calling setInfo again replaces the list instead of
        // appending to it.
        destroyGoodList();

        for (int i = 0; i < exchangeList.Count; i++)
        {
            Transform goodsItem = Instantiate(Viewer.ScoreExchgeItem) as Transform;
            goodsItem.parent = Viewer.Grid.transform;
            goodsItem.localPosition = Vector3.zero;
            goodsItem.localScale = Vector3.one;
            m_goodList.Add(goodsItem.gameObject);

            ScoreExchgeItem script = goodsItem.GetComponent<ScoreExchgeItem>();
            // The third entry gets index "2". Rows keep the score passed here, and a later
            // setScore does not reach them.
            script.setInfo(exchangeList[i],i+"",score);
        }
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

    public void setScore(string  score)
    {
        this.score = score;
        Viewer.CurrentScore.text = score;
    }

    public void send_to_Php_38_26(int index,int count)
    {
        JSONNode json = new JSONClass();
        json["code"] = "38-26";
        json["data"] = new JSONClass();
        // Uses type 3, where the draw rows use type 2; index and count are sent as strings.
        json["data"]["type"] = "3";
        json["data"]["count"] = count.ToString();
        json["data"]["index"] = index.ToString();
        _root.NetProxyInc.send_to_socket_php(json, true);
    }

    private void on_ReturnBtn_click()
    {
        _root.MVCManagerInc.add_control("C_WonderfulActivity", new C_WonderfulActivity());
        _root.MVCManagerInc.del_control("C_HeroScoreExchge");
    }
}
