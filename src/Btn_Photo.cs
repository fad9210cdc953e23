/*
 * Takes a screenshot of the view area when this object is clicked. It hides six photo objects,
 * captures the frame into a texture and saves it as a timestamped PNG through ScreenshotManager.
 * One second later it plays a sound and shows the objects again.
 */
using UnityEngine;
using System.Collections;

public class Btn_Photo : MonoBehaviour {
	public GameObject[] netPhoto;
    void Start () {
	
	
	
	}
    void OnMouseDown() {
        // Assumes netPhoto holds at least six entries. They stay hidden until afterPhoto runs one second
        // later, so the capture leaves them out.
        for (int i = 0; i < 6; i++) {
            netPhoto[i].renderer.enabled =false;
        }
        Texture2D screen = new Texture2D((int)MApplication.instance.viewArea.width, (int)MApplication.instance.viewArea.height, TextureFormat.RGB24, false);
        StartCoroutine(screenshot(screen));
        Invoke("afterPhoto", 1);
    }
   /// <summary>
   /// Waiting for end of frame lets ReadPixels copy a fully rendered frame. The texture can be
   /// destroyed right away because the PNG bytes are encoded before the save coroutine starts.
   /// </summary>
   IEnumerator screenshot(Texture2D screen) { yield return new WaitForEndOfFrame();
       screen.ReadPixels(MApplication.instance.viewArea, 0, 0, false);
       screen.Apply();
       StartCoroutine(ScreenshotManager.SaveExisting(screen.EncodeToPNG(),
                "Coffee Maker Shop" + System.DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss"), false)); Destroy(screen);}

   void afterPhoto() {
       GameObject.Find("PhotoSound").GetComponent<MSound>().play();  for (int i = 0; i < 6; i++) {
     netPhoto[i].renderer.enabled = true;}             }




    void Update () {
	
	}
}
