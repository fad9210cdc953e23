/*
 * Shows a full-screen plane textured with a capture of the rendered frame, showing or hiding it
 * every frame from the static showBlur flag. refreshBlur starts a coroutine that waits for the end
 * of the frame, copies the screen into a reused texture, assigns it to the material's _Texture and
 * rescales the plane. plaseBlur rescales the plane and shows it.
 */
using UnityEngine;
using System.Collections;

public class PlaneScreen : MonoBehaviour {

	public static bool showBlur = false;
	private bool resized;
	private Texture2D tex;
	
	void Start () {
		renderer.sortingLayerID = 4;
		renderer.sortingOrder = 10;
	    renderer.enabled = false;
	}

    void Update()
    {
		if (showBlur) {
			plaseBlur();
		} else {
			releaseBlur();
		}
    }
    
		
	
	public void FixAspectRatio(float width, float height) {
		   transform.localScale = Vector3.one;
	     
	    // sp is the short-to-long side ratio; for example 1920x1080 gives 0.5625, which divides
	    // the x scale in landscape and multiplies it in portrait.
	    float sp = Mathf.Min(height, width) / Mathf.Max(height, width);
	    float sc = Mathf.Max(MApplication.instance.worldViewArea.width/renderer.bounds.size.y, MApplication.instance.worldViewArea.height/renderer.bounds.size.x);
	    if (Screen.width>Screen.height) {
		   transform.localScale = new Vector3(-sc/sp, 1, -sc);
		} else {	
			transform.localScale = new Vector3(-sc*sp, 1, -sc);
		}
}
	
	public void refreshBlur() {
		StartCoroutine("blur");
	}
	
	public void plaseBlur() {
		FixAspectRatio(Screen.width, Screen.height);
		renderer.enabled = true;
	}
	
	public void releaseBlur() {
		renderer.enabled = false;
	}
	
	IEnumerator blur()
	{
		 yield return new WaitForEndOfFrame();
			 if (tex == null) {
		        tex = new Texture2D(Screen.width, Screen.height);
			 }
		        tex.ReadPixels (new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		        tex.Apply();
				 
				 
				  renderer.material.SetTexture("_Texture", tex);
				FixAspectRatio(Screen.width, Screen.height);
	}
}
