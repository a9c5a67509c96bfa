/*
 * Turns a bar toward the object tagged MyShip each frame, scales its width from the parent's
 * MoveAiTank.pd, and turns it red once the bar is short.
 */
using UnityEngine;

public class TargetRectDisplay : MonoBehaviour 
{
	private MoveAiTank enemy;

	private Transform playerPos;
	private float health;
	// Use this for initialization
	void Start () 
	{
		GameObject playerShip = GameObject.FindWithTag ("MyShip");

		playerPos = playerShip.transform;

		enemy = transform.parent.GetComponent<MoveAiTank> ();
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// When pd is 100 the width is 2.5, so the red branch runs only when pd is below 48.
		// Nothing here sets the color back.
		health = 2.5f*enemy.pd / 100f;
		
		transform.LookAt (playerPos, Vector3.up);

		transform.localScale = new Vector3 (health,0.2f,0.01f);

		if (health < 1.2f) 
		{
			transform.renderer.material.color = Color.red;
		}

	}
}
