// The start: a plain stand-in for the Unity player, not Unity itself. It builds each scene in code
// with the wiring that the editor's inspector would hold, runs frames, takes typed commands, and
// prints what a screen and speakers would show. Sounds are silent placeholder clips named for their
// role.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Stands in for the player and the editor. Scene builders hold each scene's objects and inspector
/// values, and commands turn text into clicks, keys, touches and waits that step the shared Engine
/// frame loop.
/// </summary>
public static class Host
{
    public static void Main()
    {
        Run(Console.In);
    }

    /// <summary>
    /// One command a line, until the input ends or the game quits.
    /// </summary>
    public static void Run(TextReader input)
    {
        // Start has to come first: it registers the builders and builds the menu before any
        // command looks for a button.
        Start();
        string line;
        // hasQuit is checked before each read, so once a command quits, no further line is read.
        while (!Application.hasQuit && (line = input.ReadLine()) != null)
        {
            Command(line);
        }
    }

    public static void Start()
    {
        // Add assigns by name, so calling Start again, as each test does, replaces the builders
        // instead of failing on duplicates.
        SceneManager.Add("menu_scene", MenuScene);
        SceneManager.Add("instruction_scene", InstructionScene);
        SceneManager.Add("main_scene", MainScene);
        SceneManager.Add("win_scene", WinScene);
        SceneManager.Add("lose_scene", LoseScene);
        SceneManager.Add("credits_scene", CreditsScene);
        Application.hasQuit = false;
        // LoadScene only records the name. The Frame that follows builds menu_scene and runs Start
        // on its objects, so the menu is ready when Start returns.
        SceneManager.LoadScene("menu_scene");
        Engine.Frame();
    }

    public static void Command(string line)
    {
        // Runs of spaces are skipped, so "hold  W  1" still gives three words; tabs do not
        // separate words.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float a = 0, b = 0;
        KeyCode key = 0;
        // Each guard checks the word count and parses the arguments, so a known verb with bad
        // arguments, such as "hold W" or "press Q", reaches the unknown-command line.
        switch (words.Length == 0 ? "" : words[0])
        {
            case "":
                break;
            case "look" when words.Length == 1:
                Look();
                break;
            case "click" when words.Length == 2:
                Click(words[1]);
                break;
            case "press" when words.Length == 2 && Key(words[1], out key):
                // Wait turns 1/60 s into exactly one frame, so both GetKeyDown and GetKey are true
                // in that frame.
                Hold(key, Time.deltaTime);
                break;
            case "hold" when words.Length == 3 && Key(words[1], out key) && Number(words[2], out a):
                Hold(key, a);
                break;
            case "swipe" when words.Length == 3 && Number(words[1], out a) && Number(words[2], out b):
                Swipe(a, b);
                break;
            case "wait" when words.Length == 2 && Number(words[1], out a):
                Wait(a);
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    static bool Key(string name, out KeyCode key)
    {
        // TryParse ignores case, so "leftarrow" works. It also accepts plain numbers, and
        // IsDefined turns away one such as "42" that matches no KeyCode.
        return Enum.TryParse(name, true, out key) && Enum.IsDefined(key);
    }

    static bool Number(string text, out float number)
    {
        // With the invariant culture, "0.1" means a tenth on any machine. The Float style allows a
        // sign, so swipe offsets may be negative.
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
    }

    static void Wait(float seconds)
    {
        // Seconds become whole frames, rounded: 2.95 s is 177 frames and 0.1 s is 6. Zero, a
        // negative time or anything under half a frame runs no frame, and the loop stops once a
        // script quits.
        for (int frame = 0; frame < Math.Round(seconds / Time.deltaTime) && !Application.hasQuit; frame++)
        {
            Engine.Frame();
        }
    }

    static void Click(string name)
    {
        // Only live objects of the active scene are searched. A matching name without a Button is
        // passed over in favour of the first one that has a Button.
        Button button = SceneManager.GetActiveScene().GetRootGameObjects().Where(o => o.name == name)
            .Select(o => o.GetComponent<Button>()).FirstOrDefault(found => found != null);
        if (button == null)
        {
            Console.WriteLine("no button named " + name);
            return;
        }
        button.onClick.Invoke();
        // Listeners run at once, but a scene they load replaces the old one only at the end of a
        // frame. Running that frame here means the next scene is built and started before the next
        // command.
        Engine.Frame();
    }

    static void Hold(KeyCode key, float seconds)
    {
        // The down key is cleared at the end of the first frame, and the held key only after the
        // wait, so GetKeyDown is true for one frame and GetKey for all of them.
        Input.held.Add(key);
        Input.down.Add(key);
        Wait(seconds);
        Input.held.Remove(key);
    }

    static void Swipe(float dx, float dy)
    {
        // Began keeps the default (0, 0) position, so the end position is the whole swipe. Each
        // array is cleared at the end of its frame.
        Input.touches = new[] { new Touch { phase = TouchPhase.Began } };
        Engine.Frame();
        Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2(dx, dy) } };
        Engine.Frame();
    }

