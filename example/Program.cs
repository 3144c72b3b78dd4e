// The start: does the engine's part for the game's scripts. It builds the scene in code, runs frames
// and presses the scene's buttons from commands typed one a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene as the engine would load it, its editor fields filled by reflection.
/// </summary>
public class Scene
{
    /// <summary>
    /// Kept so Command, Show and the tests can read or press these objects directly instead of
    /// searching the world for them.
    /// </summary>
    public readonly GameObject dialog, xmasPanel, newYearPanel, missionPanel;
    public readonly Text heading, instruction, waveText;
    public readonly Button yes, no;
    public readonly OfferManager offer;

    public Scene()
    {
        // Set before any component is added, because adding one runs its Awake at once in
        // PlayerLoop.Awake, so a script that reads the identifier from Awake already sees it.
        Application.identifier = "com.example.wavegame";
        GameObject menu = new GameObject("MainMenuPopUp");
        dialog = Child("Dialog", menu);
        heading = Child("Heading", dialog).AddComponent<Text>();
        instruction = Child("Instruction", dialog).AddComponent<Text>();
        yes = Child("Yes", dialog).AddComponent<Button>();
        no = Child("No", dialog).AddComponent<Button>();
        // Each button's label lives on a child named Text; Show reads it with
        // GetComponentInChildren, which finds children only through the parent link that Child
        // sets.
        Child("Text", yes.gameObject).AddComponent<Text>();
        Child("Text", no.gameObject).AddComponent<Text>();
        // Fill runs after AddComponent, which has already called Awake, so this component's Awake
        // sees these fields still unset, whereas the engine fills editor fields before Awake.
        Fill(menu.AddComponent<MainMenuPopUp>(), ("headingText", heading), ("instructionText", instruction),
            ("positiveButton", yes), ("negativeButton", no), ("Dialog", dialog));

        offer = new GameObject("OfferManager").AddComponent<OfferManager>();
        offer.xmasPanel = xmasPanel = Hidden("Christmas");
        offer.newYearPanel = newYearPanel = Hidden("New Year");

        // Its Awake stores the static Instance that MainMenuController's watchVideoOnClick goes
        // through.
        new GameObject("IntegrationManager").AddComponent<IntegrationManager>();
        // With 100 here, the test that starts from 50 cash expects 150 after one watched video.
        Fill(new GameObject("MainMenuController").AddComponent<MainMenuController>(), ("cashReward", 100));
        Fill(new GameObject("WeaponStoreManager").AddComponent<WeaponStoreManager>(), ("weapons", new[] { "Pistol", "Shotgun", "Rifle" }));
        Fill(new GameObject("GameController").AddComponent<GameController>(), ("missionCompletedPanel", missionPanel = Hidden("Mission Completed")));

        // Three controller and speed pairs; the wave test accepts a spawned enemy only if it
        // carries one of these exact pairs.
        ControllerAttributes[] controllers = new[] { ("Walk", 0.8f), ("Run", 1.2f), ("Sprint", 1.6f) }
            .Select(c => new ControllerAttributes { controller = new RuntimeAnimatorController { name = c.Item1 }, speed = c.Item2 }).ToArray();
        GameObject boss = Enemy("Boss");
        boss.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { name = "BossRage" };
        // Spawners at x 0, 15 and -15, the only x values the wave test allows for spawned enemies.
        NPCSpawner[] spawners = new[] { new Vector3(0, 0, 20), new Vector3(15, 0, 10), new Vector3(-15, 0, 10) }.Select(position => {
            NPCSpawner spawner = new GameObject("Spawner").AddComponent<NPCSpawner>();
            spawner.transform.position = position;
            return spawner;
        }).ToArray();
        waveText = Hidden("Wave").AddComponent<Text>();
        WaveAttributes[] waves = {
            new WaveAttributes { waveName = "First", waveIndex = 0, waveEnemies = 3, waveStartTime = 2, minGenrateRate = 1, maxGenrateRate = 2 },
            new WaveAttributes { waveName = "Second", waveIndex = 1, waveEnemies = 2, isBossEnemyAvailable = true, bossEnemy = boss, waveStartTime = 3, minGenrateRate = 1, maxGenrateRate = 2 },
        };
        // Added last; its Start, like every added behaviour's, waits for the next PlayerLoop.Run
        // frame, and by then Fill has set these fields.
        Fill(new GameObject("MyWaveController").AddComponent<MyWaveController>(), ("controllers", controllers),
            ("enemies", new[] { Enemy("Zombie"), Enemy("Crawler") }), ("spawners", spawners), ("enemyWaves", waves), ("txt_WaveIndex", waveText));
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static GameObject Hidden(string name)
    {
        GameObject hidden = new GameObject(name);
        hidden.SetActive(false);
        return hidden;
    }

    /// <summary>
    /// An enemy prefab; the engine keeps prefabs apart from the scene, so only copies are shown.
    /// </summary>
    static GameObject Enemy(string name)
    {
        GameObject enemy = new GameObject(name);
        enemy.AddComponent<Animator>();
        return enemy;
    }

    /// <summary>
    /// Sets non-public instance fields by name through reflection; a name that is not such a field
    /// of the component's own type makes GetField return null, and SetValue then throws
    /// NullReferenceException.
    /// </summary>
    static void Fill(Component target, params (string field, object value)[] fields)
    {
        foreach ((string field, object value) in fields)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }
    }

