/*
 * Sets one property of the current card from a command word and a single value word, then pops
 * three entries whatever the command was. Numeric commands parse the value first, so a non-numeric
 * word throws before the card changes.
 */
using UnityEngine;

public class FightParseState_set : FightParseStateBase {
    private string _com;
    private string _value;

    public override void run() {
        _com = _parent.get_next_word_cmd();
        _value = _parent.get_next_word();
        command();
        _parent.stack_pop_num(3);
        _parent.stack_push("nil");
    }

    private void command() {
        M_FightCard card = _parent._parent.NowCard;
        // With no current card nothing is set, but run still pops and pushes as usual.
        if (card == null) { return; }
        switch (_com) {
            case "type":
                card.set_type(_value);
                break;
            case "cardshape":
                card.set_cardshape(_value);
                break;
            case "location":
                // The slot array follows the card's own type: e.g. "location 2" on an enemy card
                // passes index 2 with the position of LocationEnemy[2].
                int lindex = int.Parse(_value);
                if (card.CardType == "own") {
                    card.set_location(lindex, _parent._parent.Viewer.LocationOwn[lindex].position);
                } else {
                    card.set_location(lindex, _parent._parent.Viewer.LocationEnemy[lindex].position);
                }
                break;
            case "head":
                card.change_head(_value);
                break;
            case "bighead":
                card.change_bighead(_value);
                break;
            case "name":
                card.set_name(_value);
                break;
            case "id":
                card.Id = _value;
                break;
            case "bg":
                card.change_background(_value);
                break;
            case "buff_add":
                // The buff commands pass the raw value word through.
                card.buff_fx_add(_value);
                break;
            case "buff_delete":
                card.buff_fx_delete(_value);
                break;
            case "buff_clear":
                card.buff_fx_clear(_value);
                break;
            case "blood":
                card.set_blood(float.Parse(_value));
                break;
            case "power":
                card.set_power(int.Parse(_value));
                break;
            case "reset_position":
                // The value word is ignored here, though it has already been consumed.
                card.reset_location();
                break;
            case "scale":
                card.set_scale(float.Parse(_value));
                break;
            case "wavebg":
                card.set_wavebg(int.Parse(_value));
                break;
        }
    }
}
