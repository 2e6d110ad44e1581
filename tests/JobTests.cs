/*
 * Drives the level through Level.Frame with the same input words as the console host and checks
 * substrings of the status line it returns. The constructor also clears PlayerPrefs, which Load
 * keeps, so saved volumes do not carry from one test to the next. Run keeps only the last frame's
 * line and adds a space, so every check, even on the last field, can end with a space. Click turns
 * a world point into the pixel input that Camera.ScreenToWorldPoint maps back, using the camera's
 * current position.
 */
using UnityEngine;
using Xunit;

// Each test loads the level anew and runs it as the example does; one class, as the engine's state is shared.
public class JobTests
{
    public JobTests()
    {
        PlayerPrefs.DeleteAll();
        Level.Load();
    }

    static PlayerController P => Level.player;

    static string Run(params string[] lines)
    {
        string status = null;
        foreach (var line in lines) status = Level.Frame(line);
        return status + " ";
    }

    static string Frames(string line, int count) => Run(Enumerable.Repeat(line, count).ToArray());

    static string Click(float x, float y)
    {
        var c = Camera.main.transform.position;
        // With the camera at (0,0), Click(-1.5f, 0.5f) gives "click 798 594".
        return $"click {960 + (x - c.x) * 108} {540 + (y - c.y) * 108}";
    }

    [Fact]
    public void WalkingMovesAtSpeedFlipsAndPuffs()
    {
        // Speed 10 for three frames of 0.02 s gives 0.6 to the left.
        var s = Frames("left", 3);
        Assert.Contains("pos=(-0.6,0.5,0) vel=(-10,0) grounded=True flipX=True anim=IsMoving ", s);
        Assert.Contains(" played=Puffs ", s);
    }

    [Fact]
    public void JumpRisesFallsAndLandsButNotFromTheAir()
    {
        var s = Run("", "jump");
        Assert.Contains("vel=(0,10) grounded=False flipX=False anim=IsJumping ", s);
        Assert.Contains(" played=Player ", s);
        Assert.Contains(" played= ", Run("jump"));
        Assert.Contains(" anim=IsFalling ", Frames("", 12));
        s = Frames("", 13);
        Assert.Contains("pos=(0,0.5,0) vel=(0,0) grounded=True ", s);
        Assert.Contains(" played=Landing ", s);
    }

    [Fact]
    public void GroundCheckIgnoresTriggersAndTheOwnBody()
    {
        Run("");
        // Inside the house's 3x3 trigger centred at (-4,1.5), and 2 units above the ground's top.
        P.transform.position = new Vector3(-4, 2);
        Assert.Contains(" grounded=False ", Frames("", 3));
    }

    [Fact]
    public void StandingStillOpensTheEyeAndMovingClosesIt()
    {
        Assert.Contains(" anim=Standing eyeopen=True cursor=True ", Frames("", 30));
        Assert.Contains("pos=(0,0.5,0) vel=(10,0)", Run("right"));
        Assert.Contains(" eyeopen=False cursor=False ", Run("right"));
    }

    [Fact]
    public void OpenEyeDragsTheCrateAndTheDuckQuacks()
    {
        Frames("", 30);
        Assert.Contains(" selected=Crate ", Run(Click(-1.5f, 0.5f)));
        // 260 pixels left of centre is about 2.4 units left of the camera.
        Frames("move 700 540", 10);
        Assert.True(GameObject.Find("Crate").transform.position.x < -2);
        Assert.Contains(" selected= ", Run("release"));
        var s = Run(Click(2.5f, 0.25f));
        Assert.Contains(" selected=Duck ", s);
        Assert.Contains(" played=Duck ", s);
    }

    [Fact]
    public void ClicksOnNothingOrTheGroundSelectNothingAndDraggingStopsWalking()
    {
        Frames("", 30);
        // (0,3) is empty space, while (1,-0.5) lies inside the ground.
        Assert.Contains(" selected= ", Run(Click(0, 3)));
        Assert.Contains(" selected= ", Run(Click(1, -0.5f)));
        Run(Click(-1.5f, 0.5f));
        Assert.Contains(" eyeopen=True cursor=True selected=Crate ", Run("left"));
    }

    [Fact]
    public void CameraFollowsThePlayerAndLooksTowardTheMouse()
    {
        Frames("right", 20);
        Assert.InRange(Camera.main.transform.position.x, 2, 4);
        Frames("", 30);
        Frames("move 1900 540", 30);
        Assert.True(Camera.main.transform.position.x > P.transform.position.x + 1);
    }

