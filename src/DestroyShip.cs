using UnityEngine;

/// <summary>
/// Disabled in the scene; GameManager enables it when the ship's health is spent, and it sinks the
/// ship.
/// </summary>
public class DestroyShip : MonoBehaviour 
{
	void Update () 
	{
		transform.position-=new Vector3(0,0.5f*Time.deltaTime,0);
	}
}
