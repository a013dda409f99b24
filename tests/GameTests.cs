/*
 * Plays the game from start to finish: every test begins from the first-run state that Fresh.Reset
 * restores in the constructor. It then starts a scene with Program.Start and drives it with text
 * commands such as tap, wait, pause, resume and load, sent to Program.Run. It checks the statics
 * of GameScene and Util, the saved PlayerPrefs, the objects in the scene and the lines printed to
 * Fresh.Output. Helpers find rows and labels by their paths in the scene. Answer picks the slot
 * from the row's own getAnswer, so a test can tap a right or wrong answer without working out the
 * sum.
 */
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The game's jobs, driven through the example's scenes and commands.</summary>
public class GameTests
{
    public GameTests() { Fresh.Reset(); }

    private static void Run(string command) { Program.Run(command); }
    /// <summary>
    /// Holds all text written since Fresh.Reset, so a count taken from it is a running total over
    /// every step of the test so far, not just the last command.
    /// </summary>
    private static string Log { get { return Fresh.Output.ToString(); } }
    /// <summary>
    /// Finds a row by its scene name; the tests use rows 1 to 10, and each row's BlockUI sets its
    /// sum through setQuestion and names the right slot through getAnswer.
    /// </summary>
    private static BlockUI Row(int i) { return GameObject.Find("QuestionRow" + i).GetComponent<BlockUI>(); }
    private static Text Text(string path) { return GameObject.Find(path).GetComponent<Text>(); }
    private static float Y(string path) { return GameObject.Find(path).transform.position.y; }

    /// <summary>
    /// Starts a round as a player would: it loads the scene, against the named opponent when one is
    /// given. It lets one short step run, taps the BGPop overlay that starts play, and lets one
    /// more step run before the test's own taps.
    /// </summary>
    private static void Begin(string scene = "Game", string opponent = null)
    {
        Program.Start(scene, opponent);
        Run("wait 0.05");
        Run("tap BGPop");
        Run("wait 0.05");
    }

    /// <summary>
    /// Each row has two answer slots, 1 and 2, and getAnswer names the right one, so 3 minus it is
    /// the other: with the right answer in slot 2, a wrong tap goes to slot 1.
    /// </summary>
    private static int Slot(int row, bool right) { return right ? Row(row).getAnswer() : 3 - Row(row).getAnswer(); }
    private static void Answer(int row, bool right) { Run("tap QuestionRow" + row + "/Horizontal/Answer_" + Slot(row, right)); }

    /// <summary>
    /// Scores one point on row 4, taps the wrong answer on row 5, then waits 0.6 seconds, which is
    /// past the moment the game over panel appears (it is absent 0.4 seconds after a wrong tap and
    /// present by 0.6).
    /// </summary>
    private static void LoseAfterOnePoint()
    {
        Answer(4, true);
        Answer(5, false);
        Run("wait 0.6");
    }

    [Fact]
    public void ARoundStartsAtTheSavedLevel()
    {
        PlayerPrefs.SetInt("level", 2);
        PlayerPrefs.SetInt("best_hard", 7);
        Program.Start("Game", null);
        Run("wait 0.05");
        // Comparing value tuples checks all three at once: a saved level of 2 starts as hard at
        // speed 1.8, and the best label shows best_hard as a bare number.
        Assert.Equal((1.8f, GameScene.LEVEL.hard, "7"), (GameScene.speed, GameScene.instance.level, Text("BestTxt").text));
        // Until BGPop is tapped the rows do not move, so this row's height half a second later is
        // unchanged.
        float y = Y("QuestionRow5");
        Run("wait 0.5");
        Assert.Equal(y, Y("QuestionRow5"));

        Run("tap BGPop");
        Run("wait 0.5");
        Assert.True(GameScene.gameStart);
        Assert.False(GameObject.Find("BGPop").GetComponent<Renderer>().enabled);
        // At speed 1.8, half a second moves the row 1.8 × 0.5 = 0.9 down; the comparison is to one
        // decimal place, so small timing differences still pass.
        Assert.Equal(y - 0.9f, Y("QuestionRow5"), 1);
        // Rows 4 to 10 start enabled with a sum; rows 1 to 3 stay disabled and show the
        // placeholder "-".
        for (int i = 1; i <= 10; i++)
        {
            Assert.Equal(i >= 4, Row(i).getEnabled());
            Assert.Equal(i >= 4, Text("QuestionRow" + i + "/Horizontal/Question/Q_txt").text != "-");
        }
    }

