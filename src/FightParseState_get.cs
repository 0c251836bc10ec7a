/*
 * Makes the current card the first card in the fight's card list whose type and location match the
 * two argument words; if none matches, the current card stays as it was.
 */
using System.Collections.Generic;
using UnityEngine;

public class FightParseState_get : FightParseStateBase {
    private string _type;
    private int _postion;

    public override void run() {
        _type = _parent.get_next_word();
        _postion = int.Parse(_parent.get_next_word());
        set_now_card();
        _parent.stack_pop_num(3);
        _parent.stack_push("nil");
    }

    private void set_now_card() {
        List<M_FightCard> card_list = _parent._parent.CardList;
        for (int i = 0; i < card_list.Count; i++) {
            if (card_list[i].CardType == _type && card_list[i].Location == _postion) {
                _parent._parent.set_now_card(card_list[i]);
                return;
            }
        }
    }
}
