using UnityEngine;

/// <summary>
/// Walks the player with the movement keys bound in Storage, relative to where it faces, jumps
/// from the ground and turns the view through mouseLook. A pushed box moves with the player, the
/// red tunnel takes over while it carries the player, and red corruption slows it stage by stage.
/// </summary>
public class RigidbodyFirstPersonController : MonoBehaviour {
	[System.Serializable]
	public class MovementSettings {
		public float ForwardSpeed = 4.0f;
		public float BackwardSpeed = 3.0f;
		public float StrafeSpeed = 3.0f;
		public float JumpForce = 5.0f;
		public bool redCorruption;
		public int redCorruptionStage;
		// Share of the speed each red corruption stage takes away.
		public float redCorruptionSlowdown = 0.25f;
	}

	[System.Serializable]
	public class AdvancedSettings {
		public float groundCheckDistance = 0.1f;
		// How far below the feet ground still holds the player down after a step off it.
		public float stickToGroundHelperDistance = 0.5f;
	}

	public MovementSettings movementSettings = new MovementSettings();
	public MouseLook mouseLook = new MouseLook();
	public AdvancedSettings advancedSettings = new AdvancedSettings();
	[HideInInspector] public bool TunnelActive;
	[HideInInspector] public bool blackHolePulling;

	Rigidbody rb;
	CapsuleCollider capsule;
	Transform cam;
	AimingScript aiming;
	StorageScript storage;
	AudioController audioController;
	GameObject movedBox;
	bool jump;
	bool grounded;
	bool walking;

	void Start () {
		rb = GetComponent<Rigidbody>();
		capsule = GetComponent<CapsuleCollider>();
		cam = transform.Find("MainCamera");
		aiming = GetComponentInChildren<AimingScript>();
		storage = GameObject.Find("Storage").GetComponent<StorageScript>();
		audioController = GameObject.Find("Audio").GetComponent<AudioController>();
	}

	void Update () {
		// AimingScript locks the view while a box is pushed.
		if(!aiming.lockCamera){
			mouseLook.LookRotation(transform, cam, storage.invertY);
		}

		if(Input.GetKeyDown(storage.keyBindings["KB_Jump"])){
			jump = true;
		}
	}

	void FixedUpdate () {
		rb.useGravity = !TunnelActive;
		if(TunnelActive){
			// PlayerController carries the player through the tunnel.
			rb.velocity = Vector3.zero;
			jump = false;
			return;
		}

		float gap = GroundGap();
		bool wasGrounded = grounded;
		grounded = gap <= advancedSettings.groundCheckDistance;

		float forward = (Input.GetKey(storage.keyBindings["KB_Forward"]) ? movementSettings.ForwardSpeed : 0.0f) - (Input.GetKey(storage.keyBindings["KB_Backward"]) ? movementSettings.BackwardSpeed : 0.0f);
		float strafe = ((Input.GetKey(storage.keyBindings["KB_Right"]) ? 1.0f : 0.0f) - (Input.GetKey(storage.keyBindings["KB_Left"]) ? 1.0f : 0.0f)) * movementSettings.StrafeSpeed;
		Vector3 move = transform.forward * forward + transform.right * strafe;
		move.y = 0.0f;
		if(movementSettings.redCorruption){
			move *= Mathf.Max(0.0f, 1.0f - Mathf.Min(movementSettings.redCorruptionStage, 3) * movementSettings.redCorruptionSlowdown);
		}

		Vector3 velocity = rb.velocity;
		// The keys steer only on the ground and not rising, so a push (a yellow bridge's blast) carries
		// the player on; the black hole's pull is not cancelled by the player's own movement for this step.
		if(!blackHolePulling && grounded && velocity.y <= 0.0f){
			velocity.x = move.x;
			velocity.z = move.z;
		}
		blackHolePulling = false;

		if(jump && grounded){
			velocity.y = movementSettings.JumpForce;
			audioController.Play("jump");
		} else if(wasGrounded && !grounded && velocity.y <= 0.0f && gap <= advancedSettings.stickToGroundHelperDistance){
			transform.position -= Vector3.up * gap;
		}
		jump = false;
		rb.velocity = velocity;

		if(movedBox != null){
			movedBox.GetComponent<Rigidbody>().velocity = new Vector3(velocity.x, movedBox.GetComponent<Rigidbody>().velocity.y, velocity.z);
		}

		if(grounded && move.sqrMagnitude > 0.0f){
			audioController.Play("walk");
			walking = true;
		} else if(walking){
			audioController.Stop();
			walking = false;
		}
	}

	/// <summary>
	/// While moving, the box moves with the player along the axis AimingScript chose; the two do
	/// not block each other. MovingABox(null, false) lets go.
	/// </summary>
	public void MovingABox (GameObject box, bool moving) {
		if(movedBox != null && movedBox != box){
			Physics.IgnoreCollision(capsule, movedBox.GetComponent<Collider>(), false);
			movedBox.GetComponent<Rigidbody>().velocity = Vector3.zero;
		}
		movedBox = moving ? box : null;
		if(movedBox != null){
			Physics.IgnoreCollision(capsule, movedBox.GetComponent<Collider>(), true);
		}
	}

	/// <summary>
	/// Distance from the feet down to ground the player's layer collides with.
	/// </summary>
	float GroundGap () {
		int mask = 0;
		for(int layer = 0; layer < 32; layer++){
			if(!Physics.GetIgnoreLayerCollision(gameObject.layer, layer)){
				mask |= 1 << layer;
			}
		}
		RaycastHit hit;
		float feet = capsule.bounds.center.y - capsule.bounds.min.y;
		if(Physics.Raycast(capsule.bounds.center, Vector3.down, out hit, feet + Mathf.Max(advancedSettings.stickToGroundHelperDistance, advancedSettings.groundCheckDistance), mask, QueryTriggerInteraction.Ignore)){
			return hit.distance - feet;
		}
		return Mathf.Infinity;
	}
}

/// <summary>
/// Turns the player (yaw) and its camera (pitch, clamped) from the mouse and the controller's look
/// axes.
/// </summary>
[System.Serializable]
public class MouseLook {
	public float XSensitivity = 2.0f;
	public float YSensitivity = 2.0f;
	public float controllerXSensitivity = 2.0f;
	public float controllerYSensitivity = 2.0f;
	public float MinimumX = -90.0f;
	public float MaximumX = 90.0f;
	float pitch;

	public void LookRotation (Transform character, Transform camera, bool invertY) {
		float yaw = Input.GetAxis("Mouse X") * XSensitivity + Input.GetAxis("Joystick X") * controllerXSensitivity;
		float up = Input.GetAxis("Mouse Y") * YSensitivity + Input.GetAxis("Joystick Y") * controllerYSensitivity;
		if(invertY){
			up = -up;
		}
		character.Rotate(0.0f, yaw, 0.0f);
		pitch = Mathf.Clamp(pitch - up, MinimumX, MaximumX);
		camera.localRotation = Quaternion.Euler(pitch, 0.0f, 0.0f);
	}

	/// <summary>
	/// Faces the character the rotation's way with a level camera.
	/// </summary>
	public void ForceLookRotation (Transform character, Transform camera, Quaternion rotation) {
		character.rotation = Quaternion.Euler(0.0f, rotation.eulerAngles.y, 0.0f);
		pitch = 0.0f;
		camera.localRotation = Quaternion.identity;
	}
}
