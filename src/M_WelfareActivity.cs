/*
 * Fills the welfare activity panel. init registers the Php_38_11 handler and sends a 38-11 request
 * with empty data. The reply's start and end times, title, introduction and reward text are
 * written into the view.
 */
using UnityEngine;
using SimpleJSON;

public class M_WelfareActivity : ModelBase {
  public C_WelfareActivity Controler;
  public V_WelfareActivity Viewer;
  
  private int currentType;
  
  public void init() {
    EventCenter.instance ().asyn_add (this, "Php_38_11");
    sendMessage ();
  }
  
  private void sendMessage()
  {
    JSONNode jsonNode = new JSONClass ();
    jsonNode ["code"] = "38-11";
    jsonNode ["data"] = string.Empty;
    _root.NetProxyInc.send_to_socket_php (jsonNode, true);
  }
  
  /// <summary>
  /// starttime and endtime are parsed as integers and formatted with DateTimeUtil into the two
  /// placeholders of the language template for code 10622. int.Parse throws if either one is not
  /// numeric.
  /// </summary>
  public void Php_38_11(EventData e)
  {
    JSONNode jsonData = new JSONClass ();
    jsonData = e.Data as JSONNode;
    string startTime = jsonData ["content"] ["starttime"];
    string endTime = jsonData ["content"] ["endtime"];
    Viewer.ActivityTime.text = string.Format(_root.getLanguageByCode(10622),DateTimeUtil.time_to_string_e8(int.Parse(startTime)),DateTimeUtil.time_to_string_e8(int.Parse(endTime)));
    Viewer.Title.text = jsonData ["content"] ["title"];
    // The keys instrunction and welfare are read exactly as written here.
    Viewer.Instroduction.text = jsonData ["content"] ["instrunction"];
    Viewer.Reward.text = jsonData ["content"] ["welfare"];
  }
}
