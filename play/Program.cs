// The start: does what the Unity player and the game's scene files would do. It builds the splash and
// the three level scenes, wires their buttons as the scenes would, runs the frame loop in real time and
// taps the button named on each typed line.
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Action = System.Action;
using Console = System.Console;

public static class Game
{
    /// <summary>
    /// Game time added by each Engine.Step. At 0.02 the loop aims at 50 frames a second, so the
    /// status line printed every 25 frames comes every half second.
    /// </summary>
    public const float FrameTime = 0.02f;
    /// <summary>
    /// Form names in the order used for a racer's children 1 to 8 and for the form buttons, so
    /// button i and form child i + 1 name the same form.
    /// </summary>
    static readonly string[] forms = { "Tiger", "Elephant", "Shark", "Bird", "Snake", "Man", "Spider", "Moose" };

    public static void Main()
    {
        Setup();
        // The reader thread fills this queue and the frame loop drains it, so taps reach the game
        // only between frames and on the main thread.
        var taps = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit") taps.Add(line.Trim());
            // Input ends on end of stream or on a line reading quit. CompleteAdding lets the loop
            // stop once the queued taps are used up. As a background thread, the reader does not
            // keep the process alive.
            taps.CompleteAdding();
        }) { IsBackground = true }.Start();
        var clock = Stopwatch.StartNew();
        for (int frame = 1; !taps.IsCompleted; frame++)
        {
            while (taps.TryTake(out var name)) Tap(name);
            Engine.Step(FrameTime);
            if (frame % 25 == 0) Console.WriteLine(Status());
            // Sleeps until frame × 20 ms after the start. At frame 10 with 190 ms gone it sleeps
            // 10 ms. When the loop is behind, the wait is 0 and frames run back to back until it
            // catches up.
            Thread.Sleep((int)System.Math.Max(0, frame * 1000 * FrameTime - clock.ElapsedMilliseconds));
        }
    }

    public static void Setup()
    {
        // Cleared first so that calling Setup again does not append a second set of builders.
        SceneManager.scenes.Clear();
        // Build indices are 0 for the splash, 1 for ROCK, 2 for TRUNK and 3 for CART.
        SceneManager.scenes.AddRange(new Action[] { Splash, () => Level("ROCK"), () => Level("TRUNK"), () => Level("CART") });
        // This only queues the load; the splash is built at the start of the first Engine.Step.
        SceneManager.LoadScene(0);
    }

    // Only a button on screen can be tapped.
    public static void Tap(string name)
    {
        // FindObjectsOfType sees only objects active in the hierarchy, so a button in a hidden
        // panel is not found. With two buttons of one name, the first found wins.
        var button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == name);
        // A missing button is null and reads as false.
        if (button) button.onClick.Invoke();
        else Engine.Output($"no button '{name}' on screen");
    }

    public static string Status()
    {
        var status = $"t={Engine.time:0.0} scene={SceneManager.GetActiveScene().buildIndex}";
        var ui = Object.FindObjectOfType<UIManager>();
        // On the splash there is no UIManager, so the line holds only the time and the scene.
        if (!ui) return status;
        foreach (var racer in Object.FindObjectsOfType<Transform>().Where(t => t.gameObject.name is "PLAYER" or "OPPONENT"))
        {
            // Children 1 to 8 are the forms, since child 0 is the front; the name of the first
            // active one is shown.
            var form = Enumerable.Range(1, 8).Select(racer.GetChild).First(child => child.gameObject.activeSelf).gameObject.name;
            // The player carries AnimalsController and the rival carries OpponentAnimalController.
            // The ?. falls through to the rival's component when the first lookup is null.
            var speed = racer.GetComponent<AnimalsController>()?.speed ?? racer.GetComponent<OpponentAnimalController>().speed;
            status += $" | {racer.gameObject.name} {form} z={racer.position.z:0.0} y={racer.position.y:0.0} v={speed:0.0}";
        }
        // Names of the panels now shown, in this fixed order.
        var panels = new[] { ui.startPanel, ui.animalButtons, ui.levelCompletePanel, ui.levelFailedPanel }.Where(p => p.activeSelf).Select(p => p.name);
        // Form buttons are made 150 wide, so a button wider than that is the highlighted one, and
        // its name is shown in brackets.
        var highlighted = Object.FindObjectsOfType<RectTransform>().FirstOrDefault(b => b.sizeDelta.x > 150);
        var music = Object.FindObjectOfType<SoundManager>().bgAudioSource.enabled ? "on" : "off";
        return $"{status} | {ui.levelText.text} | {string.Join(",", panels)}{(highlighted ? $"[{highlighted.gameObject.name}]" : "")}"
            + $" | music {music} | camera {Object.FindObjectOfType<CameraFollow>().transform.position}";
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged", int layer = 0)
    {
        var made = new GameObject(name) { tag = tag, layer = layer };
        // Coordinates are an offset from the parent's position, so a child at x 0.6 under a parent
        // at x 3 lands at x 3.6.
        made.transform.position = new Vector3(x, y, z) + (parent ? parent.position : default);
        made.transform.parent = parent;
        return made;
    }

    static GameObject Box(GameObject holder, float width, float height, float depth, bool trigger = false)
    {
        var box = holder.AddComponent<Collider>();
        // Raising the centre by half the height puts the box's base on the object's position: a
        // height of 2 spans y 0 to 2.
        box.center = new Vector3(0, height / 2, 0);
        box.size = new Vector3(width, height, depth);
        box.isTrigger = trigger;
        return holder;
    }

    static GameObject AddButton(GameObject panel, string name, Action onClick)
    {
        var button = Make(name, panel.transform);
        button.AddComponent<Button>().onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// The splash scene holds only the MainMenu object.
    /// </summary>
    static void Splash() => Make("MainMenu").AddComponent<MainMenu>();

    // Child 0 is the front; children 1..8 the forms, only Tiger active.
    static GameObject Racer(string name, string tag, float x)
    {
        // The Rigidbody on the root counts for every collider beneath it, so the front and form
        // boxes can fire triggers.
        var racer = Box(Make(name, x: x, tag: tag), 1, 1, 0.4f);
        racer.AddComponent<Rigidbody>();
        Box(Make(name + " front", racer.transform), 1, 1, 0.4f);
        for (int i = 0; i < forms.Length; i++)
        {
            // Man (index 5) gets the tag man. Elephant and Moose (indices 1 and 7) go on layer 8,
            // and the rest go on layer 9.
            var form = Box(Make(forms[i], racer.transform, tag: i == 5 ? "man" : "Untagged", layer: i == 1 || i == 7 ? 8 : 9), 1, 1, 0.4f);
            form.AddComponent<Animator>();
            form.SetActive(i == 0);
        }
        return racer;
    }

    static GameObject Obstacle(string kind, float x)
    {
        // A trigger 2 wide and 0.2 deep at z 6, spanning x −1 to 1 around its lane.
        var obstacle = Box(Make(kind, x: x, z: 6, tag: "obstacleParent"), 2, 2, 0.2f, true);
        // Three loose pieces sit at x −0.6, 0 and 0.6 from the centre. Each has its own Rigidbody
        // and no collider.
        for (int i = 0; i < 3; i++) Make(kind + " piece", obstacle.transform, x: i * 0.6f - 0.6f).AddComponent<Rigidbody>();
        return obstacle;
    }

    // A course: the player's lane at x 0, a rival's at x 3; an obstacle in each, then water, a
    // climbing wall and the finish line across both.
    static void Level(string kind)
    {
        // The whole scene is built inside one LoadPending, before any Awake or Start, so every
        // reference assigned below is in place when the scripts start.
        var player = Racer("PLAYER", "animalsParent", 0);
        var animals = player.AddComponent<AnimalsController>();
        var effects = player.AddComponent<EffectsController>();
        effects.changefx = player.AddComponent<ParticleSystem>();
        effects.celebrationEffect = player.AddComponent<ParticleSystem>();
        // ObstacleCollision sits on the front, which is child 0.
        player.transform.GetChild(0).gameObject.AddComponent<ObstacleCollision>();
        var rival = Racer("OPPONENT", "opponentParent", 3);
        rival.AddComponent<OpponentAnimalController>().changeEffect = rival.AddComponent<ParticleSystem>();
        // The player's obstacle follows the level's kind, while the rival always meets a rock.
        Obstacle(kind, 0).AddComponent<ObstacleScript>();
        Obstacle("ROCK", 3).AddComponent<ObstacleScriptForOpponent>();
        // Centred at x 1.5 and 6 wide, the water, wall and finish span x −1.5 to 4.5 and so cross
        // both lanes. The water covers z 12 to 20, and the wall covers z 29.5 to 30.5 up to y 4.
        Box(Make("Water", x: 1.5f, z: 16, tag: "water"), 6, 2, 8, true);
        Box(Make("Wall", x: 1.5f, z: 30, tag: "height"), 6, 4, 1, true).AddComponent<ClimbingColliderScript>();
        Box(Make("Finish", x: 1.5f, z: 33, tag: "finishLine"), 6, 20, 0.2f, true);

        var game = Make("InGameManager").AddComponent<InGameManager>();
        var levels = Make("LevelManager").AddComponent<LevelManager>();
        var sound = Make("SoundManager").AddComponent<SoundManager>();
        sound.bgAudioSource = sound.gameObject.AddComponent<AudioSource>();
        sound.bgAudioSource.enabled = false;
        sound.effectsAudioSource = sound.gameObject.AddComponent<AudioSource>();
        foreach (var clip in new[] { "victory", "lose", "wood", "stone", "cart", "drum" })
        {
            // Each clip is set by reflection on the field of the same name and is named after it,
            // so a played clip shows as sound: stone and the like.
            typeof(SoundManager).GetField(clip).SetValue(sound, new AudioClip { name = clip });
        }

        var ui = Make("Canvas").AddComponent<UIManager>();
        ui.startPanel = Make("StartPanel", ui.transform);
        AddButton(ui.startPanel, "Start", game.BtnStartClick);
        ui.animalButtons = Make("AnimalButtons", ui.transform);
        var buttonFunctions = ui.animalButtons.AddComponent<ButtonFunctions>();
        for (int i = 0; i < forms.Length; i++)
        {
            // A copy is made on each pass because every lambda would otherwise share i and see 8
            // after the loop.
            int index = i;
            AddButton(ui.animalButtons, forms[i], () =>
            {
                // The form is passed in lower case, then the button at the same index is grown.
                animals.ChangeAnimal(forms[index].ToLower());
                buttonFunctions.ScaleUp(index);
            }).AddComponent<RectTransform>().sizeDelta = new Vector2(150, 150);
        }
        ui.levelCompletePanel = Make("LevelComplete", ui.transform);
        AddButton(ui.levelCompletePanel, "Next", levels.NextLevel);
        ui.levelFailedPanel = Make("LevelFailed", ui.transform);
        AddButton(ui.levelFailedPanel, "Retry", levels.RetryLevel);
        AddButton(ui.levelFailedPanel, "Skip", levels.OnSkipButtonPress);
        // Only the start panel is visible when the level loads.
        foreach (var panel in new[] { ui.animalButtons, ui.levelCompletePanel, ui.levelFailedPanel }) panel.SetActive(false);
        ui.levelText = Make("LevelLabel", ui.transform).AddComponent<TextMeshProUGUI>();

        // The camera starts at its offset from the player, who stands at the origin.
        Make("Main Camera", y: 3, z: -6).AddComponent<CameraFollow>().offset = new Vector3(0, 3, -6);
    }
}
