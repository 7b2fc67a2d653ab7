// Small replacements of the car-controller asset's two classes the game names: the fields it
// reads, set by the scene and the host.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
	public Transform playerCar;
}

public class RCCUIController : MonoBehaviour
{
	public bool pressing;
}
