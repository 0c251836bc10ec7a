/*
 * Log statements do nothing here except pop two entries and push "nil".
 */
using UnityEngine;

public class FightParseState_log : FightParseStateBase {
    public override void run() {
        _parent.stack_pop_num(2);
        _parent.stack_push("nil");
    }
}
