using UnityEngine;

/// <summary>
/// Model of the mine screen; the first commit only names it (M_headItem keeps a reference).
/// </summary>
public class M_Mineral : ModelBase {
}
