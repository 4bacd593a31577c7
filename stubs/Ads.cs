// Stand-in for the ConsoliAds ads SDK: prints the ad it would show and raises the rewarded-video
// event; it shows no ads and reaches no server.
using System;
using UnityEngine;

public class ConsoliAds : MonoBehaviour
{
	public static ConsoliAds Instance;
	public static event Action onRewardedVideoAdCompletedEvent;
	public bool rewardedVideoAvailable = true;

	void Awake()
	{
		Instance = this;
	}

	public bool IsRewardedVideoAvailable(int sceneIndex)
	{
		return rewardedVideoAvailable;
	}

	internal static void RewardedVideoCompleted()
	{
		onRewardedVideoAdCompletedEvent?.Invoke();
	}
}

public static class ConsoliGSSUtills
{
	static void Show(string ad)
	{
		if (PlayerPrefs.GetInt("RemoveAds", 0) != 1) {
			Console.WriteLine("ads: " + ad);
		}
	}

	public static void showBanner()
	{
		Show("banner");
	}

	public static void showAd(int sceneIndex)
	{
		Show("interstitial " + sceneIndex);
	}

	public static void showExitAd()
	{
		Show("exit");
	}

	public static void showRewardedVideo()
	{
		Show("rewarded video");
		ConsoliAds.RewardedVideoCompleted();
	}

	public static void removeAds()
	{
		PlayerPrefs.SetInt("RemoveAds", 1);
	}

	public static void logScreen(string name)
	{
		Console.WriteLine("screen: " + name);
	}
}
