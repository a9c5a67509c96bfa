/*
 * Runs the main menu by swapping which panel GameObject is active, mirroring the sound and music
 * toggles held in GlobalInfo, and starting a level. Sound is applied through AudioListener.volume,
 * while music only swaps its icons here. Level buttons unlock from the PlayerPrefs key
 * "WarShipMissile", which GameManager raises after a win. Several handlers look up the "Admob"
 * object by name to show or hide ads.
 */
using UnityEngine;
using GlobalScripts;

public class GUIController : MonoBehaviour {
	public GameObject MainMenu;
	public GameObject ExitMenu;
	public GameObject LevelSelect;
	public GameObject briefingMenu;
	public GameObject[] lockImage;
	
	public GameObject soundf;
	public GameObject soundt;
	
	public GameObject musicf;
	public GameObject musict;
	
	void Start()
	{
		// GlobalInfo statics outlive scene loads, so returning from a battle restores the icons
		// and volume the player last chose.
		if(GlobalInfo.isSound)
		{
			soundt.SetActive(true);
			soundf.SetActive(false);
			AudioListener.volume=1;
		}else
		{
			soundt.SetActive(false);
			soundf.SetActive(true);
			AudioListener.volume=0;
		}
		
		if(GlobalInfo.isMusic)
		{
			musict.SetActive(true);
			musicf.SetActive(false);
		}else
		{
			musict.SetActive(false);
			musicf.SetActive(true);
		}
		
		// The scene must contain an object named "Admob" that carries AdmobAdTest, or this lookup
		// yields null.
		GameObject ad = GameObject.Find ("Admob");
		ad.transform.GetComponent<AdmobAdTest>().ShowMyBanner();
	}
	
	void Update () {
		// The saved value is the highest cleared level, so levels up to saved+1 are open. For
		// example, a saved value of 2 hides lockImage[0..2], which opens levels 1 to 3. This runs
		// every frame.
		for(int i=0;i<PlayerPrefs.GetInt("WarShipMissile")+1;i++)
			{
				lockImage[i].SetActive(false);
				
			}
		
	}
	
	
	public void ClickPlay()
	{
		MainMenu.SetActive(false);
		briefingMenu.SetActive(true);
		GameObject ad = GameObject.Find ("Admob");
		ad.transform.GetComponent<AdmobAdTest>().ShowMyInterstitial();
	}
	public void ClickNext()
	{
		briefingMenu.SetActive(false);
		LevelSelect.SetActive(true);
		
	}
	public void ClickExit()
	{
		MainMenu.SetActive(false);
		ExitMenu.SetActive(true);
		GameObject ad = GameObject.Find ("Admob");
		ad.transform.GetComponent<AdmobAdTest>().ShowMyInterstitial();
	}
	public void ClickBack()
	{
		LevelSelect.SetActive(false);
		MainMenu.SetActive(true);
	}
	public void ClickYes()
	{
		Application.Quit();
	}
	public void ClickNo()
	{
		ExitMenu.SetActive(false);
		MainMenu.SetActive(true);
	}
	public void ClickSound()
	{
		// The setting lives only in the static flag and is never written to PlayerPrefs.
		GlobalInfo.isSound=!GlobalInfo.isSound;
		if(GlobalInfo.isSound)
		{
			AudioListener.volume=1;
			soundt.SetActive(true);
			soundf.SetActive(false);
		}else
		{
			AudioListener.volume=0;
			soundt.SetActive(false);
			soundf.SetActive(true);
		}	
	}
	
	public void ClickLevel(UIButton uibutton)
	{
		
		// Each level button's GameObject name must be its level number as digits, or
		// Convert.ToInt32 throws.
		GlobalInfo.levelnumber=System.Convert.ToInt32(uibutton.name);
		
		// This is the same unlock rule as in Update. With a saved value of 2, level 3 loads the
		// "Loading" scene and level 4 does nothing. levelnumber is written before this check
		// either way.
		if(PlayerPrefs.GetInt("WarShipMissile")+1>=GlobalInfo.levelnumber)
		{
			Application.LoadLevel("Loading");
		}
		GameObject ad = GameObject.Find ("Admob");
		ad.transform.GetComponent<AdmobAdTest>().HideMyBanner();
	}
	public void ClickMusic()
	{
		GlobalInfo.isMusic=!GlobalInfo.isMusic;
		if(GlobalInfo.isMusic)
		{
			musict.SetActive(true);
			musicf.SetActive(false);
		}else
		{
			musict.SetActive(false);
			musicf.SetActive(true);
		}
	}
	
	public void ClickMore()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games");
	}
	
	public void ClickRate()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplegames.warship.missile.gunner.combat");
	}
}
