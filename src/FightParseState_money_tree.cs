/*
 * Manages one money tree on the fight screen: "add" builds it, registers it with the fight's
 * effects, shows it under the content layer and keeps it as MoneyTree. Later sub-commands update
 * hurt or passed rounds and redraw it, or destroy it.
 */
using UnityEngine;

public class FightParseState_money_tree : FightParseStateBase {
    string _com;

    public override void run() {
        _com = _parent.get_next_word_cmd();
        command();
        _parent.stack_push("nil");
    }

    private void command() {
        switch (_com) {
            case "add":
                C_FightYaoQianShu tree = new C_FightYaoQianShu();
                tree.Build();
                _parent._parent.FightFxList.Add(tree.Modeler);
                tree.Modeler._parent = _parent._parent;
                tree.Modeler.reflash();
                tree.Viewer.transform.parent = _parent._parent.Viewer.ContentMc;
                _parent._parent.MoneyTree = tree.Modeler;
                _parent.stack_pop_num(2);
                break;
            case "hurt":
                // "hurt" and "round" need an earlier "add", since MoneyTree is only set there;
                // both call reflash right after the change, as "add" does once after building.
                _parent._parent.MoneyTree.set_hurt(int.Parse(_parent.get_next_word()));
                _parent._parent.MoneyTree.reflash();
                _parent.stack_pop_num(3);
                break;
            case "round":
                _parent._parent.MoneyTree.PassRound = int.Parse(_parent.get_next_word());
                _parent._parent.MoneyTree.reflash();
                _parent.stack_pop_num(3);
                break;
            case "delete_self":
                _parent._parent.MoneyTree.Controler.Destroy();
                _parent.stack_pop_num(2);
                break;
        }
    }


    
}
