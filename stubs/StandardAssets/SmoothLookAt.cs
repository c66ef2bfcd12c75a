// Stand-in for the Unity standard asset SmoothLookAt: holds the target the game points it at.
using UnityEngine;

public class SmoothLookAt : MonoBehaviour
{
	public Transform target;
}
