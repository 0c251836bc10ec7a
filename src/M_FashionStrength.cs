using UnityEngine;

/// <summary>
/// Fashion strengthen screen; works on the bag item's own FashionData, handed in by ref.
/// </summary>
public class M_FashionStrength : ModelBase
{
	public C_FashionStrength Controler;
	public FashionData Fashion;

	public void setStrengthInfo(ref FashionData _fashion)
	{
		Fashion = _fashion;
	}
}
