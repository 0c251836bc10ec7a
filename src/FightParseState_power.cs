/*
 * Shows, sets and hides the fight's top and bottom power displays.
 */
using UnityEngine;

public class FightParseState_power : FightParseStateBase {
    string _com;
    string _value;

    public override void run() {
        _com = _parent.get_next_word_cmd();
        // The value word is read for every sub-command, though only the "-set" forms use it; those
        // pop three entries and the others pop two.
        _value = _parent.get_next_word();
        command();
        _parent.stack_push("nil");
    }

    private void command() {
        switch (_com) {
            case "top":
                _parent._parent.show_toppower();
                _parent.stack_pop_num(2);
                break;
            case "top-set":
                // The value is passed on as the raw word, without parsing.
                _parent._parent.set_toppower(_value);
                _parent.stack_pop_num(3);
                break;
            case "bottom":
                _parent._parent.show_bottompower();
                _parent.stack_pop_num(2);
                break;
            case "bottom-set":
                _parent._parent.set_bottompower(_value);
                _parent.stack_pop_num(3);
                break;
            case "top-first":
                _parent._parent.set_toppower_first();
                _parent.stack_pop_num(2);
                break;
            case "bottom-first":
                _parent._parent.set_bottompower_first();
                _parent.stack_pop_num(2);
                break;
            case "hide":
                // "hide" hides both displays at once; no sub-command hides just one side.
                _parent._parent.hide_toppower();
                _parent._parent.hide_bottompower();
                _parent.stack_pop_num(2);
                break;
        }
    }
}
