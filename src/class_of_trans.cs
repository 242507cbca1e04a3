using UnityEngine;

/// <summary>
/// Only a serialized transform array; Start is empty.
/// </summary>
public class class_of_trans : MonoBehaviour {

 public Transform[] trasn;
	// Use this for initialization
	void Start () {
	}
	
}
