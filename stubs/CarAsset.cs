// Stand-in for the car-controller asset: no physics or rendering here. The camera keeps the car that it
// follows; the controller keeps its steering mode.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
	public GameObject playerCar;

	public void SetPlayerCar(GameObject player)
	{
		playerCar = player;
	}
}

public class RCCCarControllerV2 : MonoBehaviour
{
	public bool steeringWheelControl;
}

public class RCCCameraOrbit : MonoBehaviour
{
}
