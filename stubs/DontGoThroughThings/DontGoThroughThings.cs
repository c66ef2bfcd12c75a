// Stand-in for the community script DontGoThroughThings (a continuous-collision helper): a component the game only turns on and off.
using UnityEngine;

public class DontGoThroughThings : MonoBehaviour
{
}