    [Fact]
    public void EverySumHasOneRightAnswerInTheNamedSlotAndOneWrongNearIt()
    {
        Begin();
        BlockUI row = Row(4);
        var seen = new System.Collections.Generic.HashSet<string>();
        // 400 draws make it all but certain that each of the four operators turns up, which the
        // final count checks; each draw reads the sum as "a op b" split on spaces.
        for (int i = 0; i < 400; i++)
        {
            row.setQuestion();
            string[] sum = Text("QuestionRow4/Horizontal/Question/Q_txt").text.Split(' ');
            int a = int.Parse(sum[0]), b = int.Parse(sum[2]);
            int right = int.Parse(Text("QuestionRow4/Horizontal/Answer_" + row.getAnswer() + "/Ans_txt_" + row.getAnswer()).text);
            int wrong = int.Parse(Text("QuestionRow4/Horizontal/Answer_" + (3 - row.getAnswer()) + "/Ans_txt_" + (3 - row.getAnswer())).text);
            // Any operator other than +, - and x is taken as division, which the next line
            // requires to come out exact, for example 12 ÷ 4 but never 13 ÷ 4.
            int expected = sum[1] == "+" ? a + b : sum[1] == "-" ? a - b : sum[1] == "x" ? a * b : a / b;
            Assert.True(sum[1] != "÷" || a % b == 0);
            Assert.Equal(expected, right);
            // The wrong answer lies 1 to 3 away from the right one and is never equal to it.
            Assert.InRange(System.Math.Abs(wrong - right), 1, 3);
            string sprite = GameObject.Find("QuestionRow4/sign").GetComponent<Image>().sprite.name;
            // Matches the sign sprite's name to the operator by position in two parallel arrays:
            // the sprite "multiply" is at index 2, which gives "x".
            Assert.Equal(sum[1], new[] { "+", "-", "x", "÷" }[new[] { "plus", "minus", "multiply", "divide" }.ToList().IndexOf(sprite)]);
            seen.Add(sum[1]);
        }
        Assert.Equal(4, seen.Count);
    }

    [Fact]
    public void ARowPastTheBottomGoesAboveItsPredecessorWithAFreshSum()
    {
        Begin();
        Run("wait 2.6");
        // After 2.6 seconds row 1 sits 1.4 above row 10, with a new sum and enabled, and gameOver
        // is still false.
        Assert.Equal(Y("QuestionRow10") + 1.4f, Y("QuestionRow1"), 1);
        Assert.NotEqual("-", Text("QuestionRow1/Horizontal/Question/Q_txt").text);
        Assert.True(Row(1).getEnabled());
        Assert.False(GameScene.gameOver);
    }

    [Fact]
    public void ARightTapScoresOnceAndAWrongTapEndsTheRound()
    {
        Begin();
        // Tapping the same right answer twice scores only once, and the tapped slot turns green.
        Answer(4, true);
        Answer(4, true);
        Assert.Equal((1, "1"), (GameScene.scoreNum, Text("ScoreTxt").text));
        Assert.Equal(new Color(0f, 1f, 0f), GameObject.Find("QuestionRow4/Horizontal/Answer_" + Row(4).getAnswer()).GetComponent<Image>().color);
        Answer(5, true);
        // In a fresh save, two right answers each pass the best score, yet only one best-score
        // sound line is logged.
        Assert.Equal(1, Log.Split('\n').Count(l => l.Contains("[sound] best score")));
        Assert.Contains("[sound] correct", Log);

        string sum = Text("QuestionRow6/Horizontal/Question/Q_txt").text;
        // The wrong tap ends the round, turns the tapped slot red, and records the missed sum in
        // Util.eqQuestion and the right slot in Util.ansBlockNum.
        Answer(6, false);
        Assert.True(GameScene.gameOver);
        Assert.Contains("[sound] wrong", Log);
        Assert.Equal(new Color(1f, 0f, 0f), GameObject.Find("QuestionRow6/Horizontal/Answer_" + Slot(6, false)).GetComponent<Image>().color);
        Assert.Equal((sum, Row(6).getAnswer()), (Util.eqQuestion, Util.ansBlockNum));
    }

