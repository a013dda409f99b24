// The example host. It does the engine's part for the game's scripts on the stand-in in stubs/: builds
// the objects that a scene would hold, steps frames, and delivers taps and typed text read from standard
// input. All game logic is in src/.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UTNotifications;

public static class Program
{
    /// <summary>
    /// Length of one stepped frame in seconds. "wait" divides by it and rounds, so "wait 0.5" steps
    /// 30 frames and "wait 0.1" steps 6, while "wait 0.005" (0.3 frames) rounds to 0 and steps
    /// none.
    /// </summary>
    public const float Frame = 1f / 60;

    /// <summary>dotnet run --project example -- [SCENE [OPPONENT]], then one command a line.</summary>
    public static void Main(string[] args)
    {
        // With no arguments the host loads "Game" as a single-player round. A second argument is
        // taken as the opponent's participant id.
        Start(args.Length > 0 ? args[0] : "Game", args.Length > 1 ? args[1] : null);
        string line;
        // Reads commands until standard input ends, when ReadLine gives null.
        while ((line = Console.ReadLine()) != null)
        {
            // A command that throws is printed, and the loop goes on to the next line instead of
            // ending the run. Examples are "wait" with a non-numeric argument, or a script error
            // raised inside a stepped frame.
            try { Run(line); }
            catch (Exception e) { Console.WriteLine(e); }
        }
    }

    /// <summary>An opponent's participant id makes the round a multiplayer one, as the main menu would.</summary>
    public static void Start(string scene, string opponent)
    {
        // Scenes must be registered before the load below, because LoadScene only accepts names
        // already added to the host.
        Scenes.Register();
        if (opponent != null)
        {
            // Both values are set before the scene is built, so the game's scripts already see a
            // multiplayer round when their Awake and Start run.
            Util.playerId = opponent;
            Util.isMultiplayer = true;
        }
        Run("load " + scene);
    }

    public static void Run(string line)
    {
        // Only the first space splits, so the rest keeps its spaces: "type Canvas/Email a b" gives
        // the command "type" and the rest "Canvas/Email a b". Trim turns a blank line into the
        // empty command, which does nothing.
        string[] words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "":
                break;
            case "wait":
                // Parsed with the invariant culture so a decimal point works under any locale. A
                // negative time yields a negative count, and the loop then steps nothing.
                int frames = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / Frame);
                for (int i = 0; i < frames; i++) EngineHost.Step(Frame);
                break;
            case "tap":
                Tap(rest);
                break;
            case "type":
                // The object path ends at the first space, so it may not contain one. All text
                // after it, spaces included, goes into the field, and a bare path clears it.
                string[] pathText = rest.Split(' ', 2);
                InputField field = GameObject.Find(pathText[0])?.GetComponent<InputField>();
                if (field == null)
                {
                    Console.WriteLine("no input field at " + pathText[0]);
                    break;
                }
                field.text = pathText.Length > 1 ? pathText[1] : "";
                // onEndEdit is invoked explicitly after the text is set, so listeners that act on
                // a finished edit receive the new value.
                field.onEndEdit.Invoke(field.text);
                break;
            case "pause":
            case "resume":
                // Every active object in the active scene, parents before children, gets
                // OnApplicationPause: true for "pause" and false for "resume". Inactive subtrees
                // are skipped.
                foreach (GameObject go in Active(SceneManager.GetActiveScene().GetRootGameObjects()))
                {
                    go.SendMessage("OnApplicationPause", words[0] == "pause");
                }
                break;
            case "load":
                // LoadScene only marks the scene as pending. Step(0) runs a frame that builds the
                // scene at its end and wakes the new objects without moving time. The Step(Frame)
                // after it calls their Start and first Update, so the next command finds the scene
                // running.
                SceneManager.LoadScene(rest);
                EngineHost.Step(0);
                EngineHost.Step(Frame);
                break;
            case "show":
                // With no argument, the whole active tree is listed from the roots. With a path,
                // Find returns the first active match or null; a null is dropped below, so nothing
                // is printed for a missing or hidden object.
                GameObject[] from = rest == "" ? SceneManager.GetActiveScene().GetRootGameObjects() : new[] { GameObject.Find(rest) };
                foreach (GameObject go in Active(from.Where(go => go != null))) Console.WriteLine(Describe(go));
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    /// <summary>A collider gets a press and a release, an enabled, interactable button its click, a toggle flips.</summary>
    private static void Tap(string path)
    {
        GameObject go = GameObject.Find(path);
        // The null-conditional calls leave all three null for an unknown path. That path then ends
        // in the "nothing ... takes a tap" message.
        Collider collider = go?.GetComponent<Collider>();
        Button button = go?.GetComponent<Button>();
        Toggle toggle = go?.GetComponent<Toggle>();
        // The checks run in this order, so an object with an enabled collider and also a button
        // gets only the mouse messages, never the click.
        if (collider != null && collider.enabled)
        {
            // Press and release are sent within the same frame, with no frame stepped between
            // them.
            go.SendMessage("OnMouseDown");
            go.SendMessage("OnMouseUp");
        }
        else if (button != null && button.enabled && button.interactable) button.onClick.Invoke();
        else if (toggle != null && toggle.interactable) toggle.isOn = !toggle.isOn;
        else Console.WriteLine("nothing at " + path + " takes a tap");
    }

