/*
 * Handles dialog statements in a fight script: a sub-command word picks an action on the fight's
 * current dialog model, which "add" creates and later sub-commands fill in, run or destroy. The
 * current dialog is read from the fight model once, before the switch, so every sub-command other
 * than "add" needs an earlier "add".
 */
using UnityEngine;

public class FightParseState_dialog : FightParseStateBase {
    string _com;

    public override void run() {
        _com = _parent.get_next_word_cmd();
        command();
        // After each sub-command has popped its own entries, "nil" is pushed as the statement's
        // result.
        _parent.stack_push("nil");
    }

    private void command() {
        M_Dialog dialoger = _parent._parent.NowDialog;
        M_FightCard now_card = _parent._parent.NowCard;
        switch (_com) {
            case "add":
                C_Dialog dialog = new C_Dialog();
                dialog.Build();
                _parent._parent.FightDialogList.Add(dialog.Modeler);
                // Only one dialog is current at a time: the previous one's controller is destroyed
                // before the new model replaces it.
                if (_parent._parent.NowDialog != null) {
                    _parent._parent.NowDialog.Controler.Destroy();
                }
                _parent._parent.NowDialog = dialog.Modeler;
                _parent._parent.NowDialog.HeadPic = _parent.get_next_word();
                // The dialog's parent is the parser itself here, not the fight model.
                _parent._parent.NowDialog._parent = _parent;
                _parent.stack_pop_num(3);
            break;
            case "side":
                dialoger.Side = _parent.get_next_word();
                _parent.stack_pop_num(3);
            break;
            case "name":
                dialoger.Name = _parent.get_next_word();
                _parent.stack_pop_num(3);
            break;
            case "content":
                dialoger.Content = _parent.get_next_word();
                _parent.stack_pop_num(3);
            break;
            case "talkid":
                dialoger.TalkId = _parent.get_next_word();
                _parent.stack_pop_num(3);
            break;
            case "talkvoice":
                dialoger.TalkVoice = _parent.get_next_word();
                _parent.stack_pop_num(3);
            break;
            case "run":
                dialoger.run();
                _parent.stack_pop_num(2);
            break;
            case "delete":
                if (dialoger != null) {
                    dialoger.Controler.Destroy();
                }
                _parent.stack_pop_num(2);
            break;
        }
    }
}
