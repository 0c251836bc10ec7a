/*
 * Evaluates a cubic Bezier curve from four stored control points.
 */
using UnityEngine;

/// <summary>
/// Cubic Bezier curve through p0..p3.
/// </summary>
public class Bezier
{
	private Vector3 p0, p1, p2, p3;

	public Bezier(Vector3 _P0, Vector3 _P1, Vector3 _P2, Vector3 _P3)
	{
		p0 = _P0;
		p1 = _P1;
		p2 = _P2;
		p3 = _P3;
	}

	public Vector3 GetPointAtTime(float t)
	{
		float u = 1f - t;
		// With t=0 this gives p0 and with t=1 it gives p3; at t=0.5 the weights are 1/8, 3/8, 3/8,
		// 1/8.
		return p0 * (u * u * u) + p1 * (3f * u * u * t) + p2 * (3f * u * t * t) + p3 * (t * t * t);
	}
}
