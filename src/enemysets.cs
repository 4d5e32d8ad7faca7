/*
 * Runs enemy waves in order: each frame it checks whether the current group has lost all its
 * BoxColliders, then destroys it, resumes the player's movement component and activates the next
 * group. Group 3 is the last, and clearing it sets GameManager.missionCleared.
 */
using UnityEngine;

public class enemysets : MonoBehaviour {

	public int EnemyCollectionActive; 

	public GameObject[] enemyCollection;
	
	public GameObject player;

	public GameObject[] enemyCollectionsubset;

	static public bool enemyactivestatus =false;

	// Use this for initialization
	void Start () 
	{
		enemyactivestatus = false;
	
	}
	
	// Update is called once per frame
	void Update ()
    {
		if(EnemyCollectionActive <=2)
		{
			// A group counts as cleared once no BoxCollider remains anywhere under it.
			if (enemyCollection [EnemyCollectionActive].GetComponentsInChildren<BoxCollider> ().Length == 0 && enemyCollection [EnemyCollectionActive].activeSelf == true) 
			{
				enemyactivestatus =true;

				player.GetComponent<customehomove>().enabled=true;
				player.GetComponent<customehomove>().Resume();
			
				Destroy (enemyCollection [EnemyCollectionActive]);

				EnemyCollectionActive ++;

				// Clearing group 2 activates group 3, so enemyCollection needs at least four
				// entries.
				enemyCollection [EnemyCollectionActive].SetActive (true);

			}


		}
		else
		{
			if(enemyCollection[3]!=null)
			{
				if (enemyCollection [3].GetComponentsInChildren<BoxCollider> ().Length == 0 && enemyCollection [3].activeSelf == true) 
				{
					print("Mission Cleared!!!!!!!");
					// Group 3 is never destroyed, so this runs again on every later frame.
					GameManager.missionCleared=true;
					
				}
			}
		}

	

	
	}
}
