/*
 * Handles elite statements: "panel" builds and runs an elite panel under the fight content layer,
 * and "init" restarts the fight setup. "init_finish" and "prepare" step the background's location
 * point down or up by one. Every sub-command pops two stack entries.
 */
using UnityEngine;

public class FightParseState_elite : FightParseStateBase {
    string _com;

    public override void run() {
        _com = _parent.get_next_word_cmd();
        command();
        _parent.stack_pop_num(2);
        _parent.stack_push("nil");
    }

    private void command() {
        switch (_com) {
            case "panel":
                C_FightElitePanel ep = new C_FightElitePanel();
                ep.Build();
                _parent._parent.FightFxList.Add(ep.Modeler);
                ep.Modeler._parent = _parent._parent;
                ep.Modeler.run();
                ep.Viewer.transform.parent = _parent._parent.Viewer.ContentMc;
                _parent.no_next();
                break;
            case "init":
                _parent._parent.init_fight();
                break;
            case "init_finish":
                _parent._parent.NowBackGround.NowLocationPoint--;
                break;
            case "prepare":
                _parent._parent.NowBackGround.NowLocationPoint++;
                break;
        }
    }
}
