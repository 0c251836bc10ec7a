/// <summary>
/// sg_switch ids of the features, as strings for checkSystemOpen, getModelNeedLevelById and
/// getData. An sg_switch id is also the feature's TurnSwitchUtil jump id (PointDropItem jumps by it).
/// </summary>
public static class ModelLevel
{
	public static string EliteDuplicate = "1";
	public static string CoffeeHouse = "2";
	public static string SecretShop = "3";
	public static string DragonTreasure = "4";
	public static string Contest = "5";
	public static string Squad = "6";
	public static string Shop = "7";
	public static string Arena = "8";
	public static string DuplicateActivity = "9";
	public static string Pet = "10";
	public static string Mineral = "11";
	public static string Astrology = "12";
	public static string SignIn = "13";
	public static string EquipStrength = "16";
	public static string HeroStrength = "17";
	public static string TreasureStrength = "19";
	public static string RabTreasure = "20";
	public static string Refine = "21";
	public static string Destiny = "22";
	public static string Alliance = "23";
	public static string EquipWash = "24";
	public static string Tower = "26";
	public static string BossFight = "27";
	public static string Gem = "28";
	public static string HeroFashion = "29";
	public static string DailyTask = "30";
	public static string Fashion = "34";
	public static string RebelBoss = "35";
	public static string Chat = "38";
	public static string HeroPeiYang = "39";
	public static string SeventDays = "40";
	public static string RedCard = "42";
	public static string VIPWelfareWeek = "43";
	public static string TowerElite = "44";
	public static string HeroIncoming = "45";
	public static string LimitTuanGou = "48";
	public static string EquipRefine = "49";
	// No first-commit line gives these ids; they take free ids after the router's range.
	public static string CopySweep = "50";
	public static string HeroFate = "51";
	public static string LimitYouHui = "52";
}
