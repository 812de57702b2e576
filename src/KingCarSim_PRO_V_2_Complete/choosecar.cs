/*
 * Handles the mode-select screen. Each mode button stores GameMode and loads the Loading scene,
 * and the back button returns to Splash.
 */
using UnityEngine;

public class choosecar : MonoBehaviour {

	GameObject more;
	GameObject goS;

	public void BTSound()
	{
		GameObject go1=GameObject.Find("ForSound");
		if(go1)
		{
			BGSound BGS=go1.GetComponent<BGSound>();
			if(BGS)
				BGS.BTEffect();
		}
	}

	// Use this for initialization
	void Start () {
		Time.timeScale=1;
	}
	
	public void backClick()
	{
		BTSound();
		
		GameObject go=GameObject.Find("ForAdd");
		if(go)
		{
			GoogleMobileAdsDemoScript Script=go.GetComponent<GoogleMobileAdsDemoScript>();
			Script.showI();
		}
		Application.LoadLevel("Splash");
	}

	public void freeModeClick()
	{
		// PlayArea reads this value: 1 starts free mode and 0 starts timed mode.
		PlayerPrefs.SetInt("GameMode",1);
		Application.LoadLevel("Loading");
	}

	public void timeModeClick()
	{
		PlayerPrefs.SetInt("GameMode",0);
		Application.LoadLevel("Loading");
	}

}