    public Animator[] Spawned()
    {
        // Only clones count, because the prefabs made by Enemy are live objects with Animators
        // too, and Instantiate gives its copies a (Clone) suffix.
        return UnityEngine.Object.FindObjectsOfType<Animator>().Where(enemy => enemy.gameObject.name.EndsWith("(Clone)")).ToArray();
    }

    /// <summary>
    /// Carries out one typed command.
    /// </summary>
    public void Command(string line)
    {
        // The line is split on single spaces, so a wait with two spaces before the number gives
        // three words and matches no command.
        string[] words = line.Split(' ');
        if (line == "yes" || line == "no")
        {
            Button button = line == "yes" ? yes : no;
            // A press goes through only when both the dialog and that button are active, as a
            // hidden button can't be clicked; the zombie-mode notice hides yes this way.
            if (dialog.activeSelf && button.gameObject.activeSelf)
            {
                button.onClick.Invoke();
            }
            else
            {
                Console.WriteLine("The " + line + " button is hidden: it can't be pressed.");
            }
        }
        else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            // Rounded to 0.02 s frames, so wait 1 runs 50 frames and wait 0.005 runs none.
            PlayerLoop.Run(seconds);
        }
        else if (words.Length == 2 && words[0] == "kill")
        {
            MyWaveController.instance.EnemyDie(words[1]);
        }
        else if (!Press(MainMenuPopUp.instance, line) && !Press(offer, line))
        {
            // Reached only when Press finds no matching method on the popup and then none on the
            // offer manager; the popup is tried first, so a name found on both goes to the popup.
            Console.WriteLine("'" + line + "' is not a command.");
        }
    }

    /// <summary>
    /// The press of the scene button that calls the named method; a method that only takes the
    /// caller's action gets one that says it ran.
    /// </summary>
    static bool Press(Component target, string name)
    {
        // Takes only public instance methods declared on the component's own type, with no
        // parameter or a single Action; when both forms exist, OrderBy makes the parameterless one
        // win.
        MethodInfo method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)
            .Where(m => m.Name == name && m.GetParameters().Length <= 1 && m.GetParameters().All(p => p.ParameterType == typeof(Action)))
            .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
        // The one-parameter form receives an action that only prints, so the output shows whether
        // it was called; the parameterless form gets null arguments.
        object[] arguments = method?.GetParameters().Length == 1 ? new object[] { (Action)(() => Console.WriteLine("The caller's action ran.")) } : null;
        // DoNotWrapExceptions lets a script's exception reach Main's catch as itself rather than
        // wrapped in TargetInvocationException, so its own type name is printed.
        method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        return method != null;
    }

    /// <summary>
    /// Writes what a player would see.
    /// </summary>
    public void Show()
    {
        // Line breaks in the instruction are turned into spaces, and only active buttons are
        // listed, each by the text of its child label.
        Console.WriteLine(dialog.activeSelf ? "Dialog: " + heading.text + " | " + instruction.text.Replace("\n", " ") + " | "
            + string.Join(" ", new[] { yes, no }.Where(b => b.gameObject.activeSelf).Select(b => "[" + b.GetComponentInChildren<Text>().text + "]")) : "Dialog: hidden");
        Console.WriteLine("Offer panels shown: " + (xmasPanel.activeSelf ? "Christmas " : "") + (newYearPanel.activeSelf ? "New Year" : "") + (xmasPanel.activeSelf || newYearPanel.activeSelf ? "" : "none"));
        Console.WriteLine(waveText.gameObject.activeSelf ? "Wave: " + waveText.text : "Wave: hidden");
        foreach (Animator enemy in Spawned())
        {
            Console.WriteLine("Enemy " + enemy.gameObject.name + " at " + enemy.transform.position + ", " + enemy.runtimeAnimatorController.name + " at speed " + enemy.speed.ToString(CultureInfo.InvariantCulture));
        }
        Console.WriteLine("Mission completed panel: " + (missionPanel.activeSelf ? "shown" : "hidden"));
        // The keys come out sorted, since the stub keeps them in a SortedDictionary.
        Console.WriteLine("PlayerPrefs: " + string.Join(", ", PlayerPrefs.saved.Select(saved => saved.Key + "=" + saved.Value)));
    }
}

public static class Program
{
    public static void Main()
    {
        Scene scene = new Scene();
        // 0.02 s is one frame, which is enough to run Start on every behaviour added while the
        // scene was built, before the first Show.
        PlayerLoop.Run(0.02f);
        scene.Show();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine("> " + line);
            // As in the engine, an exception in a script is written out and the game goes on.
            try
            {
                // Trimmed so that spaces around a command don't break the exact matches in
                // Command.
                scene.Command(line.Trim());
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.GetType().Name + ": " + exception.Message);
            }
            scene.Show();
        }
    }
}
