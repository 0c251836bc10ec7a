using UnityEngine;


/// <summary>
/// Arrays are indexed in the stat order HP, physical defence, magic defence, attack.
/// </summary>
public class V_HeroPeiYang : MonoBehaviour
{
	public UILabel 		FightValue;
	public UILabel 		Copper;
	public UILabel		Gold;

	public MVCEventTrigger	ReturnBtn;		//返回按钮
	
	public UITexture	MainIcon;		//头像
	public UILabel		Name;			//名字
	public UILabel[]	CurrentValues;	//当前值
	public UILabel[]	AddValues;	//新增值
	public UISprite[]	LiquidPic;	//液体pic

	public UISprite[]	AddAnimPic;		//加值动画
	public GameObject[]	LiquidEffictObj;//液体特效
	
	public UILabel 		TrainDan;		//培养丹
	public UIToggle[]	SelectOptions;	//选择按钮
	public MVCEventTrigger	TrainBtn;		//开始培养
	public MVCEventTrigger	ReplayBtn;		//重新培养

}
