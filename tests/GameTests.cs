/*
 * Drives the game end to end through Program.Start and Program.Command, the same entry points the
 * console host uses, and checks the outcome on scene objects found by name. The engine, input,
 * recorded page calls and PlayerPrefs are all static, so the assembly attribute turns off parallel
 * test runs. For the same reason the constructor resets the static flags of Main and colorSwap and
 * points PlayerPrefs at a new temporary file before each test. Helpers read the showing cube side,
 * take the right answer to be the face matching the centre, and seed saved scores. Every wait is
 * counted in the stub's fixed sixty frames a second.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads a fresh scene through the start and drives it with typed commands, as a player does.
/// </summary>
public class GameTests {
    /// <summary>
    /// Indexed like Answer: 0 up is W, 1 right is D, 2 down is S, 3 left is A. So keys[Answer()]
    /// presses the expected key and keys[(Answer() + 1) % 4] presses a neighbouring, wrong one.
    /// </summary>
    static readonly string[] keys = { "W", "D", "S", "A" };

    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every one. The file does not
    /// exist yet, so PlayerPrefs starts from an empty dictionary.
    /// </summary>
    public GameTests() {
        Main.arrayInt = 1;
        colorSwap.atMain = true;
        colorSwap.atHiScore = false;
        colorSwap.atGameOver = false;
        PlayerPrefs.Path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
    }

    /// <summary>
    /// Looked up anew on each use, because each Program.Start clears every object and builds new
    /// ones.
    /// </summary>
    static Main main { get { return GameObject.Find("Colorama").GetComponent<Main>(); } }
    static timer timer { get { return GameObject.Find("Timer").GetComponent<timer>(); } }
    static string Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }
    static string CameraClip() { return main.cam.GetComponent<Animation>().lastPlayed; }

    /// <summary>The showing side's faces up, right, down, left, then the centre.</summary>
    static Color[] Faces() {
        Main m = main;
        // Uses the same side choice as Program.Show: when isFlipped is set, the Mat1 faces are the
        // ones showing.
        return (m.isFlipped
            ? new[] { m.AboveMat1, m.RightMat1, m.BottomMat1, m.LeftMat1, m.MainMat1 }
            : new[] { m.AboveMat2, m.RightMat2, m.BottomMat2, m.LeftMat2, m.MainMat2 }).Select(x => x.color).ToArray();
    }

    /// <summary>The face whose colour matches the centre: 0 up, 1 right, 2 down, 3 left.</summary>
    static int Answer() {
        Color[] faces = Faces();
        // Searches only the four outer faces, so the centre never matches itself. Gives -1 if none
        // matches and the first index if several do; for example, faces [a, b, c, b] with centre b
        // give 1.
        return Array.FindIndex(faces, 0, 4, c => c.Equals(faces[4]));
    }

    static void SavedScores(string lines) {
        // Turns "Hi1=50 Hi2=40" into the two key=value lines that PlayerPrefs parses. Keys and
        // values must not contain spaces.
        File.WriteAllText(PlayerPrefs.Path, lines.Replace(' ', '\n'));
        // Setting the path, even to the same value, drops the cached dictionary, so the next read
        // loads the file just written.
        PlayerPrefs.Path = PlayerPrefs.Path;
    }

    /// <summary>Starts the game and a round, through the countdown into play.</summary>
    static void Play() {
        Program.Start();
        Program.Command("startPlay");
        // 4.5 seconds is 270 frames. That runs past the point, about 4.03 seconds after startPlay,
        // where the first test sees the countdown text cleared.
        Program.Command("wait 4.5");
        Assert.True(main.inPlay);
    }

    /// <summary>Plays a round with one right answer, then a wrong one; returns the banked score.</summary>
    static int LoseAfterOneRightAnswer() {
        Play();
        Program.Command(keys[Answer()]);
        // Read after the right answer and before the wrong one, whose frame ends the round. The
        // cast truncates because saved scores are whole numbers.
        int score = (int)timer.score;
        Program.Command(keys[(Answer() + 1) % 4]);
        return score;
    }

    [Fact]
    public void PlayRunsTheCountdownThenColoursTheCubeAndStartsTheTimer() {
        Program.Start();
        Program.Command("startPlay");
        Assert.Equal("moveUp", CameraClip());
        Program.Command("wait 2.5");
        Assert.Equal("Ready...", Text("ReadyGo"));
        Assert.True(main.mainSource2.activeSelf);
        Program.Command("wait 1");
        Assert.Equal("GO!!!!", Text("ReadyGo"));
        // 0.53 seconds rounds to 32 frames, since Math.Round(31.8) is 32.
        Program.Command("wait 0.53");
        Assert.Equal("", Text("ReadyGo"));
        Assert.Equal("100", Text("Timer"));
        Assert.InRange(Answer(), 0, 3);
        // Palette(n) puts n/8 in red, and arrayInt was reset to 1. So every face of set 1 is
        // expected to have red 1/8.
        Assert.All(Faces(), c => Assert.Equal(1 / 8f, c.r));
    }

    [Fact]
    public void RightKeyFlipsToANewSideAndBanksTheTimeLeftWrongKeyLoses() {
        Play();
        // The test expects the score after this first right answer to equal the time left, and the
        // shown timer to go back to 100.
        float left = timer.time;
        Program.Command(keys[Answer()]);
        Assert.Equal("rotateBackwards", main.GetComponent<Animation>().lastPlayed);
        Assert.False(main.isFlipped);
        Assert.InRange(Answer(), 0, 3);
        Assert.Equal(left, timer.score);
        Assert.Equal("100", Text("Timer"));
        Assert.True(main.partEmit1.activeSelf && main.partEmit4.activeSelf);
        Program.Command("wait 0.5");
        Assert.Equal($"Score: {(int)left}", Text("Score"));
        Assert.False(main.partEmit1.activeSelf);

        Program.Command(keys[(Answer() + 1) % 4]);
        Assert.False(main.inPlay);
        Assert.Equal("Lose...", Text("ReadyGo"));
    }

    [Fact]
    public void TimerCountsDownOnScreenAndLosesAtZero() {
        Play();
        int shown = int.Parse(Text("Timer"));
        Program.Command("wait 1");
        Assert.Equal(shown - 10, int.Parse(Text("Timer")));
        // The timer falls 10 a second at low scores, so the shown 100 is used up after ten seconds
        // in all and the round is lost.
        Program.Command("wait 9");
        Assert.False(main.inPlay);
        Assert.Equal("lose", CameraClip());
    }

    [Fact]
    public void LossRanksSavesSendsAndBlacksOutTheNextSide() {
        int score = LoseAfterOneRightAnswer();
        Assert.Equal("Lose...", Text("ReadyGo"));
        Assert.Equal("lose", CameraClip());
        Assert.True(colorSwap.atGameOver);
        Assert.Equal("Hi Score: " + score, Text("HiScoreAtGameOver"));
        Assert.Equal(score.ToString(), Text("CurColSetHiScore"));
        // Reads the file rather than PlayerPrefs, which shows that Save ran; SetInt alone only
        // changes the cached dictionary.
        Assert.Contains($"Hi1={score}", File.ReadAllLines(PlayerPrefs.Path));
        Assert.Contains($"hiStart={score}", File.ReadAllLines(PlayerPrefs.Path));
        Assert.Equal(new[] { $"kongregate.stats.submit(OverallHiScore, {score})", $"kongregate.stats.submit(StartColorSetHiScore, {score})" },
            Application.pageCalls.TakeLast(2));
        // These times count from the loss. At 0.5 seconds the music is expected to be part way
        // through its fade. By 1.1 seconds the next side shows all black, and by 2.1 seconds the
        // music object is off.
        Program.Command("wait 0.5");
        Assert.InRange(main.mainSource2.GetComponent<AudioSource>().volume, 0.1f, 0.9f);
        Program.Command("wait 0.6");
        Assert.True(main.isFlipped);
        Assert.All(Faces(), c => Assert.Equal(main.black, c));
        Program.Command("wait 1");
        Assert.False(main.mainSource2.activeSelf);
    }

    [Fact]
    public void PlayAgainStartsANewRoundAndBackToMenuLeavesTheGameOverScreen() {
        Play();
        Program.Command(keys[(Answer() + 1) % 4]);
        Program.Command("wait 2");
        Program.Command("playAgain");
        Assert.Equal("playAgain", CameraClip());
        Assert.False(colorSwap.atGameOver);
        Program.Command("wait 4.5");
        Assert.True(main.inPlay);
        // A wrong key ends this second round as well, so the game-over button applies again.
        Program.Command(keys[(Answer() + 1) % 4]);
        Program.Command("backToMenuAfterLoss");
        Assert.Equal("toMenuAfterLose", CameraClip());
        Assert.True(colorSwap.atMain);
        Assert.False(colorSwap.atGameOver);
    }

    [Fact]
    public void ChosenColourSetIsHighlightedAndColoursTheCube() {
        Program.Start();
        // Command parses the 5 and passes it to the public changeArrayInt of whichever of Main and
        // otherCamMoves declares it.
        Program.Command("changeArrayInt 5");
        for (int arr = 1; arr <= 8; arr++) {
            Assert.Equal(arr == 5 ? Color.red : Color.magenta, GameObject.Find("Set" + arr).GetComponent<Button>().colors.normalColor);
        }
        Program.Command("startPlay");
        Program.Command("wait 4.5");
        // Set 5 is Palette(5), given to neonColArray, so every face is expected to have red 5/8.
        Assert.All(Faces(), c => Assert.Equal(5 / 8f, c.r));
    }

    [Fact]
    public void HighScoreScreenShowsTheFiveBestAndTheSetsBest() {
        SavedScores("Hi1=50 Hi2=40 Hi3=30 Hi4=20 Hi5=10 hiStart=45 hiNeon=7");
        Program.Start();
        Program.Command("changeArrayInt 5");
        Program.Command("toHiScores");
        Assert.Equal("toHighScores", CameraClip());
        Assert.Equal(new[] { "1. 50", "2. 40", "3. 30", "4. 20", "5. 10" }, Enumerable.Range(1, 5).Select(i => Text("HiSco" + i)));
        // Set 5 is the neon set, so its best comes from hiNeon (7), not from hiStart's 45.
        Assert.Equal("7", Text("CurColSetHiScore"));
        Assert.True(colorSwap.atHiScore && !colorSwap.atMain);
        Program.Command("backFromHiScores");
        Assert.Equal("toMenuFromHiScores", CameraClip());
        Assert.True(colorSwap.atMain && !colorSwap.atHiScore);
    }

    [Fact]
    public void MenuScreensMoveTheCameraAndFollowTheMainFlag() {
        Program.Start();
        // Each row holds a button, the camera clip it should play, and the value colorSwap.atMain
        // should then have. The rows run in order on one scene, so each one starts from the screen
        // the previous one reached.
        var screens = new[] {
            ("Credits", "Credits", false), ("CreditsB", "CreditsB", true), ("moveToShop", "toShop1", false),
            ("moveToMenuFromShop", "backFromShop", true), ("how1", "how1", true), ("how2", "how2", true),
            ("how3", "how3", true), ("how4", "how4", true), ("backToMenuFromHow4", "menuFromHow4", true),
        };
        foreach (var (button, clip, atMain) in screens) {
            Program.Command(button);
            Assert.Equal(clip, CameraClip());
            Assert.Equal(atMain, colorSwap.atMain);
        }
    }

    [Fact]
    public void MuteMusicMutesAndUnmutesBothSources() {
        Program.Start();
        Program.Command("muteMusic");
        Assert.True(main.cam.GetComponent<AudioSource>().mute && main.mainSource2.GetComponent<AudioSource>().mute);
        Program.Command("muteMusic");
        Assert.False(main.cam.GetComponent<AudioSource>().mute || main.mainSource2.GetComponent<AudioSource>().mute);
    }

    [Fact]
    public void OnlyTheVisibleScreensTextAndTheParticlesCycleColours() {
        Program.Start();
        Program.Command("wait 1");
        Color title = GameObject.Find("Title").GetComponent<TextMesh>().color;
        Assert.True(title.r == 1 && title.g == 0 && title.b > 0.3f && title.b < 0.7f);
        Assert.Equal(title, main.partEmit1.GetComponent<ParticleSystem>().startColor);
        // default(Color) is all zeros, alpha included, unlike any colour built with the
        // three-argument constructor. The test expects the hidden screen's text never to have been
        // coloured.
        Assert.Equal(default(Color), GameObject.Find("HiScoreTitle").GetComponent<TextMesh>().color);
        Program.Command("toHiScores");
        Program.Command("wait 1.5");
        Color hiScore = GameObject.Find("HiScoreTitle").GetComponent<TextMesh>().color;
        Assert.True(hiScore.r < 1 && hiScore.b == 1);
        Assert.NotEqual(hiScore, GameObject.Find("Title").GetComponent<TextMesh>().color);
        Assert.Equal(default(Color), GameObject.Find("GameOver").GetComponent<TextMesh>().color);
    }

    [Fact]
    public void PageApiLoadSendsEverySavedStat() {
        SavedScores("Hi1=50 hiStart=1 hiPastel=2 hiEarth=3 hiVibrant=4 hiNeon=5 hiComp=6 hiTet=7 hiJewel=8");
        Program.Start();
        string[] stats = { "OverallHiScore, 50", "StartColorSetHiScore, 1", "PastelColorSetHiScore, 2", "EarthColorSetHiScore, 3",
            "VibrantColorSetHiScore, 4", "NeonColorSetHiScore, 5", "ComplementaryColorSetHiScore, 6", "TetradicColorSetHiScore, 7", "JewelColorSetHiScore, 8" };
        Assert.Contains("initAPI('kongObj', 'onKongregateAPILoaded')", Application.pageCalls[0]);
        // LoadScene's Engine.Reset clears the recorded calls. So after initAPI, only the nine stat
        // submissions are expected, in this order.
        Assert.Equal(stats.Select(s => $"kongregate.stats.submit({s})"), Application.pageCalls.Skip(1));
    }

    [Fact]
    public void ScoresAreReadBackOnTheNextStart() {
        int score = LoseAfterOneRightAnswer();
        // Dropping the cache forces the next Start to read back the file that Save wrote in the
        // lost round.
        PlayerPrefs.Path = PlayerPrefs.Path;
        Program.Start();
        Program.Command("toHiScores");
        Assert.Equal("1. " + score, Text("HiSco1"));
        Assert.Equal(score.ToString(), Text("CurColSetHiScore"));
    }

    [Fact]
    public void TimerRateStepsWithTheScore() {
        Play();
        // The rows check the rate just below, at and just above 1000, and at two higher scores.
        foreach (var (score, rate) in new[] { (999f, 10f), (1000f, 10f), (1001f, 11f), (9500f, 19f), (15000f, 30f) }) {
            timer.score = score;
            float before = timer.time;
            // 0.1 seconds is Math.Round(6.0), which is 6 frames, so the timer should drop by rate
            // × 0.1. The comparison to three decimals absorbs float error. The five drops total 8
            // of the 100, so the round stays in play.
            Program.Command("wait 0.1");
            Assert.Equal(rate * 0.1f, before - timer.time, 3);
        }
    }

    [Fact]
    public void NewScoreTakesItsRankBelowATieAndDropsTheFifth() {
        SavedScores("Hi1=50 Hi2=40 Hi3=30 Hi4=20 Hi5=10 hiStart=45");
        Play();
        // The wrong key is expected to bank 40. It ties the saved second place and takes third,
        // below it; 30 and 20 move down and 10 drops out. hiStart keeps 45 because 40 does not
        // beat it.
        timer.score = 40;
        Program.Command(keys[(Answer() + 1) % 4]);
        Assert.Equal(new[] { 50, 40, 40, 30, 20 }, new[] { main.hi1, main.hi2, main.hi3, main.hi4, main.hi5 });
        Assert.Equal("45", Text("CurColSetHiScore"));
    }

    [Fact]
    public void TouchInTheMiddleBandIsUpOrDownOutsideItTheSideDecidesAndAWrongSideLoses() {
        Play();
        // Up and down just inside the band (384 to 576 of 960), right and left just outside it, in the
        // other half of the screen's height (600).
        Vector2[] points = { new Vector2(385, 599), new Vector2(577, 1), new Vector2(575, 1), new Vector2(383, 599) };
        bool[] used = new bool[4];
        // Touches the right point until all four directions have come up, capped at 100 touches.
        // Each right touch must flip the showing side.
        for (int i = 0; i < 100 && used.Contains(false); i++) {
            int answer = Answer();
            used[answer] = true;
            bool flipped = main.isFlipped;
            Program.Command($"touch {points[answer].x} {points[answer].y}");
            Assert.NotEqual(flipped, main.isFlipped);
        }
        // (Answer() + 2) % 4 is the opposite direction. For an up answer it touches the down point
        // (575, 1), which is expected to end the round.
        Program.Command($"touch {points[(Answer() + 2) % 4].x} {points[(Answer() + 2) % 4].y}");
        Assert.False(main.inPlay);
    }
}