    /// <summary>
    /// Walks the trees depth-first, yielding each object before its children. An object that is not
    /// active in the hierarchy is skipped together with its whole subtree.
    /// </summary>
    private static IEnumerable<GameObject> Active(IEnumerable<GameObject> roots)
    {
        foreach (GameObject go in roots.Where(go => go.activeInHierarchy))
        {
            yield return go;
            // Enumerating a Transform gives its children as a snapshot list, so the walk is not
            // disturbed if the hierarchy changes.
            foreach (GameObject child in Active(go.transform.Cast<Transform>().Select(t => t.gameObject))) yield return child;
        }
    }

    private static string Describe(GameObject go)
    {
        // The name is the full path from the root, in the form Find accepts. y is the world height
        // with two decimals, such as "QuestionRow1 y=-4.50".
        string line = SampleUtils.UniqueName(go.transform) + " y=" + go.transform.position.y.ToString("F2", CultureInfo.InvariantCulture);
        Text text = go.GetComponent<Text>();
        Image image = go.GetComponent<Image>();
        Button button = go.GetComponent<Button>();
        Toggle toggle = go.GetComponent<Toggle>();
        InputField field = go.GetComponent<InputField>();
        GUIText guiText = go.GetComponent<GUIText>();
        Renderer renderer = go.GetComponent<Renderer>();
        if (text != null) line += " text=\"" + text.text + "\" " + text.color;
        if (image != null) line += " image=" + (image.sprite == null ? "none" : image.sprite.name) + " " + image.color;
        if (button != null) line += " enabled=" + button.enabled + " interactable=" + button.interactable;
        if (toggle != null) line += " isOn=" + toggle.isOn;
        if (field != null) line += " input=\"" + field.text + "\"";
        if (guiText != null) line += " fontSize=" + guiText.fontSize;
        // The material colour is printed only while the renderer is enabled; otherwise the line
        // says "off".
        if (renderer != null) line += " renderer=" + (renderer.enabled ? renderer.material.color.ToString() : "off");
        return line;
    }
}

/// <summary>The scenes, built in code as the engine would load them. Index 0, the main menu, is not part of this project.</summary>
public static class Scenes
{
    public static void Register()
    {
        // The names are the ones the "load" command takes, and the indexes are what LoadScene(int)
        // looks up. Registering a name again replaces its entry.
        EngineHost.AddScene("Game", 1, () => BuildGame(false));
        EngineHost.AddScene("Classic", 2, () => BuildGame(true));
        EngineHost.AddScene("Sample", 3, BuildSample);
    }

    /// <summary>
    /// A new object starts as a root. SetParent keeps its local values, and the local y is set
    /// afterwards, so y is relative to the parent and x and z are always 0.
    /// </summary>
    private static GameObject Make(string name, GameObject parent = null, float y = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(0, y, 0);
        return go;
    }

    private static Text MakeText(string name, GameObject parent = null)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    /// <summary>
    /// Each button gets an Image first. With a null click no listener is added, and the caller
    /// wires its own.
    /// </summary>
    private static Button MakeButton(string name, GameObject parent, UnityAction click)
    {
        GameObject go = Make(name, parent);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        if (click != null) button.onClick.AddListener(click);
        return button;
    }

