using UnityEngine;

/// <summary>
/// The player's gun: fires bullets from the main camera and plays the gun-hit clip. Its statics are
/// read by GameManager (HUD, touch buttons) and Bullet (vehicle hits).
/// </summary>
public class firebutton : MonoBehaviour {

	static public int bullethitvehicle;
	static public int ammo;
	static public float lastFireTime;
	static public bool showFirebutton, showgunhitbutton;
	static public bool checkhitmul = true;
	static public bool gunhitmul = true;

	public int totalammo = 30;
	public GameObject bullet;
	public float bulletspeed = 100;
	public GameObject gun;
	public AnimationClip gunhitAnim;

	// Use this for initialization
	void Start () {
		// The statics outlive a reload, so they are reset here.
		bullethitvehicle = 0;
		ammo = totalammo;
		checkhitmul = true;
		gunhitmul = true;
	}

	public void checkhit(){
		lastFireTime = Time.time;
		checkhitmul = false;
		if(ammo > 0){
			ammo--;
			GameObject thebullet = Instantiate(bullet, Camera.main.transform.position, Camera.main.transform.rotation) as GameObject;
			thebullet.rigidbody.velocity = Camera.main.transform.forward * bulletspeed;
		}
	}

	public void playhitanim(){
		gun.animation.Play(gunhitAnim.name);
	}
}
