using UnityEngine;

public class HealthPickup : MonoBehaviour {

	
	public GameObject Particles;
	bool Listening = true;
	/// <summary>
	/// Only the first player collider to enter counts, so health rises by exactly one per pickup.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		
		if (Listening && (GameController.Get.DarkPlayer.collider == other
			|| GameController.Get.LightPlayer.collider == other))
		{
	
			Listening = false;
			Particles.particleSystem.emissionRate = 0f;
			GameController.Get.health++;
		}
	}
	void Update()
	{
		// The object stays until its emitted particles fade out, then removes itself.
		if (!Listening && Particles.particleSystem.particleCount == 0)
		{
			Destroy(this.gameObject);
		}
	}
}
