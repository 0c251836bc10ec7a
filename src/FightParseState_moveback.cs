/*
 * Tweens the current card back to its home slot on its own side over the given seconds, then
 * resets its location and lowers its layer.
 */
using UnityEngine;

public class FightParseState_moveback : FightParseStateBase {
    private float _sec;
    public override void run() {
        _sec = float.Parse(_parent.get_next_word());
        command();
        _parent.stack_pop_num(2);
        _parent.stack_push("nil");
    }

    private void command() {
        M_FightCard card = _parent._parent.NowCard;
        Vector3 p;
        if (card.CardType == "own") {
            p = _parent._parent.Viewer.LocationOwn[card.Location].position;
        } else {
            p = _parent._parent.Viewer.LocationEnemy[card.Location].position;
        }
            
        Holoville.HOTween.HOTween.To(card.Viewer.transform, _sec, new Holoville.HOTween.TweenParms().Prop("position", p).Ease(Holoville.HOTween.EaseType.Linear).OnComplete(new Holoville.HOTween.Core.TweenDelegate.TweenCallback(tween_back)));
    }

    private void tween_back() {
        // The card is read again when the tween ends, so if NowCard changed in the meantime the
        // reset applies to the newer card; nothing is done when it tests false.
        M_FightCard card = _parent._parent.NowCard;
        if (card) {
            card.reset_location();
            card.layer_down();
        }
    }
}
