/*
 * Fills one normal copy node from a JSON record, locks it when an open condition is given, and
 * turns its link toward the next node. A click either requests the copy's point list or shows the
 * lock reason. init must run before setInfo, because init sets isOpen to true and would undo a
 * lock.
 */
using UnityEngine;
using SimpleJSON;

public class M_NormalCopy : ModelBase
{
    public V_NormalCopy Viewer;
    public C_NormalCopy Controler;

    bool isOpen;
    string openCond;
    int index;

    Vector3 selfPos;
    Vector3 nextPos;
    int _lastIndex;
    public void init()
    {
        isOpen = true;
        // The normal background and the button shown while locked both lead to on_click.
        Viewer.BgClick.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, null)));
        Viewer.UnActiveBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, null)));
    }
    public void setInfo(JSONNode info, int _index, int copyNum)
    {
        Viewer.CopyNum.text = copyNum+"";
        index = _index;
        SceneConfig config = SceneConfig.instance();

        Viewer.Bg.mainTexture = (Texture)config.LoadTexture("NormalCopyBg/" + info["image"], "Duplicate");
        Viewer.Bg.MakePixelPerfect();
        Viewer.Icon.mainTexture = (Texture)config.LoadTexture("DialogHead/" + info["icon"], "Duplicate");
        Viewer.Icon.MakePixelPerfect();
        Viewer.Name.text = info["name"];
        Viewer.UnActiveName.text = info["name"];
        Viewer.CurrentStars.text = info["stars"];
        Viewer.MaxStars.text = info["maxStars"];
        openCond = info["openCond"];
        Viewer.OpenCondition.text = openCond;
         bool hasBoss= info["passtime"].AsInt==0?false:true;
        // Any non-empty condition text locks the entry: the view turns grey, the locked name and
        // condition show, and the link line is hidden.
        if (openCond != string.Empty)
        {
            isOpen = false;
            Viewer.NameObj.SetActive(false);
            Viewer.Gray.ChangeGrey();
            Viewer.OpenCondition.gameObject.SetActive(true);
            Viewer.UnActiveName.gameObject.SetActive(true);
            Viewer.Link.gameObject.SetActive(false);
        }
        Viewer.RedTip.SetActive(info["hasbox"].AsBool);

        if (_index % 2 == 0)
        {
            Viewer.Icon.transform.localPosition = new Vector3(-200f, 10f, 0f);
        }

        // Uses the positions stored by setCopyPoint, so that call must come first. For example,
        // self (0,0) and next (-3,4) give 53.13 from calcEuler, plus 90 for the negative x, which
        // makes 143.13 degrees.
        float jiao = calcEuler(selfPos, nextPos);
        if (nextPos.x < 0)
        {
            jiao += 90;
        }
        Viewer.Link.transform.localEulerAngles = new Vector3(0, 0, jiao);//本地关卡路径旋转角度

        if (info["stars"].AsInt == info["maxStars"].AsInt)
        {
            Viewer.Link.color = new Color(1, 1, 0);
        }
        if (_index == 1)
        {
            Viewer.CurrentTag.gameObject.SetActive(true);
            Viewer.EffectObj.SetActive(true);
        }
    }
    //计算connect两端的角度（角度制）
    float calcEuler(Vector3 selfPos, Vector3 nextPos)
    {
        // The vertical gap is taken as an absolute value, so the result lies between 0 and 90
        // degrees. For example, a gap of (3,4) gives asin(4/5), about 53.13.
        float sm = Mathf.Sqrt((selfPos.x - nextPos.x) * (selfPos.x - nextPos.x) + (selfPos.y - nextPos.y) * (selfPos.y - nextPos.y));
        float am = Mathf.Abs((selfPos.y - nextPos.y));
        return Mathf.Asin(am / sm) * Mathf.Rad2Deg;
    }

    public void setCopyPoint(Vector3 selfPos, Vector3 nextPos, int lastIndex)
    {
        this.selfPos = selfPos;
        this.nextPos = nextPos;
        _lastIndex = lastIndex;
    }

    public void on_click(EventData e)
    {
        if (isOpen)
        {
            _root.MVCManagerInc.send("C_Duplicate", "get_point_list", index);
            EventCenter.instance().asyn_send(this, "checkNextNode");
        }
        else
        {
            SceneConfig.instance().show_systemTips(openCond);
        }
    }
}
