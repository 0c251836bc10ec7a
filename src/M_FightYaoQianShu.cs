/*
 * Tracks the damage dealt and a silver reward during a fight effect, and shows both with counting
 * animations. set_hurt adds damage and recomputes silver from the running total. reflash pushes
 * the current values to the view, animating from the values it showed last time.
 */
using UnityEngine;

public class M_FightYaoQianShu : M_FightFx
{
    public M_Battle _parent;
    public V_FightYaoQianShu Viewer;
    public C_FightYaoQianShu Controler;

    private int OldHurt = 0;
    public int Hurt = 0;

    private int OldSliver = 0;
    public int Sliver = 0;

    public int PassRound = 0;

    /*
    5000伤害	15000
    20000伤害	20000
    50000伤害	20000
    100000伤害	30000
    200000伤害	50000
    350000伤害	50000
    500000伤害	50000
    */
    private int[,] _rewardMap = new int[,]{
        {5000,15000},
        {20000,20000},
        {50000,20000},
        {100000,30000},
        {200000,50000},
        {350000,50000},
        {500000,50000}
    };

    public virtual void init()
    {
        Controler.create_view();
    }


    public virtual void Destory()
    {
        Destroy(Viewer.gameObject);
    }

    /// <summary>
    /// Animates each counter from its last shown value, then stores the current value as the
    /// starting point for the next call. Rounds show 5 minus PassRound, so PassRound 2 shows 3.
    /// </summary>
    public virtual void reflash()
    {
        Viewer.Hurt.GetComponent<NumberChangeAnima>().setInfo(OldHurt,Hurt);
        Viewer.Sliver.GetComponent<NumberChangeAnima>().setInfo(OldSliver, Sliver);
        OldHurt = Hurt;
        OldSliver = Sliver;
        Viewer.PassRound.text = (5-PassRound).ToString();
    }

    /// <summary>
    /// Silver is rebuilt from the total on each call: a tenth of Hurt plus the bonus of every
    /// threshold reached. For example, Hurt 60000 gives 6000 + 15000 + 20000 + 20000 = 61000.
    /// </summary>
    public virtual void set_hurt(int _n)
    {
        Hurt += _n;
        int _length = _rewardMap.GetLength(0);
        Sliver = Hurt / 10;
        for (int _i = 0; _i < _length; _i++)
        {
            if (Hurt >= _rewardMap[_i, 0])
            {
                Sliver += _rewardMap[_i, 1];
            }
        }
    }
}
