/*
 * Each time the editor draws gizmos, this draws a blue sphere of radius 1 at every direct child's
 * position and appends that position to wayPoints.
 */
using UnityEngine;
using System.Collections.Generic;

public class TankWaypointEditor : MonoBehaviour 
{
	private List<Vector3> wayPoints = new List<Vector3>();


	void Start () 
	{

	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnDrawGizmos()
	{
		foreach(Transform t in transform)
		{
			wayPoints.Add (t.position);

			Gizmos.color = Color.blue;
			
			Gizmos.DrawSphere(t.position, 1f);
		}

		
	}

	
}
