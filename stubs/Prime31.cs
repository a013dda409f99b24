// STAND-IN for the Prime31 plug-ins (Play Games sign-in, leaderboards, achievements and real-time
// multiplayer; Facebook and Twitter sharing), written for this project. Nothing is sent anywhere:
// each call is logged, and the stand-in keeps the state that its callers read back.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    public class GPGPlayerInfo
    {
        public string name;
    }

    public class GPGScore { }

    public static class PlayGameServices
    {
        /// <summary>False until authenticate().</summary>
        public static bool signedIn;

        public static bool isSignedIn() { return signedIn; }

        /// <summary>Signs in as the machine's user.</summary>
        public static void authenticate()
        {
            signedIn = true;
            Debug.Log("[PlayGames] signed in as " + Environment.UserName);
        }

        public static GPGPlayerInfo getLocalPlayerInfo() { return new GPGPlayerInfo { name = Environment.UserName }; }

        public static void submitScore(string leaderboardId, long score, string scoreTag)
        {
            Debug.Log("[PlayGames] submitScore " + leaderboardId + " " + score);
        }

        public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
        {
            Debug.Log("[PlayGames] unlockAchievement " + achievementId);
        }
    }

    public static class GPGMultiplayer
    {
        /// <summary>Every message sent, oldest first, for tests to read.</summary>
        public static readonly List<KeyValuePair<string, byte[]>> sentMessages = new List<KeyValuePair<string, byte[]>>();

        /// <summary>Set only by a test: the network then drops every unreliable message.</summary>
        public static bool dropUnreliable;

        public static void sendUnreliableRealtimeMessage(string participantId, byte[] message)
        {
            if (dropUnreliable) return;
            sendReliableRealtimeMessage(participantId, message);
        }

        public static void sendReliableRealtimeMessage(string participantId, byte[] message)
        {
            sentMessages.Add(new KeyValuePair<string, byte[]>(participantId, message));
            Debug.Log("[Multiplayer] sent " + message.Length + " bytes to " + participantId);
        }
    }

    public class FacebookShareContent
    {
        public string contentURL;
        public string quote;
    }

    public static class FacebookCombo
    {
        public static void init() { }

        public static void showFacebookShareDialog(FacebookShareContent content)
        {
            Debug.Log("[Facebook] share dialog: " + content.quote + " " + content.contentURL);
        }
    }

    public static class TwitterAndroid
    {
        /// <summary>False until showLoginDialog().</summary>
        public static bool loggedIn;

        public static void init(string consumerKey, string consumerSecret, string callbackUrl) { }

        public static bool isLoggedIn() { return loggedIn; }

        public static void showLoginDialog()
        {
            Debug.Log("[Twitter] login dialog");
            loggedIn = true;
        }

        public static void postStatusUpdate(string status) { Debug.Log("[Twitter] status: " + status); }
    }
}
