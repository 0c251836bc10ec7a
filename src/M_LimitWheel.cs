/*
 * Drives a timed prize wheel. init asks the server for "38-25" with type init, and the reply lays
 * out a ring of reward icons. Each start click sends type gold, and that reply supplies the
 * winning index and sets runState to 1. Update then steps a selector around the ring, slowing it
 * down until it stops on the winner. After that, the rewardwindow coroutine shows the prizes and
 * re-enables the button. Both reply kinds also refresh the cost, the activity period and a
 * one-second end-time countdown.
 */
using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class M_LimitWheel : ModelBase {
    public V_LimitWheel Viewer;

    public C_LimitWheel Controler;

    /// <summary>
    /// Local positions of the ring slots in build order. Update indexes into this list, and an
    /// empty list means the ring is not built yet.
    /// </summary>
    private List<Vector3> tmpPos;

    private int x = -210;

    private int y = 290;

    private int xOffset = 105;

    private int yOffset = 105;

    /// <summary>
    /// runState: 0 means idle, 1 means spinning in Update, and 2 means stopped while the reward
    /// window is pending.
    /// </summary>
    private int count = 1;

    public int speed = 2;

    public int maxSpeed = 10;

    private int cycle = 320;

    private int limitSpeed = 150;

    private RequestType nowType;

    private RewardData reward;

    private JSONArray scoreRankData;

    private JSONArray rewardTipsData;

    private JSONNode rewardsData;

    private int cost;

    private int freeTimes;

    private int activityTimes;

    private bool freeStatus;

    private int remainsTime;

    private int startIndex;

    public int resultNum;

    public int runState;

    private int mod;

    private int rollTimes;

    private int currentIndex;

    public M_LimitWheel() {
    }

    public void init() {
        this.tmpPos = new List<Vector3>();
        this.Viewer.startBtn.onClick.Add(new EventDelegate(this, "on_StartBtn_Click", new EventData(this, null, false)));
        EventCenter.instance().asyn_add(this, "Php_38_25");
        this.send_server(RequestType.init, 1);
    }

    public void Destroy() {
        EventCenter.instance().remove(this, "Php_38_25");
    }

    /// <summary>
    /// Ignored until the ring exists. It checks gold against the last cost reported by the server.
    /// The button is disabled before the runState check, and rewardwindow re-enables it later.
    /// </summary>
    public void on_StartBtn_Click(EventData e) {
        if (this.tmpPos.Count == 0) {
            return;
        }
        if (this.cost > this._root.UserInfo["gold"].AsInt) {
            this._root.showGuideRecharge();
            return;
        }
        this.Viewer.startBtn.gameObject.GetComponent<UIButton>().enabled = false;
        this.Viewer.startBtn.gameObject.GetComponent<UIButton>().isEnabled = false;
        this.Viewer.startBtn.gameObject.GetComponent<BoxCollider>().enabled = false;
        this.Viewer.startBtn.gameObject.GetComponent<UISprite>().color = Color.blue;
        if (this.runState != 0) {
            return;
        }
        this.send_server(RequestType.gold, 1);
    }

    /// <summary>
    /// The type is sent as its enum number (init 1, gold 2). nowType is kept so the reply handler
    /// knows which kind of response arrived.
    /// </summary>
    private void send_server(RequestType mType, int count = 1) {
        this.nowType = mType;
        JSONNode request = new JSONClass();
        request["data"] = new JSONClass();
        request["code"] = "38-25";
        request["data"]["type"].AsInt = (int)this.nowType;
        request["data"]["count"].AsInt = count;
        this._root.NetProxyInc.send_to_socket_php(request, true);
    }

    /// <summary>
    /// Remaining seconds are computed as endtime minus the current time in seconds since the epoch
    /// taken at local time. The countdown is only started if it is not already running, so repeated
    /// replies do not stack timers. An init reply only builds the ring. A spin reply resets speed
    /// to 3 and maxSpeed to 10, stores the winning index, and sets runState 1, which starts the
    /// animation in Update.
    /// </summary>
    public void Php_38_25(EventData e) {
        JSONNode content = (e.Data as JSONNode)["content"];
        long startTime = content["starttime"].AsInt;
        long endTime = content["endtime"].AsInt;
        DateTime now = DateTime.Now;
        long nowSeconds = (long)(now - (new DateTime(1970, 1, 1, 0, 0, 0, 0)).ToLocalTime()).TotalSeconds;
        this.remainsTime = (int)(endTime - nowSeconds);
        if (this.remainsTime > 0 && !base.IsInvoking("remainCountTime")) {
            base.InvokeRepeating("remainCountTime", 0f, 1f);
        }
        this.setActivityTime(startTime, endTime);
        this.cost = content["cost"].AsInt;
        this.Viewer.costKC.text = this.cost.ToString();
        if (this.nowType == RequestType.init) {
            this.initItemList(content["rewarddata"] as JSONArray);
            return;
        }
        this.rewardsData = content["rewards"];
        this._root.RefreshPurse(content["purse"], false);
        this.speed = 3;
        this.maxSpeed = 10;
        this.resultNum = content["index"].AsInt;
        this.runState = 1;
    }

    /// <summary>
    /// Waits half a second after the wheel stops, then returns to idle so a new spin is allowed. It
    /// builds the reward window from the rewards stored by the last spin reply.
    /// </summary>
    private IEnumerator rewardwindow() {
        yield return new WaitForSeconds(0.5f);
        this.runState = 0;
        JSONNode jSONNodes = this.rewardsData;
        RewardData rewardDatum = new RewardData();
        rewardDatum.init(this._root, jSONNodes);
        Transform rewardMC = UnityEngine.Object.Instantiate(this.Viewer.RewardMC) as Transform;
        rewardMC.parent = this.Viewer.transform;
        rewardMC.localPosition = Vector3.zero;
        rewardMC.localScale = Vector3.one;
        C_RewardWindow cRewardWindow = new C_RewardWindow();
        this._root.MVCManagerInc.add_control("C_RewardWindow", cRewardWindow);
        cRewardWindow.Build(rewardMC.gameObject, base.transform);
        cRewardWindow.Modeler.setInfo(rewardDatum);
        this.Viewer.startBtn.gameObject.GetComponent<UIButton>().enabled = true;
        this.Viewer.startBtn.gameObject.GetComponent<UIButton>().isEnabled = true;
        this.Viewer.startBtn.gameObject.GetComponent<BoxCollider>().enabled = true;
        this.Viewer.startBtn.gameObject.GetComponent<UISprite>().color = Color.white;
    }

    private string getRewardName(string _reward) {
        JSONNode rewardInfo = StringUtil.getRewardInfo(this._root, _reward);
        return this._root.getTextColorByStars(rewardInfo["color"].AsInt) + rewardInfo["name"].Value;
    }

    /// <summary>
    /// Counts frames while spinning. Every speed-th frame the selector moves one slot, wrapping
    /// from 15 back to 0. Each move raises maxSpeed, and once it passes 65 each move also raises
    /// speed, which spaces the moves further apart. For example, with speed 3 and maxSpeed 10, the
    /// 56th move happens at frame 168 and lifts maxSpeed to 66, so speed becomes 4 and the next
    /// move waits until frame 172. The spin ends only after frame 328 and when the selector sits on
    /// resultNum.
    /// </summary>
    private void Update() {
        if (this.runState == 1) {
            this.rollTimes++;
            if (this.rollTimes <= this.cycle + 8 || this.currentIndex != this.resultNum) {
                if (this.rollTimes % this.speed == 0) {
                    this.currentIndex++;
                    if (this.currentIndex > 15) {
                        this.currentIndex = 0;
                    }
                    this.Viewer.SelectObj.localPosition = this.tmpPos[this.currentIndex];
                    this.maxSpeed++;
                    if (this.maxSpeed > 65) {
                        this.speed++;
                    }
                }
            }
            else {
                // Setting state 2 first stops further spin frames before the coroutine resets
                // runState to 0.
                this.runState = 2;
                this.Viewer.SelectObj.localPosition = this.tmpPos[this.resultNum];
                base.StartCoroutine(this.rewardwindow());
                this.currentIndex = this.resultNum;
                this.rollTimes = 0;
                this.speed = 3;
            }
        }
    }

    /// <summary>
    /// Converts the two epoch-second values to dates and shows year, month and day for each, joined
    /// with localized unit strings.
    /// </summary>
    private void setActivityTime(long _startTime, long _endTime) {
        DateTime startDate = (new DateTime(1970, 1, 1, 0, 0, 0, 0)).AddSeconds((double)_startTime);
        DateTime endDate = (new DateTime(1970, 1, 1, 0, 0, 0, 0)).AddSeconds((double)_endTime);
        this.Viewer.ActivityPeriod.text = string.Concat(new object[] { startDate.Date.Year, this._root.getLanguageByCode(10252), startDate.Date.Month, this._root.getLanguageByCode(10253), startDate.Date.Day, this._root.getLanguageByCode(10254), "——", endDate.Date.Year, this._root.getLanguageByCode(10252), endDate.Date.Month, this._root.getLanguageByCode(10253), endDate.Date.Day, this._root.getLanguageByCode(10254) });
    }

    /// <summary>
    /// Runs every second. It turns the remaining seconds into a date offset from the epoch and
    /// shows Day−1 as days. For example, 90061 s gives 2 Jan 01:01:01, which shows as 1 day, 1 h, 1
    /// m, 1 s. If the offset runs past January, Month−1 is prepended as months. When the time
    /// reaches 0, it shows a fixed text and cancels itself.
    /// </summary>
    private void remainCountTime() {
        if (this.remainsTime <= 0) {
            this.Viewer.EndLeftTime.text = this._root.getLanguageByCode(10257);
            base.CancelInvoke("remainCountTime");
            return;
        }
        DateTime dateTime = (new DateTime(1970, 1, 1, 0, 0, 0, 0)).AddSeconds((double)this.remainsTime);
        this.Viewer.EndLeftTime.text = string.Concat(new object[] { dateTime.Day - 1, this._root.getLanguageByCode(10258), dateTime.Hour, this._root.getLanguageByCode(10259), dateTime.Minute, this._root.getLanguageByCode(10260), dateTime.Second, this._root.getLanguageByCode(10261) });
        if (dateTime.Month > 1) {
            this.Viewer.EndLeftTime.text = string.Concat((dateTime.Month - 1).ToString(), this._root.getLanguageByCode(10253), this.Viewer.EndLeftTime.text);
        }
        this.remainsTime--;
    }

    /// <summary>
    /// Lays the slots out clockwise around the border of a 5×5 grid with a 105-unit step. Slots 0–4
    /// form the top row, with x running from −210 to 210 at y 290. Slots 5–7 run down the right
    /// column at x 210, with y 185, 80 and −25. Slots 8–12 run along the bottom row at y −130, with
    /// x from 210 back to −210. Slots 13–15 run up the left column at x −210, with y −25, 80 and
    /// 185.
    /// </summary>
    private void initItemList(JSONArray dataList) {
        int posX;
        int posY;
        Transform rewardParent = this.Viewer.rewardParent;
        for (int i = 0; i < dataList.Count; i++) {
            if (i >= 5) {
                posX = 0;
                if (i < 5 || i > 7) {
                    posX = (i <= 7 || i > 12 ? this.x : this.x + (12 - i) * this.xOffset);
                }
                else {
                    posX = this.x + this.xOffset * 4;
                }
            }
            else {
                posX = this.x + i * this.xOffset;
            }
            if (i < 5) {
                posY = this.y;
            }
            else {
                posY = (i >= 5 && i <= 7 ? this.y - (i - 4) * this.yOffset : (i <= 7 || i > 12 ? this.y - (16 - i) * this.yOffset : this.y - 4 * this.yOffset));
            }
            Transform transforms = UnityEngine.Object.Instantiate(this.Viewer.item) as Transform;
            transforms.name = i.ToString();
            transforms.parent = rewardParent;
            transforms.localPosition = new Vector3((float)posX, (float)posY, 0f);
            this.tmpPos.Add(transforms.localPosition);
            transforms.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            C_CommonIcon cCommonIcon = new C_CommonIcon();
            cCommonIcon.Build(transforms.gameObject, base.transform);
            cCommonIcon.Modeler.setRewardInfo(dataList[i]["rewards"].Value);
        }
    }

    private enum RequestType {
        init = 1,
        gold = 2
    }
}
