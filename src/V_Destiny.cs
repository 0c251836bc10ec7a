/*
 * Holds the UI references for the destiny screen, set in the inspector; it has no logic, and
 * M_Destiny reads and writes the screen through these fields.
 */
using UnityEngine;

	public class V_Destiny : MonoBehaviour
	{
		public UILabel 			FbStarNum;
		public MVCEventTrigger 	ReturnBtn;
		public UILabel 			NeededStar;
		public UILabel 			NeededCopper;
		
		/// <summary>
		/// Indexed by slot: M_Destiny writes entry i + add, where add is 1 when a node has two
		/// abilities, so those use slots 1 and 2.
		/// </summary>
		public UILabel[]		PlusTypes;
		public UILabel[]		PlusNums;
		/// <summary>
		/// plus[0] is shown for one ability and plus[1] for two.
		/// </summary>
		public Transform[]		plus;
		
		//当前的突飞，左右两边都有相应的突飞
		public Transform 		DestinyLeft;
		public UILabel			DestinyLeftName;
		public Transform 		DestinyMiddle;
		public UILabel			DestinyMiddleName;
		public Transform 		DestinyRight;
		public UILabel			DestinyRightName;//右边的突飞
		
		//各突飞属性加成
		public UILabel			Tongshuai;
		public UILabel			Wuli;
		public UILabel			Zhili;
		public UILabel			Attack;
		public UILabel			PhysicalArmor;
		public UILabel 			Life;
		public UILabel 			MagicArmor;
		
		public UILabel			Level;
		public UILabel			Name;
		public UILabel			VipLevel;
		public UILabel			Copper;
		public UILabel			Coin;
		
		//左右切换
		public MVCEventTrigger	DestinyLeftClick;
		public MVCEventTrigger	DestinyMiddleClick;
		public MVCEventTrigger	DestinyRightClick;
		
		//可突飞
		public Transform[]		DestinyUpgrade;
		
		//所需的武将数量
		public UILabel[]		NeededDestinyNum;
		
		//主角头像
		public UITexture		PlayerPic;
		
		//动画部分
		public Transform		AnimateT;
		public Animator			Anima;
		
		/// <summary>
		/// Animated copies of the three nodes; resetShowDestinyView moves them back onto
		/// DestinyLeft, DestinyMiddle and DestinyRight after each animation.
		/// </summary>
		public Transform		LeftDestinyT;
		public Transform		MiddleDestinyT;
		public Transform		RightDestinyT;
		public UILabel			LeftDestinyName;
		public UILabel			MiddleDestinyName;
		public UILabel			RightDestinyName;
		
		public UILabel			Text;
		
		public Transform		PikapikaT;
		public Transform		StarT;
	}
