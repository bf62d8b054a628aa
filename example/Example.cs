// The engine's part for the console: the scene and the prefabs built in code, the frames, the keys and a text view of the screen.
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Example
{
    /// <summary>
    /// Builds the scene from scratch: the menu and its panels, the walls, trap and cheese, the
    /// sound managers, and the prefabs the game loads by path; objects passed to Resources.Add
    /// leave the scene and stay only as prefabs.
    /// </summary>
    public static void LoadScene()
    {
        // Empties the scene roots, the remembered trigger pairs and the held keys; registered
        // prefabs stay but are replaced path by path below.
        Engine.Clear();
        GameObject menuObject = Make("Menu");
        Menu menu = menuObject.AddComponent<Menu>();
        GameObject progressObject = Make("ProgressTracker");
        ProgressTracker progress = progressObject.AddComponent<ProgressTracker>();
        // Each panel is a direct child of Menu, which is how Look and the tests recognise panels.
        Panel(menuObject, "Main", ("play", () => menu.goToMenu("LevelSelector")), ("deleteProgress", progress.deleteAllProgress), ("quit", menu.quitGame));
        // Range(1, 4) gives level1button to level4button, each lambda keeping its own n, so
        // level3button shows InGame and then calls makeLevel(3); back comes last.
        Panel(menuObject, "LevelSelector", Enumerable.Range(1, 4)
            .Select(n => ("level" + n + "button", (Action)(() => { menu.goToMenu("InGame"); menu.makeLevel(n); })))
            .Append(("back", () => menu.goToMenu("Main"))).ToArray());
        GameObject inGame = Panel(menuObject, "InGame");
        inGame.AddComponent<InGameUI>();
        Make("timer", inGame).AddComponent<Text>();
        Panel(menuObject, "Pause", ("resume", menu.togglePause), ("giveUp", menu.quitLevel));
        Panel(menuObject, "GameOver", ("back", () => menu.goToMenu("LevelSelector")));
        Panel(menuObject, "LevelSuccessful", ("back", () => menu.goToMenu("LevelSelector")));

        GameObject walls = Make("wallsParent");
        walls.AddComponent<WallManager>();
        // Make sets positions after parenting, so (0, 4.5), (-6, 3) and (-3, -1) are world
        // positions under wallsParent.
        GameObject wall = Make("wall", walls, 0, 4.5f);
        wall.AddComponent<SpriteRenderer>();
        wall.AddComponent<BoxCollider2D>();
        GameObject trap = Make("trap", walls, -6, 3);
        trap.AddComponent<Trap>();
        trap.AddComponent<BoxCollider2D>();
        GameObject cheese = Make("cheese", walls, -3, -1);
        cheese.AddComponent<Cheese>();
        cheese.AddComponent<BoxCollider2D>();

        Make("SfxManager").AddComponent<AudioSource>().gameObject.AddComponent<SfxManager>();
        Make("MusicManager").AddComponent<AudioSource>().gameObject.AddComponent<MusicManager>();

        Resources.Add("Level", Make("Level").AddComponent<Level>().gameObject);
        GameObject dude = Prefab("Prefabs/dude", "Prefabs/Sprites/Dude/idleFrontView01");
        dude.AddComponent<Rigidbody2D>();
        dude.AddComponent<BoxCollider2D>();
        dude.AddComponent<PlayerMovement>().speed = 5;
        GameObject mouse = Prefab("Prefabs/mouse", "Prefabs/Sprites/Mouse/idleFrontView01");
        mouse.AddComponent<Rigidbody2D>();
        mouse.AddComponent<BoxCollider2D>();
        Mouse mouseScript = mouse.AddComponent<Mouse>();
        mouseScript.speed = 3;
        // Instantiate copies components member by member, so every mouse made from this prefab
        // refers to this one scene cheese.
        mouseScript.cheese = cheese;
        GameObject mousehole = Prefab("Prefabs/mousehole", null);
        mousehole.AddComponent<BoxCollider2D>();
        mousehole.AddComponent<Mousehole>();
        Prefab("Prefabs/LevelBackground", null);
        Resources.Add("ButtonStuff/ButtonDoorManager", Make("ButtonDoorManager").AddComponent<DoorButtonManager>().gameObject);
        Resources.Add("ButtonStuff/door", Make("door").AddComponent<Door>().gameObject);
        GameObject button = Prefab("ButtonStuff/button", null);
        button.AddComponent<BoxCollider2D>();
        button.AddComponent<ButtonScript>();
        Prefab("ButtonStuff/spike", "Prefabs/Sprites/Spikes/spikes03").AddComponent<BoxCollider2D>();
    }

    /// <summary>
    /// The new object starts as a root; SetParent moves it under parent first, so x and y end up as
    /// world coordinates.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var gameObject = new GameObject(name);
        if (parent != null) gameObject.transform.SetParent(parent.transform);
        gameObject.transform.position = new Vector3(x, y, 0);
        return gameObject;
    }

    static GameObject Panel(GameObject menu, string name, params (string, Action)[] buttons)
    {
        GameObject panel = Make(name, menu);
        // Each button is a child named by its string, with its action as the only click listener.
        foreach ((string button, Action call) in buttons) Make(button, panel).AddComponent<Button>().onClick.AddListener(call);
        return panel;
    }

    // a prefab with a SpriteRenderer, registered under its path
    static GameObject Prefab(string path, string sprite)
    {
        GameObject prefab = Make(path.Split('/').Last());
        prefab.AddComponent<SpriteRenderer>().sprite = sprite == null ? null : Resources.Load<Sprite>(sprite);
        Resources.Add(path, prefab);
        return prefab;
    }

    /// <summary>
    /// Runs Math.Round(seconds / Time.deltaTime) frames, so 1.5 s is 75 frames and zero or negative
    /// seconds run none; each frame also sleeps 20 ms of real time.
    /// </summary>
    static void Frames(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++)
        {
            Engine.Frame();
            Thread.Sleep(20);
        }
    }

    /// <summary>
    /// For each shown object, parents first, prints a panel's buttons among its direct children,
    /// any text with its size, any sprite with its world position to two decimals with a dot in
    /// every culture, and any playing sound.
    /// </summary>
    static void Look()
    {
        foreach (GameObject g in Engine.Active())
        {
            if (g.transform.parent != null && g.transform.parent.name == "Menu")
                Console.WriteLine("panel " + g.name + ": " + string.Join(", ", Enumerable.Range(0, g.transform.childCount)
                    .Select(i => g.transform.GetChild(i).GetComponent<Button>()).Where(b => b != null)
                    .Select(b => b.name + (b.interactable ? "" : " (not interactable)"))));
            if (g.GetComponent<Text>() is Text text) Console.WriteLine("text " + g.name + ": \"" + text.text + "\", size " + text.fontSize);
            if (g.GetComponent<SpriteRenderer>() is SpriteRenderer r)
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} at ({1:0.00}, {2:0.00}): {3}",
                    g.name, g.transform.position.x, g.transform.position.y, r.sprite == null ? "blank" : r.sprite.name));
            if (g.GetComponent<AudioSource>() is AudioSource a && a.isPlaying) Console.WriteLine("playing " + a.clip.name);
        }
    }

    static void Main()
    {
        bool quit = false;
        // Quit only raises this event, so the loop ends after the command that caused it, or at
        // end of input.
        Application.quitting += () => quit = true;
        LoadScene();
        Engine.Frame();
        Console.WriteLine("Commands: click NAME, hold KEY SECONDS, wait SECONDS, look");
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float seconds = 0;
            // The last word is parsed in the invariant culture, so 0.5 works in any locale; the
            // Length check keeps Last from throwing on a blank line.
            bool timed = words.Length > 0 && float.TryParse(words.Last(), NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
            if (words.Length == 0) continue;
            if (words[0] == "look" && words.Length == 1) Look();
            else if (words[0] == "wait" && words.Length == 2 && timed) Frames(seconds);
            else if (words[0] == "hold" && words.Length == 3 && timed && Input.Hold(words[1]))
            {
                Frames(seconds);
                Input.Release(words[1]);
            }
            else if (words[0] == "click" && words.Length == 2)
            {
                // Only shown objects are searched, parents before children, so a name on several
                // panels, such as back, picks the first shown one.
                Button button = Engine.Active().Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null && b.name == words[1]);
                if (button == null) Console.WriteLine("No button " + words[1] + " is shown.");
                else if (!button.interactable) Console.WriteLine(words[1] + " can't be clicked now.");
                else
                {
                    button.OnPointerClick();
                    Engine.Frame();
                }
            }
            else Console.WriteLine("Unknown command: " + line);
        }
    }
}
