using UnityEngine;

/// <summary>
/// Set once every tank has its explosives planted.
/// </summary>
public class ObjectiveAchieved : MonoBehaviour {
	public static bool Can_Explode_Tanks;
}
