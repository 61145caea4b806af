// Stand-in for the Appodeal ad service: a plain stand-in. An ad type loads when it is initialised,
// and a loaded one shows at once with nothing displayed; the callbacks report each step.
namespace AppodealAds.Unity.Common
{
	public interface IRewardedVideoAdListener
	{
		void onRewardedVideoLoaded ();
		void onRewardedVideoFailedToLoad ();
		void onRewardedVideoShown ();
		void onRewardedVideoFinished (int amount, string name);
		void onRewardedVideoClosed ();
	}

	public interface ISkippableVideoAdListener
	{
		void onSkippableVideoLoaded ();
		void onSkippableVideoFailedToLoad ();
		void onSkippableVideoShown ();
		void onSkippableVideoFinished ();
		void onSkippableVideoClosed ();
	}
}

namespace AppodealAds.Unity.Api
{
	using AppodealAds.Unity.Common;
	using UnityEngine;

	public static class Appodeal
	{
		public const int SKIPPABLE_VIDEO = 2;
		public const int REWARDED_VIDEO = 128;

		static int loaded;
		static IRewardedVideoAdListener rewarded;
		static ISkippableVideoAdListener skippable;

		public static void setRewardedVideoCallbacks (IRewardedVideoAdListener listener) { rewarded = listener; }

		public static void setSkippableVideoCallbacks (ISkippableVideoAdListener listener) { skippable = listener; }

		public static void confirm (int adTypes) { Debug.Log ("Appodeal.confirm: " + adTypes); }

		public static void setTesting (bool test) { Debug.Log ("Appodeal.setTesting: " + test); }

		public static void disableLocationPermissionCheck () { Debug.Log ("Appodeal.disableLocationPermissionCheck"); }

		public static void initialize (string appKey, int adTypes)
		{
			Debug.Log ("Appodeal.initialize: " + adTypes);
			// Loading is immediate and never fails here, unlike the Appodeal SDK, which loads over
			// the network and can report a failed load.
			loaded |= adTypes;
			if ((adTypes & REWARDED_VIDEO) != 0) rewarded?.onRewardedVideoLoaded ();
			if ((adTypes & SKIPPABLE_VIDEO) != 0) skippable?.onSkippableVideoLoaded ();
		}

		public static bool isLoaded (int adTypes) { return (loaded & adTypes) == adTypes; }

		public static bool show (int adTypes)
		{
			if (!isLoaded (adTypes)) return false;
			Debug.Log ("Appodeal.show: " + adTypes);
			if ((adTypes & REWARDED_VIDEO) != 0 && rewarded != null)
			{
				rewarded.onRewardedVideoShown ();
				// No reward is set up on the stand-in.
				rewarded.onRewardedVideoFinished (0, string.Empty);
				rewarded.onRewardedVideoClosed ();
			}
			if ((adTypes & SKIPPABLE_VIDEO) != 0 && skippable != null)
			{
				skippable.onSkippableVideoShown ();
				skippable.onSkippableVideoFinished ();
				skippable.onSkippableVideoClosed ();
			}
			return true;
		}
	}
}
