// Stand-in for the ad plug-in's script on "ForAdd": each call logs what it would show or open; it shows and opens nothing.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	public void HideBannerAds()=>Debug.Log("ad: banner hidden");
	public void showI()=>Debug.Log("ad: interstitial");
	public void showCB()=>Debug.Log("ad: pause ad");
	public void moreGame()=>Debug.Log("ad: more games page");
	public void rateUs()=>Debug.Log("ad: rating page");
}
