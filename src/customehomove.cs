using UnityEngine;

/// <summary>
/// Walks the player from stop to stop: enemysets enables it and calls Resume when a wave is cleared.
/// </summary>
public class customehomove : MonoBehaviour {

	static public bool playerstartmove = false;

	// One stop for each wave after the first.
	public Transform[] stopPoints;
	public float speed = 20;

	int nextStop;
	Vector3 target;

	// Use this for initialization
	void Start () {
		playerstartmove = false;
		nextStop = 0;
		// The player waits at its start point, with the fire and gun-hit buttons shown.
		firebutton.showFirebutton = true;
		firebutton.showgunhitbutton = true;
		enabled = false;
	}

	public void Resume(){
		target = stopPoints[nextStop].position;
		nextStop++;
		playerstartmove = true;
		firebutton.showFirebutton = false;
		firebutton.showgunhitbutton = false;
	}

	// Update is called once per frame
	void Update () {
		transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
		if(transform.position == target){
			firebutton.showFirebutton = true;
			firebutton.showgunhitbutton = true;
			enabled = false;
		}
	}
}
