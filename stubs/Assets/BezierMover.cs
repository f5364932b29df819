// Stand-in for the drone path asset's script, not the asset: a behaviour that TopManagerGame enables on
// the level 15 and 20 drones. No path is flown.
using UnityEngine;

public class BezierMover : MonoBehaviour
{
}
