/*
 * Wraps Google Mobile Ads interstitial, banner and rewarded-video ads in static fields and methods
 * that other scripts call directly. Start finds the cover image under Canvas_singleton and swaps
 * in other unit ids when testovanie_admob is set. It creates the interstitial and subscribes
 * handlers only while handlers_nacitane is false, so later instances reuse them. Interstitials
 * follow a cycle: nacitaj_reklamu loads, ukaz_reklamu fades in the cover and shows, and the close
 * handler records the time, destroys the ad, then creates and loads a new one. A rewarded video
 * that pays out stores a restore time and saves the game.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;
using UnityEngine.UI;

public class admobdemo : MonoBehaviour 
{

	public static bool testovanie_admob = false;
	/// <summary>
	/// The minimum gap is compared with the time since cas_poslednej_interstitial, which is set
	/// when an interstitial closes, in the units _menu.current_epoch_time returns.
	/// </summary>
	public static int min_interstitial_interval = 30;
	public static int cas_poslednej_interstitial;
	public static InterstitialAd interstitial;
	public static RewardBasedVideoAd rewardBasedVideo;
	public static BannerView bannerView;
	public static bool handlers_nacitane = false;
	public static GameObject zakrytie_reklama;

	//Toto je admob_id pre AD Unit
	public static string interstitial_id = "YOUR_INTERSTITIAL_AD_UNIT_ID";
	public static string rewarded_id = "ca-app-pub-3940256099942544/5224354917";
	public static string banner_id = "YOUR_BANNER_AD_UNIT_ID";
	public static string device_id_admob = "YOUR_TEST_DEVICE_ID";
	
    void Start()
    {
		zakrytie_reklama = GameObject.Find("Canvas_singleton").transform.Find("zakrytie_reklama").gameObject;
		// The swap comes before the InterstitialAd is created below, which is built with
		// interstitial_id.
		if(testovanie_admob)
		{
			interstitial_id = "ca-app-pub-3940256099942544/1033173712";
			rewarded_id = "ca-app-pub-3940256099942544/5224354917";
			banner_id = "ca-app-pub-3940256099942544/6300978111";
		}
		// handlers_nacitane is static, so a Start in a later scene skips creating the ad and
		// adding the handlers again.
		if(!handlers_nacitane)
		{
				interstitial = new InterstitialAd(interstitial_id);
				rewardBasedVideo = RewardBasedVideoAd.Instance;

				interstitial.OnAdLoaded += HandleInterstitialLoaded;
				interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
				interstitial.OnAdClosed += HandleInterstitialClosed;
		}

		if(!handlers_nacitane)
		{
			rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
			rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
			rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;

			handlers_nacitane = true;
		}

    }

	/// <summary>
	/// Does nothing before Start has created the interstitial or when one is already loaded.
	/// Otherwise it sends a request, adding test devices when testovanie_admob is set.
	/// </summary>
	public static void nacitaj_reklamu()
	{
		_moje.log("nacitaj_reklamu()");
		print("nacitaj_reklamu()");
		if (interstitial == null) return;
		if (interstitial != null && interstitial.IsLoaded())
		{
			_moje.log("reklama uz je nacitana - return();");
			return;
		}
		

		
		if(!testovanie_admob)
		{
			AdRequest request = new AdRequest.Builder().Build();
			interstitial.LoadAd(request);
		}
		else
		{
			AdRequest request = new AdRequest.Builder()
				.AddTestDevice("SIMULATOR")
				.AddTestDevice(device_id_admob)
				.Build();
			interstitial.LoadAd(request);
		}
	}
	/// <summary>
	/// Nothing is shown when the no_ads key exists or too little time has passed since the last
	/// close, and nothing is shown in the editor. Past the first two checks, the banner is hidden.
	/// A loaded ad is shown only after the cover's fillAmount tweens from 0 to 1 over 0.4 s. An ad
	/// not yet loaded is only requested, so a later call can show it.
	/// </summary>
	public static void ukaz_reklamu()
	{

		if (PlayerPrefs.HasKey("no_ads")) return;
		if(_menu.current_epoch_time() - cas_poslednej_interstitial < min_interstitial_interval) return;  //Aby boli interstitiály cca každú pol minútu
        znic_banner();
        _moje.log("ukaz_reklamu()");
		
		if(interstitial != null && !Application.isEditor)
		{
			if (interstitial.IsLoaded())
			{
				zakrytie_reklama.SetActive(true);
				zakrytie_reklama.GetComponent<Image>().fillAmount = 0;
				LeanTween.value( zakrytie_reklama, val =>
					{
						zakrytie_reklama.GetComponent<Image>().fillAmount = val;
					}
				, 0, 1, 0.4f).setOnComplete(() => 
				{
					interstitial.Show();
				});
			} 
			else 
			{
				nacitaj_reklamu();
			}
		}

	}

	/// <summary>
	/// The first call creates and loads a bottom smart banner; later calls show the same BannerView
	/// again after znic_banner has hidden it.
	/// </summary>
	public static void ukaz_banner()
	{
		if (PlayerPrefs.HasKey("no_ads")) return;

		if(bannerView != null)
		{
			bannerView.Show();
		}
		else
		{
			if(!testovanie_admob)
			{
				bannerView = new BannerView(banner_id, AdSize.SmartBanner, AdPosition.Bottom);
				AdRequest request = new AdRequest.Builder().Build();
				bannerView.LoadAd(request);
			}
			else
			{
				bannerView = new BannerView(banner_id, AdSize.SmartBanner, AdPosition.Bottom);

				AdRequest request = new AdRequest.Builder()
					.AddTestDevice("SIMULATOR")
					.AddTestDevice(device_id_admob)
					.Build();

				bannerView.LoadAd(request);
			}
			
		}
	}

	/// <summary>
	/// Hides rather than destroys, so ukaz_banner can reuse the banner.
	/// </summary>
	public static void znic_banner()
	{
		if(bannerView != null)
		{
			bannerView.Hide();
		}
	}
	/// <summary>
	/// Destroy leaves the static reference in place; the close handler puts a new ad there before
	/// nacitaj_reklamu loads the next one.
	/// </summary>
	public static void znic_interstitial()
	{

		_moje.log("znic_interstitial()");
		if(interstitial != null)
		{
			interstitial.Destroy();
		}
		// The cover is hidden even when there is no ad to destroy.
		zakrytie_reklama.SetActive(false);
	}
	public static void nacitaj_rewarded()
	{
		// Nothing happens until Start has taken the rewarded video instance.
		if (rewardBasedVideo == null || rewardBasedVideo.IsLoaded()) return;

		if(!testovanie_admob)
		{
			AdRequest request = new AdRequest.Builder().Build();
			rewardBasedVideo.LoadAd(request, rewarded_id);
		}
		else
		{
			AdRequest request = new AdRequest.Builder()
				.AddTestDevice("SIMULATOR")
				.AddTestDevice(device_id_admob)
				.Build();
			rewardBasedVideo.LoadAd(request, rewarded_id);
		}
	}
	public void ukaz_rewarded()
	{
		// A video not ready yet is only requested; the next call can show it.
		if (rewardBasedVideo != null && rewardBasedVideo.IsLoaded())
		{
			rewardBasedVideo.Show();
		}
		else
		{
			nacitaj_rewarded();
		}
	}
	public static void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		_moje.log("HandleInterstitialLoaded event received.");
	}

	public  void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		_moje.log("HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}

	public  void HandleInterstitialClosed(object sender, EventArgs args)
	{
		_moje.log("HandleInterstitialClosed event received");

		// The time is taken at close, so the interval counts from when the ad is dismissed.
		cas_poslednej_interstitial = _menu.current_epoch_time();
		zakrytie_reklama.SetActive(false);
		
		znic_interstitial();
		// A destroyed ad loads no more, so the next one is a new ad with the same handlers.
		interstitial = new InterstitialAd(interstitial_id);
		interstitial.OnAdLoaded += HandleInterstitialLoaded;
		interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitial.OnAdClosed += HandleInterstitialClosed;
		nacitaj_reklamu();
	}

	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
	    _moje.log("HandleRewardBasedVideoLoaded event received");
	}

	 public static void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
	    _moje.log("HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
		nacitaj_rewarded();
	}

	public  void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		_moje.log("HandleRewardBasedVideoClosed event received");

		// Loading again at close means the next ukaz_rewarded call can find a video ready.
		nacitaj_rewarded();
		
	}

	public  void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		_moje.log("HandleRewardBasedVideoRewarded event received");
		// The reward stores the current time in _menu.restore_epoch_time and saves at once.
		_menu.restore_epoch_time = _menu.current_epoch_time();
		_menu.uloz_hru();
	}
}
