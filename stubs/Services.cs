// STAND-INS for the outside services the game calls, written for this project: Firebase Analytics,
// the Tapdaq ad manager, Pollfish surveys and the UTNotifications manager and settings. No network
// is used: calls are logged, and no ad or survey is ever ready unless a test sets the flag.
using System;
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name) { Debug.Log("[Analytics] " + name); }
    }
}

namespace Tapdaq
{
    public static class AdManager
    {
        /// <summary>No ad network here: only a test sets these.</summary>
        public static bool videoReady, interstitialReady;

        public static bool IsVideoReady(string tag) { return videoReady; }
        public static bool IsInterstitialReady(string tag) { return interstitialReady; }
        public static void ShowVideo(string tag) { Debug.Log("[Ads] video " + tag); }
        public static void ShowInterstitial(string tag) { Debug.Log("[Ads] interstitial " + tag); }
    }
}

public static class Pollfish
{
    public static void ShowPollfish() { Debug.Log("[Pollfish] survey shown"); }
}

public static class PollfishEventListener
{
    /// <summary>No survey service here: only a test sets this.</summary>
    public static bool surveyReceived;

    public static bool isSurveyReceived() { return surveyReceived; }
}

namespace UTNotifications
{
    public class Manager
    {
        public static Manager Instance = new Manager();

        public bool Initialized { get; private set; }
        public event Action OnInitialized;

        public void Initialize()
        {
            Initialized = true;
            OnInitialized?.Invoke();
        }
    }

    public class Settings
    {
        public static Settings Instance = new Settings();

        public bool PushNotificationsEnabledFirebase;
        public bool PushNotificationsEnabledAmazon;
    }
}
