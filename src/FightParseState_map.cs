/*
 * Builds and drives the fight background map: "add" creates a new map through init_map and names
 * it. Later sub-commands set its count and time, run or tween it, darken or brighten it, or set
 * its weather.
 */
using UnityEngine;

public class FightParseState_map : FightParseStateBase {
    string _com;

    public override void run() {
        _com = _parent.get_next_word_cmd();
        command();
        _parent.stack_push("nil");
    }

    private void command() {
        // This is read before the switch, so every sub-command other than "add" acts on the map
        // made by an earlier "add".
        M_FightMap background = _parent._parent.NowBackGround;
        switch (_com) {
            case "add":
                _parent._parent.init_map();
                // NowBackGround is read again after init_map, so the name goes to the new map and
                // not to the one held in background.
                _parent._parent.NowBackGround.Name = _parent.get_next_word();
                _parent.stack_pop_num(3);
            break;
            case "num":
                background.Nums = int.Parse(_parent.get_next_word());
                _parent.stack_pop_num(3);
            break;
            case "dtime":
                background.Dtime = float.Parse(_parent.get_next_word());
                _parent.stack_pop_num(3);
            break;
            case "run":
                background.run();
                _parent.stack_pop_num(2);
            break;
            case "tween":
                background.tween();
                _parent.stack_pop_num(2);
            break;
            case "dark":
                background.dark();
                _parent.stack_pop_num(2);
            break;
            case "bright":
                background.bright();
                _parent.stack_pop_num(2);
            break;
            case "weather":
                background.weather(_parent.get_next_word());
                _parent.stack_pop_num(3);
            break;
        }
    }
}