    [Fact]
    public void ARowMissedPastTheBottomEndsTheRound()
    {
        PlayerPrefs.SetInt("level", 2);
        Begin();
        // With no taps at hard speed, the round is still on after 3 seconds and over by 3.3.
        Run("wait 3");
        Assert.False(GameScene.gameOver);
        Run("wait 0.3");
        Assert.True(GameScene.gameOver);
    }

    [Fact]
    public void ClassicSpriteButtonsCountAPressAndReleaseOnTheSameButton()
    {
        Begin("Classic");
        // In the Classic scene the answers are sprite objects named "Bg A1" and "Bg A2", and a
        // right tap turns the object's material green.
        Run("tap QuestionRow4/Bg A" + Slot(4, true));
        Assert.Equal(1, GameScene.scoreNum);
        Assert.Equal(new Color(0f, 1f, 0f), GameObject.Find("QuestionRow4/Bg A" + Slot(4, true)).GetComponent<Renderer>().material.color);

        // A release sent on its own, with no press on that button first, neither scores nor
        // disables the row.
        GameObject.Find("QuestionRow5/Bg A" + Slot(5, true)).SendMessage("OnMouseUp");
        Assert.Equal(1, GameScene.scoreNum);
        Assert.True(Row(5).getEnabled());
        Run("tap QuestionRow5/Bg A" + Slot(5, false));
        Assert.True(GameScene.gameOver);
    }

    [Fact]
    public void AClassicRowAnsweredOnOnePassIsMissedOnItsNext()
    {
        PlayerPrefs.SetInt("level", 2);
        Begin("Classic");
        // The right answer on "Bg A1", whose miss check runs first.
        while (Row(4).getAnswer() != 1) Row(4).setQuestion();
        // Rows 4 to 10 are answered right on this pass (7 points); after 2.5 seconds rows 1 to 3
        // hold sums and are answered too, for 10 points.
        for (int i = 4; i <= 10; i++) Run("tap QuestionRow" + i + "/Bg A" + Slot(i, true));
        Run("wait 2.5");
        for (int i = 1; i <= 3; i++) Run("tap QuestionRow" + i + "/Bg A" + Slot(i, true));
        Run("wait 1");
        while (!GameScene.gameOver && Y("QuestionRow4") >= -5.9f) Run("wait 0.0167");
        Run("wait 0.0167");
        // The score stays at 10 and the round ends with row 4 below -5.9, so its answer from the
        // earlier pass does not count again.
        Assert.Equal((10, true, true), (GameScene.scoreNum, GameScene.gameOver, Y("QuestionRow4") < -5.9f));
    }

    [Fact]
    public void EveryTwentyPointsAMessageShowsForTwoSeconds()
    {
        Begin();
        // Setting the score to 19 makes the next right answer the 20th point, which brings up a
        // popup whose text comes from messageList; two seconds later the popup can no longer be
        // found.
        GameScene.scoreNum = 19;
        Answer(4, true);
        Run("wait 0.05");
        Assert.Contains(Text("PopupMsg").text, GameScene.instance.messageList);
        Run("wait 2");
        Assert.Null(GameObject.Find("PopupMsg"));
    }

