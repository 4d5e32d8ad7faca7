/*
 * Drives a ground enemy that closes in on the player and shoots within attackDist. Update keeps it
 * on the terrain and moves it toward player until in range; it then calls Attack and freezes the
 * rigidbody. Out of range, speed and constraints are restored from the values saved in Start.
 * Attack aims at the object tagged "player", throttles the fire sound and drains GameManager's
 * health through a raycast. death awards cash once and picks a death animation or ragdoll by
 * object name.
 */
using UnityEngine;

public class MovingEnemiesAI : MonoBehaviour {
	public Transform player;
	public Transform target;

	public GameObject muzzelFlash;

	public AnimationClip moveAnim;
	public AnimationClip attackAnim;
	public AnimationClip idleAnim;

	float tempspeed;
	RigidbodyConstraints tempconstraints;

	bool isAttackAnimationStart;

	public AnimationClip death_belt ;
	public AnimationClip death_back ;
	public AnimationClip death_squat;

	GameObject ragdollenemy;
	public GameObject ragdoll;

	public GameObject[] ragdollpos;
	public AudioClip deathsound;


	public AudioClip fireSound;
	public float repeatFireSoundTimer = 1;
	private bool fire;
	private bool isDead;

	public float localSpeed = 9;
	public float attackDist = 5;

	// Use this for initialization
	void Start () {
		tempspeed = localSpeed;
		tempconstraints = rigidbody.constraints;
		fire = false;
	}
	
	// Update is called once per frame
	void Update () {
		// The two stair enemies keep their own height; any other enemy is snapped each frame to
		// the active terrain's height beneath it.
		if(gameObject.name != "stairdownEnemy2" && gameObject.name != "stairdownEnemy1"){
			transform.position = new Vector3(transform.position.x,  Terrain.activeTerrain.SampleHeight(transform.position), transform.position.z);
		}

		if(!animation.IsPlaying(death_belt.name) && !animation.IsPlaying(death_back.name) &&!animation.IsPlaying(death_squat.name)){
			if(Vector3.Distance(transform.position, player.position) > attackDist){
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(player.position - transform.position),Time.deltaTime*9);
				// Pitch and roll are cleared after the turn, so the enemy stays upright while
				// facing the player.
				transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
			
				// Forward step in world space: with localSpeed 9 the enemy covers 9 units a
				// second.
				Vector3 moveDir = transform.TransformDirection(0, 0, localSpeed);
				rigidbody.MovePosition(rigidbody.position + moveDir * Time.deltaTime);
				gameObject.animation.Play(moveAnim.name, PlayMode.StopAll);
			}
			if(Vector3.Distance(transform.position, player.position) <= attackDist){
				localSpeed = 0;
				Attack();
				// Once in range the rigidbody is frozen; out of range it gets its own constraints
				// back, so the enemy chases the player again.
				rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			}else{
				localSpeed = tempspeed;
				rigidbody.constraints = tempconstraints;
			}
		}
	}

	void Attack(){
		target = GameObject.FindGameObjectWithTag("player").transform;
		Vector3 targetDir = target.position - transform.position;
		if(!animation.IsPlaying(death_belt.name) && !animation.IsPlaying(death_back.name) &&!animation.IsPlaying(death_squat.name)){
			gameObject.animation.Play(attackAnim.name, PlayMode.StopAll);

			// The fire flag limits the shot sound to one play per repeatFireSoundTimer seconds
			// (one second by default), even though Attack runs every frame while in range.
			if(!fire){
				fire = true;
				audio.PlayOneShot(fireSound, 2.0f);
				Invoke("firefalse", repeatFireSoundTimer);
			}

			if(muzzelFlash != null){
					muzzelFlash.SetActive(true);
			}
		}

		// LookRotation ignores length, so doubling the direction changes nothing; clearing x and z
		// drops the tilt toward the player.
		Quaternion rot = Quaternion.LookRotation(targetDir * 2);
		rot.x = 0;
		rot.z =0;
		transform.rotation = rot;
	 
		RaycastHit hit ;
		if(!GameManager.isPause && !GameManager.isGameOver){
			// The ray starts 1.7 units above the pivot and does damage only if the first thing it
			// hits is tagged "player", so cover between them blocks the shot.
			if (Physics.Raycast(transform.position + new Vector3(0,1.7f, 0), targetDir, out hit)) 
			{
				if (hit.collider.tag == "player") 
				{   

						// Damage is scaled by the frame time, so the player loses 11.4 health a
						// second whatever the frame rate.
						GameManager.MAX_HEALTH -= 11.4f * Time.deltaTime;
						Vector3 hitDir = hit.point - transform.position;
						Vector3 reflectVector = Vector3.Reflect(hitDir,hit.normal);
						Debug.DrawLine(transform.position + new Vector3(0,1.7f, 0), hit.point , Color.red);
						Debug.DrawRay(hit.point,reflectVector, Color.green);  
				}
			}
		}
	}

	void firefalse(){
		fire = false;
	}

	void OnCollisionEnter(Collision col){
			// Grenades are set to pass through this enemy instead of colliding with it.
			if(col.gameObject.tag.Equals("Grenade"))
			{
					Physics.IgnoreCollision(col.gameObject.collider, gameObject.collider);
			}
	}
	
	public void death(){
		// A dying enemy keeps its collider, so later bullets call this again; the flag lets only
		// the first one award cash and start the death.
		if(isDead){
			return;
		}
		isDead = true;
		GameManager.cash += 50;
			AudioSource.PlayClipAtPoint(deathsound, Camera.main.transform.position);
			if(muzzelFlash){
					muzzelFlash.SetActive(false);
			}

			if(gameObject.name.Equals("patrolenemy1"))
			{

					// patrolenemy1 falls with the belt clip and is removed 2.7 seconds later.
					gameObject.animation[death_belt.name].layer = 13;
					gameObject.animation.Play(death_belt.name, PlayMode.StopAll);
					GameObject.Destroy(gameObject,2.7f);
			}
		
			else if(gameObject.name.Equals("patrolenemy2"))
			{

					gameObject.animation[death_squat.name].layer = 14;

					// patrolenemy2 uses the squat death if shot mid-attack and the back death
					// otherwise; either way it is destroyed after one second.
					if(animation.IsPlaying(attackAnim.name)){
							gameObject.animation.Play(death_squat.name, PlayMode.StopAll);

					GameObject.Destroy(gameObject, 1);
							
					}else if(!animation.IsPlaying(attackAnim.name)){
				
							gameObject.animation[death_back.name].layer = 15;
							
							gameObject.animation.Play(death_back.name, PlayMode.StopAll);

					GameObject.Destroy(gameObject, 1);
					}
					
			}
			
			else if(gameObject.name.Equals("stairdownEnemy1"))
			{
					gameObject.SetActive(false);
					// Stair enemies are hidden at once and replaced by a ragdoll at ragdollpos[0]
					// or ragdollpos[1], so stairdownEnemy2 needs at least two entries; the ragdoll
					// is removed after 2.7 seconds.
					ragdollenemy = Instantiate(ragdoll, ragdollpos[0].transform.position, transform.rotation) as GameObject;
					GameObject.Destroy(ragdollenemy, 2.7f);
			}
			else if(gameObject.name.Equals("stairdownEnemy2"))
			{
					gameObject.SetActive(false);
					ragdollenemy = Instantiate(ragdoll, ragdollpos[1].transform.position, transform.rotation) as GameObject;
					GameObject.Destroy(ragdollenemy, 2.7f);
			}
	}

}
