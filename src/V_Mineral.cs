/*
 * Extends ViewBase with Inspector references for the main mineral screen. These cover currency
 * labels, an intro panel, fly buttons, an info panel with six buttons and their background
 * sprites, helper and grab panels, a cede prompt, popup lists, scroll views, a journal panel, and
 * a mail button with a count label.
 */
using UnityEngine;

public class V_Mineral : ViewBase
{
	public UILabel fighting;
	
	public UILabel spirit;
	public UILabel gold;
	public UILabel copper;
	
	public MVCEventTrigger intruBtn;
	public MVCEventTrigger closeIntru;
	public MVCEventTrigger myShipBtn;
	public GameObject explain;
	public MVCEventTrigger backBtn;
	public MVCEventTrigger starShipBtn;
	public MVCEventTrigger ordinaryBtn;
	public MVCEventTrigger goldBtn;
	public MVCEventTrigger moreDragon;
	public GameObject DragonInfor;
	public UILabel flyTime;
	public MVCEventTrigger closeBtn;
	public MVCEventTrigger chooseBtn;
	public MVCEventTrigger ordinaryFly;
	public MVCEventTrigger goldFly;
	public UILabel production;
 
	public UILabel profit;
	public UILabel profit_time;
	public UILabel time;
	public UILabel extend;
	public UILabel occupier_name;
	public UILabel occupier_lev;
	public UILabel[]  helpers;
	public UILabel num;
	//攻击按钮
	public MVCEventTrigger button1;
	public MVCEventTrigger button2;
	public MVCEventTrigger button3;
	public MVCEventTrigger button4;
	public MVCEventTrigger button5; 
	public MVCEventTrigger button6;
	//抢夺帮手
 
	public MVCEventTrigger grabHelper; 
	//攻击按钮背景
	public UISprite button1Spr;
	public UISprite button2Spr;
	public UISprite button3Spr;
	public UISprite button4Spr;
	public UISprite button5Spr;
	public UISprite button6Spr;
	//不同攻击类型
	public UILabel title;
	public UILabel reminedNum;
	public UISprite kind1Spr;
	public UISprite kind2Spr;
	public UISprite kind3Spr;
	public UILabel kind;
	public UILabel kind2;
	public UILabel kind3;
	//自己别人帮手两个按钮
	public GameObject owner;
	public GameObject assit;
	public GameObject des;
	public UILabel label;
	//攻击成功背景
	public UISprite chooseSpr;
	//不能抢界面
	public GameObject promot;
	public MVCEventTrigger certainCede; //我确定
	public MVCEventTrigger cancelCede; //我不 
	public MVCEventTrigger closeCede; //关闭
	//强夺帮手侧面按钮
	public MVCEventTrigger rabHelper;   // 从别人那里强占
 
	public UIPopupList populist;
	public UIPopupList populist2;
	//我的飞船和动态描述
	public Transform DragonItem;
	/// <summary>
	/// scrollView here and ScrollView further down are separate fields that differ only in case, as
	/// are DragonItem and Item.
	/// </summary>
	public Transform scrollView;
	public UIScrollView grid;


	public GameObject FeiLong_now;
	//查看陆战队帮手飞船
	public MVCEventTrigger popuBtn;
	public MVCEventTrigger popu2Btn;
	public Transform ScrollView;
	public Transform Item;
 
	//强夺界面
	public GameObject grabWin;
	public UISprite goldSprite;
	public UISprite normalSprite;
	 
	/* 1 为普通飞机 解锁的飞船就默认是普通的飞船参数*/
	/* 2 有对话框 提示用钻石解锁 普通飞船 和陆战队长飞船 */
	/* 3 表示有普通飞船，选择金飞船 或 飞船还没解锁 */
	//Star或者Substance的数量  
	public UILabel kindlabel;
	//帮手条件关闭按钮
	public MVCEventTrigger  close_help;
	
	public UILabel goldNum;

	/// <summary>
	/// Hidden from the Inspector but still public, so this field cannot be assigned there and only
	/// code can set it.
	/// </summary>
	[HideInInspector]
	public UISprite shineSprite1;
	[HideInInspector]
	public UISprite shineSprite2;
	/// <summary>
	/// This attribute applies across the blank line to journalBtn, so journalBtn is also hidden
	/// from the Inspector.
	/// </summary>
	[HideInInspector]
	
	public MVCEventTrigger journalBtn;

	public Transform jourbalScro;
	public Transform journalItem;
	public GameObject journal;//日记的父物体呀
	public MVCEventTrigger closeJournal;
	public UILabel desInstru;

	public Transform RedDotT;
	public UILabel HintNum;
	public MVCEventTrigger MailBtn;
}
