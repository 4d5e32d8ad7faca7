/*
 * Destroys itself eight seconds after spawning or when it hits something, and reacts to what it
 * hit by tag. Enemies get a blood effect and their death method. Vehicles add to a shared hit
 * counter and explode once it reaches ten. Terrain, concrete and wood spawn a short-lived impact
 * effect.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
	public GameObject BloodEffect;
	public GameObject dirtEffect;
	public GameObject concreteEffect;
	public GameObject woodenEffect;
	GameObject explosioneffect;
	GameObject dirtImpact;
	GameObject concreteImpact;
	GameObject woodenImpact;
	
	public GameObject prefebexplosion;
	void Start () {
	Destroy(gameObject, 8);
	}
	void Update () {

	}	
	
	void OnCollisionEnter(Collision hit) {
		print(hit.gameObject.name);
		if(hit.gameObject.tag=="rifleenemy"){
			ContactPoint contact = hit.contacts[0];
        	GameObject theblodeffect = (GameObject)Instantiate(BloodEffect,contact.point, transform.rotation);

			Destroy (gameObject);
			Destroy(theblodeffect, 0.5f);
			hit.gameObject.GetComponent<MovingEnemiesAI>().death();
		}
		if(hit.gameObject.tag=="staticenemy"){
			ContactPoint contact = hit.contacts[0];
        	GameObject theblodeffect = (GameObject)Instantiate(BloodEffect,contact.point, transform.rotation);

			Destroy (gameObject);
			Destroy(theblodeffect, 0.5f);
			hit.collider.gameObject.GetComponent<TowerEnemiesAI>().death();
		}
		if(hit.collider.gameObject.tag=="vehicle"){
	
		// bullethitvehicle is static on firebutton, so hits from every bullet on any vehicle add
		// to one count.
		firebutton.bullethitvehicle++;
	
				}
		// This runs after the increment, so the tenth hit triggers it. Every later hit, while the
		// count stays at ten or more, spawns another explosion.
		if(hit.collider.gameObject.tag=="vehicle" && firebutton.bullethitvehicle >= 10){
    	ContactPoint contact = hit.contacts[0];
              explosioneffect = Instantiate(prefebexplosion,contact.point , transform.rotation) as GameObject;
					Destroy(hit.gameObject,0.8f);
					
    				}
        if (hit.collider.gameObject.tag == "Terrain")
        {
			ContactPoint contact = hit.contacts[0];
		// The effect is raised 0.4 units above the contact point and removed after 0.1 seconds.
		dirtImpact = Instantiate(dirtEffect, contact.point + new Vector3(0.0f, 0.4f, 0.0f), transform.rotation)as GameObject;
		Destroy(dirtImpact, 0.1f);
		}
		if (hit.collider.gameObject.tag == "concrete")
        {
			ContactPoint contact = hit.contacts[0];
		concreteImpact = Instantiate(concreteEffect, contact.point + new Vector3(0.0f, 0.4f, 0.0f), transform.rotation)as GameObject;
		Destroy(concreteImpact, 0.1f);
		}
		if (hit.collider.gameObject.tag == "wood")
        {
			ContactPoint contact = hit.contacts[0];
		woodenImpact = Instantiate(woodenEffect, contact.point + new Vector3(0.0f, 0.4f, 0.0f), transform.rotation)as GameObject;
		Destroy(woodenImpact, 0.1f);
		Destroy (gameObject);
		}
		else{
			if(hit.gameObject.tag!="player"){
		Destroy (gameObject);
		}	
		}
		}	
	}
