using UnityEngine;

/// <summary>
/// Camera shake: each call moves the main camera by a small random offset from where it stood
/// before the shake started.
/// </summary>
public static class SC_shakeCamera
{
	public static float Amount = 0.05f;
	private static Camera _Camera;
	private static Vector3 _Origin;

	public static void shakeCamera()
	{
		Camera _Main = Camera.main;
		if (_Main == null) {
			return;
		}
		if (_Camera != _Main) {
			_Camera = _Main;
			_Origin = _Main.transform.localPosition;
		}
		_Main.transform.localPosition = _Origin + new Vector3(Random.Range(-Amount, Amount), Random.Range(-Amount, Amount), 0f);
	}
}
