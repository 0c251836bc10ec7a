/// <summary>
/// Feature ids: sg_switch ids for checkSystemOpen (the same ids as ModelLevel), sg_guide mainids
/// for checkGuide.
/// </summary>
public enum SystemType
{
	EliteCopy = 1,
	SecretStore = 3,
	Contest = 5,
	Squads = 6,
	Shop = 7,
	Arena = 8,
	ActivityCopy = 9,
	Pet = 10,
	Resources = 11,
	Astral = 12,
	Sign = 13,
	EquipStrength = 16,
	TreasureStrength = 19,
	RobTreasure = 20,
	Refine = 21,
	Destiny = 22,
	Army = 23,
	TreasurePurify = 25,
	PracticeTower = 26,
	BossFight = 27,
	WarSoul = 28,
	DailyQuest = 30,
	RedCard = 42,
	// No first-commit line gives these ids; they take free ids after the router's range.
	FamousGeneral = 53,
	LevelGift = 54,
	CopyBox = 55,
	FirstFightLost = 56,
}
