/*
 * Covers the main menu, control rebinding, audio set-up and the in-level hints and tutorial pages.
 * Scenes are started through Scenes.Start, and buttons are clicked by name with Engine.Click. The
 * Controls helper reaches the rebinding screen by opening Options and then Controls on a fresh
 * menu. Bindings and the invert flag live on the Storage object's StorageScript; the tests read it
 * directly and compare it with the button labels.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MenuTests
{
    /// <summary>
    /// Reads the caption from the button's child named Text, which shows the current binding or YES
    /// or NO.
    /// </summary>
    static string Label(string button) { return GameObject.Find(button).transform.Find("Text").GetComponent<Text>().text; }

    static void Controls()
    {
        Scenes.Start("0.MainMenu");
        Frames(1);
        Engine.Click("Options");
        Engine.Click("Controls");
    }

    [Fact]
    public void TheMainMenuStartsOpensOptionsAndAsksBeforeQuitting()
    {
        Scenes.Start("0.MainMenu");
        Frames(1);
        Canvas quit = Get<Canvas>("QuitMenu"), options = Get<Canvas>("OptionsMenu");
        Assert.False(quit.enabled || options.enabled);
        Assert.True(Engine.Click("Exit"));
        Assert.True(quit.enabled);
        // While the quit prompt is open, Start and Exit are disabled, so a click on Start reports
        // false.
        Assert.False(Get<Button>("Start").enabled || Get<Button>("Exit").enabled);
        Assert.False(Engine.Click("Start"));
        Engine.Click("No");
        Assert.False(quit.enabled);
        Assert.True(Get<Button>("Start").enabled && Get<Button>("Exit").enabled);
        Engine.Click("Options");
        Assert.True(options.enabled);
        Assert.Null(GameObject.Find("ControlsPanel"));
        // Start passes through the loading screen for one frame before the level becomes the
        // active scene.
        Engine.Click("Start");
        Frames(1);
        Assert.Equal("0.LoadingScreen", Engine.ActiveScene);
        Frames(1);
        Assert.Equal(Scenes.Level, Engine.ActiveScene);
        Scenes.Start("0.MainMenu");
        Frames(1);
        Engine.Click("Exit");
        Engine.Click("Yes");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void AKeyReboundInTheMenuDrivesTheLevel()
    {
        Controls();
        // Clicking a binding button waits for the next key, so UpArrow becomes forward. In the
        // level, 15 frames of UpArrow walk 1 unit, and W then moves nothing, leaving z at 1.
        Engine.Click("KB_Forward");
        Press(KeyCode.UpArrow);
        Assert.Equal("UpArrow", Label("KB_Forward"));
        Engine.Click("Start");
        Frames(2);
        Frames(15, KeyCode.UpArrow);
        Assert.Equal(1f, Player.transform.position.z, 2);
        Frames(15, KeyCode.W);
        Assert.Equal(1f, Player.transform.position.z, 2);
    }

    [Fact]
    public void ABoundKeyIsRefusedAMouseButtonBindsInvertTogglesAndResetRestoresTheDefaults()
    {
        Controls();
        StorageScript storage = Get<StorageScript>("Storage");
        Engine.Click("KB_Left");
        // W is already bound elsewhere, so it is refused and Left keeps A. Interact is rebound to
        // E first, which frees Mouse0 for Left.
        Press(KeyCode.W);
        Assert.Equal(KeyCode.A, storage.keyBindings["KB_Left"]);
        Assert.Equal("A", Label("KB_Left"));
        Engine.Click("KB_Interact");
        Press(KeyCode.E);
        Engine.Click("KB_Left");
        Press(KeyCode.Mouse0);
        Assert.Equal(KeyCode.Mouse0, storage.keyBindings["KB_Left"]);
        Engine.Click("InvertYAxis");
        Assert.True(storage.invertY);
        Assert.Equal("YES", Label("InvertYAxis"));
        // Reset restores every binding and the invert flag and rewrites the labels. E is then free
        // again, so Backward can take it.
        Engine.Click("ResetControls");
        Assert.Equal(KeyCode.A, storage.keyBindings["KB_Left"]);
        Assert.Equal(KeyCode.Mouse0, storage.keyBindings["KB_Interact"]);
        Assert.False(storage.invertY);
        Assert.Equal("NO", Label("InvertYAxis"));
        Assert.Equal("A", Label("KB_Left"));
        Engine.Click("KB_Backward");
        Press(KeyCode.E);
        Assert.Equal(KeyCode.E, storage.keyBindings["KB_Backward"]);
    }

    [Fact]
    public void AudioMakesStorageFromItsResourceAndPlaysTheLevelsSounds()
    {
        Scenes.Start("0.MainMenu");
        // Storage is absent when the scene starts and appears after the first frame; the same
        // object survives loading the level.
        Assert.Null(GameObject.Find("Storage"));
        Frames(1);
        GameObject storage = GameObject.Find("Storage");
        Assert.NotNull(storage.GetComponent<StorageScript>());
        Engine.Click("Start");
        Frames(3);
        Assert.Same(storage, GameObject.Find("Storage"));
        Assert.True(Playing("BackgroundTrack"));
        AudioController audio = Get<AudioController>("Audio");
        audio.Play("yellowThrow");
        Assert.True(Playing("YellowThrowAudio"));
        audio.Play("walk");
        audio.GetComponent<Animator>().SetBool("Walk", true);
        // Stop halts the walk sound and also clears the Walk flag on the Audio object's animator.
        audio.Stop();
        Assert.False(Playing("WalkAudio") || audio.GetComponent<Animator>().GetBool("Walk"));
    }

    [Fact]
    public void HintsCycleTheLevelNameShowsTutorialPagesWrapAndCanvasesAreActivated()
    {
        Level();
        Frames(1);
        Assert.Equal(Scenes.Level, Get<Text>("LevelName").text);
        string first = Get<Text>("Hint").text;
        // Each H shows the next hint. The text differs after one press and matches again after
        // three, so the hints cycle with length three.
        Press(KeyCode.H);
        Assert.NotEqual(first, Get<Text>("Hint").text);
        Press(KeyCode.H);
        Press(KeyCode.H);
        Assert.Equal(first, Get<Text>("Hint").text);
        Scenes.Start("0.MainMenu");
        // CANVASES is made inactive and handed to a FukkenCanvases on another object; one frame
        // later it is active.
        GameObject canvases = Scenes.Make("CANVASES", Vector3.zero);
        canvases.SetActive(false);
        Scenes.Make("Keeper", Vector3.zero).AddComponent<FukkenCanvases>().Canvases = canvases;
        Frames(1);
        Assert.True(canvases.activeSelf);
        // NextPage shows Tutorial0, and PreviousPage from there shows Tutorial13, so stepping back
        // from the first page wraps to the last.
        Engine.Click("NextPage");
        Frames(1);
        Assert.Equal("Tutorial0", Get<Image>("HowToPlay").sprite.name);
        Engine.Click("PreviousPage");
        Frames(1);
        Assert.Equal("Tutorial13", Get<Image>("HowToPlay").sprite.name);
    }
}
