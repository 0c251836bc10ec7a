/*
 * Advances the fight to its next round and pops only its own keyword.
 */
using UnityEngine;

public class FightParseState_nextround: FightParseStateBase {

    public override void run() {
        _parent._parent.next_round();
        _parent.stack_pop_num(1);
        _parent.stack_push("nil");
    }

}