    /// <summary>"Game" answers with the UI buttons; "Classic" with the sprite buttons "Bg A1" and "Bg A2".</summary>
    private static void BuildGame(bool classic)
    {
        Make("Main Camera").AddComponent<Camera>();
        Sprite[] signs = { new Sprite("plus"), new Sprite("minus"), new Sprite("divide"), new Sprite("multiply") };
        // Ten rows, each given its number as type, stacked 1.4 apart from y=-4.5: row 1 sits at
        // -4.5 and row 10 at -4.5 + 1.4 × 9 = 8.1.
        for (int i = 1; i <= 10; i++)
        {
            GameObject row = Make("QuestionRow" + i, null, -4.5f + 1.4f * (i - 1));
            BlockUI block = row.AddComponent<BlockUI>();
            block.type = i;
            block.plusSP = signs[0];
            block.minusSP = signs[1];
            block.divideSP = signs[2];
            block.multiplySP = signs[3];
            GameObject horizontal = Make("Horizontal", row);
            MakeText("Q_txt", Make("Question", horizontal));
            for (int a = 1; a <= 2; a++)
            {
                Button answer = MakeButton("Answer_" + a, horizontal, null);
                MakeText("Ans_txt_" + a, answer.gameObject);
                // In "Classic" the UI answer buttons get no listener. Only a tap on a sprite
                // answers, going through its collider to ButtonAnswer's mouse messages. A full
                // path such as "QuestionRow3/Bg A1" picks the row.
                if (classic)
                {
                    GameObject sprite = Make("Bg A" + a, row);
                    sprite.AddComponent<BoxCollider>();
                    sprite.AddComponent<Renderer>();
                    sprite.AddComponent<ButtonAnswer>();
                }
                else answer.onClick.AddListener(answer.gameObject.AddComponent<ButtonAnswerUI>().onAnswerBtn);
            }
            Make("sign", row).AddComponent<Image>();
        }

        // BGPop has a collider, so a tap on it reaches ButtonPlay through OnMouseDown and
        // OnMouseUp rather than through a click.
        GameObject pop = Make("BGPop");
        pop.AddComponent<BoxCollider>();
        pop.AddComponent<Renderer>();
        pop.AddComponent<ButtonPlay>();
        Make("BGPopGameOverTitle", pop);
        Make("GameOverTxt", pop);

        GameScene game = Make("GameScene").AddComponent<GameScene>();
        game.scoreText = MakeText("ScoreTxt");
        game.bestText = MakeText("BestTxt");
        game.correctAnsClip = new AudioClip("correct");
        game.wrongAnsClip = new AudioClip("wrong");
        game.buttonUIClip = new AudioClip("click");
        game.bestScoreClip = new AudioClip("best score");
        game.messageList = new[] { "Great going!", "You are on fire!", "Math wizard!" };
        game.popupMsgObj = MakeText("PopupMsg").gameObject;
        game.userDialog = Make("UserDialog");
        game.inputField = Make("NameInput", game.userDialog).AddComponent<InputField>();
        game.inputField.onValueChanged.AddListener(game.onInputValue);
        // The Done button carries two listeners, the game's handler and the sound's onButtonPress,
        // so one tap reaches both.
        Button done = MakeButton("Done", game.userDialog, game.onDoneBtn);
        ButtonSound sound = done.gameObject.AddComponent<ButtonSound>();
        sound.clip = game.buttonUIClip;
        done.onClick.AddListener(sound.onButtonPress);
        MakeButton("DialogBg", game.userDialog, game.onDialogBgPress);
        game.achievementBanner = Make("AchievementBanner");
        game.achNameTxt = MakeText("AchNameTxt", game.achievementBanner);
        game.gameOverMultiScreen = Make("GameOverMulti");
        MakeText("MultiTitle", game.gameOverMultiScreen).text = "Waiting for your opponent";

        GameOver over = Make("GameOverPanel").AddComponent<GameOver>();
        GameObject panel = over.gameObject;
        game.gameOverScreen = panel;
        over.scoreTxt = MakeText("FinalScore", panel);
        over.wrongAnsTxt = MakeText("WrongAns", panel);
        over.questionTxt = MakeText("MissedSum", panel);
        over.ans_1_Txt = MakeText("Ans1", panel);
        over.ans_2_Txt = MakeText("Ans2", panel);
        over.easyChkBox = Make("EasyTick", panel);
        over.mediumChkBox = Make("MediumTick", panel);
        over.hardChkBox = Make("HardTick", panel);
        over.correctColor = new Color(0f, 1f, 0f);
        over.wrongColor = new Color(1f, 0f, 0f);
        // Each foreach iteration captures its own variable, so every button calls with its own
        // name. PlayAgain sends "onPlayAgain", Facebook sends "onFacebookBtn", and the Easy button
        // below passes "easy".
        foreach (string press in new[] { "PlayAgain", "MainMenu" }) MakeButton(press, panel, () => over.OnButtonPress("on" + press));
        foreach (string press in new[] { "Facebook", "Twitter" }) MakeButton(press, panel, () => over.OnButtonPress("on" + press + "Btn"));
        foreach (string level in new[] { "Easy", "Medium", "Hard" }) MakeButton(level, panel, () => over.onLevelBtn(level.ToLowerInvariant()));

        // These are deactivated inside the build, before any Awake runs. Their scripts therefore
        // stay unwoken and out of Find's reach until something activates them.
        foreach (GameObject hidden in new[] { game.popupMsgObj, game.userDialog, game.achievementBanner, game.gameOverMultiScreen,
            panel, over.easyChkBox, over.mediumChkBox, over.hardChkBox }) hidden.SetActive(false);

        Make("Keeper").AddComponent<DontDestroy>();
        GameObject title = Make("Title");
        // The font size is set before FontScale is added. FontScale's callbacks run only after the
        // build, so they find the size 40 already in place.
        title.AddComponent<GUIText>().fontSize = 40;
        title.AddComponent<FontScale>();
    }

