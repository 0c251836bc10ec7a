/*
 * Makes the current card flash back and forth along a curved path through three slots of the
 * opposing side, over 0.8 seconds. Whether the given location is front or back picks which three
 * slots are used.
 */
using UnityEngine;

public class FightParseState_flash : FightParseStateBase {
    string _type;
    int _location;
    float _sec;

    public override void run() {
        _type = _parent.get_next_word();
        _location = int.Parse(_parent.get_next_word());
        command();
        _parent.stack_pop_num(4);
        _parent.stack_push("nil");
    }

    private void command() {
        M_FightCard card = _parent._parent.NowCard;
        // The card is raised a layer before moving; moveback lowers it again.
        card.layer_up();
        Holoville.HOTween.Plugins.PlugVector3Path path;
        switch (_type) {
            // An "own" card flashes over the enemy slots and an "enemy" card over its own side's
            // slots; any other type is treated like "own".
            case "own":
                path = role_fx(_parent._parent.Viewer.LocationEnemy, _location);
                break;
            case "enemy":
                path = role_fx(_parent._parent.Viewer.LocationOwn, _location);
                break;
            default:
                path = role_fx(_parent._parent.Viewer.LocationEnemy, _location);
                break;
        }
        
        Holoville.HOTween.HOTween.To(card.Viewer.transform, 0.8f, new Holoville.HOTween.TweenParms().Prop("position", path).Ease(Holoville.HOTween.EaseType.Linear));
    }

    private Holoville.HOTween.Plugins.PlugVector3Path role_fx(Transform[] locationArr, int location) {
        Holoville.HOTween.Plugins.PlugVector3Path path;
        int[] path_index;
        // Slots 0 to 2 are the front row and 3 to 5 the back; e.g. location 1 gives the 12-point
        // route 0,1,2,2,1,0,1,2,2,1,0,1 across the front row.
        if (isFront(location)){
            path_index = new int[] {0,1,2,2,1,0,1,2,2,1,0,1};
        } else {
            path_index = new int[] {3,4,5,5,4,3,4,5,5,4,3,4};
        }
        Vector3[] path_temp = new Vector3[path_index.Length];
        for (int i = 0; i < path_index.Length; i++) {
            path_temp[i] = locationArr[path_index[i]].position;
        }
        path = new Holoville.HOTween.Plugins.PlugVector3Path(path_temp, Holoville.HOTween.PathType.Curved);
        return path;
    }

    /// <summary>
    /// Any location of 2 or less, negatives included, counts as front.
    /// </summary>
    private bool isFront(int loc) {
        if (loc > 2) {
            return false;
        } else {
            return true;
        }
    }
}
