// Stand-in for Unity's standard SmoothFollow camera script: while enabled, it puts its camera at
// the target's position and rotation.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	public Transform target;

	void Update()
	{
		if (target == null) return;
		transform.position = target.position;
		transform.rotation = target.rotation;
	}
}
