/*
 * Holds the scene references of the limited-discount screen, which M_LimitZheKou fills and
 * updates.
 */
using UnityEngine;

public class V_LimitZheKou : MonoBehaviour
{
    public UILabel ActivityRemainTime;
    public UIScrollView ScrollView;
    public UIGrid Grid;
    public Transform ItemTrsf;
    public Transform SignInRewardPanelTrsf;
    
    public V_LimitZheKou()
    {
    }
    
}