    [Fact]
    public void GameOverShowsThePanelAndSavesTheScoreBestAndStats()
    {
        Begin();
        Answer(4, true);
        string sum = Text("QuestionRow5/Horizontal/Question/Q_txt").text;
        int right = Row(5).getAnswer();
        Answer(5, false);
        Run("wait 0.4");
        // The panel is still absent 0.4 seconds after the wrong tap and is present by 0.6.
        Assert.Null(GameObject.Find("GameOverPanel"));
        Run("wait 0.2");

        // MissedSum repeats the missed sum followed by " = "; the right slot's answer shows green
        // and the other red, and WrongAns repeats the wrong value.
        Assert.Equal(("1", sum + " = "), (Text("GameOverPanel/FinalScore").text, Text("GameOverPanel/MissedSum").text));
        Assert.Equal(new Color(0f, 1f, 0f), Text("GameOverPanel/Ans" + right).color);
        Assert.Equal(new Color(1f, 0f, 0f), Text("GameOverPanel/Ans" + (3 - right)).color);
        Assert.Equal(Text("GameOverPanel/Ans" + (3 - right)).text, Text("GameOverPanel/WrongAns").text);
        // With no saved level the round counts as easy, so EasyTick shows and HardTick does not.
        Assert.NotNull(GameObject.Find("GameOverPanel/EasyTick"));
        Assert.Null(GameObject.Find("GameOverPanel/HardTick"));

        // Done alone leaves the dialog open, though it plays the click sound. Tapping the dialog
        // background closes it and saves the score under "Unknown", and Single also checks that
        // exactly one score was saved.
        Run("tap UserDialog/Done");
        Assert.NotNull(GameObject.Find("UserDialog"));
        Assert.Contains("[sound] click", Log);
        Run("tap UserDialog/DialogBg");
        Assert.Null(GameObject.Find("UserDialog"));
        LocalScore saved = Util.getLocalScores("easy").Single();
        Assert.Equal(("Unknown", 1), (saved.aliasName, saved.score));

        // After the round the best label reads "Best: 1", unlike the bare number shown at the
        // start of a round.
        Assert.Equal((1, "Best: 1"), (PlayerPrefs.GetInt("best_easy"), Text("BestTxt").text));
        Assert.Contains("submitScore " + Constants.easy_leaderBoard + " 1", Log);
        // After one game of 1 point: one game played, a last score of 1 and an average of 1.
        Assert.Equal((1, 1, 1f), (PlayerPrefs.GetInt("totalGamesPlayed_easy"), PlayerPrefs.GetInt("lastScore_easy"), PlayerPrefs.GetFloat("averageScore_easy")));

        // Tapping BGPop after game over does not start a new round.
        Run("tap BGPop");
        Assert.False(GameScene.gameStart);
    }

    [Fact]
    public void AnAchievementUnlocksOnceWithItsBanner()
    {
        Begin();
        GameScene.scoreNum = 49;
        Answer(4, true);
        Assert.Equal("Beginner (Easy)", Text("AchievementBanner/AchNameTxt").text);
        Assert.Contains("unlockAchievement " + Constants.beginner_easy_ach_id, Log);
        // The banner is gone after 3.1 seconds, and calling unlockAchievements again with a score
        // of 50 shows no second banner.
        Run("wait 3.1");
        Assert.Null(GameObject.Find("AchievementBanner"));
        Util.unlockAchievements(50, 0, false, "easy");
        Assert.Null(GameObject.Find("AchievementBanner"));
    }

    [Fact]
    public void TheFirstGameOverShowsASurveyOrAnAdThenEveryThirdAnAd()
    {
        PollfishEventListener.surveyReceived = true;
        Tapdaq.AdManager.interstitialReady = true;
        // Each game is lost on its first tap. Log is a running total over all the games, so the
        // interstitial count stays 0 after games 1 to 3 and becomes 1 after game 4, while the
        // survey is shown only once.
        for (int game = 1; game <= 4; game++)
        {
            Begin();
            Answer(4, false);
            Run("wait 0.6");
            Assert.Equal(game == 4 ? 1 : 0, Log.Split('\n').Count(l => l.Contains("[Ads] interstitial")));
        }
        Assert.Equal(1, Log.Split('\n').Count(l => l.Contains("[Pollfish] survey shown")));

        // With the survey flags cleared and only a video ad ready, the fifth game's game over logs
        // a video ad.
        Util.isSurveyDisplayed = false;
        PollfishEventListener.surveyReceived = false;
        Tapdaq.AdManager.videoReady = true;
        Begin();
        Answer(4, false);
        Run("wait 0.6");
        Assert.Contains("[Ads] video", Log);
    }

