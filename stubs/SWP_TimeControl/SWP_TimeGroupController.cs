// Stand-in for the SWP time-control asset: SWP_TimeGroupController, the clock of a group of objects.
using UnityEngine;

public class SWP_TimeGroupController : MonoBehaviour
{
}
