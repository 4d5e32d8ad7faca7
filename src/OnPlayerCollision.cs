/*
 * Lets the player knock over barriers and sandbags. When "player 1" hits the object named barrier1
 * or sandbag02, a static flag shared by all instances is set. Once customehomove.playerstartmove
 * is true, each instance's Update then unfreezes the objects tagged barrier or sandbags, and two
 * seconds later the named object deactivates itself. Start clears both flags because statics
 * outlast scene loads.
 */
using UnityEngine;

public class OnPlayerCollision : MonoBehaviour {

	public GameObject player;
	public static bool collidewithsandHurdle;
	public static bool collidewithbarrierHurdle = false ;

	GameObject[] barriers;
	GameObject[] sandbags;

	// Use this for initialization
	void Start () {
		collidewithbarrierHurdle = false;
		collidewithsandHurdle = false;

		barriers = GameObject.FindGameObjectsWithTag("barrier");
		sandbags = GameObject.FindGameObjectsWithTag("sandbags");

	}
	
	// Update is called once per frame
	void Update () {
		if(collidewithbarrierHurdle == true && customehomove.playerstartmove == true){
			for(int i=0; i < barriers.Length; i++){
				barriers[i].rigidbody.constraints = RigidbodyConstraints.None;
			}
			Invoke("setBarriersfalse" , 2.0f);
		}

		if(collidewithsandHurdle == true && customehomove.playerstartmove == true){
			for(int j=0; j < sandbags.Length; j++){
				sandbags[j].rigidbody.constraints = RigidbodyConstraints.None;
			}	
			Invoke("setbagsfalse" , 2.0f);
		}
	}

	void OnCollisionEnter(Collision col){
		if(col.gameObject.name.Equals("player 1") && gameObject.name.Equals("barrier1")){
				collidewithbarrierHurdle = true;
		}

		if(col.gameObject.name.Equals("player 1") && gameObject.name.Equals("sandbag02")){
			collidewithsandHurdle = true;
		}
	}

	void setBarriersfalse(){
		// Every instance receives this call, but only barrier1 hides itself; the others stay
		// unfrozen and active.
		if(gameObject.name.Equals("barrier1")){
			gameObject.SetActive(false);
			CancelInvoke("setBarriersfalse");
		}
	}

	void setbagsfalse(){
		if(gameObject.name.Equals("sandbag02")){
			gameObject.SetActive(false);
			CancelInvoke("setbagsfalse");
		}
	}
}
