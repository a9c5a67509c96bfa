using UnityEngine;

public class ShipController : MonoBehaviour 
{
	/// <summary>
	/// The player's ship health, 0 to 1, copied to the health UI by GameManager.
	/// </summary>
	public float myhealthbar=1;

	/// <summary>
	/// Any contact but the player's own shell costs a quarter, ending at exactly 0, which is what
	/// GameManager's fail check looks for.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.tag!="TankShell")
		{
			myhealthbar-=0.25f;
			if(myhealthbar<0)
			{
				myhealthbar=0;
			}
		}
	}
}
