using UnityEngine;

/// <summary>
/// The gems manager the ad messagers link to; none of them calls a member.
/// </summary>
public class LP_Gems : MonoBehaviour {
}
