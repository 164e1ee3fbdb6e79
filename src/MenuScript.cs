/*
 * Runs the front-end screens as a state machine on State. Any key steps through 0, 1 and 2 into
 * the menu at 3, and the menu buttons start LevelLoadName, open the controls screen at 4 or quit.
 * Any key on 4 returns to 3, and OnGUI only draws what State selects. Quitting is held back:
 * OnApplicationQuit cancels it and starts DelayedQuit, which shows the credits at state 5 for five
 * seconds before quitting for real.
 */
using UnityEngine;
using System.Collections;

public class MenuScript : MonoBehaviour {
	
	public string LevelLoadName;
	public int State;
	public Texture2D TitleTex;
	public Texture2D MenuTex;
	public GUIStyle buttonOverride;
	public GUIStyle panel;
	public Texture2D Tut_Earphones;
	public Texture2D Tut_collision;
	public Texture2D Tut_controls;
	public Texture2D BG;
	public Texture2D GGJ;
	public Texture2D Credits;
	
	private Vector2 menuTopLeft;
	
	
	void Start() {
				
		// Set once at start, with y centring the 444-pixel menu; on 1920x1080 the corner is
		// (576.6, 318).
		menuTopLeft = new Vector2(Screen.width * 0.5f - 383.4f, Screen.height * 0.5f - 444*0.5f);
	}
	
	void Update() {
		if (State == 0 || State == 1 || State == 2){
		 	if (Input.anyKeyDown){
				State ++;
			}
		}
		
		if (State == 4 && Input.anyKeyDown){
			State = 3;
		}
		
	}
	void OnGUI() {
		
		switch(State){
		case 0:
			
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), BG, ScaleMode.StretchToFill, true, 0);
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), GGJ, ScaleMode.ScaleToFit, true, 0);
			break;
			
		case 1:
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), BG, ScaleMode.StretchToFill, true, 0);
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), Tut_Earphones, ScaleMode.ScaleToFit, true, 0);
			break;
		case 2:
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), BG, ScaleMode.StretchToFill, true, 0);
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height),Tut_collision, ScaleMode.ScaleToFit, true, 0);
			break;
		case 3:
			
			// The 155-high title sits above the menu: on a 1080-high screen it spans y 152.5 to
			// 307.5, just clear of the menu's top at 318.
			GUI.DrawTexture(new Rect(Screen.width*0.5f - 786*0.5f,  Screen.height*0.5f - 775*0.5f,786,155),TitleTex, ScaleMode.ScaleToFit, true, 0);
			GUI.DrawTexture(new Rect(menuTopLeft.x , menuTopLeft.y ,284,444),MenuTex, ScaleMode.ScaleToFit, true, 0);
			
			// The three textless buttons stack 165, 125 and 154 pixels, so together they cover the
			// 444-pixel menu image exactly.
			if (GUI.Button(new Rect(menuTopLeft.x,menuTopLeft.y,284,165),"",buttonOverride)){
				Application.LoadLevel(LevelLoadName);
			}
			
			if (GUI.Button(new Rect(menuTopLeft.x,menuTopLeft.y+165,284,125),"",buttonOverride)){
				State = 4;	
			}
			
			if (GUI.Button(new Rect(menuTopLeft.x,menuTopLeft.y+290,284,154),"",buttonOverride)){
				Application.Quit();
			}
			
			break;
		case 4:
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), BG, ScaleMode.StretchToFill, true, 0);
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), Tut_controls, ScaleMode.ScaleToFit, true, 0);
			break;
		case 5:
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), BG, ScaleMode.StretchToFill, true, 0);
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), Credits, ScaleMode.ScaleToFit, true, 0);
			break;
			
		}
	}
	
	bool allowQuitting = false;
	
	void OnApplicationQuit()
	{   
		if (State!=5){StartCoroutine("DelayedQuit");}
		
		// The quit stays cancelled until DelayedQuit sets allowQuitting. Its own Quit call comes
		// back here with State already 5, so no second coroutine starts.
		if (allowQuitting == false) {
			Application.CancelQuit();
		}
		
		
		
	}
	
	
	
	IEnumerator DelayedQuit()
	{
		
		State = 5;
		
        yield return new WaitForSeconds(5);
		
		allowQuitting = true;
		Application.Quit();
    }
}
