using Prime31;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Puts the engine stand-in, the saved prefs and the statics that tests rely on back to a first run.</summary>
public static class Fresh
{
    /// <summary>What the game and the stand-ins printed since the last reset.</summary>
    public static System.IO.StringWriter Output;

    public static void Reset()
    {
        System.Console.SetOut(Output = new System.IO.StringWriter());
        EngineHost.Reset();
        PlayerPrefs.DeleteAll();
        Screen.width = 1080;
        Screen.height = 1920;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Util.isMultiplayer = false;
        Util.isSurveyDisplayed = false;
        Util.sentMultiPlayerStart = false;
        Constants.adsCounter = 0;
        Achievements.unlocked_easy = new System.Collections.Generic.List<bool>(new bool[11]);
        Achievements.unlocked_medium = new System.Collections.Generic.List<bool>(new bool[11]);
        Achievements.unlocked_hard = new System.Collections.Generic.List<bool>(new bool[11]);
        GameScene.scoreNum = 0;
        PlayGameServices.signedIn = false;
        TwitterAndroid.loggedIn = false;
        GPGMultiplayer.sentMessages.Clear();
        GPGMultiplayer.dropUnreliable = false;
        Tapdaq.AdManager.videoReady = Tapdaq.AdManager.interstitialReady = false;
        PollfishEventListener.surveyReceived = false;
        UTNotifications.Manager.Instance = new UTNotifications.Manager();
        UTNotifications.Settings.Instance = new UTNotifications.Settings();
    }
}
