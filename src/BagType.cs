/*
 * Integer codes 0 through 7 for bag categories, exposed as static int fields rather than an enum.
 */
using UnityEngine;

public class BagType  {

    public static int HERO = 0;
    public static int EQUIP = 1;
    public static int PROP = 2;
    public static int TREASURE = 3;
    public static int GEM = 4;
    public static int ARTIFACT = 5;
    public static int FASHION = 6;
    public static int EQUIP_PICES = 7;
}
