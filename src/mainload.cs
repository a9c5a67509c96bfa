using UnityEngine;

public class mainload : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		// Loads MainMenu when this object starts; the scene must be in the build.
		Application.LoadLevel ("MainMenu");

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
