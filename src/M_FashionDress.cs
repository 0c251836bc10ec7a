using UnityEngine;

/// <summary>
/// Fashion screen; the come-in type says where it was opened from (0 hero list, 1 squad).
/// </summary>
public class M_FashionDress : ModelBase
{
	public C_FashionDress Controler;
	public int ComeInType;

	public void setComeInType(int _type)
	{
		ComeInType = _type;
	}
}
