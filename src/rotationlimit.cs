using UnityEngine;

/// <summary>
/// Sits beside MouseLook on the main camera and hands GameManager's settings on to it: its
/// sensitivities are scaled by these, and it stops while paused, after death or once the mission is
/// cleared.
/// </summary>
public class rotationlimit : MonoBehaviour {

	static public float sensitivityX = 1f;
	static public float sensitivityY = 1f;
	static public bool paused, gameover, missionclear;

	MouseLook mouselook;
	float lookX, lookY;

	// Use this for initialization
	void Start () {
		// The statics outlive a reload, so they are reset here.
		sensitivityX = 1f;
		sensitivityY = 1f;
		paused = false;
		gameover = false;
		missionclear = false;
		mouselook = GetComponent<MouseLook>();
		lookX = mouselook.sensitivityX;
		lookY = mouselook.sensitivityY;
	}

	// Update is called once per frame
	void Update () {
		mouselook.sensitivityX = lookX * sensitivityX;
		mouselook.sensitivityY = lookY * sensitivityY;
		mouselook.enabled = !paused && !gameover && !missionclear;
	}
}
