/*
 * Plays the music clip named MusicName on a fresh view placed under NormalLayer. Playback can wait
 * DelayTime seconds first, and nothing plays while the music setting is off.
 */
using UnityEngine;

public class M_FightMusic : ModelBase
{
    public V_FightMusic Viewer;
    public C_FightMusic Controler;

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
        if (!SceneConfig.instance().PlayMusic)
        {
            return;
        }

        if (DelayTime > 0)
        {

            // With the default DelayTime of -1, or any value that is 0 or less, run2 runs at once.
            Invoke("run2", DelayTime);
        }
        else
        {
            run2();
        }
    }
    public virtual void run2()
    {
        // Each play creates the view, parents it under NormalLayer and loads the clip from the
        // "Music/" folder.
        Controler.create_view();
        Viewer.transform.parent = NormalLayer;

        Viewer.audio.clip = SceneConfig.instance().LoadAudioClip("Music/" + MusicName);
        Viewer.audio.Play();
    }

	/// <summary>
	/// 事件关闭停播
	/// </summary>
    public virtual void stop()
    {
        
        // When music is off, stop returns without touching the view.
        if (!SceneConfig.instance().PlayMusic)
        {
            return;
        }
        Viewer.audio.Stop();
    }

    

}
