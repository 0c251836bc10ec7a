/*
 * Moves out of the fight flow: "mvc" adds a controller from the root's config entry named by the
 * next word, and "backToPoint" ends the story on the copy-point model. "opening_end"
 * re-initializes the root.
 */
using UnityEngine;

public class FightParseState_jumpto : FightParseStateBase {
    string _com;

    public override void run() {
        _com = _parent.get_next_word_cmd();
        command();
        _parent.stack_push("nil");
    }

    private void command() {
        M_FightMap background = _parent._parent.NowBackGround;
        switch (_com) {
            case "mvc":
                _parent._parent._root.MVCManagerInc.add_control_json(_parent._parent._root.MVCConfig[_parent.get_next_word()]);
                _parent.stack_pop_num(3);
            break;
            case "backToPoint":
                // The as-cast gives null when the registered model is not an M_CopyPoint.
                M_CopyPoint copy = _parent._parent._root.MVCManagerInc.get_model("C_CopyPoint") as M_CopyPoint;
                copy.end_story();
                _parent.stack_pop_num(2);
            break;
            case "opening_end":
                _parent._parent._root.init();
                _parent.stack_pop_num(2);
            break;
        }
    }
}
