/*
 * Holds static helpers and shared global state for the game. It covers screen scale factors, share
 * text, achievement unlocking through Play Game Services, per-level score storage in PlayerPrefs,
 * a record of the last wrong answer, Firebase event logging, and byte conversions for multiplayer
 * messages. Achievements flow from unlockAchievements through checkAchievementByLevel to
 * reportAchievement, which uses the Achievements unlocked lists so each entry is reported once.
 * Multiplayer data is serialized with BinaryFormatter and read back through MultiplayerBinder,
 * which limits the types it will create.
 */
using Prime31;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.IO;

public class Util {
	
    public static float[] levels = { 0.6f, 1.2f, 1.8f };
    public static bool isSurveyDisplayed = false;
    public static string eqQuestion;
    public static string eqAns1;
    public static string eqAns2;
    public static int ansBlockNum;
    /// <summary>
    /// Both score lists start null. saveLocalScores expects localScores to be assigned first.
    /// </summary>
    public static List<GPGScore> gpgScores;
    public static List<LocalScore> localScores;
    public static bool isScoreLoaded = false;
    public static string aliasName;
    public static bool isHardLvl = false;
    public static string playerId;
    public static string player2Alias;
    public static string player2Score;
    public static bool isMultiplayer = false;
    public static bool sentMultiPlayerStart = false;
    public static bool multiPlayerGameOverMsg = false;
    public static int selectedMode;
    public static bool modeSelected;


    /// <summary>
    /// Divides the real width by the height times 0.5625. For example, 1080x1920 gives 1080/1080 =
    /// 1, and 1440x1920 gives 1440/1080 ≈ 1.33.
    /// </summary>
    public static float getFactorX()
    {
        float widthAd = Screen.height * 0.5625f;
        Debug.Log(" widthAd = " + widthAd);
        return Screen.width / widthAd;
    }

    /// <summary>
    /// Divides the real height by the width times 1.7777778. For example, 1080x1920 gives 1920/1920
    /// = 1, and 1080x2340 gives 2340/1920 ≈ 1.22.
    /// </summary>
    public static float getFactorY()
    {
        float heightAd = Screen.width * 1.7777778f;
        Debug.Log(" heightAd = " + heightAd);
        return Screen.height / heightAd;
    }

    /// <summary>
    /// Needs GameScene.instance to exist, since its isBest flag picks the high-score text or the
    /// general text.
    /// </summary>
    public static string getDescription()
    {
        string tDescription = "";

        if (GameScene.instance.isBest)
        {
            tDescription = "Just achieved a new high score of " + GameScene.bestNum + " in Math Tapper! #LorraLin";
        }
        else
        {
            tDescription = "Enjoying a casual game of Math Tapper by #LorraLin!";
        }
        return tDescription;
    }

    /// <summary>
    /// Milestones match exact values, so each fires only on the call where the value equals it. In
    /// single player, score 50 to 250 maps to indexes 0 to 4, and totals of 10, 100 and 1000 map to
    /// 5 to 7; one call can fire one of each group. In multiplayer, only totals of 30, 60 and 90
    /// count, as indexes 8 to 10. The isMultiplayer parameter hides the static field of the same
    /// name.
    /// </summary>
    public static void unlockAchievements(int score, int totalGamesPlayed, bool isMultiplayer, string level)
    {
        if (isMultiplayer == false)
        {
            //for 50 points
            if (score == 50)
            {
                checkAchievementByLevel(level, 0);
            }
            //for 100 points
            else if (score == 100)
            {
                checkAchievementByLevel(level, 1);
            }
            //for 150 points
            else if (score == 150)
            {
                checkAchievementByLevel(level, 2);
            }
            //for 200 points
            else if (score == 200)
            {
                checkAchievementByLevel(level, 3);
            }
            //for 250 points
            else if (score == 250)
            {
                checkAchievementByLevel(level, 4);
            }

            //achievements for total games plyed
            if (totalGamesPlayed == 10)
            {
                checkAchievementByLevel(level, 5);
            }
            else if (totalGamesPlayed == 100)
            {
                checkAchievementByLevel(level, 6);
            }
            else if (totalGamesPlayed == 1000)
            {
                checkAchievementByLevel(level, 7);
            }

        }
        else
        {
            //for multiplayer
            if (totalGamesPlayed == 30)
            {
                checkAchievementByLevel(level, 8);
            }
            else if (totalGamesPlayed == 60)
            {
                checkAchievementByLevel(level, 9);
            }
            else if (totalGamesPlayed == 90)
            {
                checkAchievementByLevel(level, 10);
            }
        }
    }

