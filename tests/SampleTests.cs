/*
 * Tests the notification sample scene by passing text commands to Program.Run and then checking
 * the resulting objects with GameObject.Find. Each test starts the "Sample" scene and acts on the
 * email field, toggles and buttons. It then asserts on interactability, label colors, logged
 * output and which objects exist.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UTNotifications;
using Xunit;

/// <summary>The notification sample's controls, driven through the example's "Sample" scene.</summary>
public class SampleTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so Fresh.Reset runs before each one, and a test
    /// that later reads Fresh.Output sees only its own output.
    /// </summary>
    public SampleTests() { Fresh.Reset(); }

    private static void Run(string command) { Program.Run(command); }
    /// <summary>
    /// Looked up again on every access, so it reflects the current scene after a reload.
    /// </summary>
    private static Button Send { get { return GameObject.Find("Canvas/Send").GetComponent<Button>(); } }
    private static Color SendColor { get { return GameObject.Find("Canvas/Send/Text").GetComponent<Text>().color; } }

    [Fact]
    public void AnInvalidAddressMarksTheFieldAndGreysTheDependentButton()
    {
        Program.Start("Sample", null);
        // Color the Send label is expected to return to once the address is valid.
        Color normal = new Color(0.196f, 0.196f, 0.196f);
        Run("type Canvas/Email not-an-address");
        // The field's marking and the button state are asserted only after this wait.
        Run("wait 0.05");
        Assert.NotNull(GameObject.Find("Canvas/Email/Incorrect"));
        Assert.False(Send.interactable);
        Assert.Equal(new ButtonHelper().DisabledColor, SendColor);

        Run("type Canvas/Email ann@example.org");
        Run("wait 0.05");
        Assert.Null(GameObject.Find("Canvas/Email/Incorrect"));
        Assert.True(Send.interactable);
        Assert.Equal(normal, SendColor);
    }

    [Fact]
    public void WithPushOffAndAllowWhenPushDisabledTheButtonIsLeftAlone()
    {
        // Loads the scene by hand instead of through Program.Start, so AllowWhenPushDisabled can
        // be set on the Send button before any input is typed.
        Scenes.Register();
        SceneManager.LoadScene("Sample");
        EngineHost.Step(0);
        GameObject.Find("Canvas/Send").GetComponent<ValidatedInputDependent>().AllowWhenPushDisabled = true;
        Run("type Canvas/Email not-an-address");
        Run("wait 0.05");
        Assert.True(Send.interactable);
    }

    [Fact]
    public void TypedTextAndTogglesComeBackWhenTheSceneLoadsAgain()
    {
        Program.Start("Sample", null);
        Run("type Canvas/Email ann@example.org");
        Run("tap Canvas/Remember");
        // Reloading must restore both the field text and the toggle's on state.
        Run("load Sample");
        Assert.Equal("ann@example.org", GameObject.Find("Canvas/Email").GetComponent<InputField>().text);
        Assert.True(GameObject.Find("Canvas/Remember").GetComponent<Toggle>().isOn);
        Assert.Equal("Canvas/Email", SampleUtils.UniqueName(GameObject.Find("Canvas/Email").transform));
    }

    [Fact]
    public void MoreOpensAPopupOfItsItemsAndASecondClickClosesIt()
    {
        Program.Start("Sample", null);
        Run("tap Canvas/More");
        GameObject popup = GameObject.Find("Canvas/Popup(Clone)");
        // Reads the label of each direct child of the popup, in order.
        Assert.Equal(new[] { "About", "Help" }, popup.transform.Cast<Transform>().Select(t => t.GetComponentInChildren<Text>().text));
        Run("tap Canvas/Popup(Clone)/Item(Clone)");
        Assert.Contains("[Sample] About", Fresh.Output.ToString());
        Run("tap Canvas/More");
        // A second tap on More removes the popup.
        Assert.Null(GameObject.Find("Canvas/Popup(Clone)"));
    }

    [Fact]
    public void StatusStaysHiddenUntilTheManagerIsInitialized()
    {
        Program.Start("Sample", null);
        Assert.Null(GameObject.Find("Canvas/Status"));
        Run("tap Canvas/Initialize");
        Assert.NotNull(GameObject.Find("Canvas/Status"));
    }
}
