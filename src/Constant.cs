/// <summary>
/// Shared constants. ModelName holds the controller names MVCManager keys its screens by.
/// </summary>
public static class Constant
{
	/// <summary>
	/// Every value is spelled exactly like its constant's name. When adding a screen, keep the two
	/// identical: anything comparing these strings sees only the text, so a constant whose value
	/// drifts from its name would point at a different key.
	/// </summary>
	public static class ModelName
	{
		public const string C_Bag = "C_Bag";
		public const string C_ChangeEquip = "C_ChangeEquip";
		public const string C_EquipBag = "C_EquipBag";
		public const string C_EquipInfo = "C_EquipInfo";
		public const string C_EquipRefine_OneKey = "C_EquipRefine_OneKey";
		public const string C_EquipStrength = "C_EquipStrength";
		public const string C_FashionStrength = "C_FashionStrength";
		public const string C_PeopleInfo = "C_PeopleInfo";
		public const string C_PointDrop = "C_PointDrop";
		public const string C_PropItemTips = "C_PropItemTips";
		public const string C_Squad = "C_Squad";
		public const string C_TreasureInfo = "C_TreasureInfo";
		public const string C_TreasureRefining = "C_TreasureRefining";
		public const string C_TreasureStrength = "C_TreasureStrength";
	}
}
