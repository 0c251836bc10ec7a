/*
 * Plays one short battle effect whose behaviour is set through public fields before run. run
 * either starts at once or schedules run2 after DelayTime. run2 builds the view for FxName, places
 * it with optional jitter and puts it in the blood or normal layer. It then fills labels and head
 * sprites in Viewer.Map slots according to which text and picture fields are set, applies the
 * optional rotations, and starts a tween whose completion destroys the effect through Controler.
 * It also asks the parent to play the skill voice, and PlayVoice plays SkillVoiceName on an audio
 * object made on first use.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class M_FightFx : ModelBase
{
    public M_Battle _parent;
    public V_FightFx Viewer;
    public C_FightFx Controler;
    public string Name = string.Empty;
    public string FxName = string.Empty;
    public float Dtime = 1.5f;
    public Vector3 Postion;
    public string Text1 = string.Empty;
    public string Text2 = string.Empty;
    public string Text3 = string.Empty;
    /// <summary>
    /// Any value of zero or below, including the default -1, makes run start the effect
    /// immediately.
    /// </summary>
    public float DelayTime = -1;
    public bool IsCanRotation;
    public Vector3 OrFace;
    public bool IsTween;
    public Vector3 ToPosition;
    public Transform BloodLayer;
    public Transform NormalLayer;
    public bool IsRandomPosition = false;
    public string DiaoBaoPicName = string.Empty;
    public string SkillName = string.Empty;
    public string Heji2PicNameLeftHero = string.Empty;
    public string Heji2PicNameRightHero = string.Empty;
    public string Heji2PicNameMiddleHero = string.Empty;
    public bool IsRoleSkill = false;
    public bool IsSkillRotation = false;
    public bool IsNanNvZhuSkill = false;
    public string NanNvSkillName = string.Empty;
    public string SkillVoiceName = string.Empty;
    public string SkillRotationType;
    public string AnimationName = string.Empty;

    private AudioSourceCode ASource;

    public M_FightFx()
        : base()
    {
    }

    public virtual void init()
    {
    }

    /// <summary>
    /// set_tween, set_roation, set_role_skill and Rotate only set fields that run2 reads, so they
    /// must be called before run2 executes.
    /// </summary>
    public virtual void set_tween(Vector3 _p)
    {
        ToPosition = _p;
        IsTween = true;
    }

    public virtual void set_roation(Vector3 _face)
    {
        OrFace = _face;
        IsCanRotation = true;
    }

    public virtual void set_role_skill(Vector3 _p)
    {
        ToPosition = _p;
        IsTween = true;
        IsRoleSkill = true;
    }

    public virtual void run()
    {
        if (DelayTime > 0)
        {
            // Invoke calls run2 by its name after DelayTime seconds, so renaming run2 would stop
            // delayed effects from starting.
            Invoke("run2", DelayTime);
        }
        else
        {
            run2();
        }
    }

    public virtual void run2()
    {
        Controler.create_view(FxName);
        // An effect without its own Name takes FxName.
        if (Name == string.Empty)
        {
            Name = FxName;
        }
        if (IsRandomPosition)
        {
            // Each of x and y gets rand_int(-10, 10) divided by 100 added, so a draw of 7 adds
            // 0.07 and -10 subtracts 0.10; z is kept.
            Postion = new Vector3(((float)DalnolixStd.rand_int(-10, 10)) / 100f + Postion.x, ((float)DalnolixStd.rand_int(-10, 10)) / 100f + Postion.y, Postion.z);
        }
        Viewer.transform.position = Postion;

        // BloodLayer is used only when it is set and FxName contains "bloodeffect"; every other
        // effect goes to NormalLayer.
        if (BloodLayer != null && FxName.IndexOf("bloodeffect") != -1)
        {
            Viewer.transform.parent = BloodLayer;
        }
        else
        {
            Viewer.transform.parent = NormalLayer;
        }
        show_text();

        if (DiaoBaoPicName != string.Empty)
        {
            diao_bao_show(DiaoBaoPicName);
        }
        if (IsNanNvZhuSkill)
        {
            nannvzhu_skillname();
        }
        // Nothing here runs unless the left name is set; a middle name then selects the three-head
        // layout, otherwise the two-head layout is used with the left and right names.
        if (Heji2PicNameLeftHero != string.Empty)
        {
            if (Heji2PicNameMiddleHero != string.Empty)
            {
                trible_fight_show(Heji2PicNameLeftHero, Heji2PicNameMiddleHero, Heji2PicNameRightHero);
            }
            else
            {
                double_fight_show(Heji2PicNameLeftHero, Heji2PicNameRightHero);
            }
        }
        if (IsCanRotation)
        {
            // Both vectors are flattened to z=0 so the turn stays in the screen plane, mapping the
            // direction toward OrFace onto the direction toward ToPosition; with OrFace to the
            // right and ToPosition straight above, that is a 90-degree turn about z.
            Vector3 _v1 = OrFace - Viewer.transform.position;
            Vector3 _v2 = ToPosition - Viewer.transform.position;
            _v1.z = 0;
            _v2.z = 0;
            Quaternion qv = Quaternion.FromToRotation(_v1, _v2);
            Viewer.transform.rotation = qv;
        }
        if (IsSkillRotation)
        {
            skill_Rotate(SkillRotationType);
        }
        if (IsTween)
        {
            if (IsRoleSkill)
            {
                role_fx();
            }
            else
            {
                HOTween.To(Viewer.transform, Dtime, new TweenParms().Prop("position", ToPosition).Ease(EaseType.Linear).OnComplete(finish_tween));
            }
        }
        else
        {
            // Without IsTween the tween targets Postion, where the view already sits, so it only
            // waits Dtime seconds (1.5 by default) before finish_tween destroys the effect.
            HOTween.To(Viewer.transform, Dtime, new TweenParms().Prop("position", Postion).Ease(EaseType.Linear).OnComplete(finish_tween));
        }
        // Plays the named state on the Animator of the "buffword" entry in Viewer.HashMap.
        if (AnimationName != string.Empty)
        {
            (Viewer.HashMap["buffword"].GameObj.GetComponent("Animator") as UnityEngine.Animator).Play(AnimationName);
        }

        _parent.PlayFightSkillVoice(this);
    }

    private void nannvzhu_skillname()
    {
        UILabel _l;
        _l = Viewer.Map[0].GameObj.GetComponent("UILabel") as UILabel;
        _l.text = NanNvSkillName;
    }

    private void diao_bao_show(string _v)
    {
        SpriteRenderer _s;
        UILabel _l;

        _s = Viewer.Map[0].GameObj.GetComponent("SpriteRenderer") as SpriteRenderer;
        _s.sprite = SceneConfig.instance().LoadSprite("DialogHead/" + _v, "Battle");

        _l = Viewer.Map[1].GameObj.GetComponent("UILabel") as UILabel;
        _l.text = SkillName;
    }

    /// <summary>
    /// Heads go to Map slots 0 and 2 and the skill name to slot 4, while trible_fight_show uses
    /// slots 0, 2, 4 and 6, so each layout's prefab needs matching components at those slots.
    /// </summary>
    private void double_fight_show(string _left, string _right)
    {
        SpriteRenderer _s;
        UILabel _l;

        _s = Viewer.Map[0].GameObj.GetComponent("SpriteRenderer") as SpriteRenderer;
        _s.sprite = SceneConfig.instance().LoadSprite("FightHead/" + _left, "Battle");

        _s = Viewer.Map[2].GameObj.GetComponent("SpriteRenderer") as SpriteRenderer;
        _s.sprite = SceneConfig.instance().LoadSprite("FightHead/" + _right, "Battle");

        _l = Viewer.Map[4].GameObj.GetComponent("UILabel") as UILabel;
        _l.text = SkillName;
    }

    private void trible_fight_show(string _left, string _middle, string _right)
    {
        SpriteRenderer _s;
        UILabel _l;

        _s = Viewer.Map[0].GameObj.GetComponent("SpriteRenderer") as SpriteRenderer;
        _s.sprite = SceneConfig.instance().LoadSprite("FightHead/" + _left, "Battle");

        _s = Viewer.Map[2].GameObj.GetComponent("SpriteRenderer") as SpriteRenderer;
        _s.sprite = SceneConfig.instance().LoadSprite("FightHead/" + _middle, "Battle");

        _s = Viewer.Map[4].GameObj.GetComponent("SpriteRenderer") as SpriteRenderer;
        _s.sprite = SceneConfig.instance().LoadSprite("FightHead/" + _right, "Battle");

        _l = Viewer.Map[6].GameObj.GetComponent("UILabel") as UILabel;
        _l.text = SkillName;
    }

    private void show_text()
    {
        if (Text1 != string.Empty)
        {
            (Viewer.Map[0].GameObj.GetComponent("UILabel") as UILabel).text = Text1;
        }
        if (Text2 != string.Empty)
        {
            (Viewer.Map[1].GameObj.GetComponent("UILabel") as UILabel).text = Text2;
        }
        if (Text3 != string.Empty)
        {
            (Viewer.Map[2].GameObj.GetComponent("UILabel") as UILabel).text = Text3;
        }
    }

    /// <summary>
    /// The straight tweens and the curved role_fx tween both end here, so every effect that reaches
    /// a tween removes itself when it finishes.
    /// </summary>
    private void finish_tween()
    {
        Controler.Destroy();
    }

    private void role_fx()
    {
        // Builds a cubic Bezier from Postion to ToPosition with two random control points inside
        // the box the endpoints span, at z 1. It samples t from 0.01 to 1.00 in steps of 0.01 into
        // 100 points. The tween lasts a fixed 0.5 seconds regardless of Dtime and turns the view
        // along the curve in 2D.
        Vector3[] path = new Vector3[100];
        Vector3 point1 = this.Postion;
        Vector3 point4 = this.ToPosition;
        Vector3 point2 = new Vector3(Random.Range(point1.x, point4.x), Random.Range(point1.y, point4.y), 1);
        Vector3 point3 = new Vector3(Random.Range(point1.x, point4.x), Random.Range(point1.y, point4.y), 1);
        Bezier beizerLine = new Bezier(point1, point2, point3, point4);
        for (int i = 1; i <= 100; i++)
        {
            path[i - 1] = beizerLine.GetPointAtTime((float)i * 0.01f);
        }
        PlugVector3Path pvpath = new PlugVector3Path(path, PathType.Curved);

        HOTween.To(Viewer.transform, 0.5f, new TweenParms().Prop("position", pvpath.OrientToPath(1f).Is2D(true)).Ease(EaseType.EaseInQuad).OnComplete(finish_tween));
    }

    private void skill_Rotate(string _type)
    {
        if (Viewer == null)
        {
            return;
        }
        // Every type first turns the child named "GameObject" to -180 degrees about z. Only type
        // "2" also sets startRotation 180 on each particle system under its "lizixz" child, while
        // "0", "1" and any other value add nothing.
        Transform _obj = Viewer.gameObject.transform.Find("GameObject");
        _obj.transform.localEulerAngles = new Vector3(0f, 0f, -180f);
        switch (_type)
        {
            case "0":
                break;
            case "1":
                break;
            case "2":
                Transform _lizixz = _obj.transform.Find("lizixz");
                int _count = _lizixz.transform.childCount;
                for (int i = 0; i < _count; i++)
                {
                    Transform _sub = _lizixz.GetChild(i);
                    if (_sub.GetComponent("ParticleSystem") as ParticleSystem)
                    {
                        (_sub.GetComponent("ParticleSystem") as ParticleSystem).startRotation = 180;
                    }
                }
                break;
        }
    }

    public void Rotate(string _type)
    {
        IsSkillRotation = true;
        SkillRotationType = _type;
    }

    public void PlayVoice()
    {
        if (SceneConfig.instance().PlaySoundEffect)
        {
            // The audio object is made once per effect on its first play and then reused. Each
            // call loads the clip from the skillvoice path plus SkillVoiceName and plays it, and
            // nothing plays while the sound effect setting is off.
            if (ASource == null)
            {
                GameObject _o = new GameObject();
                _o.AddComponent<AudioSourceCode>();
                _o.AddComponent<AudioSource>();
                _o.name = "FightSkillVoice";
                _o.transform.parent = SceneConfig.instance().NGUIRoot;
                _o.transform.localPosition = Vector3.zero;
                _o.transform.localScale = Vector3.one;

                ASource = _o.GetComponent<AudioSourceCode>();
                ASource.asource = _o.GetComponent<AudioSource>();
            }
            ASource.InitAudioSourceName("Sounds/skillvoice/", SkillVoiceName);
            ASource.Play();
        }
    }
}
