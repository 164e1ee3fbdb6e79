using UnityEngine;

public class HUDController : MonoBehaviour {
	public Texture2D heartBeat;
	public Texture2D heartBeatBackground;

	public void OnGUI() {

		// The background is stretched over the whole screen.
	GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), heartBeatBackground ,ScaleMode.StretchToFill);
		

	}
}
