// Stand-in for the Realistic Car Controller asset's car script: only the steering switch that the game turns on and off.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour { public bool isSteerControl=true; }
