/*
 * Restarts the fight setup through init_fight and pops only its own keyword.
 */
using UnityEngine;

public class FightParseState_init: FightParseStateBase {

    public override void run() {
        command();
        _parent.stack_pop_num(1);
        _parent.stack_push("nil");
    }

    private void command() {
        _parent._parent.init_fight();
    }
}
