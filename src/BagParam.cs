/// <summary>
/// Holds integer codes for bag categories, bag-expansion purchase kinds, equipment slot categories
/// and guild sections, plus string keys for bag screens. The groups reuse the same small integers,
/// so 0 is both BACK_ACTIVITY, HeroBagBuy and GUILDMAIN, and a value only has meaning inside its
/// own group. bagType is the only mutable member, a static int starting at 0 that all readers
/// share.
/// </summary>
public class BagParam
{
	public const int BACK_ACTIVITY = 0;
	public const int EQUIP = 1;
	public const int RESOURCE = 3;
	public const int PET_FOOD = 4;
	public const int EQUIP_AND_PET_PIECE = 5;
	public const int MUHON = 7;
	public const int TREASURE_BOX = 8;
	public const int PERSENT = 9;
	
	public const int GOOD = 10;
	
	public const int TREASURE      = 11;
	public const int TREASURE_PIECE = 12;
	
	public const int WARSOUL     = 13;
	public const int FASHION     = 14;
	public const int FIVE_SPRITE_SELECT_BOX = 15;
	
	public const int HEROS     = 15;
	
	public const int HeroBagBuy     = 0;
	public const int EquipBagBuy     = 1;
	public const int EquipSpBagBuy     = 2;
	public const int PropsBagBuy = 3;
	public const int TreasuresBagBuy     = 4;
	public const int DressesBagBuy     = 5;
	public const int FightsoulsBagBuy     = 6;
	public const int PetsBagBuy     = 7;
	
	/// <summary>
	/// Key arrays grouped by bag screen: equipment-type keys, prop and treasure keys, and the hero
	/// key; they are public static, so any code can change entries.
	/// </summary>
	public static string[] EquipBagBtnType =
	{
			"equips",
		"equipsps",
		"dresses"	
	};

	public static string[] BagBtnType =
	{
		"props",
		"treasures"	
	};
	
	public static string[] HeroBagBtnType =
	{
		"heroes"	
	};
	
	public static int bagType = 0;
	
	public const int WuQiCategory = 1;
	public const int HuJiaCategory = 2;
	public const int TouKuiCategory = 3;
	public const int XiangLianCategory = 4;

	public const int GUILDMEMBER = 3;
	public const int GUILDMAIN = 0;
	public const int GUILDBUILD = 1;
	public const int GUILDGUANGONG = 2;

	public const int GUILDDYNAMIC = 4;
	public const int GUILDOTHERS = 5;
	public const int GUILDSHOP = 6;
	public const int GUILDCOPY = 7;
}
