/*
 * Runs the scrolling battle background. init sets the image name, slot count and current point.
 * run then loads textures into the background slots. tween moves the whole view so the current
 * point lines up with TopPointPostion. When that move ends, finish_tween advances the point and
 * reports back to the parent M_Battle, which decides what happens next.
 */
using UnityEngine;

public class M_FightMap : ModelBase {

    public M_Battle _parent;
    public V_FightMap Viewer;

    public float Dtime = 1.0f;
    public int Nums;
    public string  Name;
    public int NowLocationPoint;
    public Transform TopPointPostion;

	/// <summary>
	/// 初始化背景
	/// </summary>
    public virtual void init()
    {
       NowLocationPoint = 1;
       Name = "chengmen1";
       Nums = 1;
    }
	
	/// <summary>
	/// 运行
	/// </summary>
    public virtual void run()
    {
        string pid;

        pid = "1";
        // Nums is raised before the loop, so the first run after init fills two slots,
        // BackGroundPic[0] and [1], each with "chengmen1_1".
        Nums++;
        for (int i = 0; i < Nums; i++)
        {
            set_pic(Name + "_" + (pid), Viewer.BackGroundPic[i]);
        }
    }
    
	/// <summary>
	/// 设置图片
	/// </summary>
	/// <param name="_name">图片名</param>
	/// <param name="_pid">id</param>
    void set_pic(string _name, UITexture _pid)
    {
        // Textures load from the "FightBackGround/" folder in the "Battle" group.
        _pid.mainTexture = SceneConfig.instance().LoadTexture("FightBackGround/" + _name, "Battle");
    }

	/// <summary>
	/// 图片动画
	/// </summary>
    public virtual void tween()
    {
        // The offset from TopPointPostion to the current point is subtracted from the view's
        // position, which moves that point onto the top position; the move is linear and lasts
        // Dtime seconds.
        Vector3 v = ((Component)Viewer).transform.position - (Viewer.Point[NowLocationPoint].position - TopPointPostion.position);
        Holoville.HOTween.HOTween.To(((Component)Viewer).transform, Dtime, new Holoville.HOTween.TweenParms().Prop("position", v).Ease( Holoville.HOTween.EaseType.Linear).OnComplete(finish_tween));
    }

	/// <summary>
	/// 图片动画结束
	/// </summary>
    void finish_tween()
    {
        // The index is advanced before the parent is told, so the parent already sees the next
        // point.
        NowLocationPoint++;
        _parent.finish_map_tween();
    }

	/// <summary>
	/// 天气效果
	/// </summary>
	/// <param name="_weather">名称</param>
    public void weather(string _weather)
    {
        switch (_weather)
        {
            case "rain":
                Viewer.Rain.gameObject.SetActive(true);
                break;
            case "random":
                // "random" turns rain on when the value is above 0, which is roughly half the
                // time.
                float x = Random.Range(-1f, 1f);
                if (x > 0)
                {
                    Viewer.Rain.gameObject.SetActive(true);
                }
                else
                {
                    Viewer.Rain.gameObject.SetActive(false);
                }
                break;
            default:
                Viewer.Rain.gameObject.SetActive(false);
                break;
        }
    }

    //变灰
    public void dark()
    {
        UITexture[] _BackGroundPics = Viewer.BackGroundPic;
        foreach (UITexture _Pic in _BackGroundPics)
        {
            // Keeps the colour but lowers alpha to 0.2; bright sets it back to 1.
            _Pic.color = new Color(1.0f, 1.0f, 1.0f, 0.2f);
        }
    }

    //变亮
    public void bright()
    {
        UITexture[] _BackGroundPics = Viewer.BackGroundPic;
        foreach (UITexture _Pic in _BackGroundPics)
        {
            _Pic.color = new Color(1.0f, 1.0f, 1.0f, 1);
        }
    }

	/// <summary>
	/// 获取对话框的显示位置
	/// </summary>
	/// <returns></returns>
    public virtual Vector3 get_enemy_location_point()
    {
        // Uses the background slot at NowLocationPoint, moved 100 units down in local space.
        Vector3 _pos = Viewer.BackGroundPic[NowLocationPoint].transform.localPosition;

        _pos.y -= 100;

        return _pos;
    }
}
