/*
 * Tweens the current card linearly to a slot chosen by a type word and an index over the given
 * seconds, after raising its layer.
 */
using UnityEngine;

public class FightParseState_moveto : FightParseStateBase {
    string _type;
    int _location;
    float _sec;

    public override void run() {
        _type = _parent.get_next_word();
        _location = int.Parse(_parent.get_next_word());
        _sec = float.Parse(_parent.get_next_word());
        command();
        _parent.stack_pop_num(4);
        _parent.stack_push("nil");
    }

    private void command() {
        M_FightCard card = _parent._parent.NowCard;
        card.layer_up();
        Vector3 p;
        // Five slot arrays can be addressed; an unknown type falls back to the center slots, so
        // "center" and any other word behave the same.
        switch(_type) {
            case "own":
                p = _parent._parent.Viewer.LocationOwn[_location].position;
            break;
            case "ownf":
                p = _parent._parent.Viewer.LocationOwnFight[_location].position;
            break;
            case "enemy":
                p = _parent._parent.Viewer.LocationEnemy[_location].position;
            break;
            case "enemyf":
                p = _parent._parent.Viewer.LocationEnemyFight[_location].position;
            break;
            case "center":
                p = _parent._parent.Viewer.LocationCenter[_location].position;
            break;
            default:
                p = _parent._parent.Viewer.LocationCenter[_location].position;
            break;
        }
        // This tween does not lower the layer again; moveback does that when it finishes.
        Holoville.HOTween.HOTween.To(card.Viewer.transform, _sec, new Holoville.HOTween.TweenParms().Prop("position", p).Ease(Holoville.HOTween.EaseType.Linear));
    }
}
