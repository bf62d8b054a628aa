/*
 * Plays the game through the stub engine under xUnit: each test loads the scene with
 * Example.LoadScene, then steps frames, holds keys and clicks buttons through the helpers below,
 * and checks the shown panels, positions, sprites, sounds and saved progress. Engine.Try writes
 * script exceptions to Console.Error, which the constructor points at a writer that Frames checks
 * after every frame. The scene roots, held keys, registered prefabs and PlayerPrefs.path are
 * static and shared, so tests must run one at a time, as the assembly attribute sets.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// each test on a freshly loaded scene and its own PlayerPrefs file; an error in a script fails it
public class GameTests
{
    readonly StringWriter errors = new StringWriter();

    public GameTests()
    {
        // GetTempFileName creates an empty file, which PlayerPrefs reads as no keys, so GetInt
        // gives 0 until something is saved.
        PlayerPrefs.path = Path.GetTempFileName();
        Console.SetError(errors);
    }

    void Start(int progress = 0)
    {
        if (progress > 0) PlayerPrefs.SetInt("progress", progress);
        Example.LoadScene();
        // The one frame lets every script run Start before the test looks.
        Frames(1);
    }

    void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
            Assert.Equal("", errors.ToString());
        }
    }

    /// <summary>
    /// Input.Hold's false for an unknown name is ignored, so a misspelt key just lets the frames
    /// run; the key counts as gone down only in the first frame.
    /// </summary>
    void Hold(string key, int frames)
    {
        Input.Hold(key);
        Frames(frames);
        Input.Release(key);
    }

    void Click(string name)
    {
        // First throws when no shown button has the name, and a click on a non-interactable button
        // runs nothing, so the next frame sees an unchanged menu.
        Engine.Active().Select(g => g.GetComponent<Button>()).First(b => b != null && b.name == name).OnPointerClick();
        Frames(1);
    }

    // the dude settles and the mouse has eaten the cheese
    void StartLevel(int level, int progress = 4)
    {
        // The 20 frames after the level click are 0.4 s of game time.
        Start(progress);
        Click("play");
        Click("level" + level + "button");
        Frames(20);
    }

    // the dude walks there, 0.1 a frame, and waves
    void WaveAt(float x, float y)
    {
        Vector3 at = GameObject.Find("dude").transform.position;
        // Frames = round(|dx| / 0.1): from x 1 to 4 holds d for 30 frames; the horizontal leg runs
        // before the vertical one, and a zero distance holds for no frame.
        Hold(x < at.x ? "a" : "d", (int)Math.Round(Math.Abs(x - at.x) / 0.1f));
        Hold(y < at.y ? "s" : "w", (int)Math.Round(Math.Abs(y - at.y) / 0.1f));
        Hold("space", 1);
    }

    void WinLevel1(int progress)
    {
        StartLevel(1, progress);
        WaveAt(4, -2);
        // Up to 300 frames, 6 s of game time, until Level is gone; Find returns null once it is
        // destroyed or inactive.
        for (int i = 0; i < 300 && GameObject.Find("Level") != null; i++) Frames(1);
    }

    /// <summary>
    /// Shown children of Menu in creation order, so a paused level gives InGame before Pause.
    /// </summary>
    static string[] Panels() => Engine.Active().Where(g => g.transform.parent != null && g.transform.parent.name == "Menu").Select(g => g.name).ToArray();

    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    /// <summary>
    /// Null when nothing plays, also while a delayed clip is still waiting.
    /// </summary>
    static string Playing(string name) => Get<AudioSource>(name).isPlaying ? Get<AudioSource>(name).clip.name : null;

    static Vector3 Position(string name) => GameObject.Find(name).transform.position;

    /// <summary>
    /// A square check: each axis must be within the margin on its own.
    /// </summary>
    static void Near(float x, float y, Vector3 position, float within = 0.1f)
    {
        Assert.InRange(position.x, x - within, x + within);
        Assert.InRange(position.y, y - within, y + within);
    }

    static bool[] Levels() => Enumerable.Range(1, 4).Select(i => Get<Button>("level" + i + "button").interactable).ToArray();

    static Transform Door(int number) => GameObject.Find("buttonDoorManager").transform.FindChild("Door" + number);

    static void Spikes(Transform door, bool open)
    {
        // A door without spikes fails, so an empty door can't pass as open or closed.
        Assert.NotEqual(0, door.childCount);
        foreach (Transform spike in door)
        {
            // Open means a disabled collider and the spikes01 sprite; closed means an enabled
            // collider and spikes03.
            Assert.Equal(!open, spike.GetComponent<BoxCollider2D>().enabled);
            Assert.Equal(open ? "spikes01" : "spikes03", spike.GetComponent<SpriteRenderer>().sprite.name);
        }
    }

    [Fact]
    public void StartUpShowsTheMainMenuWithTheMenuMusicAndTheSavedProgress()
    {
        Start(2);
        Assert.Equal(new[] { "Main" }, Panels());
        foreach (Transform wall in GameObject.Find("wallsParent").transform) Assert.False(wall.gameObject.activeSelf);
        Assert.Equal("menyf1", Playing("MusicManager"));
        Assert.Equal(2, Get<ProgressTracker>("ProgressTracker").progress);
    }

    [Fact]
    public void TheLevelSelectorUnlocksOnlyTheLevelsReached()
    {
        Start(2);
        Click("play");
        Assert.Equal(new[] { true, true, false, false }, Levels());
        Click("level3button");
        Assert.Equal(new[] { "LevelSelector" }, Panels());
        Assert.Null(GameObject.Find("Level"));
    }

    [Fact]
    public void ALevelStartsWithItsObjectsWallsMusicAndTimer()
    {
        StartLevel(2);
        foreach (string name in new[] { "dude", "mouse", "mousehole" }) Assert.NotNull(GameObject.Find(name));
        Assert.Equal(6, GameObject.Find("buttonDoorManager").transform.childCount);
        Assert.Equal(new[] { 2, 6, 3, 3 }, new[] { 1, 2, 3, 4 }.Select(i => Door(i).childCount));
        Assert.Equal(new Vector3(7.3f, 1, 0), Door(3).position);
        Assert.Equal(new Vector3(0, 1.2f, 0), Position("Button2"));
        Assert.NotNull(GameObject.Find("wall"));
        Assert.Equal("levelf12", Playing("MusicManager"));
        Assert.Equal("30", Get<Text>("timer").text);
        StartLevel(3);
        Assert.Equal("levelf34", Playing("MusicManager"));
    }

    [Fact]
    public void TheDudeWalksAndStopsAtTheEdge()
    {
        StartLevel(1);
        float x = Position("dude").x;
        Hold("d", 10);
        // Ten frames of d at 0.1 a frame move exactly one unit, to within 0.01.
        Assert.Equal(x + 1, Position("dude").x, 0.01);
        Hold("a", 200);
        // Two hundred frames of a would move 20 units; the edge stops the dude between -8.7 and
        // -8.5.
        Assert.InRange(Position("dude").x, -8.7f, -8.5f);
    }

    [Fact]
    public void AfterAWaveTheMouseRunsToWhereTheDudeStood()
    {
        StartLevel(1);
        Vector3 waved = Position("dude");
        Hold("space", 1);
        // The dude walks 2 units left after waving, so the mouse must go to the old spot, not to
        // the dude.
        Hold("a", 20);
        Frames(100);
        Near(waved.x, waved.y, Position("mouse"));
        // there it stands still
        Assert.Equal("idleFrontView01", Get<SpriteRenderer>("mouse").sprite.name);
    }

    [Fact]
    public void TheMouseEatsTheCheeseThenFollowsAWave()
    {
        StartLevel(1);
        Near(-3, 0, Position("mouse"));
        Assert.Null(GameObject.Find("wallsParent").transform.FindChild("cheese"));
        WaveAt(0, 2);
        Frames(80);
        Near(0, 2, Position("mouse"));
    }

    [Fact]
    public void AButtonOpensItsDoorsAndClosesOthers()
    {
        StartLevel(1);
        WaveAt(-6, -2);
        Frames(70);
        Assert.Equal("activationPad03", Get<SpriteRenderer>("Button1").sprite.name);
        Assert.Equal("knapp", Get<AudioSource>("SfxManager").clip.name);
        Spikes(Door(1), true);

        StartLevel(4);
        WaveAt(-2, -2.5f);
        Frames(30);
        Spikes(Door(1), true);
        WaveAt(1, 1);
        Frames(80);
        Spikes(Door(3), true);
        Spikes(Door(1), false);
        Spikes(Door(2), false);
    }

    [Fact]
    public void ReachingTheMouseholeWinsTheLevel()
    {
        WinLevel1(1);
        Assert.Equal(new[] { "LevelSuccessful" }, Panels());
        // Winning level 1 from progress 1 saves 2, while from progress 3 it keeps 3, so a win does
        // not lower the saved progress.
        Assert.Equal(2, PlayerPrefs.GetInt("progress"));
        Assert.Equal("victory", Playing("SfxManager"));
        Assert.Null(GameObject.Find("dude"));
        Assert.Null(GameObject.Find("wall"));

        WinLevel1(3);
        Assert.Equal(new[] { "LevelSuccessful" }, Panels());
        Assert.Equal(3, PlayerPrefs.GetInt("progress"));
    }

    [Fact]
    public void TheTrapEndsTheLevel()
    {
        StartLevel(1);
        WaveAt(-6, 3);
        Frames(80);
        Assert.Equal(new[] { "GameOver" }, Panels());
        Assert.Null(GameObject.Find("Level"));
    }

    [Fact]
    public void TheTimerGrowsInTheLastTenSecondsAndEndsTheLevelPastThirty()
    {
        StartLevel(1);
        Text timer = Get<Text>("timer");
        Stopwatch clock = Stopwatch.StartNew();
        while (clock.Elapsed.TotalSeconds < 22)
        {
            Frames(1);
            Thread.Sleep(20);
        }
        // The font size is 30 minus the shown seconds, so 8 shown gives size 22; the range allows
        // 7 to 10 seconds shown.
        Assert.Equal(30 - int.Parse(timer.text), timer.fontSize);
        Assert.InRange(timer.fontSize, 20, 23);
        // Real time drives this test: frames run with 20 ms sleeps until the Level is gone or 31.5
        // s pass, and the end must come between 30.5 and 31.5 s.
        while (clock.Elapsed.TotalSeconds < 31.5 && GameObject.Find("Level") != null)
        {
            Frames(1);
            Thread.Sleep(20);
        }
        Assert.Equal(new[] { "GameOver" }, Panels());
        Assert.InRange(clock.Elapsed.TotalSeconds, 30.5, 31.5);
    }

    [Fact]
    public void EscapeTogglesThePausePanel()
    {
        StartLevel(1);
        Hold("escape", 1);
        Assert.Equal(new[] { "InGame", "Pause" }, Panels());
        Hold("escape", 1);
        Assert.Equal(new[] { "InGame" }, Panels());
    }

    [Fact]
    public void GivingUpEndsTheLevel()
    {
        StartLevel(1);
        Hold("escape", 1);
        Click("giveUp");
        Assert.Equal(new[] { "GameOver" }, Panels());
        Assert.Null(GameObject.Find("Level"));
    }

    [Fact]
    public void QuitQuitsTheApplication()
    {
        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Start();
        Click("quit");
        // The handler comes off before the assert, so later quit clicks don't reach this test's
        // local.
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void DeletingProgressLocksAllButTheFirstLevel()
    {
        Start(3);
        Click("deleteProgress");
        Click("play");
        Assert.Equal(new[] { true, false, false, false }, Levels());
    }

    [Fact]
    public void TheMenuMusicComesBackAfterTheVictorySound()
    {
        WinLevel1(1);
        // 150 frames are 3 s of game time with no music; 100 more bring the menu music back.
        Frames(150);
        Assert.Null(Playing("MusicManager"));
        Frames(100);
        Assert.Equal("menyf1", Playing("MusicManager"));
    }

    [Fact]
    public void ASimpleTimerMustBeStartedAndLeavesOutItsPauses()
    {
        var timer = new SimpleTimer();
        // Assert.Throws wants exactly Exception, not a subclass, before start.
        Assert.Throws<Exception>(() => timer.getElapsedTime());
        timer.start();
        timer.pause();
        double paused = timer.getElapsedTime();
        Thread.Sleep(300);
        Assert.Equal(paused, timer.getElapsedTime());
        // the pause is not counted once it resumes
        timer.resume();
        Assert.InRange(timer.getElapsedTime(), paused, paused + 200);
    }

    [Fact]
    public void NothingSavedOrASavedZeroLoadsAsLevelOne()
    {
        Start();
        Assert.Equal(1, Get<ProgressTracker>("ProgressTracker").progress);
        PlayerPrefs.SetInt("progress", 0);
        Start();
        Assert.Equal(1, Get<ProgressTracker>("ProgressTracker").progress);
    }

    [Fact]
    public void AnimationFramesStayWithinTheirArrays()
    {
        StartLevel(1);
        // the mouse runs up, right, down, left and up
        foreach (string key in new[] { "a", "space", "d", "d", "space", "s", "space", "a", "space", "w", "space" })
        {
            // Each key is held 40 frames, then 60 frames let the mouse move, and neither sprite
            // may be null at any step.
            Hold(key, 40);
            Assert.NotNull(Get<SpriteRenderer>("dude").sprite);
            Frames(60);
            Assert.NotNull(Get<SpriteRenderer>("mouse").sprite);
        }
    }
}
