/*
 * xUnit tests that play both scenes on the stub engine and check score, spawning, menu panels,
 * background size and destruction timing. Load registers the builders, loads a scene, runs a
 * number of 0.1 s frames and returns the first object of the asked type. Spawn copies a target
 * prefab into the scene and runs one frame so that its Start runs. All tests share the stub's
 * static scene, clock and timeScale. A scene load clears the objects but not Time.time.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;
using static Xunit.Assert;
using static UnityEngine.GameObject;
using static UnityEngine.Object;

/// <summary>One class, as the tests share the scene.</summary>
public class GameTests
{
    /// <summary>
    /// The default single frame lets Start run; passing 0 frames returns the object before any
    /// Start.
    /// </summary>
    static T Load<T>(int scene, int frames = 1) where T : Object
    {
        Program.RegisterScenes();
        SceneManager.LoadScene(scene);
        for (; frames > 0; frames--)
            Time.Frame(0.1f);
        return FindObjectsOfType<T>()[0];
    }

    static GameObject Spawn(int index)
    {
        var target = Instantiate(FindObjectsOfType<GameManager>()[0].targets[index]);
        Time.Frame(0.1f);
        return target;
    }

    [Fact]
    public void MenuButtonsSwapThePanelsQuitAndPlayAtNormalTime()
    {
        var quit = false;
        Application.quitting += () => quit = true;
        var menu = Load<SC_MainMenu>(0);
        True(menu.MainMenu.activeSelf && !menu.CreditsMenu.activeSelf);
        menu.CreditsButton();
        True(!menu.MainMenu.activeSelf && menu.CreditsMenu.activeSelf);
        menu.MainMenuButton();
        True(menu.MainMenu.activeSelf && !menu.CreditsMenu.activeSelf);
        menu.QuitButton();
        True(quit);
        // timeScale is zeroed first, so the check below shows that PlayNowButton restores it to 1
        // before loading the game scene.
        Time.timeScale = 0f;
        menu.PlayNowButton();
        Equal(1f, Time.timeScale);
        NotNull(Find("GameManager"));
    }

    [Fact]
    public void BackgroundCoversTheScreen()
    {
        // No frame runs, so the sprite is replaced before the background first sizes itself.
        var image = Load<UnityEngine.UI.Image>(0, 0);
        image.sprite = new Sprite(new Bounds(new Vector3(2f, 1f)));
        (Screen.width, Screen.height) = (1000, 1000);
        Time.Frame(0.1f);
        // A 2:1 sprite on a 1000x1000 screen must cover it: height fits at 1000 and width grows to
        // 2000; widening to 3000 then gives 3000x1500.
        Equal(new Vector2(2000f, 1000f), image.rectTransform.sizeDelta);
        Screen.width = 3000;
        Time.Frame(0.1f);
        Equal(new Vector2(3000f, 1500f), image.rectTransform.sizeDelta);
    }

    [Fact]
    public void GameSpawnsTargetsUpwardEverySpawnRate()
    {
        // 35 frames are 3.5 s of stub time, and three spawns are expected; prefabs sit outside the
        // scene, so every Rigidbody found is a spawned copy.
        False(Load<GameManager>(1, 35).gover.activeSelf);
        var targets = FindObjectsOfType<Rigidbody>();
        Equal(3, targets.Length);
        InRange(targets[2].transform.position.x, -4f, 4f);
        Equal(-5f, targets[2].transform.position.y);
        InRange(targets[2].velocity.y, 12f, 16f);
    }

    [Fact]
    public void TouchOnAGoodTargetScoresAsAClick()
    {
        Load<GameManager>(1);
        // The touch path goes through EventPointerDown and must score exactly as a mouse click
        // does.
        Spawn(0).GetComponent<EventPointerDown>().OnPointerDown(new PointerEventData());
        Time.Frame(0.1f);
        Equal("Puntuación 100", FindWithTag("score").GetComponent<TMPro.TextMeshProUGUI>().text);
        Empty(FindObjectsOfType<Target>());
        var weapon = FindWithTag("arma2");
        Equal(-6f, weapon.transform.position.y);
        Equal(["golpea"], weapon.GetComponent<Animator>().triggers);
        // Counting from the touch frame, the explosion copy is expected to last past 1.0 s but not
        // 1.2 s, and the weapon past 1.9 s but not 2.2 s.
        Time.Frame(0.9f);
        Single(FindObjectsOfType<autodestruc>());
        Time.Frame(0.2f);
        Empty(FindObjectsOfType<autodestruc>());
        Time.Frame(0.7f);
        True(weapon);
        Time.Frame(0.3f);
        False(weapon);
    }

    [Fact]
    public void ClickOnABadTargetEndsTheGame()
    {
        var game = Load<GameManager>(1);
        var music = FindWithTag("MainCamera").GetComponent<AudioSource>();
        var target = Spawn(1);
        target.GetComponent<Target>().OnMouseDown();
        True(game.gover.activeSelf && target.GetComponent<AudioSource>().isPlaying);
        Time.Frame(3.1f);
        False(music.isPlaying);
        NotNull(Find("Menu"));
    }

    [Fact]
    public void KillZoneCostsTenForGoodTargetsAboveTen()
    {
        var game = Load<GameManager>(1);
        var zone = FindWithTag("KillZone").GetComponent<Collider>();
        // A bad target falling costs nothing and a good one costs 10, taking 50 to 40; at 10 the
        // score stays at 10.
        game.puntos = 50;
        Spawn(1).SendMessage("OnTriggerEnter", zone);
        Spawn(0).SendMessage("OnTriggerEnter", zone);
        Equal(40, game.puntos);
        game.puntos = 10;
        Spawn(0).SendMessage("OnTriggerEnter", zone);
        Equal(10, game.puntos);
    }

    [Fact]
    public void WeaponHitScoresAGoodTargetAndEndsOnABadOne()
    {
        var game = Load<GameManager>(1);
        // The collision carries the weapon prefab itself, not an in-scene copy.
        var hit = new Collision(game.targets[0].GetComponent<Target>().arma);
        Spawn(0).SendMessage("OnCollisionEnter", hit);
        Spawn(1).SendMessage("OnCollisionEnter", hit);
        Equal(100, game.puntos);
        // The good target is gone by the frame that Spawn(1) runs, leaving only the bad one.
        Single(FindObjectsOfType<Target>());
        True(game.gover.activeSelf);
    }
}
