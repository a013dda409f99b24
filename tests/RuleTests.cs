/*
 * Checks rules of Util and Stat directly, with no scene running, each test starting from the
 * first-run state that Fresh.Reset gives. The rules covered are saving and ordering local scores,
 * byte conversion round trips, refusing serialized data of another type, screen factors and
 * per-level stats.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;
using Xunit;

public class RuleTests
{
    public RuleTests() { Fresh.Reset(); }

    [Fact]
    public void LocalScoresAreSavedPerLevelAndReadHighestFirst()
    {
        // The scores are saved unsorted as 3, 9, 5 and read back as 9, 5, 3, so getLocalScores
        // orders them highest first; a level with nothing saved reads as an empty list.
        Util.localScores = new List<LocalScore> {
            new LocalScore { aliasName = "ann", score = 3 },
            new LocalScore { aliasName = "bob", score = 9 },
            new LocalScore { aliasName = "cy", score = 5 } };
        Util.saveLocalScores("easy");

        List<LocalScore> read = Util.getLocalScores("easy");
        Assert.Equal(new[] { "bob", "cy", "ann" }, read.ConvertAll(s => s.aliasName));
        Assert.Equal(new[] { 9, 5, 3 }, read.ConvertAll(s => s.score));
        Assert.Empty(Util.getLocalScores("hard"));
    }

    [Fact]
    public void ByteHelpersRoundTrip()
    {
        MultiplayerData data = Util.ByteArrayToObject(Util.ObjectToByteArray(new MultiplayerData { tag = "GameOver", message = "17" }));
        Assert.Equal("GameOver", data.tag);
        Assert.Equal("17", data.message);
        var scores = new List<MultiplayerScoreData> { new MultiplayerScoreData(), new MultiplayerScoreData() };
        Assert.Equal(2, Util.ByteArrayToList(Util.ListToByteArray(scores)).Count);
        Vector3 v = Util.byteToVector(Util.vectorToByte(new Vector3(1.5f, -2f, 3f)));
        Assert.Equal((1.5f, -2f, 3f), (v.x, v.y, v.z));
        Assert.Equal("hi there", Util.byteToString(Util.stringToByte("hi there")));
    }

    [Fact]
    public void ReceivedDataNamingAnotherTypeIsRefused()
    {
#pragma warning disable SYSLIB0011
        var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
#pragma warning restore SYSLIB0011
        var stream = new System.IO.MemoryStream();
        formatter.Serialize(stream, new Dictionary<string, int> { { "a", 1 } });
        Assert.Throws<SerializationException>(() => Util.ByteArrayToObject(stream.ToArray()));
    }

    [Fact]
    public void ScreenFactorsCompareWithNineBySixteen()
    {
        // At 1080 by 2340, a 9:16 width for that height is 2340 × 9 / 16 = 1316.25, so X is 1080 /
        // 1316.25 ≈ 0.8205. A 16:9 height for width 1080 is 1920, so Y is 2340 / 1920 = 1.21875.
        Screen.height = 2340;
        Assert.Equal(1080f / 1316.25f, Util.getFactorX(), 4);
        Assert.Equal(1.21875f, Util.getFactorY(), 4);
    }

    [Fact]
    public void StatsAreKeptPerLevelAndTheAverageCountsTheGameJustEnded()
    {
        Stat.loadStat("easy");
        Stat.averageScore = 4;
        Stat.totalGamesPlayed = 3;
        GameScene.scoreNum = 8;
        // (4 × 3 + 8) / (3 + 1) = 5, so the average counts the score just ended as one more game.
        Assert.Equal(5f, Stat.getAverageScore());

        Stat.highScore = 12;
        // Stats saved for easy do not carry over to medium, which loads zeros, and they load back
        // unchanged for easy.
        Stat.saveStat("easy");
        Stat.loadStat("medium");
        Assert.Equal((0, 0), (Stat.highScore, Stat.totalGamesPlayed));
        Stat.loadStat("easy");
        Assert.Equal((12, 3, 4f), (Stat.highScore, Stat.totalGamesPlayed, Stat.averageScore));
    }
}
