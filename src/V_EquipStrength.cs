/*
 * Holds the strengthen screen's references and plays its strengthen animation. When flag is set,
 * Awake wires both strengthen buttons to on_click. Each press spawns a hammer effect on the item
 * icon and, TimeInvoke seconds later, a success effect. animationBoo drops presses made in
 * between.
 */
using UnityEngine;

public class V_EquipStrength : MonoBehaviour
{
	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger StrengthBtn;
    public MVCEventTrigger AutoStrengthBtn; //屏蔽强化一键十次
    public UILabel Name;
	public UISprite Icon;
	public UISprite IconBg;
	public UILabel[] Quality;
	public UILabel StrengthCost;
	public UILabel[] StrengthLv;
	public UILabel[] Bouns;
	public Transform ChuiziAnimator;
	public Transform SuccessAnimator;
	public Transform EquipIconObj;
	public float TimeInvoke;
	public Transform SuccessPanleObj;

	public GameObject SuitEffect;

	public UILabel FightValue;
	public UILabel Copper;
    public UILabel Gold;

    /***************************************/
    public MVCEventTrigger[] TabBtns;
    public GameObject[] Panels;
    public ButtonBgChge TabBgChge;
    /// <summary>
    /// Awake wires the buttons only when this is true.
    /// </summary>
    public bool flag;
    public UILabel Property_CurLv;
    public UILabel Property_NextLv;
    /******************洗练params******************/
    public UISprite WashExpPipe;
    public UILabel CurrentWashLv;
    public UILabel WashExpTxt;
    public UILabel WashLimtExp;
    public GameObject RightRefineObj;
    public GameObject MaxRefineLvTips;
    public UILabel[] RefineStones;
    public MVCEventTrigger[] WashBtns;
    public MVCEventTrigger[] WashBackBtns;
    public MVCEventTrigger OneKeyRefineBtn;
    public GameObject[] EffectObjs;
    public GameObject LevelUpEffectObj;
    public GameObject ExpEffectObj;
    /// <summary>
    /// True from the hammer spawn until the success spawn; on_click returns early meanwhile.
    /// </summary>
    bool animationBoo;
    //特效时机：1、开始点击 2、成功反馈色块 3、成功弹出提示

    public Transform AnimaTrsf;
    public Transform FlyTempNoticeTrsf;
    public Transform FlyParent;

    /******************技能预览******************/
    public MVCEventTrigger SkillPreviewBtn;
    public MVCEventTrigger SkillPreviewClostBtn;
    public UIScrollView SkillPreScrollView;
    public UIGrid SkillPreGrid;
    public Transform SkillPreviewItem;
    public GameObject SkillPreviewPanel;
    public UILabel CurrentRefineLv; //当前武器的精炼等级
    public Transform MarkPos;   //黄点标记的位置

    void Awake()
    {
        // Left false, these buttons get no click handlers from this class.
        if (!flag) { return; }
        StrengthBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "StrengthBtn")));
        AutoStrengthBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "AutoStrengthBtn")));
    }

    void on_click(EventData e)
    {
        if (animationBoo) return;
        switch (e.Name)
        {
            case "StrengthBtn"://强化
                strength(0);
                break;
            case "AutoStrengthBtn":
                strength(1);
                break;
        }
    }

    //强化
    void strength(int auto)
    {
        // Both buttons lead to the same animation; the auto argument is not read here.
        StrengthSuccessAnimation();
    }
	
	
	//**************************强化时特效显示**************************
	void StrengthSuccessAnimation()
	{
        animationBoo = true;
		// Parented to the icon at zero position with unit scale; it is not destroyed here.
		Transform _tf = GameObject.Instantiate(ChuiziAnimator) as Transform;
		_tf.parent = EquipIconObj;
		_tf.localPosition = Vector3.zero;
		_tf.localScale = Vector3.one;
        
		// Unity's Invoke looks the method up by name, so renaming SuccessAnimation stops this
		// call.
		Invoke("SuccessAnimation", TimeInvoke);
	}
	
	
	void SuccessAnimation()
	{
		// Spawned under this screen's own transform, not the icon, and clears animationBoo.
		Transform _tf = GameObject.Instantiate(SuccessAnimator) as Transform;
		_tf.parent = this.transform;
		_tf.localPosition = Vector3.zero;
		_tf.localScale = Vector3.one;
        animationBoo = false;
	}
}
