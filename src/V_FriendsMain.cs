using UnityEngine;

public class V_FriendsMain : MonoBehaviour
{
}
