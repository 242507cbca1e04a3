using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A weapon the player holds: type, firing mode, sounds, recoil and damage, and a magazine with
/// spare bullets. With take_weapon set it hands itself to the player's ShootBehaviour at Start.
/// </summary>
public class InteractiveWeapon : MonoBehaviour
{
	public enum WeaponType { NONE, SHORT, LONG, ROCKET }
	public enum WeaponMode { SEMI, BURST, AUTO }

	public string label;
	public WeaponType type = WeaponType.SHORT;
	public WeaponMode mode = WeaponMode.SEMI;
	public int burstSize = 1;
	public AudioClip shotSound;
	public AudioClip reloadSound;
	public float recoilAngle;
	public float bulletDamage = 10f;
	public Transform point_to_spawn;				// Where a rocket leaves the launcher.
	public GameObject rocket_missile;				// The loaded missile, hidden while reloading.
	public Text bullets_text;						// This weapon's ammo count.
	public int mag = 30;							// Magazine capacity.
	public int maxBullets = 90;						// Spare bullets.
	[HideInInspector]
	public bool take_weapon;
	private int currentMagCapacity;
	private int totalBullets;

	void Start (){
		ResetBullets ();
		if (take_weapon) {
			take_weapon = false;
			GetComponentInParent<ShootBehaviour> ().AddWeapon (this);
		}
	}

	// Spends one bullet; false when the magazine is empty.
	public bool Shoot (){
		if (currentMagCapacity < 1) {
			return false;
		}
		currentMagCapacity--;
		ShowBullets ();
		GetComponentInParent<ShootBehaviour> ().bullets_left (currentMagCapacity);
		return true;
	}

	public bool StartReload (){
		return currentMagCapacity < mag && totalBullets > 0;
	}

	public void EndReload (){
		int loaded = Mathf.Min (mag - currentMagCapacity, totalBullets);
		currentMagCapacity += loaded;
		totalBullets -= loaded;
		ShowBullets ();
	}

	public void ResetBullets (){
		currentMagCapacity = mag;
		totalBullets = maxBullets;
		ShowBullets ();
	}

	public void Toggle (bool active){
		if (bullets_text != null) {
			bullets_text.gameObject.SetActive (active);
		}
		ShowBullets ();
	}

	// Lets go of the weapon: off the hand, left in the scene.
	public void Drop (){
		Toggle (false);
		transform.SetParent (null);
		gameObject.SetActive (true);
	}

	void ShowBullets (){
		if (bullets_text != null) {
			bullets_text.text = currentMagCapacity + "/" + totalBullets;
		}
	}
}
