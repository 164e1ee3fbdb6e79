/*
 * Moves one player's sphere through its Rigidbody. Move sets horizontal velocity when the camera
 * controller's distance check passes and otherwise pushes back against the last direction. Update
 * damps that velocity, regrows a crouched collider and toggles the move sound, and FixedUpdate
 * cancels horizontal motion that would hit something. Move and Shoot share cacheLastVelocity as
 * the facing direction, and GetHit lowers the health kept in GameController.
 */
using UnityEngine;

public class PlayerModel : MonoBehaviour {
	
	public AudioClip ShootSFX;
	public AudioClip MoveSFX;
	public AudioClip JumpSFX;
	public AudioClip GetHitSFX;

	private bool isDarkSide;
	public bool IsDarkSide {
		set {
			isDarkSide = value;
		}
	}
	
	float startRadius;
	float crouchRadius;
	bool isCrouching;
	/// <summary>
	/// Last nonzero x given to Move; it starts at 1, so a shot before any move goes towards
	/// positive x.
	/// </summary>
	float cacheLastVelocity = 1f;
	float crouchFraction = 0f;
	bool canMove = true;
	
	Rigidbody mBody;
	
	void Start () {
		startRadius = this.GetComponent<SphereCollider>().radius;
		crouchRadius = startRadius * 0.25f;
		
		GameController.Get.PlayAudioAtLightSide(MoveSFX);
		
		mBody = this.rigidbody;
	}
	
	bool isOnFloor {
		get {
			float cacheRadius = this.GetComponent<SphereCollider>().radius;
			// Also true whenever vertical speed is under 0.2, such as at the top of a jump.
			return Physics.Raycast(transform.position, -Vector3.up, cacheRadius + 0.1f)
				|| Mathf.Abs(this.rigidbody.velocity.y) < 0.2f;
			
		}
	}
	
	
	bool isAboveFree {
		get {
			float cacheRadius = this.GetComponent<SphereCollider>().radius;
			float sphereCenterAdjustment = this.GetComponent<SphereCollider>().radius * 0.5f;
			// Two upward rays, offset half a radius to the left and right, each as long as the
			// radius.
			return !Physics.Raycast(transform.position + new Vector3(sphereCenterAdjustment, 0f, 0f), Vector3.up, cacheRadius)
				&& !Physics.Raycast(transform.position + new Vector3(-sphereCenterAdjustment, 0f, 0f), Vector3.up, cacheRadius);
			
		}
	}
	
	public void Jump ()
	{
		Debug.Log(isOnFloor);
		if(isOnFloor){
			rigidbody.AddForce(0, 400, 0);

			if(isDarkSide)
				GameController.Get.PlayOneShot(true,JumpSFX);
			else
				GameController.Get.PlayOneShot(false,JumpSFX);
				
		}
	}
	
	public void Crouch ()
	{
		this.GetComponent<SphereCollider>().radius = crouchRadius;
		crouchFraction = 0;
	}
	
	public void Shoot (GameObject bulletPrefab, float zPosition, int layer)
	{
		if(bulletPrefab != null)
		{
			float offset = 2;
			// Spawns two units ahead on the facing side; Direction keeps the signed speed, for
			// example -5.5.
			if(cacheLastVelocity < 0)
				offset = -2;
			
			GameObject bulletGameObject = MonoBehaviour.Instantiate(bulletPrefab, new Vector3(transform.position.x + offset, transform.position.y, zPosition), Quaternion.identity) as GameObject;
			bulletGameObject.layer = layer;
			Bullet bullet = bulletGameObject.GetComponent<Bullet>();
			bullet.Direction = cacheLastVelocity;

			if(isDarkSide)
				GameController.Get.PlayOneShot(true,ShootSFX);
			else
				GameController.Get.PlayOneShot(false,ShootSFX);
		}
		
	}

	public void Move (float x) {

		if(GameController.Get.cameraController.CheckPlayerDistance(x*3))
		{
			rigidbody.velocity = new Vector3(x, rigidbody.velocity.y);
			if(x != 0f)
				cacheLastVelocity = x;
		}
		else
		{
			// Both branches set z velocity to zero; a blocked move pushes against the last
			// direction, so 5.5 becomes -5.5.
			rigidbody.velocity = new Vector3(cacheLastVelocity*-1f, rigidbody.velocity.y);
		}
	}

	public void SetImmobilize(bool state)
	{
		canMove = state;
	}
	
	void Update () {
		// Per-frame damping: 5.5 falls to 4.4 and then 3.52 once Move stops feeding it.
		rigidbody.velocity = new Vector3(rigidbody.velocity.x * 0.8f, rigidbody.velocity.y, rigidbody.velocity.z);
		
		if(crouchRadius < 1 && isAboveFree){
			// Lerps from the current radius, so growth speeds up as crouchFraction climbs 0.025
			// per second; Crouch resets it to zero.
			GetComponent<SphereCollider>().radius = Mathf.Lerp(GetComponent<SphereCollider>().radius, startRadius, crouchFraction);
			crouchFraction += Time.deltaTime * 0.025f;
			crouchFraction = Mathf.Clamp01(crouchFraction);
			
		}

		if(rigidbody.velocity.magnitude > 0.1f){
			if(isDarkSide)
				GameController.Get.PlayAudioAtDarkSide(MoveSFX);
			else
				GameController.Get.PlayAudioAtLightSide(MoveSFX);	
		}
		else{
			if(isDarkSide)
				GameController.Get.StopAudioAtDarkSide(MoveSFX);
			else
				GameController.Get.StopAudioAtLightSide(MoveSFX);
		}
	}

	public void GetHit()
	{
		if(isDarkSide)
			GameController.Get.PlayOneShot(true,GetHitSFX);
		else
			GameController.Get.PlayOneShot(false,GetHitSFX);
		
		GameController.Get.health--;
		// Health falls by one per hit, so it reaches exactly zero and scene 0 loads.
		if(GameController.Get.health == 0)
			Application.LoadLevel(0);
	}

	public void FixedUpdate()
	{
		
		Vector3 velocity = mBody.velocity;
		velocity.y = 0;
		// At 5.5 units per second and a 0.02-second step, the sweep covers 0.11 units; a hit
		// zeroes x and z but keeps y.
		float distanceThisFrame = velocity.magnitude * Time.fixedDeltaTime;
		velocity.Normalize();

		RaycastHit hitInfo;
		if(mBody.SweepTest(velocity, out hitInfo, distanceThisFrame))
		{
			mBody.velocity = new Vector3(0f, mBody.velocity.y, 0f);
		}
	}
}
