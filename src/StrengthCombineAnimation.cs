using UnityEngine;

/// <summary>
/// Card-strengthen effect: init gets the number of material cards fed in.
/// </summary>
public class StrengthCombineAnimation : MonoBehaviour
{
	public int CardNum;

	public void init(int _CardNum)
	{
		CardNum = _CardNum;
	}
}
