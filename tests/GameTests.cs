// The game's jobs: each scene made by example/'s own scene code and run by the stand-in's frames.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static and shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with Scenes.Start, directly or through Open. Its Reset clears the objects,
/// Invokes, coroutines, loads and PlayerPrefs left by the test before.
/// </summary>
public class GameTests
{
    // The game started, with what an earlier play saved, and the scene opened for one frame.
    static void Open(string scene, params (string key, int value)[] saved)
    {
        // The saved values are set after Start, because Start's Reset clears PlayerPrefs.
        Scenes.Start();
        foreach (var (key, value) in saved)
            PlayerPrefs.SetInt(key, value);
        // This overwrites the pending scene 0 that Start asked for, so the first frame loads this
        // scene instead of Logo.
        SceneManager.LoadScene(scene);
        // That frame loads the scene, then runs each new behaviour's Start and Update once.
        Engine.Frame();
    }

    static void Run(double seconds)
    {
        // Rounded as Frame rounds time, so Run(1) is exactly ten frames of 0.1 s. Run(0) runs
        // none.
        var end = Math.Round(Engine.time + seconds, 4);
        while (Engine.time < end)
            Engine.Frame();
    }

    static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    /// <summary>
    /// One second covers a plain load, which needs one frame. It also covers an async load, which
    /// needs four frames to reach progress 1 and one more to carry it out.
    /// </summary>
    static string PressLoads(string button, params int[] args)
    {
        Scenes.Press(button, args);
        Run(1);
        return Engine.scene;
    }

    static Kartice[] OpenBoard()
    {
        // "Play 1" matches the board pattern, which builds Board(4): eight cards.
        Open("Play 1");
        return Get<testManager>("testManager").cards.Select(c => c.GetComponent<Kartice>()).ToArray();
    }

    /// <summary>
    /// The tap's input lasts one frame, and that frame then clears it.
    /// </summary>
    static void Tap(int card, int touches = 1)
    {
        Scenes.Tap(card, touches);
        Engine.Frame();
    }

    [Fact]
    public void BoardDealsEachValueToTwoCardsThatShowTheBack()
    {
        // Settings makes no objects, so the board built next stands alone beside Muzika.
        Open("Settings");
        var manager = Scenes.Board(3);
        Engine.Frame();
        var cards = manager.cards.Select(c => c.GetComponent<Kartice>()).ToList();
        // Sorted, so the check holds whatever order the cards got their values in.
        Assert.Equal(new[] { 1, 1, 2, 2, 3, 3 }, cards.Select(c => c.cardValue).OrderBy(v => v));
        Assert.All(cards, c => Assert.Same(manager.cardBack, c.GetComponent<Image>().sprite));
        Assert.All(cards, c => Assert.Same(manager.cardFace[c.cardValue - 1], c._cardFace));
    }

    [Fact]
    public void TwoCardsOfOneValueTurnUpThenMoveAway()
    {
        // By a finger, then by the mouse, which touches nothing.
        foreach (var touches in new[] { 1, 0 })
        {
            var cards = OpenBoard();
            // Searching from index 1 finds the other card with card 0's value.
            var twin = Array.FindIndex(cards, 1, c => c.cardValue == cards[0].cardValue);
            Tap(0, touches);
            Tap(twin, touches);
            Assert.Same(cards[twin]._cardFace, cards[twin].GetComponent<Image>().sprite);
            // Board set _matches to 4, and one found pair brings it to 3.
            Assert.Equal(3, Get<testManager>("testManager")._matches);
            // The matched pair, tapped again before it moves away, is not matched twice.
            Tap(0);
            Tap(twin);
            Assert.Equal(3, Get<testManager>("testManager")._matches);
            // Twelve frames let any delayed step of the match run before the positions are
            // checked.
            Run(1.2);
            Assert.Equal(new[] { 1000f, 1000f }, new[] { cards[0], cards[twin] }.Select(c => c.transform.position.x));
        }
    }

