using UnityEngine;

/// <summary>
/// The player's behaviour manager: hands the behaviours the player's Animator, the camera and
/// the camera's control script.
/// </summary>
public class BehaviourManager : MonoBehaviour
{
	public Transform playerCamera;					// The camera that follows the player.

	public Animator GetAnim { get { return GetComponent<Animator> (); } }

	public CameraController GetCamScript { get { return playerCamera.GetComponent<CameraController> (); } }
}
