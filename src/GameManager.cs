/*
 * Plays one battle level, chosen by GlobalInfo.levelnumber from 1 to 5. Start places the small
 * ship (levels 1–2) or the big ship (levels 3–5) at that level's spawn point, activates the
 * mission, and seeds the enemy count and countdown. A 15 s briefing coroutine, or Skip, then hands
 * control to the player and starts the timer. Each frame Update drains the fire-button cooldowns,
 * maps the slider to field of view, and checks three end states in order: no enemies left (win),
 * health empty (loss), timer zero (loss). A win advances levelnumber and saves progress for the
 * menu. Other code shares state through the GlobalInfo statics and the static childcount.
 */
using UnityEngine;
using System.Collections;
using GlobalScripts;

public class GameManager : MonoBehaviour {
	/// <summary>
	/// Its position is moved next to the UI camera while menus or briefings show and onto the main
	/// camera during play.
	/// </summary>
	public GameObject Lisenter;
	public UISprite firebutton;
	public UISprite multifirebutton;
	public GameObject smallMyship;
	public GameObject bigMyship;
	public GameObject ingame;
	public GameObject missionCom;
	public GameObject complete;
	public GameObject missionFail;
	public GameObject pauseMenu;
	
	public GameObject slight;
	public UISlider slider;
	
	public Camera NGUIcamera;
	
	public UISprite myHealth;
	
	/// <summary>
	/// These become true once their button's fill has drained to zero, which allows TankShoot or
	/// MultiTankShoot to fire. They start false, so each button must drain before its first shot.
	/// </summary>
	private bool isshell = false;
	private bool isshell1 = false;
	
	/// <summary>
	/// This is true whenever the pointer ray from the NGUI camera hits any collider.
	/// </summary>
	public static bool isslider=false;
	
	public GameObject[] Mission;
	
	public Transform[] myshippos;
	
	/// <summary>
	/// Starting enemy count per level, indexed by level minus one and copied into childcount.
	/// </summary>
	public int[] MissionNumber;
	public static int childcount;
	
	/// <summary>
	/// Seconds of delay after the last enemy falls before the win panel appears.
	/// </summary>
	private float completeTime = 3f;
	
	private Transform CameraTransParent;
	private int levelnumber;
	private GameObject Tcontroller;
	private Transform shippos;
	/// <summary>
	/// Remaining countdown in seconds, set to 90, 90, 120, 120 or 150 by level.
	/// </summary>
	private float secTime;
	
	public UILabel timelabel;
	
	public GameObject mainNGUIcamera;
	
	/// <summary>
	/// Set when the win panel is shown, so Replay knows levelnumber has already moved on.
	/// </summary>
	private bool isnextlevel = false;
	
	public GoogleAnalyticsV3 gav3;
	
	public static GameManager instance;
	
	public GameObject[] briefingLabel;
	public GameObject briefingcamera;
	