    /// <summary>
    /// Level strings other than "easy", "medium" and "hard" are ignored. The index picks the same
    /// slot in the level's identifier array and in the shared name array.
    /// </summary>
    static void checkAchievementByLevel(string level, int index)
    {
        if (level == "easy")
        {
            Util.reportAchievement(Achievements.identifiers_easy[index], Achievements.name[index], "Easy", Achievements.unlocked_easy, index);
            Debug.Log("achievements easy unlocked...");
        }
        else if (level == "medium")
        {
            Util.reportAchievement(Achievements.identifiers_medium[index], Achievements.name[index], "Medium", Achievements.unlocked_medium, index);
        }
        else if (level == "hard")
        {
            Util.reportAchievement(Achievements.identifiers_hard[index], Achievements.name[index], "Hard", Achievements.unlocked_hard, index);
        }
    }

    /// <summary>
    /// The list passed in is changed in place, so the Achievements unlocked list remembers the
    /// unlock. The Play Game Services call and the banner then happen only while that slot is
    /// false.
    /// </summary>
    private static void reportAchievement(string achievementID, string achievementName, string levelName, List<bool> unLockedItems, int index)
    {
        if (unLockedItems[index] == false)
        {
            PlayGameServices.unlockAchievement(achievementID, false);
            GameScene.instance.showAchievementBanner(achievementName + " (" + levelName + ")");  //acheivement name + level name
            unLockedItems[index] = true;
        }
    }