    [Fact]
    public void InsideTheHouseShowsOnlyInsideAndPlayerAndMovablesChangeLayer()
    {
        // Ten frames left at speed 10 put the player at x=-2.
        Assert.Contains(" mask=576 ", Frames("left", 10));
        Assert.Contains(" mask=-1 ", Frames("right", 10));
        var crate = GameObject.Find("Crate");
        // First inside the house trigger, then well above it.
        crate.transform.position = new Vector3(-4, 1);
        Assert.Contains(" layer=9 ", Run(""));
        crate.transform.position = new Vector3(0, 3);
        Assert.Contains(" layer=7 ", Run(""));
    }

    [Fact]
    public void FallingIntoThePitRespawnsAtTheCheckpoint()
    {
        Frames("right", 34);
        Assert.Contains("pos=(0,0.5,0) ", Frames("", 30));
        // A crate dropped into the pit also goes back to the checkpoint.
        GameObject.Find("Crate").transform.position = new Vector3(9, -5);
        Assert.Contains(" crate=(0,0.5,0) ", Run(""));
    }

    [Fact]
    public void TutorialShowsOnceAndOnlyForThePlayer()
    {
        // A crate on the tutorial trigger must not show the tutorial.
        GameObject.Find("Crate").transform.position = new Vector3(4, 1);
        Assert.Contains(" shown=Sign ", Run(""));
        Assert.Contains(" shown=Tutorial,Sign ", Frames("right", 16));
        // The trigger object is gone once the tutorial has been shown.
        Assert.Null(GameObject.Find("Tutorial Trigger"));
    }

    [Fact]
    public void EscapePausesAndResumesButNotWhileTheSettingsAreOpen()
    {
        Assert.Contains(" timeScale=0 shown=Pause Menu UI,Sign ", Run("esc"));
        Assert.Contains(" timeScale=1 shown=Sign ", Run("esc"));
        // The first esc pauses again, and Resume is the word sent while paused.
        Assert.Contains(" timeScale=1 ", Run("esc", "Resume"));
        Run("OpenSettings");
        // With settings open, escape leaves the game paused.
        Assert.Contains(" timeScale=0 ", Run("esc"));
    }

    [Fact]
    public void MainMenuStartsTheLevelAnewOpensAndClosesOptionsAndQuits()
    {
        Frames("right", 3);
        Assert.Contains(" timeScale=1 shown=Main Menu,Sign ", Run("esc", "OpenMainMenu"));
        Assert.Contains(" shown=Main Menu,Settings,Sign ", Run("OpenOptions"));
        Assert.Contains(" shown=Main Menu,Sign ", Run("CloseOptions"));
        // StartGame reloads only after its own frame, so the empty frame shows the new level's
        // start position.
        Assert.Contains("pos=(0,0.5,0) ", Run("StartGame", ""));
        var quit = false;
        // Application.Quit raises quitting, which this handler records.
        Application.quitting += () => quit = true;
        Run("QuitGame");
        Assert.True(quit);
    }

    [Fact]
    public void SettingsShowTheMixerApplyGraphicsAndSetVolumes()
    {
        Level.mixer.SetFloat("Music_vol", -30);
        Assert.Contains(" labels=80,50,80 ", Run("OpenOptions"));
        Assert.Contains(" fullScreen=False vSyncCount=0 ", Run("fullscreen", "vsync", "ApplyGraphics"));
        Assert.Contains(" fullScreen=True vSyncCount=1 ", Run("fullscreen", "vsync", "ApplyGraphics"));
        Assert.Contains(" volumes=0,-30,-20 labels=80,50,60 ", Run("sfx -20"));
        // The SFX volume is also saved to PlayerPrefs.
        Assert.Equal(-20, PlayerPrefs.GetFloat("SFX_vol"));
    }

    [Fact]
    public void TheLevelStartsWithOnlyTheSavedVolumes()
    {
        // The saved master volume outlives the reload, while the music value is set on the new
        // mixer afterwards.
        Run("master -20", "StartGame");
        Level.mixer.SetFloat("Music_vol", -7);
        Assert.Contains(" volumes=-20,-7,0 ", Run(""));
    }

    [Fact]
    public void PlaySoundPlaysTheDucksSound() => Assert.Contains(" played=Duck ", Run("", "playSound"));

    [Fact]
    public void TalkLogsTheMessageAndInteractionHidesTheSign()
    {
        // Debug.Log writes to the console, so redirecting the console captures the message.
        var log = new StringWriter();
        Console.SetOut(log);
        Run("talk");
        Assert.Contains("Stand still", log.ToString());
        Assert.Contains(" shown= ", Run("doInteraction"));
    }
}