	void Start () 
	{
		
		if(GlobalInfo.isSound)
		{
			// The offset from the UI camera is used while the briefing plays.
			Lisenter.transform.position = mainNGUIcamera.transform.position+new Vector3(1,1,1);
		}
		
		GameObject ad = GameObject.Find ("Admob");
		ad.transform.GetComponent<AdmobAdTest>().ShowMyInterstitial();
		
		// These statics survive scene reloads, so each battle starts from cleared flags.
		GlobalInfo.cameraFlag=false;
		GlobalInfo.cameraTrans=false;
		GlobalInfo.isPause=false;
		GlobalInfo.isStartlauch=false;
		GlobalInfo.isstart=false;
		
		levelnumber=GlobalInfo.levelnumber;
		
		Tcontroller=GameObject.Find("Controller");
		// levelnumber must be 1 to 5; any other value indexes outside briefingLabel.
		briefingLabel[levelnumber-1].SetActive(true);

		// The branches differ only in array index, ship and timer. Levels 4–5 start the coroutines
		// before placing the ship, but both coroutines wait before acting, so this order has no
		// effect.
		if(levelnumber==1)
		{

			Mission[0].SetActive(true);
			shippos=myshippos[0];

			childcount=MissionNumber[0];
			smallMyship.SetActive(true);
			smallMyship.transform.position=shippos.position;
			smallMyship.transform.rotation=shippos.rotation;
			
			Camera.main.transform.rotation=smallMyship.transform.rotation;
			// The ship needs children named "CameraParent" and "CameraPosition", or Find returns
			// null and .transform throws.
			CameraTransParent=GameObject.Find(smallMyship.name+"/CameraParent").transform;
			
			Camera.main.transform.GetComponent<SmoothFollow>().target=GameObject.Find(smallMyship.name+"/CameraPosition").transform;
			
			secTime=90;
			
			Tcontroller.SetActive(false);
			StartCoroutine(ActionCamera());
			StartCoroutine(actionlabel());

		}else
		if(levelnumber==2)
		{
			Mission[1].SetActive(true);
			shippos=myshippos[1];

			childcount=MissionNumber[1];
			smallMyship.SetActive(true);
			smallMyship.transform.position=shippos.position;
			smallMyship.transform.rotation=shippos.rotation;
			
			Camera.main.transform.rotation=smallMyship.transform.rotation;
			CameraTransParent=GameObject.Find(smallMyship.name+"/CameraParent").transform;
			
			Camera.main.transform.GetComponent<SmoothFollow>().target=GameObject.Find(smallMyship.name+"/CameraPosition").transform;
			
			secTime=90;
			Tcontroller.SetActive(false);
			StartCoroutine(ActionCamera());
			StartCoroutine(actionlabel());

		}else
		if(levelnumber==3)
		{
			Mission[2].SetActive(true);
			bigMyship.SetActive(true);
			shippos=myshippos[2];

			childcount=MissionNumber[2];
			bigMyship.transform.position=shippos.position;
			bigMyship.transform.rotation=shippos.rotation;
			
			Camera.main.transform.rotation=bigMyship.transform.rotation;
			CameraTransParent=GameObject.Find(bigMyship.name+"/CameraParent").transform;
			
			Camera.main.transform.GetComponent<SmoothFollow>().target=GameObject.Find(bigMyship.name+"/CameraPosition").transform;
			
			secTime=120;
			
			Tcontroller.SetActive(false);
			StartCoroutine(ActionCamera());
			StartCoroutine(actionlabel());

		}else
		
		if(levelnumber==4)
		{
			Mission[3].SetActive(true);
			bigMyship.SetActive(true);
			Tcontroller.SetActive(false);
			StartCoroutine(ActionCamera());
			StartCoroutine(actionlabel());
			shippos=myshippos[3];

			childcount=MissionNumber[3];
			bigMyship.transform.position=shippos.position;
			bigMyship.transform.rotation=shippos.rotation;

			Camera.main.transform.rotation=bigMyship.transform.rotation;
			CameraTransParent=GameObject.Find(bigMyship.name+"/CameraParent").transform;
			
			Camera.main.transform.GetComponent<SmoothFollow>().target=GameObject.Find(bigMyship.name+"/CameraPosition").transform;
			
			secTime=120;
		}else
		if(levelnumber==5)
		{
			Mission[4].SetActive(true);
			bigMyship.SetActive(true);
			Tcontroller.SetActive(false);
			StartCoroutine(ActionCamera());
			StartCoroutine(actionlabel());
			shippos=myshippos[4];

			childcount=MissionNumber[4];
			bigMyship.transform.position=shippos.position;
			bigMyship.transform.rotation=shippos.rotation;
			
			Camera.main.transform.rotation=bigMyship.transform.rotation;
			CameraTransParent=GameObject.Find(bigMyship.name+"/CameraParent").transform;
			
			Camera.main.transform.GetComponent<SmoothFollow>().target=GameObject.Find(bigMyship.name+"/CameraPosition").transform;
			
			secTime=150;
		}
		
	}
	