    /// <summary>The notification sample's controls under one canvas.</summary>
    private static void BuildSample()
    {
        GameObject canvas = Make("Canvas");
        canvas.AddComponent<Canvas>();
        GameObject email = Make("Email", canvas);
        email.AddComponent<InputField>();
        Make("Incorrect", email);
        ValidatedInputField validated = email.AddComponent<ValidatedInputField>();
        validated.RequiredPattern = @"^[^@\s]+@[^@\s]+\.[^@\s]+$";
        email.AddComponent<RememberValueInputField>();

        // The lambda reads validated.text when the click happens, not when the button is built.
        Button send = MakeButton("Send", canvas, () => Debug.Log("[Sample] send to " + validated.text));
        MakeText("Text", send.gameObject).text = "Send";
        send.gameObject.AddComponent<ValidatedInputDependent>().ValidatedInputFields = new[] { validated };
        send.gameObject.AddComponent<ButtonHelper>();

        GameObject remember = Make("Remember", canvas);
        remember.AddComponent<Toggle>();
        remember.AddComponent<RememberValueToggle>();

        // Prefabs is deactivated after its children are built. The Popup template and its Item
        // therefore stay inactive and invisible to Find, and the More button only holds a
        // reference to the template.
        GameObject prefabs = Make("Prefabs");
        Popup popup = Make("Popup", prefabs).AddComponent<Popup>();
        popup.ItemPrefab = MakeButton("Item", prefabs, null).gameObject;
        MakeText("Text", popup.ItemPrefab);
        prefabs.SetActive(false);
        MakeButton("More", canvas, null).gameObject.AddComponent<MoreButton>().PopupPrefab = popup.gameObject;
        MoreButton.FindInstance().MenuItems = new[] {
            new MoreButton.PopupMenuItem("About", () => Debug.Log("[Sample] About")),
            new MoreButton.PopupMenuItem("Help", () => Debug.Log("[Sample] Help")) };

        Make("Status", canvas).AddComponent<WaitForInitialized>();
        // Find already works during the build, because the path matches on names and both Canvas
        // and Status are active.
        MakeText("Text", GameObject.Find("Canvas/Status")).text = "Notifications ready";
        MakeButton("Initialize", canvas, () => UTNotifications.Manager.Instance.Initialize());
    }
}
