using UnityEngine;

/// <summary>
/// Turned on and off by GameManager with the controls.
/// </summary>
public class RadarSystem : MonoBehaviour 
{
}
