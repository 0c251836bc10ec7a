/*
 * Shows one line of battle dialog and hands control back to its parent when the player dismisses
 * it. init builds the view and binds its button to on_VButton_click, so init must run before run.
 * run moves the model and view under the parent's own parent and calls _parent.no_next(). It then
 * fills one side's head sprite and name plus the shared content text, and asks that grandparent to
 * play the line's voice; the click calls _parent.next().
 */
using UnityEngine;
using Holoville.HOTween;


public class M_Dialog : ModelBase
{
    public FightParse _parent;
    public V_Dialog Viewer;
    public C_Dialog Controler;
    public string Side = "left";
    public string HeadPic = "quan_jiang_bianshi";
    public string Name = string.Empty;
    public string Content = string.Empty;
    public string TalkId = string.Empty;
    public string TalkVoice = string.Empty;

    private AudioSourceCode asource;

    public M_Dialog()
        : base()
    {
    }

    public virtual void init()
    {
        Controler.create_view();
        Viewer.VButton.onClick.Add(new EventDelegate(this, "on_VButton_click", new EventData(this, null)));
    }

    public virtual void run()
    {
        transform.parent = _parent._parent.transform;
        Viewer.transform.parent = _parent._parent.Viewer.transform;
        _parent.no_next();
        show_head_side();
        change_head_pic();
        set_name();
        set_content();
        _parent._parent.PlayDialogVoice(this);
    }

    private void show_head_side()
    {
        // Any Side value other than "left", including an empty string, uses the right-hand panel;
        // change_head_pic and set_name follow the same rule, so the head and name always land on
        // the same side.
        if (Side == "left")
        {
            Viewer.LeftMc.active = true;
        }
        else
        {
            Viewer.RightMc.active = true;
        }
    }

    private void change_head_pic()
    {
        if (Side == "left")
        {
            Viewer.LeftHeadTexture.sprite = SceneConfig.instance().LoadSprite("DialogHead/"+HeadPic, "Battle");
        }
        else
        {
            Viewer.RightHeadTexture.sprite = SceneConfig.instance().LoadSprite("DialogHead/" + HeadPic, "Battle");
        }
    }

    private void set_name()
    {
        if (Side == "left")
        {
            Viewer.LeftTxt.text = Name;
        }
        else
        {
            Viewer.RightTxt.text = Name;
        }
    }

    private void set_content()
    {
        Viewer.Content.text = Content;
    }

    public virtual void on_VButton_click(EventData _ED)
    {
        _parent.next();
    }
}
