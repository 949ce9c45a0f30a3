using UnityEngine;
using System.Collections;

// The dragged car's script; the scene controller only looks it up.
public class Truck2 : MonoBehaviour {
}
