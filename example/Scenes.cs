// The host's part, which Unity does from the scene files (not part of the project): it makes each
// scene's objects from the scripts' public fields and clicks their buttons.
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    // The music object, kept across loads, and scene 0, which loads on the first frame.
    public static void Start()
    {
        Engine.Reset();
        Engine.scenesInBuild = new[] { "Logo", "Home", "Difficulty" };
        Engine.scenes = Scene;
        var muzika = new GameObject("Muzika");
        new GameObject("Dugmici", muzika).AddComponent<AudioSource>();
        new GameObject("Kartica", muzika).AddComponent<AudioSource>();
        Engine.DontDestroyOnLoad(muzika);
        SceneManager.LoadScene(0);
    }

    static Action Scene(string name) => name switch
    {
        "Logo" => () => Script<Logo_scene>(),
        "Home" => Home,
        "Difficulty" => () => Script<EasyNormalHard>(),
        "Settings" => () => { },
        "Level complete" => () => Script<Level_complete>(),
        "Level failed" => () => Script<Level_failed>(),
        "Time complete" => () => Script<EHNComplete>(),
        "Time failed" => () => Script<ENHFailed>(),
        _ when Regex.IsMatch(name, @"^Play (Time \d+|[1-9])$") => () => Board(4),
        _ => null
    };

    static void Home()
    {
        Script<GoToNext>();
        var title = new GameObject("title").AddComponent<Text>();
        title.text = "Memory";
        title.fontSize = 60;
        Script<BestFitFontSize>(title.gameObject);
    }

    // The card board: a face for each value 1..matches, and two cards a value.
    public static testManager Board(int matches)
    {
        var manager = Script<testManager>();
        manager._matches = matches;
        manager.cardFace = Enumerable.Range(1, matches).Select(i => new Sprite { name = "cardFace" + i }).ToArray();
        manager.cards = Enumerable.Range(0, 2 * matches).Select(i => new GameObject("card " + i)).ToList();
        foreach (var card in manager.cards)
        {
            card.AddComponent<Image>();
            card.AddComponent<Animator>();
            card.AddComponent<Kartice>();
        }
        return manager;
    }

    // A script on its own object, or on the one given, with its public fields filled.
    static T Script<T>(GameObject holder = null) where T : MonoBehaviour
    {
        var script = (holder ?? new GameObject(typeof(T).Name)).AddComponent<T>();
        foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.FieldType == typeof(Sprite))
                field.SetValue(script, new Sprite { name = field.Name });
            else if (field.FieldType == typeof(GameObject))
                field.SetValue(script, LoadingBar(field.Name));
            else if (field.FieldType.IsSubclassOf(typeof(Component)))
                field.SetValue(script, new GameObject(field.Name).AddComponent(field.FieldType));
        }
        return script;
    }

    // An object holding a child with a Slider; the loading bar, loadingImage, starts hidden.
    static GameObject LoadingBar(string name)
    {
        var bar = new GameObject(name);
        new GameObject(name + " slider", bar).AddComponent<Slider>();
        bar.SetActive(name != "loadingImage");
        return bar;
    }

    // A button's click: the public method of that name on the scene's script, unless the script
    // made that button (its field METHODObj) not interactable.
    public static void Press(string method, params int[] args)
    {
        var (script, click) = Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<MonoBehaviour>()).Where(s => s != null)
            .Select(s => (s, s.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)))
            .FirstOrDefault(p => p.Item2 != null);
        if (click == null)
            throw new ArgumentException("no such method: " + method);
        if (script.GetType().GetField(method + "Obj")?.GetValue(script) is Button { interactable: false })
            Console.WriteLine(method + " is not interactable");
        else
            click.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args.Cast<object>().ToArray(), null);
    }

    // A finger (one touch) or the mouse (none) lifted from card n: mouse button 0 released, and the card's KLIK.
    public static void Tap(int n, int touches = 1)
    {
        var card = GameObject.Find("testManager")?.GetComponent<testManager>().cards[n].GetComponent<Kartice>()
            ?? throw new ArgumentException("no board here");
        Engine.Tap(touches);
        card.KLIK();
    }
}
