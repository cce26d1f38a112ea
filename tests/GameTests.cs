/*
 * Checks the game through Host commands. The constructor sends Console output into a StringWriter,
 * sets the stored ShowAds value to 0, clears the granted permissions and builds a new Host, which
 * opens the start scene. Assertions then match substrings of the state line or count text in the
 * captured output. Parallel runs are disabled because the engine, preferences, permissions and
 * Console are static and shared between tests.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the start's host, each test from a fresh "start" scene, and reads the
/// state line of the real objects and what the stand-ins print.
/// </summary>
public class GameTests
{
    /// <summary>
    /// The state after a level fails: time and audio are stopped, the onscreen panel and the player
    /// are hidden, and the failed panel is shown.
    /// </summary>
    const string Fail = "timeScale 0 | audio paused True | shown: controller exit failed camera death finish timer";
    readonly StringWriter output = new StringWriter();
    Host host;

    public GameTests()
    {
        Console.SetOut(output);
        // PlayerPrefs lives for the whole run, so ShowAds is reset here. Other keys, such as
        // unlocked levels, carry over between tests.
        PlayerPrefs.SetInt("ShowAds", 0);
        AndroidPermissionsManager.granted.Clear();
        host = new Host();
    }

    void Run(params string[] commands)
    {
        foreach (var command in commands)
        {
            host.Command(command);
        }
    }

    /// <summary>
    /// The 10 frames of each wait are enough for an asynchronous load, which rises by 0.125 per
    /// frame and so finishes after 8 frames.
    /// </summary>
    void Level(int number)
    {
        Run("click play", "wait 0.2", "click level" + number, "wait 0.2");
    }

    void Expect(string state)
    {
        // A substring match, so expected text can be a prefix or a middle piece of the state line.
        Assert.Contains(state, host.State());
    }

    string Printed { get { return output.ToString(); } }

    int Count(string text)
    {
        // Split gives one piece more than there are occurrences: "a x b x" split on "x" gives 3
        // pieces, so the count is 2.
        return Printed.Split(text).Length - 1;
    }

    [Fact]
    public void PlayLoadsLevelSelect()
    {
        Run("click play");
        // Loads finish in a later frame, so right after the click the start scene is still active
        // with loading shown.
        Expect("start (0) | timeScale 1 | audio paused False | shown: controller exit loading |");
        Run("wait 0.2");
        Expect("levelselect (11) | timeScale 1 | audio paused False | shown: controller exit levelselect |");
        Assert.Contains("ads: interstitial 1\nanalytics: MainMenuDesignEvents Level0 : PlayClicked", Printed);
    }

    [Fact]
    public void LevelButtonShowsTheLoadThenStartsTheLevel()
    {
        // After three frames the level load is still under way, so levelselect stays active and
        // shows 25% with a fill of 0.25.
        Run("click play", "wait 0.2", "click level3", "wait 0.06");
        Expect("levelselect (11) | timeScale 1 | audio paused False | shown: controller exit loading | timer - | loading \"25%\" bar 0.25 |");
        Run("wait 0.2");
        Expect("level3 (3) | timeScale 1 | audio paused False | shown: controller exit onscreen player");
        Assert.Contains("ads: interstitial 2\nads: banner hidden", Printed);
        Assert.Contains("analytics: LevelProgression Started Level3", Printed);
    }

    [Fact]
    public void SceneStartLetsAudioAndTimeRunAgainAfterAFailOrAFinish()
    {
        Level(3);
        // A single frame is enough because restart's load finishes in the next frame, and then
        // Start runs on the new scene.
        Run("enter death", "click restart", "wait 0.02");
        Expect("level3 (3) | timeScale 1 | audio paused False");
        Run("enter finish", "wait 1.1", "click restart", "wait 0.02");
        Expect("level3 (3) | timeScale 1 | audio paused False");
        // Three starts: the first entry plus two restarts.
        Assert.Equal(3, Count("Started Level3"));
    }

    [Fact]
    public void BackHomeNextAndRestartChangeScene()
    {
        Run("click play", "wait 0.2", "click back");
        Expect("levelselect (11) | timeScale 1 | audio paused False | shown: controller exit loading |");
        Run("wait 0.2");
        Expect("start (0)");
        Level(2);
        Run("click next", "wait 0.02");
        Expect("levelselect (11)");
        Assert.Contains("analytics: LevelDesignEvents Level2 : NextClicked", Printed);
        Run("click level4", "wait 0.2", "click pause", "click home");
        // Home leaves timeScale at 1 even though the game was paused, and the scene changes only
        // after the next frame.
        Expect("level4 (4) | timeScale 1");
        Run("wait 0.02");
        Expect("start (0)");
        Level(4);
        Run("click restart");
        // Restart shows loading at once, but the scene is rebuilt only on the next frame, which
        // creates a new controller.
        Expect("level4 (4) | timeScale 1 | audio paused False | shown: controller exit onscreen loading player");
        var before = host.game;
        Run("wait 0.02");
        Expect("level4 (4) | timeScale 1 | audio paused False | shown: controller exit onscreen player");
        Assert.NotSame(before, host.game);
    }

    [Fact]
    public void PauseStopsTheCountdownUntilResumeOrOk()
    {
        Level(1);
        // While paused deltaTime is 0, so five seconds of frames leave the countdown at 0 : 29.
        Run("wait 0.5", "click pause", "wait 5");
        Expect("timeScale 0 | audio paused False | shown: controller exit pausedpanal player camera death finish timer | timer 0 : 29 |");
        Assert.Contains("ads: interstitial 3\nanalytics: LevelDesignEvents Level1 : PauseClicked", Printed);
        Run("click resume");
        Expect("timeScale 1 | audio paused False | shown: controller exit onscreen player");
        Run("click pause", "click ok");
        // After ok the paused panel stays shown while time runs again.
        Expect("timeScale 1 | audio paused False | shown: controller exit onscreen pausedpanal player");
    }

    [Fact]
    public void RateUsAndMoreGamesOpenTheStore()
    {
        Run("click rateus", "click moregames");
        Assert.Contains("application: open https://play.google.com/store/apps/details?id=com.examplestudio.armytraining\n"
            + "analytics: MainMenuDesignEvents Level0 : RateUsClicked\n"
            + "application: open https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en\n"
            + "analytics: MainMenuDesignEvents Level0 : MoreAppsClicked", Printed);
    }

    [Fact]
    public void ExitAndQuitEndTheApplication()
    {
        // Quit goes through Application.Quit, whose quitting event sets host.quit. The exit button
        // prints the quit line a second time.
        Run("click Quit");
        Assert.True(host.quit);
        Run("click exit");
        Assert.Equal(2, Count("application: quit"));
    }

    [Fact]
    public void UnlockingStoresLevelsTwoToTen()
    {
        Run("click UnlockedAllLevels");
        for (int level = 2; level <= 10; level++)
        {
            Assert.Equal(level, PlayerPrefs.GetInt("level" + level, 0));
        }
        // Level 1 is never written, so the default comes back.
        Assert.Equal(-1, PlayerPrefs.GetInt("level1", -1));
    }

    [Fact]
    public void CountdownShowsWholeSecondsThenFailsTheLevelOnce()
    {
        Level(1);
        Run("wait 0.5");
        // The display drops to whole seconds: 30 − 0.5 = 29.5 shows 29, and after 21.5 seconds 8.5
        // shows 08. Ten more seconds pass the limit, and the single interstitial shows the fail
        // fires once.
        Expect("| timer 0 : 29 |");
        Run("wait 21");
        Expect("| timer 0 : 08 |");
        Run("wait 10");
        Expect(Fail);
        Assert.Equal(1, Count("ads: interstitial 5"));
    }

    [Fact]
    public void FailZoneFailsTheLevelOnceAndOnlyForThePlayer()
    {
        Level(5);
        // Enemy colliders trigger nothing. They only add two Enemy objects to the shown list while
        // the timer keeps running.
        Run("enter death Enemy", "enter finish Enemy", "wait 1.1");
        Expect("timeScale 1 | audio paused False | shown: controller exit onscreen player camera death finish timer Enemy Enemy | timer 0 : 28 | loading \"\" bar 0 | blur off");
        // The second entry adds nothing, so there is still one interstitial.
        Run("enter death", "enter death");
        Expect(Fail);
        Assert.Equal(1, Count("ads: interstitial 5"));
        Assert.Contains("analytics: LevelProgression Failed Level5", Printed);
    }

    [Fact]
    public void FinishLineBlursForOneGameSecondThenClearsOnce()
    {
        Level(1);
        // A second finish entry changes nothing: blur is 25 after half a second and 51 once the
        // level clears, and finish is hidden by then.
        Run("enter finish", "wait 0.5", "enter finish");
        Expect("timeScale 1 | audio paused False | shown: controller exit onscreen player camera death finish timer |");
        Expect("| blur 25");
        Run("wait 0.6");
        Expect("timeScale 0 | audio paused False | shown: controller exit cleared player camera death timer |");
        Expect("| blur 51");
        Assert.Equal(1, Count("ads: interstitial 4"));
        Assert.Contains("analytics: LevelProgression Completed Level1", Printed);
    }

    [Fact]
    public void StoredShowAdsSkipsEveryInterstitial()
    {
        // With ShowAds at 1, no pause, clear, fail or timeout prints an ad line.
        PlayerPrefs.SetInt("ShowAds", 1);
        Level(1);
        Run("click pause", "click resume", "enter finish", "wait 1.1", "click restart", "wait 0.02");
        Run("enter death", "click restart", "wait 0.02", "wait 31");
        Expect(Fail);
        Assert.Contains("Completed Level1", Printed);
        Assert.Contains("Failed Level1", Printed);
        Assert.DoesNotContain("ads:", Printed);
    }

    [Fact]
    public void AndroidAsksForBothStoragePermissionsUntilGranted()
    {
        // An Android host asks at start for both storage permissions in one request. After that
        // they are granted, so playing on asks no more.
        host = new Host(true);
        Assert.Contains("device: permission request android.permission.WRITE_EXTERNAL_STORAGE, android.permission.READ_EXTERNAL_STORAGE\n"
            + "log: permissions granted", Printed);
        Run("click play", "wait 0.2");
        Assert.Equal(1, Count("permission request"));
    }

    [Fact]
    public void PermissionCheckLooksAtWriteStorageOnAndroidOnly()
    {
        // A host that is not Android never asks. An Android host with only read storage granted
        // still asks, so only write storage is checked.
        Assert.Equal(0, Count("permission request"));
        AndroidPermissionsManager.granted.Add("android.permission.READ_EXTERNAL_STORAGE");
        host = new Host(true);
        Assert.Equal(1, Count("permission request"));
    }
}
