/*
 * Plays a clip loaded through SceneConfig and, for dialog voices, calls the FightParse's next once
 * each clip has finished.
 */
using UnityEngine;
using SimpleJSON;

public class AudioSourceCode : MonoBehaviour
{
	public AudioSource asource;//create the "Audio Source" object inside unity
	private FightParse fightParse;
	public bool isDialogVoice;
	private bool isStartPlay;
	public AudioSourceCode ()
	{
	}

	void Update ()
	{
		// isStartPlay stays true after next is called until Play clears it, so each finished clip
		// advances the parse only once.
		if (!isStartPlay && isDialogVoice)
			NextDialogVoice ();
	}

	public void InitAudioSourceName (string filePath, string sourceName)
	{
		asource.clip = SceneConfig.instance ().LoadAudioClip (filePath + sourceName);
	}

	public void Play ()
	{
		if (asource != null) {
			isStartPlay = false;
			asource.Play ();
		}
	}

	public void NextDialogVoice ()
	{
		if (asource != null && !asource.isPlaying && fightParse != null) {
			isStartPlay = true;
			fightParse.next ();
		}
	}

	public void setFightParse (FightParse fightParse)
	{
		this.fightParse = fightParse;
	}
}
