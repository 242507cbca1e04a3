using UnityEngine;

/// <summary>
/// Base of the player's behaviours. Finds the player's behaviour manager on the same object.
/// </summary>
public class GenericBehaviour : MonoBehaviour
{
	protected BehaviourManager behaviourManager;

	void Awake (){
		behaviourManager = GetComponent<BehaviourManager> ();
	}
}
