/*
 * Holds widget references for the hero strengthen screen and plays its strengthen animations. When
 * flag is true, Awake binds the card button and the one- and five-times soul buttons. Each press
 * spawns either a soul animation under RoleIconObj or a card animation under this transform. It
 * then schedules SuccessAnimation after SoulTimeInvoke or CardTimeInvoke seconds. animationBoo
 * blocks new presses from the moment an animation starts until SuccessAnimation clears it.
 */
using UnityEngine;

public class V_HeroStrength : MonoBehaviour {
	//---------------------------最后提交强化提醒主界面参数---------------------------

	public MVCEventTrigger ReturnBtn;
	public MVCEventTrigger AddAutoBtn;

	public MVCEventTrigger CardStrengthBtn;
	public MVCEventTrigger JianghunStrengthBtn;
	public MVCEventTrigger JianghunFiveStrengthBtn;
	public GameObject[] Stars;
	public UITexture HeroIcon;
	public UISprite HeroIconBg;

	public GameObject CardStrengthObj;
	public GameObject JiangHunStrengthObj;


	public UITexture[] AddHeroIcons;
	public MVCEventTrigger[] CardAddHeroBtn;

	public MVCEventTrigger[] CardHeroIconBtn;
	public UISprite[] CardHeroIconBg;

	public MVCEventTrigger JianghunBtn;
	public MVCEventTrigger CardBtn;


	
	public UILabel ExpPersent;	
	public GameObject CardStrengthBtnObj;
	public GameObject CardStrengthCostObj;



	//--------------------------强化另一种界面----------------------------

	public UILabel StrenghtLv;
	public UILabel NewStrengthLv;
	public UILabel Hp;
	public UILabel Act;
	public UILabel PhDef;
	public UILabel MagDef;
	public UISprite CurStrengthenBar;
	public UISprite StrengthAfterBar;

    public GameObject StarHeroIconObj;
    public UISprite NationIcon;
	//-------------------------第二种界面的强化消耗

	public UILabel CurHeroSoul;
	public UILabel NextNeedSoul;
	public UILabel CostCoin;
	public UILabel GetExp;
	public UILabel NextLv;

	public UILabel CardCostCoin;
	public UILabel CardGetExp;
	public Transform CardAnimator;
	public Transform SoulAnimator;
	public Transform SuccessAnimator;

	public float CardTimeInvoke;
	public float SoulTimeInvoke;

	public Transform RoleIconObj;
	public Transform SuccessPanleObj;
	public UILabel Power;
	public UILabel Coin;
	public UILabel Gold;

	public GameObject CostCoinObj;
    public UILabel[] OtherHeroNames;
    public GameObject[] OtherHeroNameObjs;
    public UILabel HeroName;

	// 测试变量
	public bool flag = false;

	private bool animationBoo;

	void Awake()
	{
		// flag is read in Awake, so it must be set on the prefab beforehand. Changing it later has
		// no effect on the bindings.
		if(!flag){
			return;
		}

		CardStrengthBtn.onClick.Add(new EventDelegate(this, "on_cardStrength_click", new EventData(this, null)));
		// The EventData name "1" or "5" is what the switch in on_jianghunStrength_click reads to
		// choose the count.
		JianghunStrengthBtn.onClick.Add(new EventDelegate(this, "on_jianghunStrength_click",new EventData(this,"1")));
		JianghunFiveStrengthBtn.onClick.Add(new EventDelegate(this, "on_jianghunStrength_click",new EventData(this,"5")));
	}

	private void on_jianghunStrength_click(EventData e)
	{
		if(animationBoo){
			return;
		}
		switch (e.Name)
		{
		case "1":
			strength(1);
			break;
		case "5":
			strength(5);
			break;
		}

	}

	private void on_cardStrength_click()
	{
		StrengthSuccessAnimation(false);
	}
	private void strength(int auto)
	{
		StrengthSuccessAnimation(true);
	}
	/// <summary>
	/// The flag parameter hides the field of the same name: true picks the soul animation and false
	/// the card animation.
	/// </summary>
	private void StrengthSuccessAnimation(bool flag){
		if(animationBoo){
			return;
		}
		// Set before anything spawns so a second press during the delay returns early at the check
		// above.
		animationBoo = true;
		Transform objAni;
		if(flag){
			objAni = Instantiate(SoulAnimator) as Transform;
			objAni.parent = RoleIconObj;

			StrengthAnimation tmper = objAni.GetComponent<StrengthAnimation>();
			tmper.init(false);
			
			objAni.localPosition = Vector3.zero;
			objAni.localScale = Vector3.one;
			// Invoke looks up the method by name, so renaming SuccessAnimation breaks the call
			// without a compile error.
			Invoke("SuccessAnimation",SoulTimeInvoke);
		}
		else{
			objAni = Instantiate(CardAnimator) as Transform;
			objAni.parent = transform;

			StrengthCombineAnimation tmper = objAni.GetComponent<StrengthCombineAnimation>();
			objAni.localPosition = Vector3.zero;
			objAni.localScale = Vector3.one;

			tmper.init(2);
			Invoke("SuccessAnimation",CardTimeInvoke);
		}
	}
	
	private void SuccessAnimation(){
		Transform objAni = Instantiate(SuccessAnimator) as Transform;
		objAni.parent = SuccessPanleObj;
		objAni.localPosition = Vector3.zero;
		objAni.localScale = Vector3.one;

		EquipStrengthSuccess tmper = objAni.GetComponent<EquipStrengthSuccess>();

		tmper.init(1,false);

		// Cleared only here, so if SuccessAnimation never runs, every later strengthen press stays
		// blocked.
		animationBoo = false;
	}
}