    [Fact]
    public void TwoCardsOfDifferentValuesTurnBackAndBlockAThirdMeanwhile()
    {
        var cards = OpenBoard();
        // other is any card whose value differs from card 0's. third is never card 0 or other: if
        // other is 1, third is 2, otherwise third is 1.
        var other = Array.FindIndex(cards, c => c.cardValue != cards[0].cardValue);
        var third = other == 1 ? 2 : 1;
        Tap(0);
        Tap(other);
        Tap(third);
        Assert.Equal(0, cards[third].state);
        Assert.Same(cards[other]._cardFace, cards[other].GetComponent<Image>().sprite);
        Run(1.2);
        Assert.All(cards, c => Assert.Same(c._cardBack, c.GetComponent<Image>().sprite));
        // An x of 0 is the default position, so no card was moved.
        Assert.All(cards, c => Assert.Equal(0, c.transform.position.x));
    }

    [Fact]
    public void LogoHidesAfterASecondThenLoadsHomeBehindTheLoadingBar()
    {
        Scenes.Start();
        // Nine frames bring time to 0.9 s; the tenth frame, at 1.0 s, is checked next.
        Run(0.9);
        var logo = GameObject.Find("image");
        Assert.True(logo.activeSelf);
        Run(0.1);
        Assert.False(logo.activeSelf);
        Run(1.1);
        Assert.True(Get<Slider>("loadingImage slider").value > 0);
        // After the bar shows, half a second is more than the five frames an async load needs.
        Run(0.5);
        Assert.Equal("Home", Engine.scene);
    }

    [Fact]
    public void HomeLoadsTheDifficultyAndCopiesTheTitlesBestFitSize()
    {
        Open("Home");
        Assert.Equal(Get<Text>("title").fontSize, Get<Text>("otherText").fontSize);
        // 2 is the build index of "Difficulty" in Scenes.Start's list.
        Assert.Equal("Difficulty", PressLoads("LoadLvl", 2));
    }

    [Fact]
    public void DifficultiesLoadTheirTimedBoardBehindTheLoadingBar()
    {
        foreach (var (button, board) in new[] { ("Easy", "Play Time 1"), ("Normal", "Play Time 2"), ("Hard", "Play Time 3") })
        {
            Open("Difficulty");
            Scenes.Press(button);
            // After one frame an async load stands at progress 0.25, so it isn't done yet.
            Engine.Frame();
            Assert.True(Get<Slider>("loadingImage slider").value > 0);
            Run(0.5);
            Assert.Equal(board, Engine.scene);
        }
    }

    [Fact]
    public void DifficultySettingsEscapeAndTheClickSound()
    {
        Open("Difficulty");
        Assert.Equal("Settings", PressLoads("settingsButton"));
        // Dugmici is kept across the load to Settings, so its AudioSource can still be read here.
        Assert.True(Get<AudioSource>("Dugmici").isPlaying);
        Open("Difficulty");
        Engine.KeyDown(KeyCode.Escape);
        // KeyDown holds for one frame only; the second frame gives a load time to be carried out.
        Run(0.2);
        Assert.Equal("Home", Engine.scene);
        Open("Difficulty", ("playSounds", 0));
        Scenes.Press("ShareButton");
        // The new Start made a fresh AudioSource that hasn't played, so false means the press made
        // no sound.
        Assert.False(Get<AudioSource>("Dugmici").isPlaying);
    }

    [Fact]
    public void LevelCompleteAwardsStarsFromMovesLeftAndKeepsTheBest()
    {
        // 7 moves left lies between the thresholds 5 and 10, and the test expects two yellow stars
        // and 2 saved for level 3.
        Open("Level complete", ("Zvezde3", 10), ("Zvezde2", 5), ("Zvezde1", 1), ("potezi", 7), ("CurrentLvlIndex", 3));
        Run(1);
        Assert.Equal("moves left 7", Get<Text>("movesLeft").text);
        Assert.Equal(new[] { "zuta", "zuta", null }, new[] { "z1", "z2", "z3" }.Select(z => Get<Image>(z).sprite?.name));
        Assert.Equal(2, PlayerPrefs.GetInt("LVL_star_count3"));
        PlayerPrefs.SetInt("potezi", 1);
        SceneManager.LoadScene("Level complete");
        Run(1);
        // A worse replay, with 1 move left, doesn't lower the saved 2.
        Assert.Equal(2, PlayerPrefs.GetInt("LVL_star_count3"));
        // With nothing else saved, every threshold reads 0, so 0 moves earns three stars.
        // CurrentLvlIndex also reads 0, hence LVL_star_count0.
        Open("Level complete", ("potezi", 0));
        Run(1);
        Assert.Equal("zuta", Get<Image>("z3").sprite?.name);
        Assert.Equal(3, PlayerPrefs.GetInt("LVL_star_count0"));
    }

