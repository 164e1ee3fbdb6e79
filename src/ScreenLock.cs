using UnityEngine;

public class ScreenLock : MonoBehaviour {
	// Use this for initialization
	void Start () {
        // Keeps the mouse cursor hidden and locked from the first frame.
        Screen.lockCursor = true;
	}
	
	// Update is called once per frame
	void Update () {
        // A left click locks the cursor again whenever it has been released.
        if (!Screen.lockCursor && Input.GetMouseButtonDown(0))
        {
            Screen.lockCursor = true;
        }
	}
}
