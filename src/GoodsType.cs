/// <summary>
/// Item types as Goods.getType returns them (sg_item type).
/// </summary>
public static class GoodsType
{
	// Props that are not sold and carry a jump (BagData.getProp lists 0, getSellProps does not).
	public const int MULTIOPEN = 0;
	public const int TREASURE = 11;
}
