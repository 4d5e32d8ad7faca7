/*
 * Holds a tower enemy's scene references, sounds and animation clips; death fades into the death
 * clip and removes the object.
 */
using UnityEngine;

public class TowerEnemiesAI : MonoBehaviour {

	public GameObject Playr;
	public GameObject Muzzle; 
	public GameObject lookpoint;
	public AudioClip Fire;
	public AudioClip deathsound;

	private bool soundcheck = false;
	private bool isDead;

	public float activation;

	public AnimationClip lookingaroundAnim;
	public AnimationClip idleAnim;
	public AnimationClip attackAnim;
	public AnimationClip deathAnim;

	Vector3 temp;

	// Use this for initialization
	void Start () {
		isDead = false;
	}

	public void death(){
		// isDead makes repeat calls do nothing, so a second hit cannot restart the fade; the
		// object is destroyed 1.1 seconds after the 0.21-second crossfade starts.
		if(!isDead){
			animation[deathAnim.name].layer = 13;
			animation.CrossFade(deathAnim.name, 0.21f, PlayMode.StopAll);
			GameObject.Destroy(gameObject, 1.1f);
			isDead = true;
		}
	}
	
}
