using UnityEngine;

public class HUDController : MonoBehaviour {
	public Texture2D heartBeat;
	public Texture2D heartBeatBackground;

	public void OnGUI() {

		// texSize is computed but not used; the background is stretched over the whole screen.
		float texSize = Screen.height*0.1f;
		
	GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), heartBeatBackground ,ScaleMode.StretchToFill);
		

	}
}
