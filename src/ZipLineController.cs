using UnityEngine;

/// <summary>
/// Rides the player along a zip line; ShootBehaviour holds fire while is_ziplining.
/// </summary>
public class ZipLineController : MonoBehaviour {
	public bool is_ziplining;
}
