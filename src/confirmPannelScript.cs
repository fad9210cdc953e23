/*
 * Moves the panel to the main camera's x and y at its own depth and makes closeBtn destroy it with
 * button sounds. Each frame it copies text into textLabel.
 */
using UnityEngine;

public class confirmPannelScript : MonoBehaviour {
	
	public MButton closeBtn;
	public MLabel textLabel;
	public string text;
	// Use this for initialization
	void Start () {
		Vector3 pos = Camera.main.transform.position;
		pos.z = transform.position.z;
		transform.position = pos;
		closeBtn.onClick = delegate(MButton target) {
			Destroy(gameObject);
			if (MScene.instance.getSound("UpSnd") != null) MScene.instance.getSound("UpSnd").play();
		};
		closeBtn.onDown = delegate(MButton target) {
			if (MScene.instance.getSound("DownSnd") != null) MScene.instance.getSound("DownSnd").play();
		};
	}
	
	// Update is called once per frame
	void Update () {
		// The comparison means the label is written only when text has changed.
		if (textLabel.text != text) {
			textLabel.text = text;
		}
		
		print(text);
	}
}
