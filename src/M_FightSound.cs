/*
 * Plays the effect clip named MusicName on a fresh view under NormalLayer, optionally after
 * DelayTime seconds. Nothing plays while the sound-effect setting is off. After each play the
 * controller destroys the view on a fixed timer.
 */
using UnityEngine;

public class M_FightSound : ModelBase
{
    public V_FightSound Viewer;
    public C_FightSound Controler;

    public string MusicName;
    public Transform NormalLayer;
    public float DelayTime = -1;

	/// <summary>
	/// 构造函数
	/// </summary>
    public virtual void init()
    {
    }
	/// <summary>
	/// 执行播放
	/// </summary>
    public virtual void run()
    {
        if (!SceneConfig.instance().PlaySoundEffect)
        {
            return;
        }
        if (DelayTime > 0)
        {
            Invoke("run2", DelayTime);
        }
        else
        {
            run2();
        }
    }
    public virtual void run2()
    {
        Controler.create_view();
        Viewer.transform.parent = NormalLayer;

        // Effect clips load from the "EffectSound/" folder.
        Viewer.audio.clip = SceneConfig.instance().LoadAudioClip("EffectSound/" + MusicName);
        Viewer.audio.Play();

		// The controller is destroyed 1.5 seconds after playback starts, whatever the clip's
		// length.
		Invoke("delete",1.5f);
    }
	/// <summary>
	/// 关闭音效
	/// </summary>
    public virtual void stop()
    {
        if (!SceneConfig.instance().PlaySoundEffect)
        {
            return;
        }
        Viewer.audio.Stop();
    }    

	public virtual void delete()
	{
		Controler.Destroy();
	}
}