	void Update () 
	{
		if(GlobalInfo.isLeftArrow)
		{
			// This turns the camera pivot at 10 degrees per second, and it only moves the view
			// while CameraTrans has parented the camera to it.
			CameraTransParent.transform.Rotate(0,10*Time.deltaTime,0);
			
		}
		if(GlobalInfo.isRightArrow)
		{
			CameraTransParent.transform.Rotate(0,-10*Time.deltaTime,0);
		}
		if(!isshell)
		{
			// Both drains are per frame and not scaled by deltaTime. The single shot empties in
			// about 72 frames (1/0.014) and the multi shot in about 167 (1/0.006).
			firebutton.fillAmount-=0.014f;
            if (firebutton.fillAmount <= 0)
            {
                firebutton.fillAmount=0;
                isshell=true;
            }
		}
		if(!isshell1)
		{
			multifirebutton.fillAmount-=0.006f;
            if (multifirebutton.fillAmount <= 0)
            {
                multifirebutton.fillAmount=0;
                isshell1=true;
            }
		}
		
		// A slider value of 1 gives 60°, 0.5 gives 35° and 0 gives 10°.
		Camera.main.fieldOfView=60-50*(1-slider.value);
		 
		  
		RaycastHit hit;  
		
		
		Ray Ray1=NGUIcamera.ScreenPointToRay(Input.mousePosition);  
		// The return value is ignored; a miss leaves hit at its default, so its collider is null.
		Physics.Raycast(Ray1,out hit,Mathf.Infinity);
		if(hit.collider==null)
		{
			isslider=false;
		}else
		{
			isslider=true;
		}
		
		
		// The win is tested first, so a frame with zero enemies and zero health counts as a win.
		if(childcount==0)
		{
			ingame.SetActive(false);
			Tcontroller.SetActive(false);
			if(GlobalInfo.levelnumber==1 | GlobalInfo.levelnumber==2)
			{
				smallMyship.transform.GetComponent<RadarSystem>().enabled=false;
			}else
			{
				bigMyship.transform.GetComponent<RadarSystem>().enabled=false;
			}
			
			
			
			GlobalInfo.cameraFlag=false;
			GlobalInfo.istankshell=false;
			GlobalInfo.isPause=true;
			// Scaled deltaTime counts down the 3 s delay. admobflag lets the result block run
			// once, and the return skips the health and timer code on every later frame.
			if(completeTime<0)
			{
				if(admobflag)
				{
					if(GlobalInfo.isSound)
					{
						Lisenter.transform.position = mainNGUIcamera.transform.position;
					}
					
					// Advancing past level 5 clamps back to 5 and shows the final complete panel
					// instead of the mission panel.
					GlobalInfo.levelnumber++;
					
					
					if(GlobalInfo.levelnumber<=5)
					{
						missionCom.SetActive(true);
					}else
					{
						GlobalInfo.levelnumber=5;
						complete.SetActive(true);
					}
					// This stores the cleared level and only raises the saved value. Clearing
					// level 2 with a saved 1 makes levelnumber 3, and 3 > 1 stores 2. Clearing
					// level 5 stores 4, which already opens all five levels in the menu.
					if(GlobalInfo.levelnumber>PlayerPrefs.GetInt("WarShipMissile"))
					{
						PlayerPrefs.SetInt("WarShipMissile",GlobalInfo.levelnumber-1);
					}
					isnextlevel=true;
					GameObject ad = GameObject.Find ("Admob");
					ad.transform.GetComponent<AdmobAdTest>().ShowMyInterstitial();
					admobflag=false;
				}
				return;
			}else
			{
				completeTime-=Time.deltaTime;
			}
		}else if(myHealth.fillAmount==0)
		{
			
			ingame.SetActive(false);
			Tcontroller.SetActive(false);
			
			GlobalInfo.istankshell=false;
			
			GlobalInfo.cameraFlag=false;
			GlobalInfo.isPause=true;
			
			if(GlobalInfo.levelnumber==1 | GlobalInfo.levelnumber==2)
			{
				smallMyship.transform.GetComponent<RadarSystem>().enabled=false;
				smallMyship.transform.GetComponent<DestroyShip>().enabled=true;
			}else
			{
				bigMyship.transform.GetComponent<RadarSystem>().enabled=false;
				bigMyship.transform.GetComponent<DestroyShip>().enabled=true;
			}
			
			
			// Time slows by deltaTime each frame until the scale falls below 0.1. It is then
			// frozen at 0 and the fail panel shows, with the ad shown once through admobflag.
			if(Time.timeScale<0.1f)
			{
				
				if(admobflag)
				{
					GameObject ad = GameObject.Find ("Admob");
					ad.transform.GetComponent<AdmobAdTest>().ShowMyInterstitial();
					admobflag=false;
				}
				Time.timeScale=0;
				missionFail.SetActive(true);
				if(GlobalInfo.isSound)
				{
					Lisenter.transform.position = mainNGUIcamera.transform.position;
				}
			}else
			{
				Time.timeScale-=Time.deltaTime;
			}
			
		}else if(secTime==0)
		{
			ingame.SetActive(false);
			Tcontroller.SetActive(false);
			
			GlobalInfo.istankshell=false;
			
			GlobalInfo.cameraFlag=false;
			
			GlobalInfo.isPause=true;
			
			if(GlobalInfo.levelnumber==1 | GlobalInfo.levelnumber==2)
			{
				smallMyship.transform.GetComponent<RadarSystem>().enabled=false;
			}else
			{
				bigMyship.transform.GetComponent<RadarSystem>().enabled=false;
			}
			if(Time.timeScale<0.1f)
			{
				if(admobflag)
				{
					GameObject ad = GameObject.Find ("Admob");
					ad.transform.GetComponent<AdmobAdTest>().ShowMyInterstitial();
					admobflag=false;
				}
				Time.timeScale=0;
				missionFail.SetActive(true);
				if(GlobalInfo.isSound)
				{
					Lisenter.transform.position = mainNGUIcamera.transform.position;
				}
			}else
			{
				Time.timeScale-=Time.deltaTime;
			}
		}
		if(GlobalInfo.levelnumber==1 || GlobalInfo.levelnumber==2)
		{
			// The health bar is refreshed after the end checks, so the loss test above sees the
			// previous frame's value.
			myHealth.fillAmount=smallMyship.transform.GetComponent<ShipController>().myhealthbar;
		}else
		{
			myHealth.fillAmount=bigMyship.transform.GetComponent<ShipController>().myhealthbar;
		}
		// The countdown runs only after the briefing ends and isstart is set.
		if(GlobalInfo.isstart)
		{
			secTime-=Time.deltaTime;
		}
		if(secTime<=0)
		{
			secTime=0;
		}
		// For example, 150 s gives minutes 2 and seconds 30, shown as "02:30", and 65 s gives
		// "01:05".
		int seconds=Mathf.FloorToInt(secTime);
		int minutes=seconds/60;
		seconds =seconds%60;
		
		
		if(minutes<10)
		{
			if(seconds>=10)
			{
				timelabel.text="0"+minutes.ToString()+":"+seconds.ToString();
			}else
			{
				timelabel.text="0"+minutes.ToString()+":0"+seconds.ToString();
			}
		}else if(seconds>=10)
		{
			timelabel.text=minutes.ToString()+":"+seconds.ToString();
		}else
		{
			timelabel.text=minutes.ToString()+":0"+seconds.ToString();
		}
	}
	
	
	public void TankShoot()
	{
		// Firing is accepted only once the cooldown has drained. The flags are set, and the button
		// is refilled to restart the drain in Update.
		if(isshell)
		{
			GlobalInfo.istankshell=true;
			GlobalInfo.isStartlauch=true;
			isshell=false;
			firebutton.fillAmount=1;
		}
	}
	
