/*
 * Reads the keyboard each frame and drives the two PlayerModel instances from GameController. W,
 * A, D, S and Left Shift control the light player, while the arrows and Right Shift control the
 * dark one, where Down jumps and Up crouches. Each side may fire once, then waits out ReloadTime.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

	private const float movementSpeed = 5.5f;
	public GameObject darkBullet;
	public GameObject lightBullet;
	public float ReloadTime = 3f;
	PlayerModel Player1; 	// dark side
	PlayerModel Player2; 	// light side
	bool Player1Fired =false, Player2Fired = false;
	float Player1RTimer = 0, Player2RTimer = 0;
	
	// Use this for initialization
	void Start () 
	{
		Player1 = GameController.Get.DarkPlayer;
		Player2  = GameController.Get.LightPlayer;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The reset runs before movement, and the timer only grows while the flag is set, so a
		// shot locks that side for at least ReloadTime, three seconds by default.
		if(Player1RTimer >= ReloadTime){
			
			Player1Fired = false;
			Player1RTimer = 0f;
		}
		
		if(Player2RTimer >= ReloadTime){
			
			Player2Fired = false;
			Player2RTimer = 0f;
		}

		UpdatePlayerMovement();

		if(Player1Fired){
			Player1RTimer+= Time.deltaTime;
		}
		if(Player2Fired){
			Player2RTimer+= Time.deltaTime;
		}

	}
	
	void UpdatePlayerMovement ()
	{
		if(Input.GetKeyDown(KeyCode.W)) // up key
		{
			Player2.Jump();
		}
		if(Input.GetKey(KeyCode.A)) // left key
		{
            Player2.Move(-movementSpeed);
		}
		if(Input.GetKey(KeyCode.D)) // right key
		{
			Player2.Move(movementSpeed);
		}
		if(Input.GetKeyDown(KeyCode.S)) // down key
		{
			Player2.Crouch();
		}
		if(Input.GetKeyDown(KeyCode.LeftShift))
		{
			if(!Player2Fired)
			{
				// The bullet takes the other player's depth and layer 8 here, against 9 for dark
				// bullets.
				Player2.Shoot(lightBullet, Player1.transform.position.z, 8);
				Player2Fired = true;
			}

		}
		
		///second player
		
		
		if(Input.GetKeyDown(KeyCode.DownArrow))
		{
            Player1.Jump();
		}
		if(Input.GetKey(KeyCode.LeftArrow)) // left key
		{
			Player1.Move(-movementSpeed);
		}
		if(Input.GetKey(KeyCode.RightArrow)) // right key
		{
			Player1.Move(movementSpeed);
		}
		if(Input.GetKeyDown(KeyCode.UpArrow))
		{
			Player1.Crouch();
		}
		if(Input.GetKeyDown(KeyCode.RightShift))
		{
			if(!Player1Fired)
			{
				Player1.Shoot(darkBullet, Player2.transform.position.z,9);
				Player1Fired = true;
			}

		}
		
	}
}
