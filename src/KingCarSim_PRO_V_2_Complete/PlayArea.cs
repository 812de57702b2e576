/*
 * Runs one driving session in free mode or timed mode, picked by the GameMode preference that the
 * car-select screen stores. Start sets up the HUD canvases and calls one of two setup methods.
 * Free mode counts elapsed time up and drains the fuel bar. Timed mode picks a random level group,
 * gathers its checkpoints and counts down. EnableDisable walks the car through those checkpoints
 * and ends the run after the last one, and Update ends it when the countdown reaches zero. The
 * pause, resume, restart and home handlers share Time.timeScale, the canvases and the car's
 * steering flag.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class PlayArea : MonoBehaviour {

	
	/// <summary>
	/// Filled by activeLevelObject with the active transforms named CheckPoint in the chosen level
	/// group.
	/// </summary>
	public List<Transform> path;
	public Transform[] levelGroup;
	public Transform[] freeGroup;
	
	/// <summary>
	/// Holds the same checkpoints as path, and only the one at index currentObj is active at a
	/// time.
	/// </summary>
	public Transform[] levelPoint;
	private int currentObj;
	private int j;
	public Button booster;
	
	GameObject car;
	DriveMe DM;
	public Canvas mainCanvas;
	public Canvas pauseAlert;
	public Canvas LevelFail;
	public Canvas timesUpCanvas;
	public Canvas lowFuleCanvas;
	public Canvas timeLevelCompleteCanvas;

	GameObject SO;
	BGSound BGS;


	public RawImage FR;
	public int GB;

	public Text timeText;

	float min;
	float sec;
	/// <summary>
	/// Counts seconds elapsed in free mode, or seconds left in timed mode.
	/// </summary>
	float timer;
	/// <summary>
	/// Cleared when the level completes or time runs out, which stops the countdown in Update.
	/// </summary>
	bool countingDown;
	/// <summary>
	/// A value of 1 means free mode. Any other value, including 0 from a missing preference, runs
	/// timed mode.
	/// </summary>
	int gameMode;

	public Image fuleImage;
	public Image FullfuleImage;
	public Texture oneStar;
	public Texture twoStar;
	public Texture threeStar;
	public RawImage starImage;
	public GameObject joyStick;

	public Vector3[] CarPositionFree;
	public Vector3[] CarPositionTime;

	public Animation PauseAnimation;
	public Animation levelFailAnimation;
	public Animation timeUpAnimation;
	public Animation levelCpmpleteAnimtion;
	
	// Use this for initialization
	void Start () {


		// Pausing leaves timeScale at 0 and the value is global, so it is reset here for a scene
		// loaded from the pause menu.
		Time.timeScale=1;

		GameObject go=GameObject.Find("ForSound");
		GameObject cam=GameObject.Find ("Main Camera");
		// The sound object is parented to the camera so that its audio moves with the view.
		if(cam && go)
		{
			go.transform.position=cam.transform.position;
			go.transform.parent=cam.transform;
		}

		
		countingDown=true;
		
		// The player is looked up only after a 0.5 s delay. Until then DM is null, and the flying
		// and booster buttons do nothing.
		StartCoroutine ("findGameObject");
		
		pauseAlert.enabled=false;
		LevelFail.enabled=false;
		timesUpCanvas.enabled=false;
		timeLevelCompleteCanvas.enabled=false;

		gameMode=PlayerPrefs.GetInt("GameMode");

		GB=1;

		SO=GameObject.Find("ForSound");
		if(SO)
		{
			BGS=SO.GetComponent<BGSound>();
			if(BGS)
			{
				BGS.SironSoundPlay();
			}

		}


		if(gameMode==1)
		{
			activeFreeModeObject();

		}
		else
		{
			activeLevelObject();
		}

		GameObject ga=GameObject.Find("ForAdd");
		if(ga)
		{
			GoogleMobileAdsDemoScript Gm=ga.GetComponent<GoogleMobileAdsDemoScript>();
			if(Gm)
			{
				Gm.HideBannerAds();
			}
		}

	}

	IEnumerator addComponenet()
	{
		yield return new WaitForSeconds(2);

		Camera.main.gameObject.AddComponent(typeof(AudioListener));
	}


	public void CoinCount()
	{
		PlayerPrefs.SetInt("MainCoin",PlayerPrefs.GetInt("MainCoin")+100);
	}

	public void activeFreeModeObject()
	{
		foreach (Transform tr in freeGroup) {
			
			tr.gameObject.SetActive (true);
		}
		
		timer=0;
		
		StartCoroutine("DecreseFule");
	}

	IEnumerator DecreseFule()
	{
		yield return new WaitForSeconds(0);
		
		while(true)
		{
			yield return new WaitForSeconds(1);
			// Takes 0.0033 off the bar each second, so a full bar (1.0) lasts about 303 seconds.
			fuleImage.fillAmount=fuleImage.fillAmount-.0033f;
			if(fuleImage.fillAmount<=0)
			{
				mainCanvas.enabled=false;
				lowFuleCanvas.enabled=true;
				StartCoroutine("addDisplay");
				StopCoroutine("DecreseFule");
			}
		}
		
	}

	

	public void activeLevelObject()
	{
		FullfuleImage.enabled=false;
		fuleImage.enabled=false;

		// The integer overload of Range excludes its upper bound, so level runs from 0 to 4 and
		// indexes levelGroup.
		int level=UnityEngine.Random.Range(0,5);

		if(level==5)
			level=4;


		GameObject go=GameObject.FindGameObjectWithTag ("Player");
		if(go)
		{
			// In timed mode the player always starts at the first entry of CarPositionTime.
			go.transform.position=CarPositionTime[0];
		}

		// The time limit grows with the level. For example, level 2 gives 350 s, which shows as 05
		// : 50.
		if(level==0)
		{

			timer=300.0f;
		}
		else if(level==1)
		{

			timer=320.0f;
		}
		else if(level==2)
		{

			timer=350.0f;
		}
		else if(level==3)
		{

			timer=400.0f;
		}
		else if(level==4)
		{
			timer=450.0f;
		}

		
		// The group is activated before the search because GetComponentsInChildren skips inactive
		// objects by default.
		levelGroup [level].gameObject.SetActive (true);
		

		Transform[] children=levelGroup[level].GetComponentsInChildren<Transform>();
	path=new List<Transform>();

		foreach (Transform pt in children)
		{ 
				if(pt.name == "CheckPoint")
				{
					path.Add(pt);
				}
		}
		levelPoint=new Transform[path.Count];

		for(int i=0;i<children.Length;i++)	
		{
			if(children[i].name=="CheckPoint")
			{
				levelPoint[j]=children[i];
				j++;
			}
		}

		// All checkpoints are hidden and then only the first is shown, so they must be reached in
		// child order.
		foreach (Transform pr in levelPoint )
		{
			pr.gameObject.SetActive(false);
		}

		levelPoint[0].gameObject.SetActive(true);
	}

	public void EnableDisable()
	{
		// Hides the checkpoint just reached and shows the next one. After the last one, the run is
		// complete.
		levelPoint[currentObj].gameObject.SetActive(false);

		currentObj++;

		
		if(currentObj<levelPoint.Length)
		{
			levelPoint[currentObj].gameObject.SetActive(true);
		}
		else
		{
			mainCanvas.enabled=false;

			timeLevelCompleteCanvas.enabled=true;
			levelCpmpleteAnimtion.Play ("LevelComplete");
			countingDown=false;

			// Stars depend on the seconds left. For example, 8 s left gives two stars and 30 s
			// gives three.
			if(timer<=5.0f)
			{
				starImage.texture=oneStar;
			}
			else if(timer>=5.0f && timer<=10.0f)
			{
				starImage.texture=twoStar;
			}
			else if(timer>10.0f)
			{
				starImage.texture=threeStar;
			}
			

			GameObject go=GameObject.FindGameObjectWithTag("Player");
			if(go)
			{
				RCCCarControllerV2 rcc=go.GetComponent<RCCCarControllerV2>();
				if(rcc)
				{
					// Steering is switched off so the car cannot be driven behind the result
					// screen.
					rcc.isSteerControl=false;
				}
			}

			StartCoroutine("addDisplay");
		}
		
	}
	IEnumerator addDisplay()
	{
		// Waits 1.5 s so the result canvas appears before showI is called on the ad object.
		yield return new WaitForSeconds(1.5f);
		
		GameObject go1=GameObject.Find("ForAdd");
		if(go1)
		{
			GoogleMobileAdsDemoScript Script1=go1.GetComponent<GoogleMobileAdsDemoScript>();
			if(Script1)
			{
				Script1.showI();
			}
		}

	}
	/// <summary>
	/// Hides the HUD and stops steering at once, then shows the fail canvas 2 s later.
	/// </summary>
	IEnumerator callGameOver()
	{
		mainCanvas.enabled=false;
		
		GameObject goCar=GameObject.FindGameObjectWithTag("Player");
		if(goCar)
		{
			RCCCarControllerV2 RccV2=goCar.GetComponent<RCCCarControllerV2>();
			if(RccV2)
			{
				RccV2.isSteerControl=false;
			}
		}

		yield return new WaitForSeconds(2);
		
		
		LevelFail.enabled=true;

		levelFailAnimation.Play ("levelFailCanvas");
	}

	IEnumerator findGameObject()
	{
		yield return new WaitForSeconds(.5f);
		car=GameObject.FindWithTag("Player");
		if(car)
		{
			DM=car.GetComponent<DriveMe>();
		}
	}

	public void FlyingClick()
	{
		if(DM)
		{
			DM.PlaneTakeClick();
		}
	}
	public void BoosterClick()
	{

		if(DM)
		{
			DM.BusterStart();
		}
		
		
	}

	public void pauseClick()
	{
		if(BGS)
		{
			BGS.SironSoundStop();
		}
		
		GameObject go=GameObject.Find("ForAdd");
		if(go)
		{
			GoogleMobileAdsDemoScript Script=go.GetComponent<GoogleMobileAdsDemoScript>();
			Script.showCB();
		}

		BTSound();
		mainCanvas.enabled=false;

		GameObject goCar=GameObject.FindGameObjectWithTag("Player");
		if(goCar)
		{
			RCCCarControllerV2 RccV2=goCar.GetComponent<RCCCarControllerV2>();
			if(RccV2)
			{
				RccV2.isSteerControl=false;
			}
		}


		pauseAlert.enabled=true;
		PauseAnimation.Play("PauseMenu");

		// timeScale is set to 0 only after the pause animation has had 0.8 s to play.
		StartCoroutine("animPlayPause");
	}

	IEnumerator animPlayPause()
	{

		yield return new WaitForSeconds(0.8f);

		// WaitForSeconds counts scaled time, so the delay had to finish before this freeze.
		Time.timeScale=0;
		StopCoroutine("animPlayPause");
	}

	
	public void restartClick()
	{
		BTSound();


		GameObject go=GameObject.Find("ForSound");
		if(go)
		{
			// Detaches the sound object from the camera before the Loading scene replaces this
			// one.
			go.transform.parent=null;
		}

		Application.LoadLevel("Loading");
		
	}
	
	public void resumeClick()
	{

		// This must come first, because animStopPause waits in scaled time and would never finish
		// while timeScale is 0.
		Time.timeScale=1;

		BTSound();

		if(BGS)
		{
			BGS.SironSoundPlay();
		}

		PauseAnimation.Play("PauseMenuBack");

		StartCoroutine("animStopPause");
		
	}

	IEnumerator animStopPause()
	{
		
		yield return new WaitForSeconds(0.8f);

		mainCanvas.enabled=true;
		pauseAlert.enabled=false;

		GameObject goCar=GameObject.FindGameObjectWithTag("Player");
		if(goCar)
		{
			RCCCarControllerV2 RccV2=goCar.GetComponent<RCCCarControllerV2>();
			DriveMe DM=goCar.GetComponent<DriveMe>();
			// Steering stays off while the car is in flying mode.
			if(RccV2 && !DM.IsFlyCar)
			{
				RccV2.isSteerControl=true;
			}
		}
		StopCoroutine("animStopPause");
	}

	public void homeClick()
	{
		BTSound();

		if(BGS)
		{
			BGS.SironSoundStop();
		}

			
		GameObject go=GameObject.Find("ForAdd");
		if(go)
		{
			GoogleMobileAdsDemoScript Script=go.GetComponent<GoogleMobileAdsDemoScript>();
			Script.showI();
		}
		Application.LoadLevel("Splash");
	}
	public void moreClick()
	{
		BTSound();
		GameObject go=GameObject.Find("ForAdd");
		if(go)
		{
			GoogleMobileAdsDemoScript Script=go.GetComponent<GoogleMobileAdsDemoScript>();
			Script.moreGame();
		}
	}
	public void rateClick()
	{
		BTSound();
		GameObject go=GameObject.Find("ForAdd");
		if(go)
		{
			GoogleMobileAdsDemoScript Script=go.GetComponent<GoogleMobileAdsDemoScript>();
			Script.rateUs();
		}
	}
	public void BTSound()
	{
		GameObject go=GameObject.Find("ForSound");
		if(go)
		{
			BGSound BGS=go.GetComponent<BGSound>();
			if(BGS)
				BGS.BTEffect();
		}
	}
	void Update () {
		
		if(gameMode==1)	////// free Mode
		{
			
			// For example, timer 125.4 gives min 2 and sec 5, shown as 02 : 05. Time.deltaTime is
			// 0 while paused, so the clock stops as well.
			timer=timer+Time.deltaTime;
			min=(int)(timer/60);
			sec=(int)(timer%60);
			timeText.text=string.Format("{0:00} : {1:00}",min, sec);
		}
		else
		{
			if(countingDown)
			{
				timer=timer-Time.deltaTime;
				
				min=(int)(timer/60);
				sec=(int)(timer%60);
				timeText.text=string.Format("{0:00} : {1:00}",min, sec);
				
				// countingDown is cleared first so that timeUpAlert runs only once.
				if(timer<=0)
				{
					countingDown=false;
					
					timeUpAlert();
				}
			}
		}
	}
	
	
	
	private void timeUpAlert()
	{
		GameObject go=GameObject.FindGameObjectWithTag("Player");
		if(go)
		{
			RCCCarControllerV2 RccV2=go.GetComponent<RCCCarControllerV2>();
			if(RccV2)
			{
				RccV2.isSteerControl=false;
			}
		}
		
		StartCoroutine("addDisplay");
		
		mainCanvas.enabled=false;
		timesUpCanvas.enabled=true;
		timeUpAnimation.Play("timeUpCanvas");
	}

}
