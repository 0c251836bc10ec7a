using UnityEngine;

/// <summary>
/// Pet detail opened from an icon (M_CommonIcon, M_CommonIconSelect) with the pet's id.
/// </summary>
public class M_PetDetailInfo : ModelBase
{
	public C_PetDetailInfo Controler;
	public int PetId;

	public void setLookPetInfo(int _petId)
	{
		PetId = _petId;
		// No view exists to keep open; closing lets the next icon click open it again.
		_root.MVCManagerInc.del_control("C_PetDetailInfo");
	}
}
