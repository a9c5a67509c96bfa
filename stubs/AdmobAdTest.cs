// Stand-in for the AdMob plug-in's AdmobAdTest script: no ads are served here, each call prints one line.
using UnityEngine;

public class AdmobAdTest : MonoBehaviour
{
	public void ShowMyBanner()
	{
		System.Console.WriteLine("Admob: banner shown");
	}

	public void HideMyBanner()
	{
		System.Console.WriteLine("Admob: banner hidden");
	}

	public void ShowMyInterstitial()
	{
		System.Console.WriteLine("Admob: interstitial shown");
	}
}