    [Fact]
    public void GameOverButtonsShareSetTheLevelAndPlayAgain()
    {
        Begin();
        LoseAfterOnePoint();
        // Each share button is followed by 0.35 seconds of waiting before the log is checked; the
        // shared text carries the score and Constants.url.
        Run("tap GameOverPanel/Facebook");
        Run("wait 0.35");
        Assert.Contains("[Facebook] share dialog: Just achieved a new high score of 1", Log);
        Assert.Contains(Constants.url, Log);
        // TwitterAndroid.loggedIn is false after the reset, so the first Twitter tap only opens
        // the login dialog and the second posts the status.
        Run("tap GameOverPanel/Twitter");
        Run("wait 0.35");
        Assert.Contains("[Twitter] login dialog", Log);
        Assert.DoesNotContain("[Twitter] status", Log);
        Run("tap GameOverPanel/Twitter");
        Run("wait 0.35");
        Assert.Contains("[Twitter] status: Just achieved a new high score of 1", Log);
        // MainMenu is checked only by the load failure message it logs.
        Run("tap GameOverPanel/MainMenu");
        Run("wait 0.35");
        Assert.Contains("couldn't be loaded", Log);

        // Hard saves level 2 at once and moves the tick from Easy to Hard.
        Run("tap GameOverPanel/Hard");
        Assert.Equal(2, PlayerPrefs.GetInt("level"));
        Assert.NotNull(GameObject.Find("GameOverPanel/HardTick"));
        Assert.Null(GameObject.Find("GameOverPanel/EasyTick"));
        // Play Again keeps gameOver true for at least 0.2 seconds and logs the replay by 0.4; by
        // 0.45 a new round is running at the hard speed of 1.8.
        Run("tap GameOverPanel/PlayAgain");
        Run("wait 0.2");
        Assert.True(GameScene.gameOver);
        Run("wait 0.2");
        Assert.Contains("[Analytics] replay", Log);
        Run("wait 0.05");
        Assert.Equal((false, 1.8f), (GameScene.gameOver, GameScene.speed));
    }

    [Fact]
    public void AMultiplayerRoundTellsTheOpponentAndKeepsNoLocalScore()
    {
        GPGMultiplayer.dropUnreliable = true;
        Begin("Game", "opponent-7");
        // The indexes 0 and 1 assume that Start and GameOver are the first two messages recorded
        // while dropUnreliable is on; each is decoded with Util.ByteArrayToObject.
        Assert.Equal("opponent-7", GPGMultiplayer.sentMessages[0].Key);
        Assert.Equal("Start", Util.ByteArrayToObject(GPGMultiplayer.sentMessages[0].Value).tag);
        Assert.True(Util.sentMultiPlayerStart);

        LoseAfterOnePoint();
        MultiplayerData over = Util.ByteArrayToObject(GPGMultiplayer.sentMessages[1].Value);
        // The GameOver message carries the score as text.
        Assert.Equal(("GameOver", "1"), (over.tag, over.message));
        Assert.NotNull(GameObject.Find("GameOverMulti"));
        Assert.Null(GameObject.Find("GameOverPanel"));
        // After a multiplayer round the multiplayer flag is cleared and only the multiplayer game
        // count goes up: no local score, best score, leaderboard submission or ad follows.
        Assert.False(Util.isMultiplayer);
        Assert.Equal((1, 0, 0), (PlayerPrefs.GetInt("totalMultiGamesPlayed_easy"), PlayerPrefs.GetInt("LocalScoreCount_easy"), PlayerPrefs.GetInt("best_easy")));
        Assert.DoesNotContain("submitScore", Log);
        Assert.DoesNotContain("[Ads]", Log);
    }

    [Fact]
    public void ResumingSignsInAgain()
    {
        Begin();
        // Signed-in state is false after pause and true again after resume.
        Run("pause");
        Assert.False(PlayGameServices.isSignedIn());
        Run("resume");
        Assert.True(PlayGameServices.isSignedIn());
    }

    [Fact]
    public void OneKeptObjectSurvivesAReloadAndFontsScaleToTheScreen()
    {
        Screen.height = 960;
        Begin();
        // At 960, half the height of 1920 that the reset sets, the title font size is 20.
        Assert.Equal(20, GameObject.Find("Title").GetComponent<GUIText>().fontSize);
        Run("load Game");
        Run("wait 0.05");
        // After Game is reloaded, exactly one root object named Keeper exists, and it is the one
        // held in DontDestroy.obj.
        Assert.Single(SceneManager.GetActiveScene().GetRootGameObjects(), go => go.name == "Keeper");
        Assert.Same(DontDestroy.obj, GameObject.Find("Keeper"));
    }
}
