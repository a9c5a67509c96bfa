using UnityEngine;

public class levelload : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Loads BattleField when this object starts; the scene must be in the build.
		Application.LoadLevel ("BattleField");
	

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
