using UnityEngine;

/// <summary>
/// Soul-strengthen effect placed over the hero icon; init's flag is kept. It shows nothing itself.
/// </summary>
public class StrengthAnimation : MonoBehaviour
{
	public bool Flag;

	public void init(bool _Flag)
	{
		Flag = _Flag;
	}
}
