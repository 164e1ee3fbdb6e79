/*
 * Counts player colliders inside the trigger and, once both are in, loads the next scene, or scene
 * 0 from scene 6; loadLock stops repeat load calls.
 */
using UnityEngine;

public class NextLevelPortal : MonoBehaviour {

	/// <summary>
	/// Static, so every portal shares it and it survives scene loads, hence the resets to zero.
	/// </summary>
	public static int playerCount = 0;
	
	bool loadLock = false;
	
	void OnTriggerEnter (Collider other)
	{
		if(GameController.Get.DarkPlayer.collider == other
			|| GameController.Get.LightPlayer.collider == other)
		{
			playerCount++;
		}
	}
	void OnTriggerExit (Collider other)
	{
		
		if(GameController.Get.DarkPlayer.collider == other
			|| GameController.Get.LightPlayer.collider == other)
		{
			playerCount--;
		}
		
			
	}
	
	void Update ()
	{
		if(playerCount>= 2)
		{
			if(Application.loadedLevel == 6)
			{
				playerCount = 0;
				Application.LoadLevel(0);
			}
			else if(!loadLock)
			{
				Application.LoadLevel(Application.loadedLevel+1);
				loadLock = true;
				playerCount = 0;
			}
		}
	}
}
