/*
 * Spins the object about the up, right and forward axes at rates that change by the Anim amounts
 * each frame, rising until past the max and then falling until below the min.
 */
using UnityEngine;

public class RotationScript : MonoBehaviour {

	public float XRotate;
	public float YRotate;
	public float ZRotate;
	
	public float XRotateAnim;
	public float YRotateAnim;
	public float ZRotateAnim;

	public float XMaxSpeed;
	public float YMaxSpeed;
	public float ZMaxSpeed;
	
	public float XMinSpeed;
	public float YMinSpeed;
	public float ZMinSpeed;
	
	/// <summary>
	/// Static, so every instance shares these direction flags, and one instance crossing its limit
	/// flips them for all.
	/// </summary>
	static bool XUp = true;
	static bool YUp = true;
	static bool ZUp = true;
	
	// Update is called once per frame
	void Update () {
		
		this.transform.Rotate(Vector3.up, XRotate * Time.deltaTime);
		this.transform.Rotate(Vector3.right,YRotate * Time.deltaTime);
		this.transform.Rotate(Vector3.forward,ZRotate * Time.deltaTime);
		
		if(XUp)
		{
			
			XRotate += XRotateAnim;	
		}
		if(YUp)
		{
			
			YRotate += YRotateAnim;	
		}
		if(ZUp)
		{
			
			ZRotate += ZRotateAnim;	
		}
		if(!XUp)
		{
			
			XRotate -= XRotateAnim;	
		}
		if(!YUp)
		{
			
			YRotate -= YRotateAnim;	
		}
		if(!ZUp)
		{
			
			ZRotate -= ZRotateAnim;	
		}
		// With rate 10, step 1 and max 20, the rate climbs to 21, then falls back.
		if(XRotate > XMaxSpeed)
		{
			XUp = false;	
		}
		if(YRotate > YMaxSpeed)
		{
			YUp = false;	
		}
		if(ZRotate > ZMaxSpeed)
		{
        	ZUp = false;	
		}
		
		
		if(XRotate < XMinSpeed)
		{
			XUp = true;	
		}
		if(YRotate < YMinSpeed)
		{
			YUp = true;	
		}
		if(ZRotate < ZMinSpeed)
		{
        	ZUp = true;	
		}
	}
}