	public void MultiTankShoot()
	{
		if(isshell1)
		{
			GlobalInfo.isMultishell=true;
			GlobalInfo.isStartlauch=true;
			isshell1=false;
			multifirebutton.fillAmount=1;
		}
	}
	/// <summary>
	/// This reloads the battle scene with the already advanced levelnumber. timeScale is restored,
	/// because a win or loss may have left it at 0.
	/// </summary>
	public void NextLevel()
	{
		GlobalInfo.istankshell=false;
		Time.timeScale=1;
		Application.LoadLevel("BattleField");
	}
	public void Replay()
	{
		// After a win levelnumber was already advanced, so it is stepped back to replay the same
		// mission; after the last level it was clamped back to that level and stays.
		if(isnextlevel && GlobalInfo.levelnumber!=levelnumber)
		{
			GlobalInfo.levelnumber--;
		}
		GlobalInfo.istankshell=false;
		Time.timeScale=1;
		Application.LoadLevel("BattleField");
	}
	public void Resume()
	{
		GlobalInfo.isPause=false;
		if(GlobalInfo.isSound)
		{
			Lisenter.transform.position = Camera.main.transform.position;
		}
		Time.timeScale=1;
		if(GlobalInfo.levelnumber==1 | GlobalInfo.levelnumber==2)
		{
			
			smallMyship.transform.GetComponent<RadarSystem>().enabled=true;
		}else
		{
			bigMyship.transform.GetComponent<RadarSystem>().enabled=true;
		}
		pauseMenu.SetActive(false);
		ingame.SetActive(true);
		Tcontroller.SetActive(true);
	}
	
