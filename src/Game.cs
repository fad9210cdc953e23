using UnityEngine;

public class Game : MonoBehaviour {
	public static Game instance;
	// obj[4] the pour, obj[5] the machine, obj[6] the cup; b steam, c milk, d the end.
	public GameObject[] obj;
	public GameObject b, c, d;
	public int countCoffe = 3;
	void Awake () {
		instance = this;
	}
}
