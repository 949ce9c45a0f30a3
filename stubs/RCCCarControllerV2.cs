// Stands in for the third-party car controller: it drives a vehicle in Unity; here it keeps only
// the switches that the game's scripts set.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
	public bool isFlying;
	public bool mobileController;
}