	private bool admobflag = true;
	private bool admobflag1 = true;
	/// <summary>
	/// This shows an ad on every pause, since admobflag1 is reset to true just before the check. It
	/// then freezes time and hides the controls.
	/// </summary>
	public void Pause()
	{
		GlobalInfo.isPause=true;
		if(GlobalInfo.isSound)
		{
			Lisenter.transform.position = mainNGUIcamera.transform.position;
		}
		admobflag1 = true;
		if (admobflag1) {
				GameObject ad = GameObject.Find ("Admob");
				ad.transform.GetComponent<AdmobAdTest>().ShowMyInterstitial();
			admobflag1 = false;	
		}
		
		Time.timeScale=0;
		GlobalInfo.istankshell=false;
		if(GlobalInfo.levelnumber==1 | GlobalInfo.levelnumber==2)
		{
			smallMyship.transform.GetComponent<RadarSystem>().enabled=false;
		}else
		{
			bigMyship.transform.GetComponent<RadarSystem>().enabled=false;
		}
		ingame.SetActive(false);
		Tcontroller.SetActive(false);
		pauseMenu.SetActive(true);
	}
	public void returnHome()
	{
		Time.timeScale=1;
		Application.LoadLevel("MainMenu");
		
	}
	
	/// <summary>
	/// When toggled on, the camera leaves SmoothFollow and is parented to the ship's pivot. It is
	/// placed at a size-specific offset and pitched down 20°. Toggling off unparents it so
	/// SmoothFollow takes over again.
	/// </summary>
	public void CameraTrans()
	{
		
		GlobalInfo.cameraTrans=!GlobalInfo.cameraTrans;
		if(GlobalInfo.cameraTrans)
		{
			Camera.main.transform.GetComponent<SmoothFollow>().enabled=false;
			Camera.main.transform.parent=CameraTransParent;
			if(GlobalInfo.levelnumber==1 || GlobalInfo.levelnumber==2)
			{
				Camera.main.transform.localPosition=smallShipCamerapos;
			}else
			{
				Camera.main.transform.localPosition=bigShipCamerapos;
			}
			Camera.main.transform.localRotation=Quaternion.Euler (20,0,0);
		}else
		{
			Camera.main.transform.parent=null;
			Camera.main.transform.GetComponent<SmoothFollow>().enabled=true;
		}
		
	}
	
	/// <summary>
	/// These local offsets under CameraParent are used by CameraTrans, with the big ship placing
	/// the camera higher and further back.
	/// </summary>
	public Vector3 smallShipCamerapos=new Vector3(0,0.15f,-0.35f);
	public Vector3 bigShipCamerapos=new Vector3(0,0.2f,-0.4f);
	
	
	/// <summary>
	/// This does the same handover ActionCamera performs after its 15 s wait, so the player can
	/// start at once.
	/// </summary>
	public void Skip()
	{
		GlobalInfo.isstart=true;
		briefingcamera.SetActive(false);
		mainNGUIcamera.SetActive(true);
		Tcontroller.SetActive(true);
		if(GlobalInfo.isSound)
		{
			Lisenter.transform.position = Camera.main.transform.position;
		}
		if(GlobalInfo.levelnumber==1 | GlobalInfo.levelnumber==2)
		{

			smallMyship.transform.GetComponent<RadarSystem>().enabled=true;
		}else
		{
			bigMyship.transform.GetComponent<RadarSystem>().enabled=true;
		}
	}
	
	public void OnPressLeftArrow()
	{
		GlobalInfo.isLeftArrow=true;
	}
	
	public void OnReleaseLeftArrow()
	{
		GlobalInfo.isLeftArrow=false;
	}
	
	public void OnPressRightArrow()
	{
		GlobalInfo.isRightArrow=true;
	}
	
	public void OnReleaseRightArrow()
	{
		GlobalInfo.isRightArrow=false;
	}
	
	IEnumerator actionlabel()
	{
		// After a 0.3 s delay the current level's briefing AudioSource is enabled; disableSound
		// turns it off with the same levelnumber-1 index.
		yield return new WaitForSeconds(0.3f);
		briefingLabel[levelnumber-1].transform.GetComponent<AudioSource>().enabled=true;
	}
	
	IEnumerator ActionCamera()
	{
		yield return new WaitForSeconds(15);
		GlobalInfo.isstart=true;
		briefingcamera.SetActive(false);
		mainNGUIcamera.SetActive(true);
		Tcontroller.SetActive(true);
		if(GlobalInfo.isSound)
		{
			Lisenter.transform.position = Camera.main.transform.position;
		}
		if(GlobalInfo.levelnumber==1 | GlobalInfo.levelnumber==2)
		{
			smallMyship.transform.GetComponent<RadarSystem>().enabled=true;
		}else
		{
			bigMyship.transform.GetComponent<RadarSystem>().enabled=true;
		}
	}
	
	public void disableSound()
	{
		briefingLabel[levelnumber-1].transform.GetComponent<AudioSource>().enabled=false;
	}
}
