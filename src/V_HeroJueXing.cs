using UnityEngine;


public class V_HeroJueXing : MonoBehaviour
{
	public UILabel 		FightValue;
	public UILabel 		CopperValue;
	public UILabel 		GoldValue;
	
	/// <summary>
	/// Each array field holds a pair: index 0 is the current level, index 1 is the next.
	/// </summary>
	public MVCEventTrigger	CloseBtn;			//关闭按钮
	
	/// <summary>
	/// Index 0 current, index 1 next level.
	/// </summary>
	public UILabel[]    AwakeLevel;			//觉醒等级
	public UILabel[]	AwakeProperty;		//觉醒属性
	public UILabel[]	SkillAdds;			//招式伤害加成
	
	public UITexture	HeroTexture;		//英雄头像
	public UILabel		HeroName;			//英雄名字
	public UISprite		ExpPipe;			//经验管

	public UILabel		ExpValue_Cur;		//当前星魂值
	public UILabel		ExpValue_Totla;		//总星魂值
	
	public UILabel		CurProbTxt;			//当前概率文本
	public UILabel		CurAwakeDan;		//当前觉醒丹
	public UILabel		CostAwakeDan;		//觉醒所需丹
	
	public MVCEventTrigger	AwakeBtn;		//觉醒按钮
	public Transform		AdvanceSuccessPanel; //进阶成功提示面板
	public Transform		FlyTempNoticeTrsf;	//进阶经验值获得提示预设
	public Transform		FlyParent;			//经验值获得提示文本的父节点
}
