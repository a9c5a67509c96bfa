using UnityEngine;

public class MoveAiTank : MonoBehaviour 
{
	/// <summary>
	/// The enemy's health, read by its health bar.
	/// </summary>
	public int pd=100;

	/// <summary>
	/// Each of the player's shells costs 25 pd and is used up; at 0 the enemy counts itself off
	/// GameManager.childcount and is destroyed.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.tag=="TankShell")
		{
			Destroy(other.gameObject);
			pd-=25;
			if(pd==0)
			{
				GameManager.childcount--;
				Destroy(gameObject);
			}
		}
	}
}
