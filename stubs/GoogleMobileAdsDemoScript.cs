// Stands in for the ad service's script on the "ForAdd" object: it reports each call and shows nothing.
using System;
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	public void Show_I()
	{
		Console.WriteLine("ad: interstitial shown");
	}

	public void moreGame()
	{
		Console.WriteLine("ad: more games page opened");
	}
}
