/*
 * Moves an enemy toward whichever player comes within attackRange and zBounds, checking the light
 * player first. Within 0.75 units, a layer 8 enemy hurts the dark player and a layer 9 enemy hurts
 * the light one, and the enemy dies at once. Death stops particle emission, and the object is
 * destroyed once the particles drain.
 */
using UnityEngine;

public class SoundEnemy : MonoBehaviour, IEnemy
{
	public AudioClip OnDeathSFX;
	public AudioClip OnMoveSFX;

	private float distanceToTarget;

	private Transform target;
	public float movementSpeed = 1.5f;
	public float attackRange = 25f;
	bool isAlive = true;
	float zBounds = 5f;
	bool isChasing = false;

	void Update ()
	{
		if(isAlive)
		{
			Vector3 lPlayerPos = GameController.Get.LightPlayer.transform.position;
			Vector3 dPlayerPos = GameController.Get.DarkPlayer.transform.position;

			if(Vector3.Distance(transform.position,lPlayerPos) < attackRange
				&& Mathf.Abs(lPlayerPos.z - transform.position.z) < zBounds)
			{
				target = GameController.Get.LightPlayer.transform;
				chase();
			}
			else if(Vector3.Distance(transform.position,dPlayerPos) < attackRange
				&& Mathf.Abs(dPlayerPos.z - transform.position.z) < zBounds)
			{
				target = GameController.Get.DarkPlayer.transform;
				chase();
			}
			
			// target is never cleared, so pursuit continues after the player leaves range.
			if(target != null)
			{
				Vector3 dir = target.position-transform.position;
				dir.Normalize();
				transform.position += dir*movementSpeed*Time.deltaTime;
			}
			
			if(gameObject.layer == 8 && Vector3.Distance(transform.position, GameController.Get.DarkPlayer.transform.position) < 0.75f)
			{
				GameController.Get.DarkPlayer.GetHit();
				GetHit();
			}
			if(gameObject.layer == 9 && Vector3.Distance(transform.position, GameController.Get.LightPlayer.transform.position) < 0.75f)
			{
				GameController.Get.LightPlayer.GetHit();
				GetHit();
			}

		}
		else
		{
			if(GetComponentInChildren<ParticleSystem>().particleCount == 0)
		           Destroy(this.gameObject);
		}
	}

	void chase()
	{
		// isChasing makes the move sound play only once per enemy.
		if(!isChasing)
		{
			if(gameObject.layer == 8)
				GameController.Get.PlayOneShot(false, OnMoveSFX);
			if(gameObject.layer == 9)
				GameController.Get.PlayOneShot(true, OnMoveSFX);

			isChasing = true;
		}
	}

	public void GetHit()
	{
		isAlive = false;
		// Existing particles live on, and Update destroys the object when their count reaches
		// zero.
		GetComponentInChildren<ParticleSystem>().emissionRate = 0;

		if(gameObject.layer == 8)
			GameController.Get.PlayOneShot(true,OnDeathSFX);
		if(gameObject.layer == 9)
			GameController.Get.PlayOneShot(false,OnDeathSFX);
	}
}

/// <summary>
/// The single hit method an enemy exposes.
/// </summary>
public interface IEnemy
{
	void GetHit();
}