    /// <summary>
    /// Writes the count, then a name and score pair for each entry, keyed by level plus index. For
    /// example, entry 2 of "easy" uses name_easy2 and score_easy2. Keys left over from a longer
    /// earlier list stay in PlayerPrefs, but getLocalScores never reads past the stored count.
    /// </summary>
    public static void saveLocalScores(string levelName)
    {
        PlayerPrefs.SetInt("LocalScoreCount_" + levelName, localScores.Count);
        for (int i = 0; i < localScores.Count; i++)
        {
            PlayerPrefs.SetString("name_" + levelName + i, localScores[i].aliasName);
            PlayerPrefs.SetInt("score_" + levelName + i, localScores[i].score);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Reads entries 0 up to count minus 1, using an empty name and 0 for missing keys; a count of
    /// 0 gives an empty list. It sorts by score ascending, then reverses for highest first. OrderBy
    /// is stable, so tied scores end up in reverse of their stored order.
    /// </summary>
    public static List<LocalScore> getLocalScores(string levelName)
    {
        Debug.Log("level Name " + levelName);
        List<LocalScore> temp = new List<LocalScore>();
        int count = PlayerPrefs.GetInt("LocalScoreCount_" + levelName, 0);
        for (int i = 0; i < count; i++)
        {
            LocalScore s = new LocalScore();
            s.aliasName = PlayerPrefs.GetString("name_" + levelName + i, "");
            s.score = PlayerPrefs.GetInt("score_" + levelName + i, 0);
            temp.Add(s);
        }

        temp = temp.OrderBy(s => s.score).ToList();
        temp.Reverse();

        return temp;
    }

    /// <summary>
    /// Copies the texts of the block's question and two answers, plus the answer block number, into
    /// the static fields, replacing earlier values.
    /// </summary>
    public static void setWrongAnswer(BlockUI pBlock, int answerBlock)
    {
        eqQuestion = pBlock.q.GetComponent<Text>().text;
        eqAns1 = pBlock.a1.GetComponent<Text>().text;
        eqAns2 = pBlock.a2.GetComponent<Text>().text;
        ansBlockNum = answerBlock;
    }

    public static void FirebaseLogEvent(string name)
    {
        Firebase.Analytics.FirebaseAnalytics.LogEvent(name);
    }

    /// <summary>
    /// Packs x, y and z as three 4-byte floats at offsets 0, 4 and 8, in the byte order
    /// BitConverter uses on this machine. byteToVector reads the same offsets.
    /// </summary>
    public static byte[] vectorToByte(Vector3 vect)
    {
        byte[] temp = new byte[sizeof(float) * 3]; //size of 12, have to send 12 bytes. 
        System.Buffer.BlockCopy(BitConverter.GetBytes(vect.x), 0, temp, 0, sizeof(float));
        System.Buffer.BlockCopy(BitConverter.GetBytes(vect.y), 0, temp, sizeof(float), sizeof(float));
        System.Buffer.BlockCopy(BitConverter.GetBytes(vect.z), 0, temp, sizeof(float) * 2, sizeof(float));

        return temp;
    }

    /// <summary>
    /// The data must hold at least 12 bytes, or BitConverter throws.
    /// </summary>
    public static Vector3 byteToVector(byte[] data)
    {
        Vector3 tempVect = Vector3.zero;
        tempVect.x = BitConverter.ToSingle(data, 0);
        tempVect.y = BitConverter.ToSingle(data, sizeof(float));
        tempVect.z = BitConverter.ToSingle(data, sizeof(float) * 2);
        return tempVect;
    }

    /// <summary>
    /// Characters outside ASCII become '?' in both directions, so only ASCII text round-trips
    /// unchanged.
    /// </summary>
    public static byte[] stringToByte(string message)
    {
        return ASCIIEncoding.ASCII.GetBytes(message);
    }

    public static string byteToString(byte[] bytes)
    {
        return ASCIIEncoding.ASCII.GetString(bytes);
    }

    /// <summary>
    /// BinaryFormatter needs MultiplayerData and everything it references to be marked
    /// serializable. ToArray returns only the bytes that were written.
    /// </summary>
    public static byte[] ObjectToByteArray(MultiplayerData obj)
    {
        BinaryFormatter bf = new BinaryFormatter();
        using (var ms = new MemoryStream())
        {
            bf.Serialize(ms, obj);
            return ms.ToArray();
        }
    }

    public static MultiplayerData ByteArrayToObject(byte[] arrBytes)
    {
        // The bytes are written into the stream and the stream is rewound. Without the Seek,
        // reading would start at the end and Deserialize would fail.
        using (var memStream = new MemoryStream())
        {
            var binForm = new BinaryFormatter();
            // The binder makes data that names a type outside the allowed set throw
            // SerializationException instead of creating an object.
            binForm.Binder = new MultiplayerBinder();
            memStream.Write(arrBytes, 0, arrBytes.Length);
            memStream.Seek(0, SeekOrigin.Begin);
            return (MultiplayerData)binForm.Deserialize(memStream);
        }
    }

    /// <summary>
    /// Same serialization as ObjectToByteArray, applied to the score list.
    /// </summary>
    public static byte[] ListToByteArray(List<MultiplayerScoreData> obj)
    {
        BinaryFormatter bf = new BinaryFormatter();
        using (var ms = new MemoryStream())
        {
            bf.Serialize(ms, obj);
            return ms.ToArray();
        }
    }

    public static List<MultiplayerScoreData> ByteArrayToList(byte[] arrBytes)
    {
        using (var memStream = new MemoryStream())
        {
            var binForm = new BinaryFormatter();
            // The same binder checks the list type and its element type.
            binForm.Binder = new MultiplayerBinder();
            memStream.Write(arrBytes, 0, arrBytes.Length);
            memStream.Seek(0, SeekOrigin.Begin);
            return (List<MultiplayerScoreData>)binForm.Deserialize(memStream);
        }
    }

    // Only lets game types, simple values, arrays and lists of them be read from received data.
    private sealed class MultiplayerBinder : SerializationBinder
    {
        /// <summary>
        /// Resolves the assembly-qualified name. An unknown or disallowed type throws, which aborts
        /// the whole Deserialize call.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !isAllowed(type))
            {
                throw new SerializationException("Type not allowed: " + typeName);
            }
            return type;
        }

        /// <summary>
        /// Recurses through element and generic argument types. Arrays follow their element type,
        /// List&lt;T&gt; passes only if T does, and any other generic type is refused. Remaining
        /// types pass if they are primitive, enum, string, decimal, DateTime, or declared in
        /// MultiplayerData's assembly. For example, List&lt;int[]&gt; is checked as List, then
        /// int[], then int.
        /// </summary>
        private static bool isAllowed(Type type)
        {
            if (type.IsArray)
            {
                return isAllowed(type.GetElementType());
            }
            if (type.IsGenericType)
            {
                if (type.GetGenericTypeDefinition() != typeof(List<>))
                {
                    return false;
                }
                foreach (Type argument in type.GetGenericArguments())
                {
                    if (!isAllowed(argument))
                    {
                        return false;
                    }
                }
                return true;
            }
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
                || type.Assembly == typeof(MultiplayerData).Assembly;
        }
    }
}
