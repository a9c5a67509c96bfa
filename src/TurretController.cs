/*
 * Polls shared flags on GlobalScripts.GlobalInfo every frame and turns them into effects. The
 * single-shot flag spawns a shell, a shell particle and a muzzle particle at the first barrel. The
 * multi-shot flag starts one delayed coroutine per barrel. The camera flag attaches the main
 * camera to specialCameraPos. This script clears both shot flags itself, so each request fires
 * once. parPos needs at least as many entries as the shellpos indices used.
 */
using UnityEngine;
using System.Collections;

public class TurretController : MonoBehaviour 
{
	public GameObject[] shellpos;

	public GameObject[] parPos;

	public GameObject TankShellPrefab;

	public GameObject TankShellParPrefab;

	public GameObject missilepar;

	public GameObject mytank;

	private int minIndex;

	public Transform aaa;

	public Transform specialCameraPos;


	void Start () 
	{

	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The flag is cleared in the same frame it is seen. Any other reader that checks it later
		// in that frame finds it false.
		if (GlobalScripts.GlobalInfo.istankshell) 
		{
			GlobalScripts.GlobalInfo.istankshell = false;
			
			GameObject tankshell = Instantiate(TankShellPrefab,shellpos[0].transform.position,shellpos[0].transform.rotation) as GameObject;

			GameObject tankshellpar = Instantiate (TankShellParPrefab, shellpos [0].transform.position, shellpos [0].transform.rotation) as GameObject;

			GameObject mpar = Instantiate (missilepar, parPos [0].transform.position, parPos [0].transform.rotation) as GameObject;

			// Only the muzzle particle is parented to the turret so that it follows it. Both shell
			// objects stay in world space.
			mpar.transform.parent = this.transform;

			
		}

		if (GlobalScripts.GlobalInfo.isMultishell) {
			GlobalScripts.GlobalInfo.isMultishell = false;
			// Any shellpos length other than 3 or 5 clears the flag without firing anything.
			if(shellpos.Length == 3)
			{
				// The delays are set by the coroutine, not by the start order. Index 0 fires at
				// 0.2 s, index 1 at 0.3 s and index 2 at 0.5 s, so barrels fire in order 0, 1, 2.
				StartCoroutine(art1(0));
				StartCoroutine(art2(2));
				StartCoroutine(art3(1));
				
			}

			if(shellpos.Length == 5)
			{
				// The five-barrel case adds index 3 at 0.6 s and index 4 at 0.7 s.
				StartCoroutine(art1(0));
				StartCoroutine(art2(2));
				StartCoroutine(art3(1));
				StartCoroutine(art4(3));
				StartCoroutine(art5(4));
				
			}
						
		}

		// cameraFlag is never cleared here, so the camera is re-parented and re-placed every frame
		// while it stays set.
		if (GlobalScripts.GlobalInfo.cameraFlag) 
		{
			// Resetting this first makes the camera, with its zero local rotation, look along
			// specialCameraPos's own forward.
			specialCameraPos.localRotation=Quaternion.identity;
			
			Camera.main.transform.parent = specialCameraPos;

			Camera.main.transform.localRotation = Quaternion.identity;

			// Only this vector's length is used. If aaa is 4 units from specialCameraPos, the
			// camera is placed 4 units along specialCameraPos.forward.
			Vector3 relativecameraPos = aaa.position - specialCameraPos.position;

			Camera.main.transform.position = specialCameraPos.position + specialCameraPos.forward * relativecameraPos.magnitude;

		}


	}
	/// <summary>
	/// art1 to art5 differ only in delay. Each waits, then spawns the same three prefabs at
	/// shellpos[index] and parPos[index].
	/// </summary>
	private IEnumerator art1(int index)
	{
		yield return new WaitForSeconds (0.2f);
		
		GameObject tankshell = Instantiate(TankShellPrefab,shellpos[index].transform.position,shellpos[index].transform.rotation) as GameObject;
		
		GameObject tankshellpar = Instantiate (TankShellParPrefab, shellpos [index].transform.position, shellpos [index].transform.rotation) as GameObject;
		
		GameObject mpar = Instantiate (missilepar, parPos [index].transform.position, parPos [index].transform.rotation) as GameObject;

		mpar.transform.parent = this.transform;
		
		
	}
	
	private IEnumerator art2(int index)
	{
		yield return new WaitForSeconds (0.5f);
		
		GameObject tankshell = Instantiate(TankShellPrefab,shellpos[index].transform.position,shellpos[index].transform.rotation) as GameObject;
		
		GameObject tankshellpar = Instantiate (TankShellParPrefab, shellpos [index].transform.position, shellpos [index].transform.rotation) as GameObject;
		
		GameObject mpar = Instantiate (missilepar, parPos [index].transform.position, parPos [index].transform.rotation) as GameObject;
		
		mpar.transform.parent = this.transform;
	}
	
	private IEnumerator art3(int index)
	{
		yield return new WaitForSeconds (0.3f);
		
		GameObject tankshell = Instantiate(TankShellPrefab,shellpos[index].transform.position,shellpos[index].transform.rotation) as GameObject;
		
		GameObject tankshellpar = Instantiate (TankShellParPrefab, shellpos [index].transform.position, shellpos [index].transform.rotation) as GameObject;
		
		GameObject mpar = Instantiate (missilepar, parPos [index].transform.position, parPos [index].transform.rotation) as GameObject;
		
		mpar.transform.parent = this.transform;
		
		
	}


	private IEnumerator art4(int index)
	{
		yield return new WaitForSeconds (0.6f);
		
		GameObject tankshell = Instantiate(TankShellPrefab,shellpos[index].transform.position,shellpos[index].transform.rotation) as GameObject;
		
		GameObject tankshellpar = Instantiate (TankShellParPrefab, shellpos [index].transform.position, shellpos [index].transform.rotation) as GameObject;
		
		GameObject mpar = Instantiate (missilepar, parPos [index].transform.position, parPos [index].transform.rotation) as GameObject;
		
		mpar.transform.parent = this.transform;
		
		
	}

	private IEnumerator art5(int index)
	{
		yield return new WaitForSeconds (0.7f);
		
		GameObject tankshell = Instantiate(TankShellPrefab,shellpos[index].transform.position,shellpos[index].transform.rotation) as GameObject;
		GameObject tankshellpar = Instantiate (TankShellParPrefab, shellpos [index].transform.position, shellpos [index].transform.rotation) as GameObject;
		GameObject mpar = Instantiate (missilepar, parPos [index].transform.position, parPos [index].transform.rotation) as GameObject;

		mpar.transform.parent = this.transform;
		
		
	}

}
