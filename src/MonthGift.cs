/*
 * Shows two monthly cards and whether each can be claimed. init hooks every recharge and claim
 * button with its index as the event name, subscribes to the "Php_11_7" and "Php_38_7" replies and
 * requests both. The first reply fills card titles, gold figures and product ids. The second
 * stores per-card status in m_monthInfoArray and redraws through disaposeView and initView. A
 * claim click sends a type "3" request; a reply tagged 3 opens a reward window before the redraw.
 * Destroy drops both subscriptions.
 */
using UnityEngine;
using SimpleJSON;
using System;

public class V_MonthGift : MonoBehaviour
{
    /// <summary>
    /// Read at indexes 0 to 3: Php_11_7 writes each of the two titles at i and again at i + 2.
    /// </summary>
    public UILabel[] MonthCardTitle;
    public UILabel[] ImmediatelyGetGold;
    public UILabel[] DailyExtraGiveGold;
    public MVCEventTrigger[] GoToRechargeBtn;
    public MVCEventTrigger[] GetRewardBtn;
    public GameObject[] HasGetRewardObj;
    public UILabel[] RemainDays;
    public GameObject[] RemainDayObj;
    public Transform SignInRewardPanelTrsf;
}

public class M_MonthGift : ModelBase
{
    private JSONNode m_conentData;
    private JSONArray m_monthInfoArray;
    public C_MonthGift Controler;
    public V_MonthGift Viewer;
    /// <summary>
    /// Filled by Php_11_7 with one product id per card.
    /// </summary>
    private string[] product_id = new string[2];

    public void init()
    {
        // The index string becomes the EventData name, which on_GainRewardBtn_click parses back
        // into the card index.
        for(int i = 0;i < Viewer.GoToRechargeBtn.Length;i++)
        Viewer.GoToRechargeBtn[i].onClick.Add(new EventDelegate(this, "on_GoToRechargeBtn_click", new EventData(this, i.ToString())));

        for (int i = 0; i < Viewer.GetRewardBtn.Length; i++)
            Viewer.GetRewardBtn[i].onClick.Add(new EventDelegate(this, "on_GainRewardBtn_click", new EventData(this, i.ToString())));

        EventCenter.instance().asyn_add(this, "Php_11_7");
        EventCenter.instance().asyn_add(this, "Php_38_7");
        send_to_Php_11_7();
        send_to_Php_38_7("1");
    }

    public void Destroy()
    {
        EventCenter.instance().remove(this, "Php_11_7");
        EventCenter.instance().remove(this, "Php_38_7");
    }

    private void disaposeView(int tag)
    {

        // Tag 3 marks the reply to a claim; the reward list in m_conentData is shown in a new
        // reward window parented to the NGUI root.
        if(tag == 3)
        {
            JSONNode jsonData = m_conentData["rewards"];
            var tmpRewardData = new RewardData();
            tmpRewardData.init(_root,jsonData);
            var obj = Instantiate(Viewer.SignInRewardPanelTrsf) as Transform;
            obj.parent = SceneConfig.instance().NGUIRoot;
            obj.localPosition = Vector3.zero;
            obj.localScale = Vector3.one;
            var rewardCil = new C_RewardWindow();
            _root.MVCManagerInc.add_control("C_RewardWindow",rewardCil);
            rewardCil.Build(obj.gameObject,transform);          
            rewardCil.Modeler.setInfo(tmpRewardData);
           
        }
        initView();
    }

    private void initView()
    {
     

        bool iscard;
        bool status;

        for(int i = 0;i < m_monthInfoArray.Count;i++)
        {
            iscard = m_monthInfoArray[i]["iscard"].AsBool;
            status = m_monthInfoArray[i]["status"].AsBool;

            // An owned card swaps the recharge button for the claim button and the days left;
            // status false replaces the claim button with the taken marker.
            if(iscard)
            {
                Viewer.GoToRechargeBtn[i].gameObject.SetActive(false);
                Viewer.GetRewardBtn[i].gameObject.SetActive(true);
                Viewer.RemainDayObj[i].SetActive(true);

                if(!status)
                {
                    Viewer.GetRewardBtn[i].gameObject.SetActive(false);
                    Viewer.HasGetRewardObj[i].SetActive(true);
                }

                Viewer.RemainDays[i].text = m_monthInfoArray[i]["total"].Value;
            }
            else
            {
                Viewer.GoToRechargeBtn[i].gameObject.SetActive(true);
                Viewer.GetRewardBtn[i].gameObject.SetActive(false);
            }

        }
    }

    private void Php_11_7(EventData e)
    {
        JSONNode jsonData = (e.Data as JSONNode)["content"]["activitylist"]["monthcard"];
        JSONArray jsonarray = new JSONArray();
        // Only the first two cards are copied, so the loop below runs twice.
        jsonarray[0] = jsonData[0];
        jsonarray[1] = jsonData[1];

        for (int i = 0; i < jsonarray.Count; i++)
        {
            Viewer.MonthCardTitle[i].text = jsonarray[i]["title"].Value;
            Viewer.MonthCardTitle[i + 2].text = jsonarray[i]["title"].Value;
            Viewer.ImmediatelyGetGold[i].text = jsonData[i]["buycost"].Value;
            // Takes the third '|' field of the first ',' entry: "a|b|300,c|d|5" gives "300".
            Viewer.DailyExtraGiveGold[i].text = jsonData[i]["rewarddata"].Value.Split(',')[0].Split('|')[2];
            product_id[i] = jsonarray[i]["product_id"].Value;
        }
    }

    private void Php_38_7(EventData e)
    {
      
        JSONNode jsonData = (e.Data as JSONNode)["content"];

        m_conentData = jsonData;
        // initView and on_GainRewardBtn_click index this array, so they need this reply to have
        // arrived first.
        m_monthInfoArray = m_conentData["monthinfo"].AsArray;

        disaposeView(jsonData["tag"].AsInt);
    }

    private void send_to_Php_11_7()
    {
        JSONNode node = new JSONClass();
        node["code"] = "11-7";
        node["data"] = string.Empty;

        _root.NetProxyInc.send_to_socket_php(node, true);
    }

    private void send_to_Php_38_7(string tag,string index = "")
    {
        JSONClass node = new JSONClass();
        node["code"] = "38-7";

        // Tag "1" is the plain status query with empty data; any other tag sends an object with a
        // type and an index.
        if(tag == "1")
            node["data"] = string.Empty;
        else
        {
            node["data"]["type"] = tag;
            node["data"]["index"] = index;
        }
   
        _root.NetProxyInc.send_to_socket_php(node, true);
    }

    #region on_event_click
    private void on_GoToRechargeBtn_click(EventData e)
    {
        if (!_root.Modules["recharge"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode((10071)));
            return;
        }
        var tmpRecharge = new C_Recharge();
        _root.MVCManagerInc.add_control("C_Recharge", tmpRecharge);
    }

    private void on_GainRewardBtn_click(EventData e)
    {
        var index= int.Parse(e.Name);
        // Cards whose canbuy flag is false send nothing; button 0 sends index "1".
        if (!m_monthInfoArray[index]["canbuy"].AsBool)
             return;
         send_to_Php_38_7("3",(index + 1).ToString());
    }
    #endregion
}
