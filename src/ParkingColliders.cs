/*
 * Counts Player-tagged colliders inside this trigger in a shared static count and marks the level
 * complete when it reaches exactly 4.
 */
using UnityEngine;

public class ParkingColliders : MonoBehaviour {

	bool stopUpdate;

	public GameObject parkingSprite;
	public SpriteRenderer parking;

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(!stopUpdate)
		{
			// Checked every frame, so the sprite goes back to white once the count leaves 4.
			if (GameConstants.parkingCount == 4) 
			{
				parking.color = Color.green;
				GameConstants.isLevelComplete = true;

			} 
			else 
			{
				parking.color = Color.white;
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			GameConstants.parkingCount++;
		}
	}
	
	void OnTriggerStay(Collider other)
	{

	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag== "Player")
		{
			GameConstants.parkingCount--;
		}
	}
}
