// One test a job of ../shared/DESIGN.md, through the example's scenes and the stand-in's frames,
// with the branches each job rests on. The tests share one player run, one at a time.
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// Must run before PlayerPrefs is first used, since its path is read once; a temp file keeps
    /// saved highscores out of other runs.
    /// </summary>
    static JobTests() => System.Environment.SetEnvironmentVariable("PLAYERPREFS", Path.GetTempFileName());

    static string Run(params string[] lines)
    {
        var output = new StringWriter();
        // A fresh writer each run, so the returned text holds this run's output only.
        System.Console.SetOut(output);
        foreach (var line in lines) Program.Do(line);
        return output.ToString();
    }

    static string Menu(params string[] lines)
    {
        Program.Build();
        return Run(lines);
    }

    // From the menu through Play and the loading overlay into the game, before the starting tap.
    static string Game(params string[] lines) =>
        Menu("wait 5", "send SceneManagers LoadGameScene", "wait 1.3", "anim LoadingScreen UI_MainContainer_OnScreen", "wait 0.1") + Run(lines);

    /// <summary>
    /// A first tap starts the game, then a 300-pixel rise, past the 100-pixel dead zone, is a swipe
    /// up.
    /// </summary>
    static readonly string[] tapAndKick = { "wait 2.5", "down 0 0", "up 0 0", "down 0 0", "up 0 300", "wait 0.1" };

    static GameObject Obj(string name) => GameObject.Find(name);
    static T Find<T>() => Object.FindObjectOfType<T>();
    static string Text(string name) => Obj(name).GetComponent<TMP_Text>().text;

    [Fact]
    public void MenuShowsHighscoreLeavesBallStillAndUnloadsLoadingScene()
    {
        PlayerPrefs.SetInt("Highscore", 12);
        Program.Build();
        SceneManager.LoadScene("LoadingScene", LoadSceneMode.Additive);
        Run("wait 3.9");
        Assert.Equal("Highscore: 12", Text("Highscore.Text"));
        Assert.False(Obj("Football").GetComponent<Animator>().enabled);
        Assert.NotNull(Obj("LoadingScreen"));
        Run("wait 0.2");
        Assert.Null(Obj("LoadingScreen"));
    }

    [Fact]
    public void PlayHidesButtonsThenOverlayOnScreenSwapsMenuForGame()
    {
        Assert.Contains("Play ConfirmSound", Menu("wait 5", "send SceneManagers LoadGameScene"));
        Assert.Null(Obj("Play.Button"));
        Assert.True(Obj("Football").GetComponent<Animator>().enabled);
        Run("wait 1.1");
        Assert.Null(Obj("LoadingScreen"));
        Run("wait 1");
        Assert.NotNull(Find<MenuSceneManager>());
        Run("anim LoadingScreen UI_MainContainer_OnScreen", "wait 0.1");
        Assert.Null(Find<MenuSceneManager>());
        Assert.NotNull(Find<GameSceneManager>());
    }

    [Fact]
    public void FirstTapStartsTimerAndHelmet()
    {
        Game("wait 2");
        var timer = Find<TimerManager>();
        Assert.False(timer.enabled || Find<HelmetController>().enabled || Find<HelmetMovement>().enabled);
        Assert.NotNull(Obj("StartingCanvas"));
        Assert.NotNull(Obj("LoadingScreen"));
        var output = Run("wait 0.2", "down 0 0", "up 0 0");
        Assert.Null(Obj("LoadingScreen"));
        Assert.Contains("Play GoVO", output);
        Assert.True(timer.enabled && Find<HelmetController>().enabled && Find<HelmetMovement>().enabled);
        Assert.Null(Obj("StartingCanvas"));
    }

    [Fact]
    public void SwipeInputReportsEachGestureForOneFrameAndTheTestScriptLogsIt()
    {
        Game();
        var input = SwipeInput.Instance;
        string Flags() => string.Concat(new[] { input.Tap, input.DoubleTap, input.SwipeUp, input.SwipeDown, input.SwipeLeft, input.SwipeRight }.Select(f => f ? 1 : 0));
        var log = "";
        // The second tap comes two frames, 1/30 s, after the first, so it is a double; after one
        // second it is plain again. A larger change in x than in y gives left or right.
        foreach (var (moves, flags) in new[] {
            ("down 100 100|up 150 100", "100000"), ("down 0 0|up 0 0", "110000"), ("wait 1|down 0 0|up 0 0", "100000"),
            ("down 0 0|up 0 300", "001000"), ("down 0 300|up 0 0", "000100"), ("down 300 0|up 0 0", "000010"), ("down 0 0|up 300 10", "000001") })
        {
            log += Run(moves.Split('|'));
            Assert.Equal(flags, Flags());
        }
        // One frame with no pointer clears every flag.
        Run("wait 0.02");
        Assert.Equal("000000", Flags());
        // Audio lines share the log and are dropped.
        Assert.Equal("Tap Tap DoubleTap Tap SwipeUp SwipeDown SwipeLeft SwipeRight",
            string.Join(" ", log.Split('\n', System.StringSplitOptions.TrimEntries | System.StringSplitOptions.RemoveEmptyEntries).Where(l => !l.StartsWith("AudioSource"))));
    }

    [Fact]
    public void EachSwipeUpKicksOneBallAboveTheHelmetOnlyAtTimeScaleOne()
    {
        Game(tapAndKick);
        var ball = Obj("Football(Clone)");
        // Spawned half a unit above the helmet at -3.5.
        Assert.Equal(-3f, ball.transform.position.y, 2);
        Assert.True(ball.GetComponent<Rigidbody2D>().velocity.y > 0);
        Time.timeScale = 0.5f;
        Run("down 0 0", "up 0 300");
        Assert.Single(Engine.objects, o => o.name == "Football(Clone)");
    }

    [Fact]
    public void BallScoresOnceThroughScoreZoneAndIsDestroyedAfterThreeSecondsOrPastTen()
    {
        // The second ScoreZone hit must not score again: 3, not 6.
        var output = Game(tapAndKick) + Run("hit Football(Clone) Sides_C", "hit Football(Clone) ScoreZone", "hit Football(Clone) ScoreZone", "wait 0.1");
        var ball = Obj("Football(Clone)");
        Assert.Contains("Play ImpactSound", output);
        Assert.Contains("Play ScoreSound", output);
        Assert.Equal("3", Text("Score.Text"));
        Assert.False(ball.GetComponent<CapsuleCollider2D>().enabled);
        Assert.Equal(-4, ball.GetComponent<SpriteRenderer>().sortingOrder);
        // 2.8 s after the hits the ball remains; at 3.0 s it is gone.
        Run("wait 2.7");
        Assert.NotNull(Obj("Football(Clone)"));
        Run("wait 0.2");
        Assert.Null(Obj("Football(Clone)"));
        Run("down 0 0", "up 0 300", "wait 0.1");
        // Moved past ten, it goes within a frame.
        Obj("Football(Clone)").transform.position.y = 10;
        Run("wait 0.02");
        Assert.Null(Obj("Football(Clone)"));
    }

    [Fact]
    public void ScoreBoxAddsItsValueOnSolidContactWithBallOnly()
    {
        Game(tapAndKick);
        // Sides_C carries no ball, so only the first hit scores.
        Run("hit Football(Clone) FieldGoalScoreBox", "hit Sides_C FieldGoalScoreBox");
        Assert.Equal(3, ScoreManager.score);
    }

    [Fact]
    public void HelmetSwingsOnSineAndSpeedsUpInLastFifteenSeconds()
    {
        Game("down 0 0", "up 0 0", "wait 1");
        var movement = Find<HelmetMovement>();
        // Time.time carries over from earlier tests, so the expected x is taken from it; x swings
        // between -1.75 and 1.75.
        Assert.Equal(-1.75f + 3.5f * (Mathf.Sin(1.5f * Time.time) + 1) / 2, Obj("Player").transform.position.x, 3);
        // 14.9 s after the start tap, 15.1 s are left on the 30 s timer; 0.2 s later fewer than 15
        // remain.
        Run("wait 13.9");
        Assert.Equal(1.5f, movement.speed);
        Run("wait 0.2");
        Assert.Equal(2f, movement.speed);
    }

    [Fact]
    public void TimerFillsBarThenTimesUpHidesScoreBoxAndPlayer()
    {
        Game("down 0 0", "up 0 0", "wait 18");
        var timer = Find<TimerManager>();
        // 30 s minus the 18 waited leaves about 12, a fill of 0.4.
        Assert.InRange(timer.timeLeft, 11.9f, 12.1f);
        Assert.Equal(timer.timeLeft / 30, Obj("TimerBar").GetComponent<Image>().fillAmount, 4);
        Assert.Null(Obj("TimesUp.Text"));
        // 30.1 s in all, just past the timer.
        Run("wait 12.1");
        Assert.True(timer.timesUp);
        Assert.Null(Obj("FieldGoalScoreBox"));
        Assert.Null(Obj("Player"));
        Assert.NotNull(Obj("TimesUp.Text"));
    }

    [Fact]
    public void HighscoreIsSavedOnlyAtTimesUpAndOnlyWhenBeaten()
    {
        PlayerPrefs.SetInt("Highscore", 2);
        Game(tapAndKick);
        Run("hit Football(Clone) ScoreZone", "wait 10");
        // Beaten ten seconds in, but not yet saved.
        Assert.Equal(2, PlayerPrefs.GetInt("Highscore"));
        Run("wait 21");
        Assert.Equal(3, PlayerPrefs.GetInt("Highscore"));
        PlayerPrefs.SetInt("Highscore", 5);
        // A later frame must not write again.
        Run("wait 0.1");
        Assert.Equal(5, PlayerPrefs.GetInt("Highscore"));
    }

    [Fact]
    public void OverlaySwapsGameSceneByFlagsForRestartOrMenu()
    {
        Game("wait 2.5");
        var first = Find<GameSceneManager>();
        SceneManager.LoadScene("LoadingScene", LoadSceneMode.Additive);
        Run("anim LoadingScreen UI_MainContainer_OnScreen", "wait 0.1");
        // Loaded by hand, without Play, the overlay leaves the game scene in place.
        Assert.Same(first, Find<GameSceneManager>());
        SceneManager.UnloadSceneAsync("LoadingScene");
        Assert.Contains("Play ConfirmSound", Run("send SceneManagers LoadGameScene", "wait 0.3", "anim LoadingScreen UI_MainContainer_OnScreen", "wait 0.1"));
        Assert.NotSame(first, Find<GameSceneManager>());
        Assert.Null(Find<MenuSceneManager>());
        Run("wait 2.5", "send SceneManagers LoadMenuScene", "wait 0.3", "anim LoadingScreen UI_MainContainer_OnScreen", "wait 0.1");
        Assert.Null(Find<GameSceneManager>());
        Assert.NotNull(Find<MenuSceneManager>());
        Run("wait 4");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void MenuReloadLoadsSceneZeroAlone()
    {
        Menu("wait 0.1");
        SceneManager.LoadScene("LoadingScene", LoadSceneMode.Additive);
        var menu = Find<MenuSceneManager>();
        Run("send SceneManagers LoadMenuScene", "wait 0.1");
        Assert.NotSame(menu, Find<MenuSceneManager>());
        Assert.Null(Obj("LoadingScreen"));
    }

    [Fact]
    public void CloseAppQuitsTheExample()
    {
        Menu("wait 0.1", "send SceneManagers CloseApp");
        Assert.False(Program.running);
    }

    [Fact]
    public void WebLinksOpenTheirAddresses()
    {
        var output = Menu("send SceneManagers webLink_ItchIo", "send SceneManagers webLink_PaypalMe");
        Assert.Contains("OpenURL https://examplestudio.itch.io/", output);
        Assert.Contains("OpenURL https://www.paypal.me/ExampleDeveloper", output);
    }

    [Fact]
    public void AudioManagerPlaysByNameAndTheFirstSurvivesReloads()
    {
        Menu("wait 0.1");
        // Destroying it and clearing instance lets the next Build make a fresh one, which starts
        // the music.
        Object.Destroy(AudioManager.instance.gameObject);
        AudioManager.instance = null;
        Assert.Contains("Play BackgroundMusic", Menu("wait 0.1"));
        var audio = AudioManager.instance;
        Assert.All(audio.sounds, s => Assert.Equal(s.name, s.source.clip.name));
        // Each sound gets its own source.
        Assert.Equal(5, audio.sounds.Select(s => s.source).Distinct().Count());
        Menu("wait 0.1", "send SceneManagers LoadMenuScene", "wait 0.1");
        Assert.Same(audio, AudioManager.instance);
        Assert.Single(Engine.objects, o => o.name == "AudioManager");
        var output = new StringWriter();
        System.Console.SetOut(output);
        audio.Play("GoVO");
        // An unknown name plays nothing.
        audio.Play("Whistle");
        Assert.Equal("AudioSource.Play GoVO", output.ToString().Trim());
    }

    [Fact]
    public void GameManagerSurvivesLoadsRemovesDuplicatesAndSetsTime()
    {
        Menu("wait 0.1");
        Time.timeScale = 0.5f;
        // The rebuilt menu brings a second GameManager, which must go, and timeScale must be back
        // at 1.
        Menu("wait 0.1", "send SceneManagers LoadMenuScene", "wait 0.1");
        Assert.Single(Engine.objects, o => o.name == "GameManager");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(60, Application.targetFrameRate);
    }

    [Fact]
    public void OpeningKicksFootballUntilPastTenThenHidesIt()
    {
        Menu("wait 0.1", "anim Helmet Helmet_Kick_Idle", "wait 1");
        var football = Obj("Football");
        var animator = football.GetComponent<Animator>();
        Assert.True(animator.GetBool("Kicked"));
        Assert.True(football.GetComponent<Rigidbody2D>().velocity.y > 0);
        Run("wait 20");
        Assert.False(football.activeSelf);
        Assert.False(animator.GetBool("Kicked"));
        Assert.Equal(0f, football.GetComponent<Rigidbody2D>().velocity.y);
    }
}
