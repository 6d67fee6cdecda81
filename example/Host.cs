// The console host: it plays the engine's part and no more. It builds scene "0" (the loader) and
// scene "1" (the level, from a level file), runs the frames, and feeds the player's touches and
// the ad service's answer from commands read on standard input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Adic;
using Common;
using Framework.Common;
using Framework.Common.Camera;
using Framework.Managers.Event;
using Framework.Views;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs one game session over the engine loop. Each command sets input or fires a UI or ad
/// callback, runs frames and returns a one-line screen summary. BuildLevel fills the HUD and popup
/// fields, so they stay null until scene "1" is built.
/// </summary>
public class Host
{
    /// <summary>
    /// Simulated seconds per frame, so "run 1" steps 50 frames.
    /// </summary>
    private const float FrameSeconds = 0.02f;

    private readonly string[] level;
    private Text currentLevel, nextLevel, fragments;
    private Image progress;
    private PreGamePopupView preGame;
    private WinGamePopupView win;
    private LooseGamePopupView loose;
    private HeroRageEffectView rage;
    private Button nextButton, restartButton;

    public Transform Head { get; private set; }

    public static void Main(string[] args)
    {
        var host = new Host(File.ReadAllLines(args[0]));
        Console.WriteLine(host.Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(host.Command(line));
        }
    }

    /// <summary>Starts the game at scene "0" and runs frames until the level shows.</summary>
    public Host(params string[] level)
    {
        this.level = level;
        Engine.Scenes["0"] = BuildLoader;
        Engine.Scenes["1"] = BuildLevel;
        // LoadScene only marks the scene; it is built at the end of the next frame.
        SceneManager.LoadScene("0");
        // With a count of zero, only the catch-up loop in Frames runs.
        Frames(0);
    }

