using UnityEngine;

/// <summary>
/// Every 3 to 6 seconds bounces one random item, waiting until the previous bounce has finished.
/// </summary>
public class Bounciness_manager : MonoBehaviour {

	int randomNumber;
	float randomTime, startTime;
	bool bounce_start;
	
	public GameObject[] gameObjects;
	public static bool start;
	
	void Start()
	{
		//Generate a random time until you`ll start the next bouncing
		randomTime = Random.Range(3f,6f);
		//Set starting time
		startTime = Time.time;
		start = true;
	}
	
	void Update()
	{if(Time.time >= startTime + randomTime && start){SelectObject();}
	}
	
	void SelectObject()
	{start = false;
	 //Set starting time
		startTime = Time.time;
		//Generate another random time
		randomTime = Random.Range(3f,6f);
		//Get the random number for Unity`s GameObject list - if it`s possible
		randomNumber = Random.Range(0, gameObjects.Length);
		
		// Inactive picks are skipped and the next pick waits another random time.
		if(gameObjects[randomNumber].activeInHierarchy)
			gameObjects[randomNumber].GetComponent<Bounciness>().StartCoroutine("InitiateBounciness");
		else start = true;
	}
}
