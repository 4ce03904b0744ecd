/*
 * A console harness that builds the game's two scenes out of plain GameObjects and plays them
 * through typed commands. RegisterScenes puts BuildMenu and BuildGame into
 * SceneManager.sceneBuilders, so LoadScene(0) or LoadScene(1) clears the scene and runs the
 * matching builder. Main loads the menu and then reads lines until input ends or
 * Application.quitting fires. Each line becomes one action, which is run before a number of 0.1 s
 * frames. After those frames, Main prints one status line. Weapon, explosion and targets are built
 * as prefabs outside the scene, and the game's scripts copy them in with Instantiate.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static UnityEngine.GameObject;
using static UnityEngine.Object;

/// <summary>The Unity player's part: the scenes, the frames and typed input.</summary>
public static class Program
{
    /// <summary>Sets what builds scene 0, the menu, and scene 1, the game.</summary>
    public static void RegisterScenes() => SceneManager.sceneBuilders = [BuildMenu, BuildGame];

    static void BuildMenu()
    {
        new GameObject("Background", typeof(RectTransform), typeof(Image), typeof(BackgroundScaler))
            .GetComponent<Image>().sprite = new Sprite(new Bounds(new Vector3(16f, 9f)));
        // The two panels are set before any frame runs, so SC_MainMenu already holds them when
        // Time.Frame first calls its Start.
        var menu = new GameObject("Menu", typeof(SC_MainMenu)).GetComponent<SC_MainMenu>();
        (menu.MainMenu, menu.CreditsMenu) = (new GameObject("MainMenu"), new GameObject("CreditsMenu"));
    }

    static void BuildGame()
    {
        // Tags are set in the initializer, after the constructor has already added the object to
        // the scene; the music starts at build time, and the bad-target test expects game over to
        // stop it.
        new GameObject("Camera", typeof(AudioSource)) { tag = "MainCamera" }.GetComponent<AudioSource>().Play();
        new GameObject("Score", typeof(TextMeshProUGUI)) { tag = "score" };
        new GameObject("KillZone", typeof(Collider)) { tag = "KillZone" };
        var manager = new GameObject("GameManager", typeof(GameManager)).GetComponent<GameManager>();
        manager.gover = new GameObject("GameOver");
        // AsPrefab takes the object out of the scene, so frames, Find and FindObjectsOfType skip
        // it until Instantiate copies it back in.
        var weapon = new GameObject("Weapon", typeof(Animator), typeof(DestroyAfterDelay)) { tag = "arma2" }.AsPrefab();
        var explosion = new GameObject("Explosion", typeof(ParticleSystem), typeof(autodestruc)).AsPrefab()
            .GetComponent<ParticleSystem>();
        // Index 0 is the good prefab and index 1 the bad one; the tests' Spawn(0) and Spawn(1)
        // rely on this order.
        manager.targets = new[] { "good", "bad" }.Select(tag => new GameObject(tag, typeof(Rigidbody), typeof(AudioSource),
            typeof(Target), typeof(EventPointerDown)) { tag = tag }.AsPrefab()).ToList();
        // Instantiate copies components member by member, so every spawned target keeps these same
        // weapon and explosion prefab references.
        foreach (var target in manager.targets.Select(t => t.GetComponent<Target>()))
            (target.arma, target.explosion) = (weapon, explosion);
    }

    public static void Main()
    {
        var running = true;
        // The quit command reaches here through menu.QuitButton, which raises this event and ends
        // the loop.
        Application.quitting += () => running = false;
        RegisterScenes();
        SceneManager.LoadScene(0);
        // One frame before the first command, so the menu's Start has run.
        Time.Frame(0.1f);
        for (string line; running && (line = Console.ReadLine()) != null;)
        {
            // The two extra spaces ensure words[1] and words[2] always exist: "wait 2" splits into
            // "wait", "2", "", "".
            var words = (line + "  ").Split(' ');
            var menu = Find("Menu")?.GetComponent<SC_MainMenu>();
            // A missing or non-numeric index gives -1, which ElementAtOrDefault turns into null,
            // so every target command then fails its guard.
            var target = FindObjectsOfType<Target>().ElementAtOrDefault(int.TryParse(words[1], out var n) ? n : -1);
            var weapon = FindWithTag("arma2");
            float.TryParse(words[1], out var seconds);
            // Each guard uses Object's bool conversion, so a null or destroyed menu, target or
            // weapon fails it; "screen 3000 1000" sets width 3000 and height 1000.
            Action input = words[0] switch
            {
                "play" when menu => menu.PlayNowButton,
                "credits" when menu => menu.CreditsButton,
                "back" when menu => menu.MainMenuButton,
                "quit" when menu => menu.QuitButton,
                "wait" when seconds > 0f => () => { },
                "click" when target => target.OnMouseDown,
                "touch" when target => () => target.GetComponent<EventPointerDown>().OnPointerDown(new PointerEventData()),
                "fall" when target => () => target.gameObject.SendMessage("OnTriggerEnter", FindWithTag("KillZone").GetComponent<Collider>()),
                "hit" when target && weapon => () => target.gameObject.SendMessage("OnCollisionEnter", new Collision(weapon)),
                "screen" when n > 0 && int.TryParse(words[2], out var height) => () => (Screen.width, Screen.height) = (n, height),
                _ => null
            };
            // An unknown command, or one whose guard fails, prints the usage and runs no frame.
            if (input == null)
            {
                Console.WriteLine("play, credits, back, quit, wait S, click N, touch N, fall N, hit N, screen W H");
                continue;
            }
            input();
            // "wait 2" runs 20 frames; Math.Round makes "wait 0.04" run none, and every other
            // command runs one.
            for (var frames = words[0] == "wait" ? Math.Round(seconds * 10f) : 1; frames > 0; frames--)
                Time.Frame(0.1f);
            Console.WriteLine(string.Join(" ", FindObjectsOfType<GameObject>().Select(g => g.name)) + " | " +
                FindWithTag("score")?.GetComponent<TextMeshProUGUI>().text + " | targets:" +
                string.Concat(FindObjectsOfType<Rigidbody>().Select(r => $" {r.transform.position} v{r.velocity}")) +
                " | background " + Find("Background")?.GetComponent<RectTransform>().sizeDelta);
        }
    }
}
