/*
 * Builds a cubic Bezier path from FromObj to ToObj through two random control points and, in
 * Awake, tweens obj along it over one second with HOTween.
 */
using UnityEngine;
using System;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class hotweentest : MonoBehaviour {

	private PlugVector3Path path;
	public Transform obj;
	public Transform pointobj;
	private Transform zzz;
	
	public Transform ToObj;
	public Transform FromObj;
	
	private Vector3[] _path = new Vector3[100];
	
	void Awake ()
	{
		BezierTween();
	}
	

	void Update () {
		
	}
	
	private void BezierTween()
	{
		Vector3 to = ToObj.localPosition;
		Vector3 from = FromObj.localPosition;
		
		// Each control point gets a random x and y inside the box spanned by from and to, then an
		// offset: +100 x and +100 y, then +100 x and -300 y. Example: from (0,0) to (200,200) puts
		// c1 at x and y between 100 and 300; z is 1.
		Vector3 c1 = new Vector3( UnityEngine.Random.Range(from.x, to.x) + 100,UnityEngine.Random.Range(from.y,to.y) + 100, 1);
		Vector3 c2 = new Vector3( UnityEngine.Random.Range(from.x, to.x) + 100,UnityEngine.Random.Range(from.y,to.y) - 300, 1);
		
		Bezier bezier = new Bezier(from,c1,c2,to);
		// Samples t from 0.01 to 1.00 in steps of 0.01, which fills all 100 slots; t = 0 is
		// skipped, so the path starts at the first sample, not at from.
		for(int i = 1;i <= 100;i++)
		{
			_path[i-1] = bezier.GetPointAtTime((float)(i * 0.01));
			Debug.Log(_path[i-1]);
		}
		path = new PlugVector3Path (_path, PathType.Linear);
		
		HOTween.To(obj, 1, new TweenParms().Prop("localPosition", path));
		
	}
}
