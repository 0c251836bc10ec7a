/*
 * Writes one side's cards into the battle script: the first call caches the reply's soldier list
 * and hero data, then each living card of that side adds an add block of set lines to _DTSstr.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// The part of BattleDecode that puts one side's cards on the field.
/// </summary>
public partial class BattleDecode
{
	/**
	 * 创建一方的卡牌（allsoldiers 中该方还活着的卡牌）
	 */
	public virtual void create_card (string _type)
	{
		// AllHero is null only before the first call, so the reply is read once; AllSurvivalHero
		// is a separate tree parsed from the list's JSON text.
		if (AllHero == null) {
			AllHero = InputJson ["content"] ["reporter"] ["allsoldiers"];
			AllSurvivalHero = JSONNode.Parse (AllHero.ToString ());
			AllHeroData = get_all_hero_data ();
			set_orheros ();
		}
		_DTSstr.Append ("//-创建卡牌----------------\n");
		foreach (JSONNode _card in AllHero.Childs) {
			if (dts_card_type (_card) != _type || _card ["health"].AsDouble <= 0) {
				continue;
			}
			// Own cards kept from the last round (set_orheros) are still on the field.
			if (_type == "own" && _parent.get_card (_type, _card ["site"].AsInt) != null) {
				continue;
			}
			string _cardPicPath;
			// With no dress, the picture comes from sg_hero by hero_id; otherwise it comes from
			// the first dress id and the gender.
			if (_card ["dress"] == null) {
				_cardPicPath = clean (db_get ("sg_hero", "zhanjiangpic", "id = " + (string)_card ["hero_id"]));
			} else {
				_cardPicPath = HeroIconUtil.getZhanjiangPicByOther (_card ["dress"] ["ids"] [0].AsInt, _card ["gender"].AsInt, _parent._root);
			}
			string _stars = db_get ("sg_hero", "stars", "id = " + (string)_card ["hero_id"]);
			_DTSstr.Append ("add; \n");
			_DTSstr.Append ("set type " + _type + "; \n");
			_DTSstr.Append ("set location " + (string)_card ["site"] + "; \n");
			_DTSstr.Append ("set id " + (string)_card ["id"] + "; \n");
			_DTSstr.Append ("set cardshape " + getCardShapeSpriteName (_stars) + "; \n");
			// Boss cards get bighead.
			if (_card ["isboss"].AsBool) {
				_DTSstr.Append ("set bighead " + _cardPicPath + "; \n");
			} else {
				_DTSstr.Append ("set head " + _cardPicPath + "; \n");
			}
			if (isShowWaveBg (_stars)) {
				_DTSstr.Append ("set wavebg 0; \n");
			}
			_DTSstr.Append ("set power " + _card ["magic"].Value + "; \n");
			// Blood is the health ratio: 750 health of 1000 hpMax writes 0.75.
			_DTSstr.Append ("set blood " + (_card ["health"].AsDouble / _card ["hpMax"].AsDouble).ToString () + "; \n");
			_DTSstr.Append ("set name \"" + get_card_name (_card) + "\"; \n");
			_DTSstr.Append ("\n");
		}
	}
}
