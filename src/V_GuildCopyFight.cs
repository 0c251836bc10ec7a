/*
 * Widgets for the copy fight view: a battle info button, count labels, and enemy and own location
 * Transforms.
 */
using UnityEngine;

public class V_GuildCopyFight : MonoBehaviour
{
    public MVCEventTrigger BattleInfoBtn;

    public UILabel BallNum;
    public UILabel XXNum;
    public UILabel CoinNum;

    public UILabel EnemyNum;
    public Transform[] LocationEnemy;
    public Transform[] LocationOwn;
}
