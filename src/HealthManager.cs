using UnityEngine;

/// <summary>
/// Anything a shot can damage.
/// </summary>
public abstract class HealthManager : MonoBehaviour
{
	public abstract void TakeDamage (Vector3 location, Vector3 direction, float damage);
}
