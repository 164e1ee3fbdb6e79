/*
 * Runs a horizontal split screen with one camera per player and pans both cameras sideways
 * together when a player nears the left or right edge of its view. A pan happens only while the
 * players stay within a set horizontal screen distance of each other.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

    public Camera PlayerCamera01, PlayerCamera02;
 
    float Border_Offset = 0.2f;
    float Cam_Speed = 5.5f;

	// Use this for initialization
	void Start () {

       // Camera 01 fills the bottom half of the screen and camera 02 the top half.
       PlayerCamera01.rect = new Rect(0, 0, 1, 0.5f);
       PlayerCamera02.rect = new Rect(0, 0.5f, 1, 0.5f);

	}
	
	// Update is called once per frame
	void Update () {

       Vector3 position01 = GameController.Get.DarkPlayer.transform.position;
       Vector3 position02 = GameController.Get.LightPlayer.transform.position;

       Vector3 screenPosition01 = PlayerCamera01.WorldToScreenPoint(position01);
       Vector3 screenPosition02 = PlayerCamera02.WorldToScreenPoint(position02);

       // With a 1000 pixel wide view and an offset of 0.2, a player right of pixel 800 pans right
       // and one left of pixel 200 pans left.
       if (screenPosition01.x > PlayerCamera01.pixelWidth * (1 - Border_Offset) && CheckPlayerDistance(0))
            { MoveCamera(0.4f); }
       if (screenPosition01.x < PlayerCamera01.pixelWidth *  Border_Offset  && CheckPlayerDistance(0)) 
            { MoveCamera(-0.4f); } 

       if (screenPosition02.x > PlayerCamera02.pixelWidth * (1 - Border_Offset) && CheckPlayerDistance(0))
           { MoveCamera(0.4f); }
       if (screenPosition02.x < PlayerCamera02.pixelWidth * Border_Offset && CheckPlayerDistance(0)) 
           { MoveCamera(-0.4f); }

    }

    public bool CheckPlayerDistance(float x)
    {
        Vector3 position01 = GameController.Get.DarkPlayer.transform.position;
        Vector3 position02 = GameController.Get.LightPlayer.transform.position;

        Vector3 screenPosition01 = PlayerCamera01.WorldToScreenPoint(position01);
        Vector3 screenPosition02 = PlayerCamera02.WorldToScreenPoint(position02);

        float gap = Mathf.Abs(screenPosition02.x - screenPosition01.x - x); 

        // Beyond 55 percent of the view width, for example a 600 pixel gap on a 1000 pixel view,
        // panning is blocked.
        if (gap > PlayerCamera01.pixelWidth * 0.55)
        {
            return false;
        }
        return true;
    }

    void MoveCamera(float value)
    {
        Vector3 lerpPosition01 = new Vector3(PlayerCamera01.transform.position.x + value,
                                            PlayerCamera01.transform.position.y,
                                            PlayerCamera01.transform.position.z);

        Vector3 lerpPosition02 = new Vector3(PlayerCamera01.transform.position.x + value,
                                            PlayerCamera02.transform.position.y,
                                            PlayerCamera02.transform.position.z);


        // The lerp factor of deltaTime times 10 moves each camera a fraction of the 0.4 step per
        // call, about a sixth at 60 frames per second.
        PlayerCamera01.transform.position = Vector3.Lerp(PlayerCamera01.transform.position, lerpPosition01, Time.deltaTime * 10);
        PlayerCamera02.transform.position = Vector3.Lerp(PlayerCamera02.transform.position, lerpPosition02, Time.deltaTime * 10);
    }


}
