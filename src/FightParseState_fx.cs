/*
 * Handles fx statements that create and configure a fight effect: "add" makes a new effect the
 * current one and registers it in the fight's fx list. Later sub-commands set its position,
 * motion, timing, texts and pictures, and "run" starts it. Positions come from the viewer's named
 * slot arrays, from a card, or from raw coordinates scaled by the NGUI root. The current effect
 * and card are read once, before the switch, so configuring sub-commands act on the effect made by
 * the latest earlier "add".
 */
using UnityEngine;

public class FightParseState_fx : FightParseStateBase {
    private string _com;

    public override void run() {
        _com = _parent.get_next_word_cmd();
        command();
        // "nil" is pushed after each sub-command's own pops.
        _parent.stack_push("nil");
    }

    private void command() {
        M_FightFx fx = _parent._parent.NowFx;
        // The current card is used only by the "now" forms and "rotation", which need one to be
        // set.
        M_FightCard card = _parent._parent.NowCard;
		string lType;
		int lIndex;
        Vector3 posi;
        switch (_com) {
			case "delete":
					// Takes the name word and hands it to the fight model for removal; the current
					// effect is not changed.
					_parent._parent.remove_fx_by_name(_parent.get_next_word());
					_parent.stack_pop_num(3);

                break;
			case "add":
                C_FightFx fx_c = new C_FightFx();
                fx_c.Build();
                fx_c.Modeler._parent = _parent._parent;
                _parent._parent.FightFxList.Add(fx_c.Modeler);
				_parent._parent.NowFx = fx_c.Modeler;
                // The word after "add" is stored as FxName, separate from the Name set by the
                // "name" sub-command.
                _parent._parent.NowFx.FxName = _parent.get_next_word();
				_parent.stack_pop_num(3);
                break;
				
            case "name":
                fx.Name = _parent.get_next_word();
                _parent.stack_pop_num(3);
                break;
            case "location":
                lType = _parent.get_next_word();
                // "now" takes no index word and places the effect at the current card's home slot
                // on its own side, so it pops one entry fewer than the indexed forms.
                if (lType == "now") {
                    if (card.CardType == "own") {
                        fx.Postion = _parent._parent.Viewer.LocationOwn[card.Location].position;
                    } else {
                        fx.Postion = _parent._parent.Viewer.LocationEnemy[card.Location].position;
                    }
                    _parent.stack_pop_num(3);
                } else {
                    lIndex = int.Parse(_parent.get_next_word());
                    // An unknown slot type leaves the position unchanged but still consumes the
                    // index word and pops four entries.
                    switch (lType) {
                        case "own":
                            fx.Postion = _parent._parent.Viewer.LocationOwn[lIndex].position;
                            break;
                        case "ownf":
                            fx.Postion = _parent._parent.Viewer.LocationOwnFight[lIndex].position;
                            break;
                        case "enemy":
                            fx.Postion = _parent._parent.Viewer.LocationEnemy[lIndex].position;
                            break;
                        case "enemyf":
                            fx.Postion = _parent._parent.Viewer.LocationEnemyFight[lIndex].position;
                            break;
                        case "center":
                            fx.Postion = _parent._parent.Viewer.LocationCenter[lIndex].position;
                            break;
                    }
                    _parent.stack_pop_num(4);
                }

                break;
            case "location_card":
                lType = _parent.get_next_word();
                lIndex = int.Parse(_parent.get_next_word());
                // When no card sits at that type and index, the effect falls back to the fight's
                // stored NowCardPosition.
                M_FightCard target_card = _parent._parent.get_card(lType, lIndex);
                if (target_card == null) {
                    fx.Postion = _parent._parent.NowCardPosition;
                } else {
                    fx.Postion = target_card.Viewer.transform.position;
                }
                _parent.stack_pop_num(4);
                break;
            case "location_position":
                // Coordinates are script units multiplied per axis by the NGUI root's scale; e.g.
                // x = 400 with a root x scale of 0.0025 gives 1.0 in world space.
                posi = new Vector3(float.Parse(_parent.get_next_word()) * _parent._parent._root.NGUIRoot.localScale.x, float.Parse(_parent.get_next_word()) * _parent._parent._root.NGUIRoot.localScale.y, float.Parse(_parent.get_next_word()) * _parent._parent._root.NGUIRoot.localScale.z);
                fx.Postion = posi;
                _parent.stack_pop_num(5);
                break;
            case "rotation":
                Vector3 p = card.Viewer.transform.position;
                // Rotates the effect toward a point 2000 units above the current card on the y
                // axis.
                fx.set_roation(new Vector3(p.x, p.y+2000, p.z));
                _parent.stack_pop_num(2);
                break;
			case "random_position":
                fx.IsRandomPosition = true;
				_parent.stack_pop_num(2);
				break;
			case "moveto_position":
				posi = new Vector3(float.Parse(_parent.get_next_word()) * _parent._parent._root.NGUIRoot.localScale.x, float.Parse(_parent.get_next_word()) * _parent._parent._root.NGUIRoot.localScale.y, float.Parse(_parent.get_next_word()) * _parent._parent._root.NGUIRoot.localScale.z);
				// Uses the same scaled coordinates as location_position, but the effect is tweened
				// there instead of placed.
				fx.set_tween(posi);
				_parent.stack_pop_num(5);
				break;
            case "role_skill_moveto":
                lType = _parent.get_next_word();
                lIndex = int.Parse(_parent.get_next_word());
                // Unlike moveto, this has no "now" form and no "center" slot type; an unknown type
                // sets nothing.
                switch (lType) {
                    case "own":
                        fx.set_role_skill(_parent._parent.Viewer.LocationOwn[lIndex].position);
                        break;
                    case "ownf":
                        fx.set_role_skill(_parent._parent.Viewer.LocationOwnFight[lIndex].position);
                        break;
                    case "enemy":
                        fx.set_role_skill(_parent._parent.Viewer.LocationEnemy[lIndex].position);
                        break;
                    case "enemyf":
                        fx.set_role_skill(_parent._parent.Viewer.LocationEnemyFight[lIndex].position);
                        break;
                }
                _parent.stack_pop_num(4);
                break;
            case "moveto":
                lType = _parent.get_next_word();
                // Mirrors "location" but tweens the effect instead of placing it; "now" again
                // takes no index word.
                if (lType == "now") {
                    if (card.CardType == "own") {
                        fx.set_tween(_parent._parent.Viewer.LocationOwn[card.Location].position);
                    } else {
                        fx.set_tween(_parent._parent.Viewer.LocationEnemy[card.Location].position);
                    }
                    _parent.stack_pop_num(3);
                } else {
                    lIndex = int.Parse(_parent.get_next_word());
                    switch (lType) {
                        case "own":
                            fx.set_tween(_parent._parent.Viewer.LocationOwn[lIndex].position);
                            break;
                        case "ownf":
                            fx.set_tween(_parent._parent.Viewer.LocationOwnFight[lIndex].position);
                            break;
                        case "enemy":
                            fx.set_tween(_parent._parent.Viewer.LocationEnemy[lIndex].position);
                            break;
                        case "enemyf":
                            fx.set_tween(_parent._parent.Viewer.LocationEnemyFight[lIndex].position);
                            break;
                    }
                    _parent.stack_pop_num(4);
                }
                break;
            case "dtime":
                // Dtime is a separate field from the DelayTime set by "delay"; both are parsed as
                // floats, so a non-numeric word throws.
                float time = float.Parse(_parent.get_next_word());
                fx.Dtime = time;
                _parent.stack_pop_num(3);
                break;
            case "blood":
                string hurt = _parent.get_next_word();
                fx.Text1 = hurt;
                _parent.stack_pop_num(3);
                break;
            case "round":
                string one = _parent.get_next_word();
                string ten = _parent.get_next_word();
                fx.Text1 = one;
                fx.Text2 = ten;
                _parent.stack_pop_num(4);
                break;
            case "heji2":
                // Takes two picture names, left then right, followed by the skill name; heji3
                // below adds a middle picture between them and uses the same fields.
                fx.Heji2PicNameLeftHero = _parent.get_next_word();
                fx.Heji2PicNameRightHero = _parent.get_next_word();
                fx.SkillName = _parent.get_next_word();
                _parent.stack_pop_num(5);
                break;
            case "heji3":
                fx.Heji2PicNameLeftHero = _parent.get_next_word();
                fx.Heji2PicNameMiddleHero = _parent.get_next_word();
                fx.Heji2PicNameRightHero = _parent.get_next_word();
                fx.SkillName = _parent.get_next_word();
                _parent.stack_pop_num(6);
                break;
            case "diaobao":
                fx.DiaoBaoPicName = _parent.get_next_word();
                fx.SkillName = _parent.get_next_word();
                _parent.stack_pop_num(4);
                break;
            case "diaobao_nanzhu":
                // Both diaobao variants set the same flag and skill-name field, so they differ
                // only in the sub-command word.
                fx.IsNanNvZhuSkill = true;
                fx.NanNvSkillName = _parent.get_next_word();
                _parent.stack_pop_num(3);
                break;
            case "diaobao_nvzhu":
                fx.IsNanNvZhuSkill = true;
                fx.NanNvSkillName = _parent.get_next_word();
                _parent.stack_pop_num(3);
                break;
            case "delay":
                fx.DelayTime = float.Parse(_parent.get_next_word());
                _parent.stack_pop_num(3);
                break;
            case "animation":
                fx.AnimationName = _parent.get_next_word();
                _parent.stack_pop_num(3);
                break;
            case "run":
                // Layers are assigned just before running: the viewer's Layer[2] becomes the blood
                // layer and the content layer the normal layer.
                fx.BloodLayer = _parent._parent.Viewer.Layer[2];
                fx.NormalLayer = _parent._parent.Viewer.ContentMc;
                fx.run();
                _parent.stack_pop_num(2);
                break;
            case "toward":
                lType = _parent.get_next_word();
                // The direction word is passed on as-is; its meaning is left to the effect.
                fx.Rotate(lType);
                break;
            case "voice":
                fx.SkillVoiceName = _parent.get_next_word();
                break;
        }
    }
}
