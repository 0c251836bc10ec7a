using UnityEngine;

/// <summary>
/// Simple example script showing how a widget can be spun with the mouse by clicking on it and dragging it horizontally.
/// </summary>

[AddComponentMenu("NGUI/Examples/Spin With Mouse")]
public class SpinWithMouse : MonoBehaviour
{
	public Transform target;
	public float speed = 1f;

	Transform mTrans;

	void Start() { mTrans = transform; }

	void OnDrag (Vector2 delta)
	{
		// Clearing the click notification keeps a drag from also firing a click when the touch is
		// released.
		UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;

		if (target != null)
		{
			// The yaw is applied in parent space. A 10 pixel drag at speed 1 turns the target by
			// -5 degrees.
			target.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) * target.localRotation;
		}
		else
		{
			mTrans.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) * mTrans.localRotation;
		}
	}
}