    public string Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // This is parsed before the switch, so a second word that is not a number throws
        // FormatException whatever the command.
        float value = words.Length > 1 ? float.Parse(words[1], CultureInfo.InvariantCulture) : 0;
        switch (words.FirstOrDefault())
        {
            case "tap":
                preGame.OnPointerDown();
                break;
            case "drag":
                // GetAxis("Mouse X") returns DX during the next frame only, because mouseX is
                // reset after it.
                Input.touchCount = 1;
                Input.phase = TouchPhase.Moved;
                Input.mouseX = value;
                break;
            case "next":
                nextButton.onClick.Invoke();
                break;
            case "restart":
                restartButton.onClick.Invoke();
                break;
            case "video":
                new AdService().VideoWatched();
                break;
            case "run":
                // "run 1.5" gives Math.Round(75) = 75 frames. It returns early and skips the extra
                // frame and the input reset below.
                Frames((int)Math.Round(value / FrameSeconds));
                return Screen();
            default:
                return "commands: tap, drag DX, run SECONDS, next, restart, video";
        }
        // One frame lets Update and LateUpdate react to the input or click before the input is
        // cleared.
        Frames(1);
        Input.touchCount = 0;
        Input.mouseX = 0;
        return Screen();
    }

    public string Screen()
    {
        // Precedence: an active pregame popup hides the others from the report, then win, then
        // loose.
        string popup = preGame.gameObject.activeSelf ? "pregame" : win.gameObject.activeSelf ? "win" : loose.gameObject.activeSelf ? "loose" : "none";
        return string.Format(CultureInfo.InvariantCulture, "level {0} next {1} | fragments {2} | progress {3:0.00} | popup {4} | rage {5} | head x {6:0.00} z {7:0.00}",
            currentLevel.text, nextLevel.text, fragments.text, progress.fillAmount, popup, rage.gameObject.activeSelf ? "on" : "off", Head.position.x, Head.position.z);
    }

    /// <summary>Runs the frames, then more while a newly loaded level has not shown yet.</summary>
    private void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame(FrameSeconds);
        }
        // currentLevel is null until BuildLevel runs, and its text stays null until something sets
        // it. So this keeps stepping through a scene load, for ten frames at most.
        for (int i = 0; i < 10 && currentLevel?.text == null; i++)
        {
            Engine.Frame(FrameSeconds);
        }
    }

    private void BuildLoader()
    {
        // Fields are set by reflection; the engine runs Awake for the new scene only after this
        // builder returns.
        Set(Add<PreLoaderContext>(), "loaderView", Add<LoaderView>());
        Add<MainStarter>();
    }

    private void BuildLevel()
    {
        currentLevel = Add<Text>();
        nextLevel = Add<Text>();
        fragments = Add<Text>();
        progress = Add<Image>();
        var bar = Add<BaseFloatValueView>();
        Set(bar, "valueImage", progress);
        var hud = Add<GameStateView>();
        Set(hud, "heroDistanceValue", bar, "currentLevelTextField", currentLevel, "nextLevelTextField", nextLevel, "fragmentsTextField", fragments);
        preGame = Add<PreGamePopupView>();
        Set(preGame, "startGameBtn", Add<Button>());
        win = Add<WinGamePopupView>();
        nextButton = Add<Button>();
        Set(win, "nextLevelBtn", nextButton, "currentLevelTxt", Add<Text>());
        loose = Add<LooseGamePopupView>();
        restartButton = Add<Button>();
        Set(loose, "restartBtn", restartButton);
        rage = Add<HeroRageEffectView>();
        // Starts hidden so Screen reports rage off; the engine gives an inactive object no Start
        // or Update.
        rage.gameObject.SetActive(false);

        // Solid collider: solid obstacles reach the snake through OnCollisionEnter, and the
        // trigger fragments, walls and bonuses through OnTriggerEnter.
        var snake = Place<SnakeView>(15.5f, 0, false);
        snake.GetComponent<Collider>().radius = 0.25f;
        Head = snake.transform;
        var camera = Add<Camera3DFollow>();
        // 5 above and 8 behind the snake's start; Camera3DFollow keeps the offset it sees when
        // given its target.
        camera.transform.position = new Vector3(15.5f, 5, -8);
        var fragmentPrefab = new GameObject();
        fragmentPrefab.AddComponent<Renderer>();
        Set(snake, "aroundPoint", new GameObject().transform, "fragmentPrefab", fragmentPrefab, "heroCamera", camera,
            "rotationRoot", new GameObject().transform, "fragmentDiameter", 0.5f);

        foreach (string line in level)
        {
            // Text after '#' is dropped. A line reads "kind z x [extra]" with z first, so "wall 20
            // 15.5 3" puts a three-hit wall at x 15.5, z 20.
            string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            // Both numbers are read before the kind is checked, so every non-empty line needs at
            // least three words.
            float z = float.Parse(words[1], CultureInfo.InvariantCulture);
            float x = float.Parse(words[2], CultureInfo.InvariantCulture);
            switch (words[0])
            {
                case "fragment":
                    var fragment = Place<SnakeFragment>(x, z, true);
                    fragment.gameObject.AddComponent<Renderer>().material.color = new Color(0, 1, 0, 1);
                    Set(fragment, "numberOfFragments", int.Parse(words[3]));
                    break;
                case "wall":
                    Set(Place<WallCell>(x, z, true), "hits", int.Parse(words[3]));
                    break;
                case "obstacle":
                    // The fourth word must name an ObstacleType, such as KILL_SNAKE, or Enum.Parse
                    // throws.
                    Set(Place<Obstacle>(x, z, false), "obstacleType", Enum.Parse<Obstacle.ObstacleType>(words[3]));
                    break;
                case "rage":
                    Set(Place<Bonus>(x, z, true), "bonusType", Bonus.BonusType.RAGE);
                    break;
                case "finish":
                    var finish = Place<Bonus>(x, z, true);
                    Set(finish, "bonusType", Bonus.BonusType.FINISH);
                    snake.finishTransform = finish.transform;
                    break;
                default:
                    throw new FormatException("Unknown level object: " + line);
            }
        }

        // Added last, so its Awake and Start run after those of every view it binds, since this
        // engine runs them in creation order.
        Set(Add<GameContext>(), "snakeView", snake, "heroRageEffectView", rage, "gameStateView", hud,
            "preGamePopupView", preGame, "winGamePopupView", win, "looseGamePopupView", loose);
    }

    private static T Add<T>() where T : Component, new()
    {
        return new GameObject().AddComponent<T>();
    }

    /// <summary>A T at (x, 0, z) with a collider.</summary>
    private static T Place<T>(float x, float z, bool isTrigger) where T : Component, new()
    {
        var component = Add<T>();
        component.transform.position = new Vector3(x, 0, z);
        component.gameObject.AddComponent<Collider>().isTrigger = isTrigger;
        return component;
    }

    /// <summary>Sets the scene fields of a component, given as name, value pairs.</summary>
    private static void Set(object target, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2)
        {
            // GetField misses private fields of base classes, so such a name, or a misspelled one,
            // gives null and a NullReferenceException. Each value must fit its field's type.
            target.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, fields[i + 1]);
        }
    }

    /// <summary>The ad service's answer: a rewarded video was watched to its end.</summary>
    private class AdService
    {
        [Inject]
        private IEventManager eventManager;

        public void VideoWatched()
        {
            // Injection at call time takes the IEventManager from the live containers, so the post
            // reaches GameContext, which unloads the loose popup.
            this.Inject();
            eventManager.PostNotification(EVENT_TYPE.REWARDED_VIDEO_FINISHED_SUCCES, null);
        }
    }
}