    static void Look()
    {
        // Prints without running a frame.
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (GameObject shown in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            Text text = shown.GetComponent<Text>();
            Console.WriteLine("  " + shown.name + " " + shown.transform.localPosition + (text != null ? " \"" + text.text + "\"" : ""));
        }
    }

    static void MenuScene()
    {
        // Builders run inside SceneManager.EndFrame, after the old objects are marked destroyed.
        // Objects made here Start later in that same frame, so fields set right after AddComponent
        // are in place before Start, as inspector values would be.
        new GameObject("Play").AddComponent<FirstPlayScript>();
        Credits();
        Exit();
        PlayIntroAudioScript music = new GameObject("Music").AddComponent<PlayIntroAudioScript>();
        music.startClip = new AudioClip("menu_start", 3);
        music.loopClip = new AudioClip("menu_loop", 4);
        music.introDialogClips = Clips("menu_dialog", 3);
        new GameObject("Reset").AddComponent<ResetDataScript>();
    }

    static void InstructionScene()
    {
        new GameObject("Play").AddComponent<PlayScript>();
        Exit();
    }

    static void MainScene()
    {
        // Prefabs are not live, so they never Start or Update. Instantiate copies their components
        // memberwise, so the clips set here reach every clone, and the clones share the same
        // arrays.
        LevelScript level = new GameObject("Level").AddComponent<LevelScript>();
        level.coinPrefab = Prefab<CoinScript>("coin").gameObject;
        PlayerScript player = Prefab<PlayerScript>("player");
        player.captureSound = new AudioClip("capture", 1);
        player.captureSounds = Clips("capture_dialog", 3);
        player.oneLeftSounds = Clips("one_left_dialog", 2);
        level.playerPrefab = player.gameObject;
        // Each thief prefab gets its own clip named coin, and that name is printed when a thief
        // steals.
        level.robberBluePrefab = Thief("robber_blue");
        level.robberGreenPrefab = Thief("robber_green");
        level.robberOrangePrefab = Thief("robber_orange");
        level.professorPrefab = Thief("professor");
        level.scoreText = Label("Score");
        IntroScript intro = new GameObject("Intro").AddComponent<IntroScript>();
        intro.introDialogSounds = Clips("intro_dialog", 3);
        intro.randomAudio.AddRange(Clips("random_comment", 4));
        Exit();
    }

    static void WinScene()
    {
        EndScreenScript end = new GameObject("EndScreen").AddComponent<EndScreenScript>();
        end.gameObject.AddComponent<AudioSource>();
        end.winDialogSounds = Clips("win_dialog", 3);
        end.highscoreDialogSounds = Clips("highscore_dialog", 2);
        end.highscoreExplosionSound = new AudioClip("highscore_explosion", 2);
        end.pointText = Label("Points");
        end.highScoreText = Label("Highscore");
        Replay();
    }

    static void LoseScene()
    {
        new GameObject("Result").AddComponent<EndScreenLoseScript>();
        new GameObject("Dialog").AddComponent<LoseDialogScript>().loseDialogSounds = Clips("lose_dialog", 3);
        Replay();
    }

    static void CreditsScene()
    {
        new GameObject("Back").AddComponent<BackScript>();
    }

    static void Replay()
    {
        new GameObject("Play").AddComponent<PlayScript>();
        Credits();
        Exit();
    }

    static void Credits()
    {
        GameObject credits = new GameObject("Credits");
        // The click is bound to the Click method of this object's own CreditsScript instance.
        credits.AddComponent<Button>().onClick.AddListener(credits.AddComponent<CreditsScript>().Click);
    }

    static void Exit()
    {
        new GameObject("Exit").AddComponent<ExitScript>();
    }

    /// <summary>
    /// AddComponent also adds any component the type requires through RequireComponent.
    /// </summary>
    static T Prefab<T>(string name) where T : Component
    {
        return GameObject.Prefab(name).AddComponent<T>();
    }

    static GameObject Thief(string name)
    {
        EnemyScript thief = Prefab<EnemyScript>(name);
        thief.coinClip = new AudioClip("coin", 1);
        return thief.gameObject;
    }

    static Text Label(string name)
    {
        return new GameObject(name).AddComponent<Text>();
    }

    static AudioClip[] Clips(string name, int count)
    {
        // Names start at 1: Clips("intro_dialog", 3) gives intro_dialog_1 to intro_dialog_3, each
        // two seconds long.
        return Enumerable.Range(1, count).Select(i => new AudioClip(name + "_" + i, 2)).ToArray();
    }
}
