// The start: does the host's part. It holds the build settings as code that creates each scene's
// objects, loads scene 0, then runs the commands read from standard input (see README.md).
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static bool running = true;
    /// <summary>
    /// Made outside any scene build, so it stays out of Engine.objects and only gets cloned.
    /// </summary>
    static readonly GameObject footballPrefab = FootballPrefab();

    /// <summary>
    /// Quit raises quitting, which ends the read loop after the current command.
    /// </summary>
    static Program() => Application.quitting += () => running = false;

    public static void Main()
    {
        Build();
        string line;
        while (running && (line = Console.ReadLine()) != null)
        {
            try { Do(line); }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
        }
    }

    public static void Build()
    {
        // LoadScene(int) indexes this array, so each scene's build index must equal its position.
        SceneManager.scenesInBuild = new[]
        {
            new Scene("MenuScene", 0, MenuScene),
            new Scene("GameScene", 1, GameScene),
            new Scene("LoadingScene", 2, () => Add<LoadingSceneManager>("LoadingScreen").gameObject.AddComponent<Animator>()),
        };
        SceneManager.LoadScene(0);
    }

    public static void Do(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w.FirstOrDefault())
        {
            case "wait":
                // Seconds become frames at 60 per second: "wait 1.3" runs 78 frames.
                for (int i = 0; i < Math.Round(float.Parse(w[1]) * 60); i++) Engine.Frame();
                break;
            case "down":
            case "up":
                // Each press or release runs one frame; y grows upwards.
                Engine.Pointer(w[0] == "down", new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0));
                break;
            case "send":
                // Find skips inactive objects, so a missing or hidden name throws and is printed
                // as an error.
                GameObject.Find(w[1]).SendMessage(w[2]);
                break;
            case "hit":
                Engine.Contact(GameObject.Find(w[1]), GameObject.Find(w[2]));
                break;
            case "anim":
                GameObject.Find(w[1]).GetComponent<Animator>().Play(w[2]);
                break;
            case "look":
                Console.WriteLine("scene " + SceneManager.GetActiveScene()?.name);
                foreach (var o in Engine.objects.Where(o => o.activeSelf))
                    Console.WriteLine($"  {o.name} {o.transform.position} {o.GetComponent<TMP_Text>()?.text}{o.GetComponent<Image>()?.fillAmount}");
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    static void MenuScene()
    {
        Add<GameManager>("GameManager");
        // Only the music loops.
        Add<AudioManager>("AudioManager").sounds = new[] { "BackgroundMusic", "GoVO", "ConfirmSound", "ScoreSound", "ImpactSound" }
            .Select(n => new SoundController { name = n, clip = new AudioClip { name = n }, volume = 1, pitch = 1, loop = n == "BackgroundMusic" })
            .ToArray();
        Add<MenuSceneManager>("SceneManagers").highscoreText = Add<TMP_Text>("Highscore.Text");
        foreach (var button in new[] { "Play", "MoreGames", "CloseApp", "Paypal" }) new GameObject(button + ".Button");
        Add<Animator>("Helmet");
        var football = Add<Animator>("Football").gameObject;
        football.tag = "Ball";
        football.AddComponent<Rigidbody2D>();
        Add<OpeningController>("Opening").football = football;
    }

    static void GameScene()
    {
        var managers = new GameObject("SceneManagers");
        managers.AddComponent<SwipeInput>();
        managers.AddComponent<SwipeInputTest>();
        managers.AddComponent<GameSceneManager>();
        var timer = managers.AddComponent<TimerManager>();
        var score = managers.AddComponent<ScoreManager>();
        new GameObject("StartingCanvas");
        var player = new GameObject("Player") { tag = "Player" };
        player.transform.position = new Vector3(0, -3.5f, 0);
        player.AddComponent<HelmetController>().footballPrefab = footballPrefab;
        player.AddComponent<HelmetMovement>();
        // A trigger, so a hit here sends OnTriggerEnter2D; the score box below is solid.
        Add<Collider2D>("ScoreZone").isTrigger = true;
        var scoreBox = Add<ScoreZoneManager>("FieldGoalScoreBox").gameObject;
        scoreBox.AddComponent<Collider2D>();
        Add<Collider2D>("Sides_C");
        timer.timerBar = Add<Image>("TimerBar");
        timer.timesUpText = Add<TMP_Text>("TimesUp.Text").gameObject;
        // Starts hidden, so Find and look skip it until times up.
        timer.timesUpText.SetActive(false);
        timer.player = player;
        timer.fieldGoalScoreBox = scoreBox;
        score.scoreText = Add<TMP_Text>("Score.Text");
        score.highscoreText = Add<TMP_Text>("Highscore.Text");
    }

    static GameObject FootballPrefab()
    {
        var football = new GameObject("Football") { tag = "Ball" };
        football.AddComponent<FootballController_Prefab>();
        football.AddComponent<Rigidbody2D>();
        // A Collider2D, so hit commands find it on the clones.
        football.AddComponent<CapsuleCollider2D>();
        football.AddComponent<SpriteRenderer>();
        return football;
    }
}
