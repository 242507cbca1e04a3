using UnityEngine;

/// <summary>
/// Keeps the player behind cover; ShootBehaviour only fires while isCovering.
/// </summary>
public class CoverBehaviour : GenericBehaviour
{
	public bool isCovering;
}
