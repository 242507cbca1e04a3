/*
 * Drives the player's weapons: a four-slot inventory, firing, reloading, grenades, aim poses and a
 * tank-explosion objective. Start caches animator hashes, bones, crosshair and GUI references, and
 * the other methods depend on them. In cover, holding Action4 zooms and fires through ShootWeapon.
 * ShootWeapon raycasts from the camera and either launches a rocket bullet or draws a tracer and
 * deals damage. Each shot resets shotDecay, and Update then runs ShotDecay each frame to restore
 * the crosshair, undo recoil and fire the follow-up shots of automatic or burst weapons.
 * OnAnimatorIK and LateUpdate bend the chest and arms after animation so the gun follows the
 * camera.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using InControl;

public	class	ShootBehaviour : GenericBehaviour
{
	/// <summary>
	/// Taken from the weapon when a rocket shot hits something and hidden then; EndReloadWeapon
	/// shows it again.
	/// </summary>
	private GameObject rocket_missile;
	public GameObject rocket_bullet;
	/// <summary>
	/// Update handles cover-fire input only while this is above zero; DecreaseCount lowers it by
	/// one.
	/// </summary>
	public int totalEnemiesInEnvironment;
	public GameObject Explosion_Effect;

	public Transform[] gunsAim;
	public Transform[] gunsIdle;
	public Transform[] gunsCOVER;
	public Vector3 rightHandPosition;
	public Vector3 relativeRotation;
	public Texture2D aimCrosshair;					// Aim texture.
	public Texture2D shootCrosshair;				// Shoot texture.
	public GameObject muzzleFlash;					// Reference to the muzzle flash prefab.
	public GameObject shot;							// Reference to the shot prefab.
	public GameObject sparks;						// Reference to the sparks prefab.
	public Material bulletHole;						// Reference to the bullet hole prefab.
	public string shootButton = "Fire1";				// Default shoot button.
	public string pickButton = "Interact";				// Default pick button.
	public string changeButton = "Change";				// Default change button.
	public string reloadButton = "Reload";				// Default reload button.
	public string dropButton = "Drop";					// Default drop button.
	/// <summary>
	/// Cap on pooled bullet-hole quads; once reached, DrawShoot reuses the existing ones in ring
	/// order.
	/// </summary>
	public int maxBulletHoles = 50;
	/// <summary>
	/// Half-width of the random sideways aim error: with 0.02 the ray direction is camera forward
	/// plus a value in [-0.02, 0.02] times camera right.
	/// </summary>
	public float shotErrorRate = 0.02f;
	/// <summary>
	/// Units per second that ShotDecay subtracts from shotDecay, so a larger value gives a faster
	/// fire cadence.
	/// </summary>
	public float shotRateFactor = 1.0f;
	[Header("Advanced Rotation Adjustments")]
	public Vector3 LeftArmShortAim;
	public Vector3 RightHandCover;
	public float armsRotation = 8.0f;
	/// <summary>
	/// True while not zoomed; it flips each time aimBehaviour.zoom is called, so zoom-in and
	/// zoom-out calls stay paired.
	/// </summary>
	private bool aimManager = true;
	/// <summary>
	/// While true, the first cover shot waits 0.35 s in waitForRotate; it is reset to true when the
	/// fire button is released.
	/// </summary>
	private bool checkForWait = true;

	/// <summary>
	/// Index into weapons: 0 means unarmed because slotMap never fills slot 0, and 1 to 3 hold the
	/// SHORT, LONG and ROCKET slots.
	/// </summary>
	private int activeWeapon = 0;
	private int weaponTypeInt;
	private int changeWeaponTrigger;
	private int shootingTrigger;
	private List<InteractiveWeapon> weapons;
	private int coveringBool;
	private int aimBool;
	private int blockedAimBool;
	private int reloadBool;
	private bool isAiming;
	private bool isAimBlocked = false;
	private Transform gunMuzzle;
	private float distToHand;
	private Vector3 castRelativeOrigin;
	private Dictionary<InteractiveWeapon.WeaponType, int> slotMap;
	private Transform hips;
	private Transform spine;
	private Transform chest;
	private Transform rightHand;
	private Transform leftArm;
	private Vector3 initialRootRotation;
	private Vector3 initialHipsRotation;
	private Vector3 initialSpineRotation;
	private Vector3 initialChestRotation;
	/// <summary>
	/// Counts down from originalShotDecay after each shot; ShotDecay acts below 0.4 and ends the
	/// shot at 0.2.
	/// </summary>
	private float shotDecay;
	private float originalShotDecay = 0.5f;
	private List<GameObject> bulletHoles;
	private int bulletHoleSlot = 0;
	/// <summary>
	/// Shots fired in the current burst or hold; Update starts a fresh shot only when this is zero,
	/// and ShotDecay resets it.
	/// </summary>
	private int burstShotCount = 0;
	private AimBehaviour aimBehaviour;
	private Texture2D originalCrosshair;
	private int shotMask;
	/// <summary>
	/// True from the first cover shot until Action4 is released or no enemies remain.
	/// </summary>
	public bool isShooting;
	private bool isChangingWeapon;
	/// <summary>
	/// Set by every shot so Update keeps calling ShotDecay until shotDecay falls to 0.2.
	/// </summary>
	private bool isShotAlive;
	/// <summary>
	/// Set when the grenade trigger fires and cleared by Stop_Waiting, so ThrowGrenade triggers at
	/// most once until then.
	/// </summary>
	private bool isWaitingForGrenade;
	private int air_strike_count;
	private InGameGUI ingamegui;
	/// <summary>
	/// Makes the objective highlight and completion in ExplodeTanks run only the first time the
	/// tanks explode.
	/// </summary>
	private bool once_explosives = true;
	private bool apna_bool;
	private GameObject cros_hair;
	public Transform point_tos;

	// Use this for initialization
	void  Start (){
		// Needs an object tagged "ingamegui" with an InGameGUI component; without one this line
		// throws and the rest of Start never runs.
		ingamegui = GameObject.FindGameObjectWithTag ("ingamegui").GetComponent<InGameGUI>();
		// Set the weapon animation tags.
		weaponTypeInt = Animator.StringToHash("Weapon");
		// Set the aim animation tags.
		aimBool = Animator.StringToHash("Aim");
		coveringBool = Animator.StringToHash("Cover");
		blockedAimBool = Animator.StringToHash("BlockedAim");
		// Set the shooting animation tags.
		changeWeaponTrigger = Animator.StringToHash("ChangeWeapon");
		shootingTrigger = Animator.StringToHash("Shooting");
		// Set the reloading animation tags.
		reloadBool = Animator.StringToHash("Reload");
		//Weapons Array
		weapons = new List<InteractiveWeapon>(new InteractiveWeapon[4]);
		// Get aim script to set and reset the crosshair and animation.
		aimBehaviour = GetComponent<AimBehaviour>();
		bulletHoles = new List<GameObject>();

		// Check for muzzle flash, shot and spark prefab.
		if (muzzleFlash != null) muzzleFlash.SetActive(false);
		if (shot != null) 	shot.SetActive(false);
		if (sparks != null) sparks.SetActive(false);

		// Map cascading weapon keys to inventory slots.
		this.slotMap = new Dictionary<InteractiveWeapon.WeaponType , int>() {
			{InteractiveWeapon.WeaponType.SHORT, 1},
			{InteractiveWeapon.WeaponType.LONG, 2},
			{InteractiveWeapon.WeaponType.ROCKET, 3}
	  };

		// Get all bones for the advanced adjustments.
		Transform neck = behaviourManager.GetAnim.GetBoneTransform (HumanBodyBones.Neck);

		// The head's parent stands in when the rig has no neck. The neck only feeds the cast origin
		// and hand distance below.
		if (!neck) {
			neck = behaviourManager.GetAnim.GetBoneTransform (HumanBodyBones.Head).parent;
		}

		this.hips = behaviourManager.GetAnim.GetBoneTransform (HumanBodyBones.Hips);
		this.spine = behaviourManager.GetAnim.GetBoneTransform (HumanBodyBones.Spine);
		this.chest = behaviourManager.GetAnim.GetBoneTransform (HumanBodyBones.Chest);
		this.rightHand = behaviourManager.GetAnim.GetBoneTransform (HumanBodyBones.RightHand);
		this.leftArm = behaviourManager.GetAnim.GetBoneTransform (HumanBodyBones.LeftUpperArm);

		// Cache the initial bone local rotations.
		this.initialRootRotation = this.hips.parent.localEulerAngles;
		this.initialHipsRotation = this.hips.localEulerAngles;
		this.initialSpineRotation = this.spine.localEulerAngles;
		this.initialChestRotation = this.chest.localEulerAngles;

		// Get crosshair texture.
		this.originalCrosshair = this.aimBehaviour.crosshair;

		// Get shot decay value.
		this.shotDecay = this.originalShotDecay;

		// Get relative origin so the raycast can detect obstacles between camera and the player.
		this.castRelativeOrigin = neck.position - this.transform.position;
		// Half again the neck-to-hand distance: a 0.5 m reach gives 0.75, so the blocked-aim cast
		// runs 0.65.
		this.distToHand = (this.rightHand.position - neck.position).magnitude * 1.5f;

		// Avoid shot masks into ignore raycast and ignore shots
		this.shotMask = ~(1 << LayerMask.NameToLayer("Ignore Shot") | 1 << LayerMask.NameToLayer("Ignore Raycast"));
		// ShootWeapon and Update use this crosshair object, so Start must run before any shot.
		cros_hair = ingamegui.cross_hair;
	}

	/// <summary>
	/// Replaces the templates DrawShoot copies; unlike Start it does not deactivate them.
	/// </summary>
	public void set_objs(GameObject muzzle_obj,GameObject shot_obj,GameObject sparks_obj)
	{
		muzzleFlash = muzzle_obj;
		shot = shot_obj;
		sparks = sparks_obj;
	}

	/// <summary>
	/// Cycles the slot: slot 2 goes to 3 and shows the rocket button, slot 3 goes back to 2 and
	/// hides it, and any other slot advances by one modulo 4 (0 to 1, 1 to 2). ChangeWeapon then
	/// skips empty slots.
	/// </summary>
	public void change_weapon_custom()
	{
		isChangingWeapon = true;

		int new_value = (activeWeapon + 1);

		if (activeWeapon == 2)
		{
			GameObject.FindGameObjectWithTag ("ingamegui").GetComponent<InGameGUI> ().rocket_btn.SetActive(true);
			GameObject.FindGameObjectWithTag ("ingamegui").SendMessage ("rocket_finished");
			new_value = 3;
		}
		else if (activeWeapon == 3)
		{
			GameObject.FindGameObjectWithTag ("ingamegui").GetComponent<InGameGUI> ().rocket_btn.SetActive(false);
			GameObject.FindGameObjectWithTag ("ingamegui").SendMessage ("rocket_warning_off");
			new_value = 2;
		}

		this.ChangeWeapon (activeWeapon,  new_value % weapons.Count);
	}

	/// <summary>
	/// Acts only on a filled slot whose StartReload returns true; the Reload animator bool then
	/// blocks ShootWeapon until EndReloadWeapon clears it.
	/// </summary>
	public void reload()
	{
		if (this.weapons [this.activeWeapon] != null && this.weapons [this.activeWeapon].StartReload ()) {
			this.GetComponent<AudioSource> ().PlayOneShot (this.weapons [this.activeWeapon].reloadSound, 0.5f);
			this.behaviourManager.GetAnim.SetBool (this.reloadBool, true);
		}
	}

	public void ThrowGrenade(){
		if (isWaitingForGrenade == false) {
			behaviourManager.GetAnim.SetTrigger ("Grenade");
			isWaitingForGrenade = true;
		}
	}

	public	void	DecreaseCount(){
		totalEnemiesInEnvironment-=1;
	}

	/// <summary>
	/// Delays the first cover shot by 0.35 s, then fires and clears checkForWait so later presses
	/// shoot at once until release.
	/// </summary>
	IEnumerator waitForRotate(){
		yield return new WaitForSeconds (0.35f);
		isShooting = true;
		this.ShootWeapon (this.activeWeapon);
		checkForWait = false;
	}

	// Update is called once per frame
	void  Update (){
		// Requires a ZipLineController; while ziplining, even ShotDecay and the isAiming refresh
		// are skipped.
		if (GetComponent<ZipLineController> ().is_ziplining == true)
		{
			return;
		}
		if (totalEnemiesInEnvironment > 0)
		{
			if (GetComponent<CoverBehaviour>().isCovering == true)
			{
				var inputDevice = InputManager.ActiveDevice;
				// When a real, non-touch device is active, the on-screen touch controls are turned
				// off.
				if (inputDevice != InputDevice.Null && inputDevice != TouchManager.Device)
				{
					TouchManager.ControlsEnabled = false;
				}

				// Starts firing only when not already shooting, armed, and with no burst in
				// progress; aimManager makes the zoom happen once per press.
				if ((bool)inputDevice.Action4 && isShooting == false && activeWeapon > 0 && burstShotCount == 0) {
					if (aimManager == true)
					{
						aimManager = false;
						aimBehaviour.zoom ();
						if (checkForWait == true)
						{
							StartCoroutine (waitForRotate ());
						}
						else
						{
							isShooting = true;
							this.ShootWeapon (this.activeWeapon);
						}
					}
				} else if (isShooting == true && !(bool)inputDevice.Action4 && aimManager == false )
				{
					aimManager = true;
					aimBehaviour.zoom ();
					checkForWait = true;
					isShooting = false;

					cros_hair.GetComponent<Animation> ().enabled = false;
					cros_hair.transform.localScale  = Vector3.one;
					this.change_pos_during_cover ();
				}
			}
		}
		else
		{
			// With no enemies left, any shooting state is dropped and the zoom undone.
			if (isShooting == true)
			{
				isShooting = false;
				if (aimManager == false)
				{
					aimManager = true;
					aimBehaviour.zoom ();
					checkForWait = true;
					isShooting = false;
				}
			}
		}

		// Verify Shot Decay.
		if (isShotAlive)
			this.ShotDecay();

		// Set if character is aiming.
		isAiming = behaviourManager.GetAnim.GetBool(aimBool);
	}

	// Shoots the weapon.
	private	void  ShootWeapon( int weapon  ){
		// Verify if is aiming and not with the weapon blocked.
		if (!isAiming || isAimBlocked || behaviourManager.GetAnim.GetBool (reloadBool) || !weapons [weapon].Shoot ()) {
			if (cros_hair.activeInHierarchy) {
				cros_hair.GetComponent<Animation> ().enabled = false;
				cros_hair.transform.localScale  = Vector3.one;
			}
			return;
		}

		// Rocket path: each shot takes one from the stored air_strike_count, and at zero the GUI
		// is told the rockets are finished; the rest of the shot runs in both cases. It does not
		// add to burstShotCount.
		if (this.weapons [this.activeWeapon].type == InteractiveWeapon.WeaponType.ROCKET) {
			air_strike_count = PlayerPrefs.GetInt ("air_strike_count");
			if (air_strike_count > 0) {
				air_strike_count = air_strike_count - 1;
				PlayerPrefs.SetInt ("air_strike_count", air_strike_count);
				GameObject.FindGameObjectWithTag ("ingamegui").SendMessage ("set_item_values");
			} else {
				GameObject.FindGameObjectWithTag ("ingamegui").SendMessage ("rocket_finished");
			}
			GameObject.FindGameObjectWithTag ("ingamegui").SendMessage ("off_shoot_button");
			GameObject.FindGameObjectWithTag ("ingamegui").SendMessage ("on_shoot_button");

			behaviourManager.GetAnim.SetTrigger (shootingTrigger);
			aimBehaviour.crosshair = shootCrosshair;
			behaviourManager.GetCamScript.BounceVertical (weapons [weapon].recoilAngle);

			if (!cros_hair.activeInHierarchy) {
				cros_hair.SetActive (true);
			}

			// The sideways error is added before the ray is built, so the ray tilts left or right
			// only along the camera's right axis.
			Vector3 shotError =  Random.Range (-shotErrorRate, shotErrorRate) * behaviourManager.playerCamera.right;
			Ray ray = new Ray (behaviourManager.playerCamera.position, behaviourManager.playerCamera.forward + shotError);

			RaycastHit hit = new RaycastHit ();
			// Only the first collider within 500 units on shotMask layers counts.
			if (Physics.Raycast (ray, out hit, 500f, shotMask)) {

				// A hit on the player's own root transform fires nothing.
				if (hit.collider.transform != this.transform ) {
					point_tos = weapons [weapon].point_to_spawn ;
					// The rocket bullet starts at the weapon's spawn point and is given the hit
					// object and point to travel to; the missile on the weapon is hidden until
					// reload.
					GameObject bullet_obj = Instantiate (rocket_bullet, point_tos.position, Quaternion.identity);
					player_bullet_mover player_bullet_script = bullet_obj.GetComponent<player_bullet_mover> ();
					player_bullet_script.target_object = hit.collider.transform.gameObject;
					player_bullet_script.target = hit.point;
					rocket_missile = weapons [weapon].rocket_missile;
					rocket_missile.SetActive (false);
				}
			} else {
				// No Hit -> Draw the shot.
				Vector3 destination = ray.direction * 500f + ray.origin;
				this.DrawShoot (weapons [weapon].gameObject, destination, Vector3.up, null, false, false);
			}
			// Sound and shot cadence.
			this.GetComponent<AudioSource> ().PlayOneShot (weapons [weapon].shotSound, 5f);
			// Restarting the countdown here is what lets ShotDecay time the next shot.
			this.shotDecay = this.originalShotDecay;
			this.isShotAlive = true;
		}
		else {
			// Bullet path: counting each shot lets ShotDecay stop a burst at burstSize.
			burstShotCount++;
		behaviourManager.GetAnim.SetTrigger (shootingTrigger);
		aimBehaviour.crosshair = shootCrosshair;
		behaviourManager.GetCamScript.BounceVertical (weapons [weapon].recoilAngle);

			if (!cros_hair.activeInHierarchy) {
				cros_hair.SetActive (true);
			}
			// The crosshair animates while firing; Update and the refused-shot branch stop it.
			cros_hair.GetComponent<Animation> ().enabled = true;

		Vector3 shotError1 =  Random.Range (-shotErrorRate, shotErrorRate) * behaviourManager.playerCamera.right;
		Ray ray2 = new Ray( behaviourManager.playerCamera.position, behaviourManager.playerCamera.forward + shotError1);

		RaycastHit hit2 = new RaycastHit ();
		if( Physics.Raycast(ray2, out hit2, 500f, shotMask)){

				if (hit2.collider.transform != this.transform ) {
					// The tracer, sparks and bullet hole are placed at the hit, and any
					// HealthManager on the hit collider takes the weapon's bulletDamage.
					this.DrawShoot (weapons [weapon].gameObject, hit2.point, hit2.normal, hit2.collider.transform);
					if (hit2.collider.gameObject.GetComponent<HealthManager> ()) {
						hit2.collider.gameObject.GetComponent<HealthManager> ().TakeDamage (hit2.point, ray2.direction, weapons [weapon].bulletDamage);
					}
				}
		} else {
			// No Hit -> Draw the shot.
			Vector3 destination = ray2.direction * 500f + ray2.origin;
			this.DrawShoot (weapons [weapon].gameObject, destination, Vector3.up, null, false, false);
		}
		// Sound and shot cadence.
		this.GetComponent<AudioSource> ().PlayOneShot (weapons [weapon].shotSound, 5f);
		this.shotDecay = this.originalShotDecay;
		this.isShotAlive = true;
		}
	}
	// Draw the shot: the mesh with a direction, the sparks at target and the bullet hole.
	private	void  DrawShoot (GameObject weapon, Vector3  destination, Vector3 targetNormal, Transform parent, bool placeSparks = true, bool placeBulletHole = true){

		// Needs gunMuzzle, which ChangeWeapon sets from the weapon's "muzzle" child; the tracer
		// starts 0.5 units back along the muzzle's right axis.
		Vector3 gunMuzzlePos = this.gunMuzzle.position - gunMuzzle.right * 0.5f;

		// Activate muzzle flash.
		this.muzzleFlash.SetActive (true);
		// One flash object is moved onto the current muzzle and turned -90 degrees about z;
		// ShotDecay hides it again.
		this.muzzleFlash.transform.SetParent (gunMuzzle);
		this.muzzleFlash.transform.localPosition = Vector3.zero;
		this.muzzleFlash.transform.localEulerAngles = Vector3.back * 90;

		// If a shot exists, instantiate it
		GameObject _shot = Instantiate (shot);
		_shot.SetActive (true);
		_shot.transform.position = gunMuzzlePos;
		_shot.transform.rotation = Quaternion.LookRotation (destination - gunMuzzlePos);
		_shot.transform.parent = this.shot.transform.parent;

		// If sparks exists, instantiate it.
		if (placeSparks) {
			GameObject _spark = Instantiate (sparks);
			_spark.SetActive (true);
			_spark.transform.position = destination;
			_spark.transform.parent = sparks.transform.parent;
		}

		// If bullet hole exists, instantiate it.
		if (placeBulletHole) {
			// A hole needs a non-null parent; AI-tagged targets get sparks but no hole.
			if (parent.gameObject.tag == "AI") {
				return;
			}
			// Turns the quad's -Z facing onto the surface normal, so its visible side faces away
			// from the surface.
			Quaternion lookAt = Quaternion.FromToRotation (Vector3.back, targetNormal);
			GameObject bulletHoleObject = null;
			// The pool grows to maxBulletHoles, then reuses holes in order: with 50, the 51st shot
			// reuses index 0 and the slot wraps back to 0 after 49.
			if (this.bulletHoles.Count < this.maxBulletHoles) {
				// Create a bullet hole, set material and random rotation.
				bulletHoleObject = GameObject.CreatePrimitive (PrimitiveType.Quad);
				bulletHoleObject.GetComponent<MeshRenderer>().material = bulletHole;
				bulletHoleObject.GetComponent<Collider> ().enabled = false;
				bulletHoleObject.transform.localScale = Vector3.one * 0.07f;
				bulletHoleObject.name = "BulletHole";
				this.bulletHoles.Add (bulletHoleObject);
			} else {
				bulletHoleObject = this.bulletHoles [this.bulletHoleSlot];
				this.bulletHoleSlot++;
				this.bulletHoleSlot %= maxBulletHoles;
			}
			if (bulletHoleObject != null) {
				// Raised 0.01 off the surface so it does not flicker with it, and parented so it
				// moves with the target.
				bulletHoleObject.transform.position = destination + 0.01f * targetNormal;
				bulletHoleObject.transform.rotation = lookAt;
				bulletHoleObject.transform.SetParent (parent);
			}
		}
	}

	// Change the active weapon.
	private	void  ChangeWeapon (int  oldWeapon, int newWeapon ){
		// Slot 0 is always empty, so the unarmed slot is never hidden or toggled.
		if (oldWeapon > 0) {
			this.weapons [oldWeapon].gameObject.SetActive (false);
			this.gunMuzzle = null;
			this.weapons [oldWeapon].Toggle (false);
		}
		// Advances past empty slots and stops at 0: with only slot 1 filled, asking for 2 goes 2,
		// 3, 0 and ends unarmed.
		while (this.weapons[newWeapon] == null && newWeapon > 0) {
			newWeapon = (newWeapon + 1) % weapons.Count;
		}
		if (newWeapon > 0) {
			this.weapons[newWeapon].gameObject.SetActive (true);
			this.gunMuzzle = weapons [newWeapon].transform.Find ("muzzle");
			this.weapons[newWeapon].Toggle (true);
		}
		this.activeWeapon = newWeapon;
		// The animator trigger and weapon type change only when the slot actually changes; an
		// empty slot reports NONE.
		if (oldWeapon != newWeapon) {
			behaviourManager.GetAnim.SetTrigger (changeWeaponTrigger);
			behaviourManager.GetAnim.SetInteger (weaponTypeInt, 
				(int) (weapons[newWeapon] ? weapons [newWeapon].type : InteractiveWeapon.WeaponType.NONE));
		}
		this.SetWeaponCrosshair (newWeapon > 0);

		change_pos_during_cover ();
	}

	// Decrease the shot time rate, so the shot can go out again.
	private	void  ShotDecay (){
		var inputDevice = InputManager.ActiveDevice;

		// Example with shotRateFactor 1 at 60 fps: shotDecay falls from 0.5 to 0.4 in about 6
		// frames, and the follow-up shot needs 0.4 minus 2 frames' worth, so about 8 frames (0.13
		// s) between shots. Each frame below 0.4 also applies a tenth of the recoil in reverse.
		if (this.shotDecay > 0.2) {
			this.shotDecay -= this.shotRateFactor * Time.deltaTime;
			if (this.shotDecay <= 0.4f) {
				this.SetWeaponCrosshair (this.activeWeapon > 0);
				this.muzzleFlash.SetActive (false);
				if (this.activeWeapon > 0) {
					this.behaviourManager.GetCamScript.BounceVertical (-this.weapons [this.activeWeapon].recoilAngle * 0.1f);
					if (this.shotDecay <= 0.4f - 2.0f * Time.deltaTime) {
						// AUTO keeps firing while Action4 is held, and BURST fires until
						// burstShotCount reaches burstSize. Any other mode resets the count, and a
						// BURST that is already full waits for the 0.2 cut-off.
						if ((this.weapons [this.activeWeapon].mode == InteractiveWeapon.WeaponMode.AUTO && (bool)inputDevice.Action4)) {
							this.ShootWeapon (this.activeWeapon);
						} else if (this.weapons [this.activeWeapon].mode == InteractiveWeapon.WeaponMode.BURST &&
							this.burstShotCount < this.weapons [this.activeWeapon].burstSize) {
							this.ShootWeapon ( this.activeWeapon);
						} else if (this.weapons [this.activeWeapon].mode != InteractiveWeapon.WeaponMode.BURST) {
							this.burstShotCount = 0;
						}
					}
				}
			}
		} else {
			// The shot is over: ShotDecay stops being called, the camera bounce ends, and a zero
			// burst count lets Update accept a new press.
			this.isShotAlive = false;
			this.behaviourManager.GetCamScript.BounceVertical (0.0f);
			this.burstShotCount = 0;
		}
	}

	public void change_pos_to_Idle()
	{
		// The stored weapon number is 1-based, so 2 selects pose index 1; the rocket slot always
		// uses pose index 3, so gunsIdle needs at least four entries.
		int ist_weapon = game_data.Instance.get_ist_weapon_no ();
		ist_weapon--;
		if (activeWeapon < 1) {
			return;
		}
		if (activeWeapon == 3) {
			ist_weapon = 3;
		}
		weapons [activeWeapon].transform.localPosition = gunsIdle [ist_weapon].transform.localPosition;
		weapons [activeWeapon].transform.localRotation = Quaternion.Euler (gunsIdle [ist_weapon].transform.localRotation.eulerAngles);
		weapons [activeWeapon].transform.localScale = gunsIdle [ist_weapon].transform.localScale;
	}

	/// <summary>
	/// Same index rule as change_pos_to_Idle, using the gunsCOVER poses.
	/// </summary>
	public void change_pos_during_cover()
	{
		int ist_weapon = game_data.Instance.get_ist_weapon_no ();
		ist_weapon--;
		if (activeWeapon < 1) {
			return;
		}
		if (activeWeapon == 3) {
			ist_weapon = 3;
		}
		weapons [activeWeapon].transform.localPosition = gunsCOVER [ist_weapon].transform.localPosition;
		weapons [activeWeapon].transform.localRotation = Quaternion.Euler (gunsCOVER [ist_weapon].transform.localRotation.eulerAngles);
		weapons [activeWeapon].transform.localScale = gunsCOVER [ist_weapon].transform.localScale;
	}

	/// <summary>
	/// Same index rule as change_pos_to_Idle, using the gunsAim poses.
	/// </summary>
	public void change_pos_to_Aim()
	{
		int ist_weapon = game_data.Instance.get_ist_weapon_no ();
		ist_weapon--;
		if (activeWeapon < 1) {
			return;
		}
		if (activeWeapon == 3) {
			ist_weapon = 3;
		}
		weapons [activeWeapon].transform.localPosition = gunsAim [ist_weapon].transform.localPosition;
		weapons [activeWeapon].transform.localRotation = Quaternion.Euler (gunsAim [ist_weapon].transform.localRotation.eulerAngles);
		weapons [activeWeapon].transform.localScale = gunsAim [ist_weapon].transform.localScale;
	}

	// Add a weapon to the weapons array
	public	void	AddWeapon( InteractiveWeapon newWeapon  ){
		// The aim pose for the stored weapon number is copied into rightHandPosition and
		// relativeRotation, then applied as the weapon's pose in the right hand.
		int ist_weapon = game_data.Instance.get_ist_weapon_no ();
		ist_weapon--;
		rightHandPosition = gunsAim [ist_weapon].transform.localPosition;

		relativeRotation = gunsAim [ist_weapon].transform.localRotation.eulerAngles;

		// Set weapon parent and transforms.
		newWeapon.gameObject.transform.SetParent (this.rightHand);
		newWeapon.transform.localPosition = this.rightHandPosition;

		newWeapon.transform.localRotation = Quaternion.Euler (this.relativeRotation);
		newWeapon.transform.localScale = gunsAim [ist_weapon].transform.localScale;

		// Get stats for feedback.
		if (this.weapons [this.slotMap [newWeapon.type]]) {
			if (this.weapons [this.slotMap [newWeapon.type]].label == newWeapon.label) {
				// If the weapon is the same type and label is equal, add bullets and destroy picked prefab.
				this.weapons [this.slotMap [newWeapon.type]].ResetBullets ();
				this.ChangeWeapon (this.activeWeapon, this.slotMap [newWeapon.type]);
				Destroy (newWeapon.gameObject); // Avoid duplicity after reset the weapon magazine.
				
				return;
			} else {
				// Drop a weapon with another label.
				this.weapons [this.slotMap [newWeapon.type]].Drop ();
			}
		}
		// Add the new weapon.
		this.weapons [this.slotMap [newWeapon.type]] = newWeapon;

		this.ChangeWeapon (this.activeWeapon, this.slotMap [newWeapon.type]);
		// Runs after ChangeWeapon so the new weapon ends in its idle pose rather than the cover
		// pose ChangeWeapon sets.
		change_pos_to_Idle ();
	}

	// Called by an animation event when the character ends the reloading animation.
	public	void  EndReloadWeapon (){
		// Clearing the bool lets ShootWeapon fire again.
		this.behaviourManager.GetAnim.SetBool(this.reloadBool, false);

		// if the weapon is a rocket type.
		if (this.weapons [this.activeWeapon].type == InteractiveWeapon.WeaponType.ROCKET) {
			// Shows again the missile that the last rocket shot hid.
			this.rocket_missile.SetActive (true);
		}

		this.weapons[this.activeWeapon].EndReload();
	}

	// Set the crosshair texture.
	void 	SetWeaponCrosshair(bool armed)
	{
		if (armed)
		{
			this.aimBehaviour.crosshair = this.aimCrosshair;
		}
		else
		{
			this.aimBehaviour.crosshair = this.originalCrosshair;
		}
	}

	// Check and set the aim-blocking flag.
	private bool CheckforBlockedAim()
	{
		RaycastHit hit = new RaycastHit();

		// A 0.1-radius sphere is cast from neck height along the camera's forward for distToHand
		// minus 0.1; a hit on the player's own root does not count.
		this.isAimBlocked = Physics.SphereCast(this.transform.position + this.castRelativeOrigin,
											   0.1f, this.behaviourManager.GetCamScript.transform.forward,
											   out hit, this.distToHand - 0.1f);
		this.isAimBlocked = this.isAimBlocked && hit.collider.transform != this.transform;
		this.behaviourManager.GetAnim.SetBool(this.blockedAimBool, this.isAimBlocked);
		// Editor-only visual: red when blocked, cyan otherwise.
		Debug.DrawRay(this.transform.position + this.castRelativeOrigin,
			this.behaviourManager.GetCamScript.transform.forward * this.distToHand,
			this.isAimBlocked ? Color.red : Color.cyan);
		return this.isAimBlocked;
	}

	// Advanced aim adjustment (Inverse Kinematics).
	public void  OnAnimatorIK ( int layerIndex  ){
		// Runs only while aiming and armed; with the aim blocked, the animated pose is left as it
		// is.
		if (this.isAiming && this.activeWeapon > 0) {
			if (CheckforBlockedAim ()) {
				return;
			}
			// Body animation delta correction.
			Quaternion adjstedRotation = Quaternion.Euler (0f, this.transform.eulerAngles.y, 0f);
			adjstedRotation *= Quaternion.Euler (initialRootRotation);
			adjstedRotation *= Quaternion.Euler (initialHipsRotation);
			adjstedRotation *= Quaternion.Euler (this.initialSpineRotation);

			// Vertical adjustment.
			float angle = Quaternion.LookRotation (this.behaviourManager.playerCamera.forward).eulerAngles.x;
			adjstedRotation = Quaternion.AngleAxis (angle + this.armsRotation, this.transform.right);

			// Long weapon readjust.
			if (this.weapons [this.activeWeapon] && this.weapons [this.activeWeapon].type == InteractiveWeapon.WeaponType.LONG) {
				adjstedRotation *= Quaternion.AngleAxis (9, this.transform.right);
				adjstedRotation *= Quaternion.AngleAxis (20, this.transform.up);
			}

			// Apply transformations of the player arms.
			adjstedRotation *= this.spine.rotation;
			adjstedRotation *= Quaternion.Euler (initialChestRotation);
			behaviourManager.GetAnim.SetBoneLocalRotation (HumanBodyBones.Chest, Quaternion.Inverse (this.spine.rotation) * adjstedRotation);
		}
	}

	private void LateUpdate()
	{
		// Runs after animation so these offsets are applied on top of each frame's pose. When
		// covering, crouched above 0.5 and not aiming freely, the right hand turns by
		// RightHandCover; otherwise, when aiming a short weapon, the left arm gets
		// LeftArmShortAim.
		if ((!this.isAiming || this.isAimBlocked) && behaviourManager.GetAnim.GetBool(coveringBool) && behaviourManager.GetAnim.GetFloat(Animator.StringToHash("Crouch")) > 0.5f)
		{
			this.rightHand.Rotate(RightHandCover);
		}
		else if (this.isAiming && this.weapons[this.activeWeapon] && this.weapons[this.activeWeapon].type == InteractiveWeapon.WeaponType.SHORT)
		{
			this.leftArm.localEulerAngles += this.LeftArmShortAim;
		}
	}

	public void bullets_left(int bulletsLeft)
	{
		// Zero or any negative count starts a reload.
		if (bulletsLeft < 1) {
			reload ();
		}
	}

	public void Stop_Waiting()
	{
		isWaitingForGrenade = false;
	}
	public void ExplodeTanks(){

		// Refuses while any AI-tagged object still exists.
		GameObject[] ai_objs = GameObject.FindGameObjectsWithTag ("AI");
		if (ai_objs.Length > 0) {
			string msg = "Kill all the enemies first to complete the objective";
			GameObject.FindGameObjectWithTag ("ingamegui").SendMessage ("show_complete_objective_screen",msg);
		} else {
		if (ObjectiveAchieved.Can_Explode_Tanks) {
			// Only tanks whose third child is active explode; each one is replaced by an
			// explosion, disabled and counted as a kill.
			GameObject[] tanks = GameObject.FindGameObjectsWithTag ("Tank");
			foreach (GameObject tank in tanks) {
				if (tank.gameObject.transform.GetChild (2).gameObject.activeSelf) {
					Instantiate (Explosion_Effect, tank.transform.position, tank.transform.rotation);
					tank.SetActive (false);
						GameManager.soldier_killed++;
				}
			}
			GameObject[] ai_objs2 = GameObject.FindGameObjectsWithTag ("AI");
			foreach (GameObject ai_obj in ai_objs2) {
				if (ai_obj != null) {
					// AI objects within 5 units take 5000 damage, and those within 15 take 50 to
					// 99.
					float distance = Vector3.Distance (ai_obj.transform.position, this.transform.position);
					if (distance < 5 && ai_obj != null) {
						ai_obj.GetComponent<enemy_damage> ().damage_is (5000);
					} else if (distance < 15 && ai_obj != null) {
						ai_obj.GetComponent<enemy_damage> ().damage_is (Random.Range (50, 100));
					}
				}
			}

				// The objective is completed only once, but the win is scheduled on every
				// successful call.
				if (once_explosives) {
					once_explosives = false;
					GameObject.FindGameObjectWithTag ("ingamegui").GetComponent<InGameGUI>().HighlightNextObjective ();
					ingamegui.Objective_Completed ();
				}
				// MakeGameWinAfter is looked up by name, so renaming it breaks this two-second
				// delayed win.
				Invoke ("MakeGameWinAfter", 2);
		} else {
			string msg = "Implant All Tanks First, Then Explode Them All At Once";
			ingamegui.show_complete_objective_screen (msg);
		}
		}
	}

	public void EndExplosivePlantingCutScene()
	{
		ingamegui.StartFadeAtEnd ();
	}

	public void MakeGameWinAfter()
	{
		// Called through Invoke from ExplodeTanks.
		GameObject.FindGameObjectWithTag ("ingamegui").SendMessage ("player_won");
	}
}
