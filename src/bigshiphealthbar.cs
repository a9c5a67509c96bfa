/*
 * Works like the larger health bar, at smaller scale: it faces the MyShip object, scales its width
 * from the parent's MoveAiTank.pd, and turns red when low.
 */
using UnityEngine;

public class bigshiphealthbar : MonoBehaviour {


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
		// When pd is 100 the width is 0.3, so the bar turns red only when pd drops below 50.
		// Nothing here restores its color.
		health = 0.3f*enemy.pd / 100f;
		
		transform.LookAt (playerPos, Vector3.up);
		
		transform.localScale = new Vector3 (health,0.02f,0.001f);
		
		if (health < 0.15f) 
		{
			transform.renderer.material.color = Color.red;
		}
		
	}
}