    [Fact]
    public void NextIsInteractableOnlyWhenTheStarsReachTheRequirement()
    {
        foreach (var (needed, interactable) in new[] { (13, true), (14, false) })
        {
            Open("Level complete", ("ZBIR_ZVEZDICA", 10), ("PotrebanBrojZvezdica0", needed));
            // No thresholds or moves are saved, so the level earns 3 stars; 10 + 3 = 13 meets 13
            // but not 14.
            Assert.Equal(interactable, Get<Button>("NextButtonObj").interactable);
        }
        Open("Level complete");
        Assert.False(Get<Button>("NextButtonObj").interactable);
        // Level 9 is the last in the build.
        Open("Level complete", ("CurrentLvlIndex", 9), ("PotrebanBrojZvezdica9", 3));
        Assert.False(Get<Button>("NextButtonObj").interactable);
    }

    [Fact]
    public void NextBanksTheStarsAndLoadsTheNextBoardRestartReloadsIt()
    {
        Open("Level complete", ("CurrentLvlIndex", 2), ("PotrebanBrojZvezdica2", 3));
        Assert.Equal("Play 3", PressLoads("NextButton"));
        // The 3 stars go into the total, and the index moves on to 3.
        Assert.Equal(3, PlayerPrefs.GetInt("ZBIR_ZVEZDICA"));
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentLvlIndex"));
        // A replay of level 2 counts its 3 stars once, for the requirement and for the total.
        PlayerPrefs.SetInt("CurrentLvlIndex", 2);
        PlayerPrefs.SetInt("PotrebanBrojZvezdica2", 4);
        SceneManager.LoadScene("Level complete");
        Engine.Frame();
        // Counting the level's stars twice would give 3 + 3 = 6, over 4; the expected false shows
        // they are counted once.
        Assert.False(Get<Button>("NextButtonObj").interactable);
        PlayerPrefs.SetInt("PotrebanBrojZvezdica2", 3);
        SceneManager.LoadScene("Level complete");
        Engine.Frame();
        Assert.Equal("Play 3", PressLoads("NextButton"));
        Assert.Equal(3, PlayerPrefs.GetInt("ZBIR_ZVEZDICA"));
        Open("Level complete", ("CurrentLvlIndex", 2));
        // Restart loads the board of CurrentLvlIndex 2.
        Assert.Equal("Play 2", PressLoads("RestartButton"));
    }

    [Fact]
    public void LevelFailedShowsTheLevelAndRestartsOrGoesHome()
    {
        Open("Level failed", ("CurrentLvlIndex", 4));
        Assert.Equal("level 4 failed", Get<Text>("currentLvl").text);
        Assert.Equal("Play 4", PressLoads("RestartButton"));
        Open("Level failed");
        Assert.Equal("Home", PressLoads("HomeButton"));
    }

    [Fact]
    public void TimeCompleteShowsTheTimeAndLevelAndRestartsIt()
    {
        Open("Time complete", ("prenesiVreme", 17), ("TrenutniNivo", 2));
        Assert.Equal("time left 17", Get<Text>("timeLeft").text);
        Assert.Equal("level 2 completed", Get<Text>("currentLvl").text);
        // The timed board loaded is the one numbered by TrenutniNivo.
        Assert.Equal("Play Time 2", PressLoads("RestartButton"));
    }

    [Fact]
    public void TimeFailedShowsTheLevelAndRestartsIt()
    {
        Open("Time failed", ("TrenutniNivo", 3));
        Assert.Equal("level 3 failed", Get<Text>("currentLvl").text);
        Assert.Equal("Play Time 3", PressLoads("RestartButton"));
    }
}
