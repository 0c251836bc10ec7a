/*
 * Loads, plays and stops the fight's music: "add" builds a music model and makes it current
 * without playing it. "play" starts it and stops the scene's main audio, and "stop" stops the
 * current one.
 */
using UnityEngine;

public class FightParseState_music : FightParseStateBase {
    string _com;

    public override void run() {
        _com = _parent.get_next_word_cmd();
        command();
        _parent.stack_push("nil");
    }

    private void command() {
        // This is read before the switch, so "play" and "stop" need an earlier "add".
        M_FightMusic music = _parent._parent.NowMusic;
        switch (_com) {
            case "add":
                C_FightMusic music_c = new C_FightMusic();
                music_c.Build();
                music_c.Modeler.MusicName = _parent.get_next_word();
                _parent._parent.NowMusic = music_c.Modeler;
                music_c.Modeler.NormalLayer = _parent._parent.Viewer.ContentMc;
                _parent.stack_pop_num(3);
                break;
            case "play":
                music.run();
                SceneConfig.instance().StopMainAudio();
                _parent.stack_pop_num(2);
                break;
            case "stop":
                music.stop();
                _parent.stack_pop_num(2);
                break;
        }
    }
}
