using UnityEngine;

/// <summary>
/// 摄像机震动控制器
/// </summary>
public class shakecameraControl : MonoBehaviour {
	/// <summary>
	/// 震动开始时间
	/// </summary>
	public float StartTime=2;
	/// <summary>
	/// 震动持续时间
	/// </summary>
	public float shaketime=2;
	/// <summary>
	/// 是否结束晃动
	/// </summary>
	public bool end=false;
	private float time;
	private float Time0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Once end is set nothing here clears it, so the delay and shake run once per component;
		// both timers keep their values while end is true.
		if (end == false) {
			time+=Time.deltaTime;
			if(time>=StartTime)
			{
				// Time0 only counts frames after the delay, so the shake lasts about shaketime
				// seconds; the shake call still runs on the frame that reaches it.
				Time0+=Time.deltaTime;
					//摄像机震动
					SC_shakeCamera.shakeCamera ();
				if(Time0>=shaketime)
				{
					//结束摄像机震动
					end=true;
				}
				
				}
			}
					
		}

}
