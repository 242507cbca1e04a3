using UnityEngine;

/// <summary>
/// The level being played and the soldiers killed in it.
/// </summary>
public class GameManager : MonoBehaviour {
	public static int level_no;
	public static int soldier_killed;
}
