/*
 * Wraps Unity Ads behind the project's ad-network interfaces. Creating either ad kind registers
 * two placement ids and initializes the SDK. IsLoaded and ShowRewardedAd then scan those
 * placements in list order and use the first one that Unity Ads reports ready. The result of a
 * shown ad is turned by HandleShowResult into OnAdRewarded, OnAdSkipping or OnAdLimited.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

namespace MyAd
{
	internal class UnityAdAdapter : MonoBehaviour, IAdNetwork, IInterstitialAdNetwork, IRewardAdNetwork
	{
		/// <summary>
		/// Each event starts with an empty delegate, so raising it needs no null check even when
		/// nobody has subscribed.
		/// </summary>
		public event EventHandler<System.EventArgs> OnAdClosed = delegate
		{ };
		public event EventHandler<System.EventArgs> OnAdFailedToLoad = delegate
		{ };
		public event EventHandler<System.EventArgs> OnAdLeavingApplication = delegate
		{ };
		public event EventHandler<System.EventArgs> OnAdLoaded = delegate
		{ };
		public event System.EventHandler<System.EventArgs> OnAdOpening = delegate
		{ };
		public event System.EventHandler<System.EventArgs> OnAdRewarded = delegate
		{ };
		public event System.EventHandler<System.EventArgs> OnAdStarted = delegate
		{ };
		public event System.EventHandler<System.EventArgs> OnAdSkipping = delegate
		{ };
		public event System.EventHandler<System.EventArgs> OnAdLimited = delegate
		{ };

		/// <summary>
		/// Order matters: earlier placements are preferred when several are ready.
		/// </summary>
		private List<string> listZoneId = new List<string>();

		#region implement AdNetwork

		/// <summary>
		/// The placements are added before LoadAd so that readiness checks have ids to scan once
		/// initialization completes.
		/// </summary>
		public void CreateAd()
		{
			// default init rewardedVideo AD
			listZoneId.Add("rewardedVideo");
			listZoneId.Add("video");
			LoadAd();
		}

		#endregion implement AdNetwork

		#region implement InterstitialAd

		public void CreateInterstitialAd()
		{
			CreateAd();
		}

		#endregion implement InterstitialAd

		#region implement RewardAd

		public void CreateRewardAd()
		{
			CreateAd();
		}

		#endregion implement RewardAd

		#region implement AdNetwork

		private bool isInit = false;

		/// <summary>
		/// isInit turns true only when some placement reports ready here, so IsInit reflects
		/// readiness seen by this method rather than the Initialize call.
		/// </summary>
		public bool IsLoaded()
		{
			bool ready = false;
			foreach (var zone in listZoneId)
			{
				if (Advertisement.IsReady(zone))
				{
					isInit = true;
					ready = true;
					break;
				}
			}
			return ready;
		}

		public bool IsInit()
		{
			return isInit;
		}

		public void LoadAd(string adUnitId = "")
		{
			Init();
		}

		public void PlayAd()
		{
			ShowRewardedAd();
		}

		#endregion implement AdNetwork

		private static string gameId = "UNITY_ADS_DEFAULT_GAME_ID";

		public void Init()
		{
			gameId = "UNITY_ADS_GAME_ID";
			// The second argument is Unity Ads' test-mode flag.
			Advertisement.Initialize(gameId, false);
		}

		private static float timeInit = 10f;

		public void ShowRewardedAd()
		{
			ShowOptions options = new ShowOptions();
			// Unity Ads reports the outcome through this callback after the ad closes.
			options.resultCallback = HandleShowResult;

			// If no placement is ready, nothing is shown and no event is raised.
			foreach (var zone in listZoneId)
			{
				if (Advertisement.IsReady(zone))
				{
					Advertisement.Show(zone, options);
					break;
				}
			}
		}

		/// <summary>
		/// Polls readiness every half second. Each pass takes Time.deltaTime plus 0.5 off a 10-unit
		/// budget, so for example with small frame times OnAdFailedToLoad fires after about 20
		/// unsuccessful polls.
		/// </summary>
		private IEnumerator LoadAdCoroutine()
		{
			float timeWatch = timeInit;
			float timeWait = 0.5f;

			while (!IsLoaded())
			{
				timeWatch -= Time.deltaTime + timeWait;
				if (timeWatch < 0)
				{
					OnAdFailedToLoad(this, System.EventArgs.Empty);
					yield break;
				}
				yield return new WaitForSeconds(timeWait);
			}
			OnAdLoaded(this, System.EventArgs.Empty);
		}

		//SHOW RESULT FOR REWARD
		private void HandleShowResult(ShowResult result)
		{
			// Finished maps to a reward, Skipped to skipping and Failed to OnAdLimited; any other
			// result raises nothing.
			switch (result)
			{
				case ShowResult.Finished:
					{
						OnAdRewarded(this, System.EventArgs.Empty);
					}
					break;

				case ShowResult.Skipped:
					{
						OnAdSkipping(this, System.EventArgs.Empty);
					}
					break;

				case ShowResult.Failed:
					{
						OnAdLimited(this, System.EventArgs.Empty);
					}
					break;

				default:
					break;
			}
		}

		private enum GameId
		{
			CaoCaoOffline = 0,
			CaoCaoofflinenew = 1
		}
	}
}
