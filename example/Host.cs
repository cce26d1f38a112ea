/*
 * Runs the game without a screen. The constructor sets the platform, links application quitting to
 * the quit flag and gives Build to Engine.Open, which calls Build each time a scene becomes
 * active. Build creates that scene's named objects, shows or hides each one, fills the script
 * fields that point at them, and keeps the level-only scripts for later commands. Command splits a
 * text line into words, and Run turns them into one of three things: a parameterless controller
 * method call, a number of fixed 0.02-second frames, or a trigger entry. State then reports the
 * active scene and the visible objects.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Does the engine's part for the game's scripts: builds each scene that becomes active from the
/// game's classes, wires their fields as the inspector would, and hands on the player's clicks,
/// frames and collisions.
/// </summary>
public class Host
{
    /// <summary>
    /// The position in this array is the build index. "start" at 0 is the scene Engine.Open opens
    /// first, level3 is index 3, and levelselect is index 11.
    /// </summary>
    public static readonly string[] Scenes = { "start", "level1", "level2", "level3", "level4", "level5", "level6",
        "level7", "level8", "level9", "level10", "levelselect" };
    /// <summary>
    /// Read once, before any Host changes Application.platform, so a Host built without the Android
    /// flag goes back to the real platform even after an Android host ran.
    /// </summary>
    static readonly RuntimePlatform machine = Application.platform;

    public controller game;
    timer clock;
    deathcollision death;
    finalfinishpoint finish;
    GameObject player;
    MotionBlur blur;
    /// <summary>
    /// Set by the quitting handler. Program stops reading input once it is true.
    /// </summary>
    public bool quit;

    public Host(bool android = false)
    {
        Application.platform = android ? RuntimePlatform.Android : machine;
        Application.quitting += () => quit = true;
        Engine.Open(Scenes, Build);
    }

    void Build(string scene)
    {
        // "levelselect" also starts with "level", so it is excluded by name. Only level scenes get
        // the player, camera, zones and timer.
        bool level = scene != "levelselect" && scene.StartsWith("level");
        // Replaced on every Build, so after a scene change game refers to the new scene's
        // controller.
        game = Add("controller", true).AddComponent<controller>();
        Add("exit", true).AddComponent<exit>();
        game.onscreen = Add("onscreen", level);
        game.pausedpanal = Add("pausedpanal", false);
        // The loading object carries both a Text and an Image, and State reads the text and the
        // fill from them.
        game.loading = Add("loading", false);
        game.loadingtexts = game.loading.AddComponent<Text>();
        game.bar = game.loading.AddComponent<Image>();
        game.Starts = Add("Starts", scene == "start");
        game.okpanal = Add("okpanal", false);
        game.levelselect = Add("levelselect", scene == "levelselect");
        // Cleared so that a scene without a level keeps no old scripts: Run then reports the
        // missing zone, and State prints "-" for the timer and "off" for blur.
        clock = null;
        death = null;
        finish = null;
        blur = null;
        if (!level)
        {
            return;
        }
        // The failed panel starts hidden and is shared by the death zone and the timer, so both
        // show the same panel.
        var failed = Add("failed", false);
        var cleared = Add("cleared", false);
        player = Add("player", true);
        // This is the tag "enter" uses when no third word is given, which picks this object's
        // Collider.
        player.tag = "Player";
        player.AddComponent<Collider>();
        var camera = Add("camera", true);
        blur = camera.AddComponent<MotionBlur>();
        // Starts disabled, so State reports "off" until something enables it.
        blur.enabled = false;
        death = Add("death", true).AddComponent<deathcollision>();
        death.failed = failed;
        death.onscreen = game.onscreen;
        death.script = player;
        finish = Add("finish", true).AddComponent<finalfinishpoint>();
        finish.cameramain = camera;
        finish.cleared = cleared;
        finish.onscreen = game.onscreen;
        finish.player = player;
        clock = Add("timer", true).AddComponent<timer>();
        // A 30-second countdown whose text is written to a Text on the onscreen object.
        clock.TimeOfLevel = 30;
        clock.TimerText = game.onscreen.AddComponent<Text>();
        clock.failed = failed;
        clock.onscreen = game.onscreen;
        clock.script = player;
    }

    /// <summary>
    /// Each object joins Engine.objects in creation order, and State lists the shown names in that
    /// order.
    /// </summary>
    static GameObject Add(string name, bool shown)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(shown);
        return gameObject;
    }

    /// <summary>Runs one command (click NAME, wait SECONDS, enter death|finish [TAG]) and returns what it says and the state line.</summary>
    public string Command(string line)
    {
        // Repeated spaces give no empty words. A blank line gives zero words and ends as an
        // unknown command.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string said = Run(words);
        // A null from Run means there is nothing to say, so only the state line is returned.
        return (said == null ? "" : said + Environment.NewLine) + State();
    }

    string Run(string[] words)
    {
        float seconds;
        if (words.Length == 2 && words[0] == "click")
        {
            // Matches only public, parameterless instance methods declared on controller itself,
            // with a case-sensitive name, so "Quit" and "exit" are different buttons.
            var button = typeof(controller).GetMethod(words[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
            if (button == null)
            {
                return "no button calls " + words[1];
            }
            button.Invoke(game, null);
            return null;
        }
        // The invariant culture makes "0.5" parse the same whatever the machine's locale is.
        if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
        {
            // Runs 50 frames per second of input, for example "wait 0.2" gives 10 frames and "wait
            // 0.06" gives 3. Zero or negative input runs no frames.
            for (int frame = 0; frame < Math.Round(seconds * 50); frame++)
            {
                // Engine multiplies this length by Time.timeScale, so while paused frames still
                // run but deltaTime is 0.
                Engine.Frame(0.02f);
            }
            return null;
        }
        if ((words.Length == 2 || words.Length == 3) && words[0] == "enter" && (words[1] == "death" || words[1] == "finish"))
        {
            MonoBehaviour zone = words[1] == "death" ? death : finish;
            if (zone == null)
            {
                return "this scene has no " + words[1] + " zone";
            }
            string tag = words.Length == 3 ? words[2] : "Player";
            // Any other tag creates a new object named after that tag. It joins the scene and
            // appears in State's shown list.
            var other = tag == "Player" ? player.GetComponent<Collider>() : new GameObject(tag) { tag = tag }.AddComponent<Collider>();
            // Nothing happens if the zone's object is hidden.
            Engine.Trigger(zone.gameObject, other);
            return null;
        }
        return "unknown command: " + string.Join(" ", words);
    }

    public string State()
    {
        var scene = SceneManager.GetActiveScene();
        // Each part is separated by " | ". The blur amount is printed only while the effect is
        // enabled.
        return scene.name + " (" + scene.buildIndex + ") | timeScale " + Time.timeScale + " | audio paused " + AudioListener.pause
            + " | shown: " + string.Join(" ", Engine.objects.Where(o => o.activeSelf).Select(o => o.name))
            + " | timer " + (clock == null ? "-" : clock.TimerText.text)
            + " | loading \"" + game.loadingtexts.text + "\" bar " + game.bar.fillAmount
            + " | blur " + (blur == null || !blur.enabled ? "off" : blur.blurAmount.ToString());
    }
}
