// Does Unity's part for the game scripts, in place of the engine and its scenes: builds the
// scenes' objects in code, loads Menu, and turns each typed line into a back-key press or a
// button click followed by one frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Keeps every built object in m_Objects in creation order, tagged with its scene and its starting
/// state. Build fills the list, Run turns one input line into one frame, and SwitchScene turns
/// objects on or off by their tag whenever SceneManager's active scene name differs from m_Scene.
/// </summary>
public static class Host
{
    // Each object with its scene ("" for those in every scene) and whether it starts active there.
    static readonly List<(string scene, GameObject obj, bool active)> m_Objects = new List<(string, GameObject, bool)>();
    /// <summary>
    /// Holds the objects that have already been sent Start. HashSet.Add returns true only the first
    /// time, which is how Run sends Start once to each object, on the first frame it is active.
    /// </summary>
    static readonly HashSet<GameObject> m_Started = new HashSet<GameObject>();
    /// <summary>
    /// Names the scene whose objects are currently switched on.
    /// </summary>
    static string m_Scene;

    /// <summary>
    /// Prints the starting state, then does one Run and one Print per input line. It stops when
    /// input ends or when Application.Quit raises quitting; a Quit during a line still lets that
    /// line's state print.
    /// </summary>
    public static void Main()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Build();
        Print();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
            Print();
        }
    }

    /// <summary>
    /// Builds the scenes anew, loads Menu and runs the game's start-up methods.
    /// </summary>
    public static void Build()
    {
        // Destroys the previous build's objects newest first, the same order SwitchScene uses to
        // leave a scene. On the first call the list is empty.
        for (int i = m_Objects.Count - 1; i >= 0; i--)
        {
            Object.DestroyImmediate(m_Objects[i].obj);
        }
        m_Objects.Clear();
        m_Started.Clear();
        // Resetting to null makes the SwitchScene below enter Menu even when the previous build
        // ended in Menu; otherwise it would return early and leave Menu's objects off.
        m_Scene = null;

        // Scene-less active objects are live at once, so the stub's AddComponent sends their Awake
        // and OnEnable immediately.
        UIManager manager = Add("", "UIManager", true).AddComponent<UIManager>();
        manager.Loader = manager.gameObject.AddComponent<SceneLoader>();
        // The DynamicDifficultyManager rides on the LaunchController object, and its Awake sets
        // DynamicDifficultyManager.Instance.
        Add("", "LaunchController", true).AddComponent<LaunchController>().gameObject.AddComponent<DynamicDifficultyManager>();
        TimeManager time = Add("", "TimeManager", true).AddComponent<TimeManager>();
        // These are per-level tables indexed from 0, so level button i reads entry i-1. For
        // example, Level 3 reads index 2: 15 enemies in 2:45, which is what the picker test
        // expects.
        time.m_EnemiesInLevel = new[] { 5, 10, 15, 20, 25 };
        time.m_MinutesToBeat = new[] { 1, 1, 2, 2, 3 };
        time.m_SecondsToBeat = new[] { 30, 5, 45, 0, 15 };
        GameObject completed = Add("", "CompletedLevel", false);
        GameObject[] normalLook = Enumerable.Range(0, 8).Select(i => Add("", "NormalLook" + i, true)).ToArray();

        // Menu objects record true as their starting state, but Add keeps them off until
        // SwitchScene enters Menu.
        GameObject playGame = Add("Menu", "PlayGame", true);
        GameObject tutorialA = Add("Menu", "TutorialA", true);
        GameObject tutorialB = Add("Menu", "TutorialB", true);
        TutorialButtonController tutorialButtons = Add("Menu", "TutorialButtons", true).AddComponent<TutorialButtonController>();
        Set(tutorialButtons, "playGameObject", playGame);
        Set(tutorialButtons, "tutorialGameObjectA", tutorialA);
        Set(tutorialButtons, "tutorialGameObjectB", tutorialB);
        Add("Menu", "MenuCanvas", true).AddComponent<MenuCanvasManager>();
        // The menu's own LevelSelectManager holds the tutorial's information panel.
        GameObject tutorialPanel = Add("Menu", "TutorialPanel", false);
        GameObject tutorialPlay = Add("Menu", "TutorialPlayButton", false);
        LevelSelectManager tutorial = Add("Menu", "Tutorial", true).AddComponent<LevelSelectManager>();
        tutorial.m_InformationPanel = tutorialPanel;
        tutorial.m_PlayButton = tutorialPlay;
        tutorial.m_CompletedLevel = completed;
        tutorial.m_NormalLook = normalLook;
        // The menu's manager gets no level-select elements, unlike the picker's manager, which
        // gets one.
        Set(tutorial, "levelSelectElements", new GameObject[0]);

        // Buttons come before their manager, so they are live when it is enabled.
        Sprite[] weapons = new Sprite[5];
        // Each level button gets Index i and scene name "Level"+i, while its weapon sprite goes to
        // slot i-1 of the 0-based weapons array.
        for (int i = 1; i <= 5; i++)
        {
            LevelSelectButton button = Add("LevelSelect", "Level" + i, true).AddComponent<LevelSelectButton>();
            button.gameObject.AddComponent<Image>();
            button.Index = i;
            button.LevelSceneName = "Level" + i;
            button.m_Lock = Add("LevelSelect", "Lock" + i, false);
            // Stars are named like Level3Star2, and each has an Image with no sprite until
            // ActiveStars sets one.
            button.m_Stars = Enumerable.Range(1, 3).Select(j => Add("LevelSelect", "Level" + i + "Star" + j, true).AddComponent<Image>()).ToArray();
            weapons[i - 1] = new Sprite { name = "Weapon" + i };
        }
        GameObject panel = Add("LevelSelect", "InformationPanel", false);
        GameObject play = Add("LevelSelect", "PlayButton", false);
        GameObject comic = Add("LevelSelect", "ComicPanel", false);
        // The order LevelText, MissionText, RewardText must match the texts[0..2] assignments
        // below.
        Text[] texts = new[] { "LevelText", "MissionText", "RewardText" }.Select(n => Add("LevelSelect", n, true).AddComponent<Text>()).ToArray();
        UIDifficultyButton[] difficulty = new[] { "EasyButton", "MediumButton", "HardButton" }.Select(n => Add("LevelSelect", n, true).AddComponent<UIDifficultyButton>()).ToArray();
        Array.ForEach(difficulty, d => d.gameObject.AddComponent<Image>());
        WeaponImageSwap reward = Add("LevelSelect", "RewardImage", true).AddComponent<WeaponImageSwap>();
        reward.gameObject.AddComponent<Image>();
        reward.m_Weapons = weapons;
        GameObject elements = Add("LevelSelect", "LevelSelectElements", true);
        LevelSelectManager select = Add("LevelSelect", "LevelSelectManager", true).AddComponent<LevelSelectManager>();
        select.m_InformationPanel = panel;
        select.m_PlayButton = play;
        Set(select, "comicPanel", comic);
        select.m_LevelText = texts[0];
        select.m_MissionText = texts[1];
        select.m_RewardText = texts[2];
        select.m_EasyButton = difficulty[0].GetComponent<Image>();
        select.m_MediumButton = difficulty[1].GetComponent<Image>();
        select.m_HardButton = difficulty[2].GetComponent<Image>();
        Set(select, "difficultyButtons", new LevelSelectManager.DifficultyButtons { easy = difficulty[0], medium = difficulty[1], hard = difficulty[2] });
        select.m_GoldStar = new Sprite { name = "GoldStar" };
        select.m_GreyStar = new Sprite { name = "GreyStar" };
        select.m_RewardImage = reward;
        select.m_CompletedLevel = completed;
        select.m_NormalLook = normalLook;
        Set(select, "levelSelectElements", new[] { elements });

        // Level0 through Level5 each get one object named HoldButton, so Find("HoldButton")
        // returns the Level0 one.
        for (int i = 0; i <= 5; i++)
        {
            Add("Level" + i, "HoldButton", true).AddComponent<UIInputButton>();
        }

        // LoadScene only sets the active name; SwitchScene then switches on Menu's objects,
        // sending their OnEnable.
        SceneManager.LoadScene("Menu");
        SwitchScene();
        // As Unity does after the first scene loads.
        foreach (MethodInfo method in typeof(LevelSelectManager).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)))
        {
            if (method.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute)))
            {
                method.Invoke(null, null);
            }
        }
    }

    /// <summary>
    /// One typed line: "Escape" presses the back key, "Type.Method [ObjectName]" clicks; then one
    /// frame, and the scene's objects are swapped when another scene was loaded.
    /// </summary>
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Only the exact line "Escape" presses the key. Something like " Escape" splits to one
        // word and goes to Click instead.
        Input.pressedKey = line == "Escape" ? KeyCode.Escape : KeyCode.None;
        // A blank line clicks nothing and only runs a frame, which lets Start run before any
        // click.
        if (words.Length > 0 && Input.pressedKey == KeyCode.None)
        {
            Click(words);
        }
        // The click happens before Start, so on the first line a clicked component has not had
        // Start yet. The list is taken once, so objects switched on during this frame wait until
        // the next line.
        List<GameObject> active = Active();
        // ToList marks every newly active object as started before any Start is sent.
        foreach (GameObject obj in active.Where(o => m_Started.Add(o)).ToList())
        {
            obj.SendMessage("Start");
        }
        active.ForEach(o => o.SendMessage("Update"));
        // Clearing the key makes GetKeyDown true for only one frame.
        Input.pressedKey = KeyCode.None;
        // A scene loaded by the click, Start or Update swaps objects only after the frame. The new
        // scene's objects get Start on the next line.
        SwitchScene();
    }

    /// <summary>
    /// The named object, in any scene.
    /// </summary>
    public static GameObject Find(string name)
    {
        // Returns the first match in creation order, active or not, or null when nothing has that
        // name.
        return m_Objects.Select(o => o.obj).FirstOrDefault(o => o.name == name);
    }

    static GameObject Add(string scene, string name, bool active)
    {
        GameObject obj = new GameObject(name);
        // Only the objects of every scene are live before a scene loads.
        obj.SetActive(scene == "" && active);
        m_Objects.Add((scene, obj, active));
        return obj;
    }

    // Sets a [SerializeField] private field, as the scene would.
    static void Set(object target, string field, object value)
    {
        // Finds only non-public instance fields declared on the target's runtime type. An unknown
        // name makes GetField return null, and this line then throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    static List<GameObject> Active()
    {
        // Keeps creation order, so buttons come before their managers and the first match for a
        // type is the oldest.
        return m_Objects.Select(o => o.obj).Where(o => o.activeSelf).ToList();
    }

    static void Click(string[] words)
    {
        // Only the first and last dot-separated parts are used: "A.B.C" means type A, method C.
        // The type is looked up by bare name, so a type inside a namespace is not found.
        string[] name = words[0].Split('.');
        Type type = typeof(LevelSelectManager).Assembly.GetType(name[0]);
        // GetMethod by name finds public methods only.
        MethodInfo method = type?.GetMethod(name.Last());
        // Takes the first active component of the type, with the Object bool conversion skipping
        // missing ones. "LevelSelectManager.X" therefore reaches the Tutorial object's manager in
        // Menu and the picker's manager in LevelSelect.
        Component target = type == null ? null : Active().Select(o => o.GetComponent(type)).FirstOrDefault(c => c);
        // The object is named by the last word; with a single word that is the method name itself,
        // which normally matches no object.
        GameObject obj = Find(words.Last());
        // Because && binds tighter than ||, a missing object only matters when some parameter is
        // not a PointerEventData. A method taking nothing or only pointer data runs without an
        // object.
        if (method == null || !target || !obj && method.GetParameters().Any(p => p.ParameterType != typeof(PointerEventData)))
        {
            Console.WriteLine("Unknown or inactive: " + string.Join(" ", words));
            return;
        }
        try
        {
            // Each PointerEventData parameter gets a new instance, and every other parameter gets
            // the object's component of that type, which may be null.
            method.Invoke(target, method.GetParameters().Select(p => p.ParameterType == typeof(PointerEventData) ? new PointerEventData() : (object)obj.GetComponent(p.ParameterType)).ToArray());
        }
        catch (TargetInvocationException e)
        {
            // As in Unity, an exception in a click is logged and the game goes on.
            Console.WriteLine(e.InnerException);
        }
    }

    // Leaves the old scene (its manager, added last, disabled first) and enters the new one.
    static void SwitchScene()
    {
        if (SceneManager.GetActiveScene().name == m_Scene)
        {
            return;
        }
        for (int i = m_Objects.Count - 1; i >= 0; i--)
        {
            // On the first call m_Scene is null, and no entry matches.
            if (m_Objects[i].scene == m_Scene)
            {
                m_Objects[i].obj.SetActive(false);
            }
        }
        m_Scene = SceneManager.GetActiveScene().name;
        // Objects of the new scene go back to their Add-time state, not to the state they had when
        // the scene was left, so re-entering a scene resets panels that a click had shown.
        foreach (var o in m_Objects.Where(o => o.scene == m_Scene))
        {
            o.obj.SetActive(o.active);
        }
    }

    static void Print()
    {
        // For example, a grey level button with no sprite prints as "  Level3 RGBA(0.600, 0.600,
        // 0.600, 1.000)".
        Console.WriteLine("[" + SceneManager.GetActiveScene().name + "]");
        foreach (GameObject obj in Active())
        {
            Text text = obj.GetComponent<Text>();
            Image image = obj.GetComponent<Image>();
            UIInputButton hold = obj.GetComponent<UIInputButton>();
            Console.WriteLine("  " + obj.name + (text ? " \"" + text.text + "\"" : "")
                + (image ? " " + image.color + (image.sprite ? " " + image.sprite.name : "") : "")
                + (hold ? " held: " + hold.m_Status : ""));
        }
    }
}
