using UnityEngine;

public class ObstacleCollider : MonoBehaviour {

	void OnCollisionEnter(Collision other)
	{
		// Only a body tagged Player sets the fail flag; other bodies are ignored.
		if (other.gameObject.tag == "Player")
		{
			GameConstants.isLevelFail = true;
		}
	}
}
