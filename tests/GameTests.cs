/*
 * Runs the game end to end through Program.Main, with console input and output redirected, and
 * asserts on the text the game prints. Play seeds the random generator, clears the shared writer,
 * installs a Keyboard that hands the game one input line at a time, and starts a named scene.
 * Screen parses the latest block of printed object lines, and One, Send and ToNearestItem use it
 * to aim clicks at where objects really are. A step given as a function runs only when the game
 * asks for input, so it sees everything printed by earlier steps. Tests share the console and
 * static GameManager fields, which is why parallel execution is switched off for the assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game from the start, as `Program.Main` joins it, on console input. A step is console
/// text, or a function that makes it from what the game printed so far (for items spawned at random).
/// </summary>
public class GameTests
{
    /// <summary>
    /// One writer is shared by every Play call. Play clears it, so Screen and Count only see output
    /// from the latest run.
    /// </summary>
    readonly StringWriter _out = new StringWriter();

    /// <summary>
    /// One parsed object line: name, position and scale, with the rest of the line kept as State
    /// text, including its leading space.
    /// </summary>
    record Shown(string Name, float X, float Y, float ScaleX, float ScaleY, string State);

    /// <summary>
    /// Installed with Console.SetIn. It turns steps into lines only when the game reads, not in
    /// advance.
    /// </summary>
    class Keyboard : TextReader
    {
        /// <summary>
        /// Holds strings and Func&lt;string&gt; values in the order given to Play.
        /// </summary>
        readonly Queue<object> _steps;
        /// <summary>
        /// Holds the lines split from the step dequeued most recently and not yet read.
        /// </summary>
        readonly Queue<string> _lines = new Queue<string>();
        public Keyboard(object[] steps) => _steps = new Queue<object>(steps);

        /// <summary>
        /// For example, the step "click\nwait 2" returns "click" now and "wait 2" on the next call.
        /// A Func step is invoked only once the earlier lines have been consumed. When both queues
        /// are empty it returns null, the usual end-of-input value for a TextReader.
        /// </summary>
        public override string ReadLine()
        {
            while (_lines.Count == 0 && _steps.Count > 0)
            {
                var step = _steps.Dequeue();
                // Functions are invoked here and plain strings are cast. Either result is split on
                // '\n', so each queued line holds exactly one command.
                foreach (var line in ((step as Func<string>)?.Invoke() ?? (string)step).Split('\n')) _lines.Enqueue(line);
            }
            return _lines.Count > 0 ? _lines.Dequeue() : null;
        }
    }

    string Play(string scene, params object[] steps)
    {
        // A fixed seed makes item spawns, theme draws and output times repeat from run to run, so
        // tests can assert exact positions and times.
        UnityEngine.Random.InitState(3);
        // The buffer is cleared before output is redirected, so text from the previous Play never
        // leaks into this run.
        _out.GetStringBuilder().Clear();
        Console.SetOut(_out);
        Console.SetIn(new Keyboard(steps));
        Program.Main(new[] { scene });
        // Any output containing the lowercase word "exception" fails the test. The match is
        // case-sensitive.
        Assert.DoesNotContain("exception", _out.ToString());
        return _out.ToString();
    }

    /// <summary>The objects of the last `screen`.</summary>
    List<Shown> Screen()
    {
        // Captures the time, name, x, y, scale x, scale y and the remainder of the line. Lines
        // that lack the "at (...) scale (...)" form are ignored.
        var shown = _out.ToString().Split('\n')
            .Select(l => Regex.Match(l, @"^(\S+) (.+?) at \((\S+), (\S+)\) scale \((\S+), (\S+)\)(.*)$")).Where(m => m.Success).ToList();
        // The time prefix of the last object line marks the latest screen, and every object line
        // with that same time belongs to it. Last throws if nothing has been printed in this form.
        var time = shown.Last().Groups[1].Value;
        return shown.Where(m => m.Groups[1].Value == time).Select(m => new Shown(m.Groups[2].Value, F(m.Groups[3]), F(m.Groups[4]), F(m.Groups[5]), F(m.Groups[6]), m.Groups[7].Value)).ToList();
    }

    static float F(Group g) => float.Parse(g.Value);
    /// <summary>
    /// Single throws on zero or several matches, so this only suits objects that appear once. That
    /// is how a doubled TitleBGM would fail a test.
    /// </summary>
    Shown One(string name) => Screen().Single(o => o.Name == name);
    /// <summary>
    /// Regex.Escape makes the text a literal, and the count covers the whole output of the current
    /// run.
    /// </summary>
    int Count(string text) => Regex.Matches(_out.ToString(), Regex.Escape(text)).Count;
    static float Distance(Shown a, float x, float y) => (float)Math.Sqrt((a.X - x) * (a.X - x) + (a.Y - y) * (a.Y - y));

    /// <summary>
    /// Maps world units to pixels at 108 per unit around (960, 540). For example, (-4, 2) becomes
    /// "mouse 528 756", followed by 0.1 seconds of game time.
    /// </summary>
    static string Mouse(float x, float y) => FormattableString.Invariant($"mouse {960 + x * 108} {540 + y * 108}\nwait 0.1");

    /// <summary>Selects the player where it stands, sends it to (x, y) and shows the screen once it is there.</summary>
    string Send(string player, float x, float y)
    {
        // Reads the player's position from the last printed screen, so an earlier step must have
        // printed one.
        var who = One(player);
        // The wait allows travel at 2 units per second plus 0.2 s. For example, a target 5 units
        // away waits 2.7 s. The trailing screen gives the next step fresh positions.
        return FormattableString.Invariant($"{Mouse(who.X, who.Y)}\nclick\n{Mouse(x, y)}\nclick\nwait {Distance(who, x, y) / 2 + 0.2f}\nscreen");
    }

    /// <summary>
    /// Returns a function so the target is chosen from the screen printed just before this step
    /// runs. First throws if no Item is on screen.
    /// </summary>
    Func<string> ToNearestItem(string player) => () =>
    {
        var who = One(player);
        var item = Screen().Where(o => o.Name == "Item").OrderBy(o => Distance(o, who.X, who.Y)).First();
        return Send(player, item.X, item.Y);
    };

    /// <summary>
    /// Scales the channels so the largest becomes 1, for example (6, 3, 0) to (1, 0.5, 0). An
    /// all-zero colour divides 0 by 0 and gives NaN.
    /// </summary>
    static (float, float, float) Scaled(float r, float g, float b)
    {
        float max = Math.Max(r, Math.Max(g, b));
        return (r / max, g / max, b / max);
    }

    /// <summary>
    /// Prints up to two decimals with invariant formatting. For example, ((1, 0.5, 0), 0.8) gives
    /// "rgba(1, 0.5, 0, 0.8)".
    /// </summary>
    static string Rgba((float r, float g, float b) c, float a) => FormattableString.Invariant($"rgba({c.r:0.##}, {c.g:0.##}, {c.b:0.##}, {a:0.##})");

    [Fact]
    public void TitleMusicPlaysIntoTheThemeIsNotDoubledOnReturnAndStopsInTheGame()
    {
        Play("TitleScene", "wait 0.1\npress StartButton\nwait 2\nscreen");
        Assert.Contains("playing", One("TitleBGM").State);
        // Escape from the theme leads back to the title. One would throw if a second TitleBGM
        // existed after the return.
        Play("TitleScene", "wait 0.1\npress StartButton\nwait 2\nkey Escape\nwait 2\nscreen");
        Assert.Contains("playing", One("TitleBGM").State);
        Play("TitleScene", "wait 0.1\npress StartButton\nwait 2\nclick\nwait 6\nscreen");
        Assert.Contains("scene GameScene", _out.ToString());
        Assert.DoesNotContain(Screen(), o => o.Name == "TitleBGM");
    }

    [Fact]
    public void StartButtonSoundsCoversWithTheEyecatchAndUncoversOnTheTheme()
    {
        // At 0.6 s the eyecatch covers the screen (_Threshold=0) but the scene has not changed
        // yet.
        Play("TitleScene", "wait 0.1\npress StartButton\nwait 0.6\nscreen");
        Assert.Contains("sound StartButton: _se_button", _out.ToString());
        Assert.Contains("_Threshold=0", One("Eyecatch").State);
        Assert.DoesNotContain("scene ThemeScene", _out.ToString());
        Play("TitleScene", "wait 0.1\npress StartButton\nwait 2\nscreen");
        // After the change the eyecatch is uncovered (_Threshold=1) and the Theme object is
        // present.
        Assert.Contains("1.12 scene ThemeScene", _out.ToString());
        Assert.Contains("_Threshold=1", One("Eyecatch").State);
        Assert.Contains(Screen(), o => o.Name == "Theme");
    }

    [Fact]
    public void SceneChangeAskedDuringAChangeIsIgnored()
    {
        // The second press comes while the first change is still running, so exactly one
        // ThemeScene change may be logged.
        Play("TitleScene", "wait 0.1\npress StartButton\nwait 0.5\npress StartButton\nwait 3");
        Assert.Equal(1, Count("scene ThemeScene"));
    }

    [Fact]
    public void EscapeQuitsTheTitleLeavesTheThemeAndResultForTheTitleAndTheGameForTheResult()
    {
        Play("TitleScene", "wait 0.1\nkey Escape\nwait 5");
        // From the title, Escape quits 0.12 s in, and nothing is printed after the quit.
        Assert.EndsWith("0.12 quit", _out.ToString().Trim());
        foreach (var (from, to) in new[] { ("ThemeScene", "TitleScene"), ("ResultScene", "TitleScene"), ("GameScene", "ResultScene") })
        {
            // Pressing Escape twice still gives a single change, for the same reason as the double
            // press above.
            Play(from, "wait 0.1\nkey Escape\nkey Escape\nwait 2");
            Assert.Equal(1, Count("scene " + to));
        }
    }

    [Fact]
    public void ThemeClickStopsTheMusicDrawsAndShowsTheColourThenStartsTheGame()
    {
        Play("ThemeScene", "wait 0.1\nclick\nwait 1\nscreen");
        Assert.Contains("sound Theme: _se_decide", _out.ToString());
        Assert.DoesNotContain("playing", One("Theme").State);
        // The ranges are inclusive: red and blue 0 to 9, green 0 to 4.
        Assert.InRange(GameManager.themeRed, 0, 9);
        Assert.InRange(GameManager.themeGreen, 0, 4);
        Assert.InRange(GameManager.themeBlue, 0, 9);
        Assert.Contains(Rgba(Scaled(GameManager.themeRed, GameManager.themeGreen, GameManager.themeBlue), 0.8f), One("Water").State);
        Assert.DoesNotContain("scene GameScene", _out.ToString());
        Play("ThemeScene", "wait 0.1\nclick\nwait 5");
        Assert.Contains("4.12 scene GameScene", _out.ToString());
        // Seed 328 draws 0/0/0 first.
        Play("ThemeScene", "wait 0.1", () => { UnityEngine.Random.InitState(328); return "click\nwait 1\nscreen"; });
        Assert.NotEqual(0, GameManager.themeRed + GameManager.themeGreen + GameManager.themeBlue);
        Assert.Contains(Rgba(Scaled(GameManager.themeRed, GameManager.themeGreen, GameManager.themeBlue), 0.8f), One("Water").State);
    }

    [Fact]
    public void ThemeLaterClicksDoNothing()
    {
        Play("ThemeScene", "wait 0.1\nclick\nwait 1\nclick\nwait 5");
        Assert.Equal(1, Count("_se_decide"));
        Assert.Equal(1, Count("scene GameScene"));
    }

    [Fact]
    public void RoundCountsDownPlaysSixtySecondsAndEndsInTheResult()
    {
        // Clicks made during the countdown must not move Player1 away from (-4, 0).
        Play("GameScene", Mouse(-4, 0), "click", Mouse(-4, 2), "click\nwait 2\nscreen");
        Assert.Contains("0.02 text TimeText: 3", _out.ToString());
        Assert.Equal(2, One("TimerMask").X);
        Assert.Equal(-4, One("Player1").X);
        Assert.Equal(0, One("Player1").Y);
        Assert.Equal(4, Screen().Count(o => o.Name == "Item"));
        // Covers the 3, 2, 1 countdown, START at 3.02, FINISH about 61 s later, and the timer mask
        // sliding from x = 2 to 0.
        Play("GameScene", "wait 64.1\nscreen");
        Assert.Contains("2.02 text TimeText: 1", _out.ToString());
        Assert.Contains("3.02 text StartText: START!", _out.ToString());
        Assert.Contains("3.02 sound GameManager: _se_finish", _out.ToString());
        Assert.Contains("64.05 text EndText: FINISH!", _out.ToString());
        Assert.Equal(0, One("TimerMask").X);
        Play("GameScene", "wait 70\nscreen");
        Assert.Contains("68.05 scene ResultScene", _out.ToString());
        // Split('"')[1] takes the first quoted text in the ScoreText state.
        Assert.Equal(GameManager.resultScore.ToString(), One("ScoreText").State.Split('"')[1]);
    }

    [Fact]
    public void ItemsSpawnFourThenOneASecondAwayFromTheBottleAndLastTenSeconds()
    {
        Play("GameScene", "wait 0.05\nscreen");
        var first = Screen().Where(o => o.Name == "Item").ToList();
        Assert.Equal(4, first.Count);
        Play("GameScene", "wait 9.9\nscreen");
        var later = Screen().Where(o => o.Name == "Item").ToList();
        // No player is moved, so every spawn stays on screen unless a pickup sound was logged; the
        // formula subtracts any pickups.
        Assert.Equal(10 - Count("_se_ItemPickUp"), later.Count);
        // Each item lies within ±8 by ±4 and more than 2 units from the origin, where the bottle
        // is.
        Assert.All(later, o => Assert.True(Math.Abs(o.X) <= 8 && Math.Abs(o.Y) <= 4 && Distance(o, 0, 0) > 2));
        Play("GameScene", "wait 10.1\nscreen");
        // After 10.1 s none of the first four items remains at its spawn point.
        Assert.DoesNotContain(Screen(), o => first.Any(f => f.X == o.X && f.Y == o.Y));
    }

    [Fact]
    public void PointerSelectsAPlayerAndSendsItToTheCursor()
    {
        Play("GameScene", "wait 4.1", Mouse(-4, 0), "click\nwait 0.05\nscreen");
        // Selecting the player changes its Y scale away from 1, and the pointer line starts at the
        // player.
        Assert.NotEqual(1, One("Player1").ScaleY);
        Assert.Contains("LineRenderer (-4, 0) to (-4, 0)", One("Pointer").State);
        Play("GameScene", "wait 4.1", Mouse(-4, 0), "click", Mouse(-4, -2), "click\nwait 0.5\nscreen");
        Assert.InRange(One("Player1").Y, -1.5f, -0.5f);
        Assert.Contains("LineRenderer off", One("Pointer").State);
        Play("GameScene", "wait 4.1", Mouse(-4, 0), "click", Mouse(-4, -2), "click\nwait 1.05\nscreen");
        Assert.Equal(-2, One("Player1").Y);
        // Redirecting mid-move to y = -1 leaves the player between -1.5 and -1 instead of at -2.
        Play("GameScene", "wait 4.1", Mouse(-4, 0), "click", Mouse(-4, -2), "click\nwait 0.5", Mouse(-4, -1), "click\nwait 1\nscreen");
        Assert.InRange(One("Player1").Y, -1.5f, -1);
    }

    [Fact]
    public void PointerClampsToTheStageAndClicksOnNothingDoNothing()
    {
        // Pixel (1920, 1080) lies past the stage edge, so the pointer is clamped to (8, 4).
        Play("GameScene", "wait 4.1\nmouse 1920 1080\nwait 0.1\nscreen");
        Assert.Equal((8f, 4f), (One("Pointer").X, One("Pointer").Y));
        Shown corner = null;
        // The function records the clamped corner pointer before the next step replaces the
        // screen.
        Play("GameScene", "wait 4.1\nmouse 0 0\nwait 0.1\nclick\nscreen", () => { corner = One("Pointer"); return Mouse(-2, -2) + "\nclick\nwait 2\nscreen"; });
        Assert.Equal((-8f, -4f), (corner.X, corner.Y));
        Assert.Equal((-2f, -2f), (One("Pointer").X, One("Pointer").Y));
        Assert.Equal((-4f, 0f), (One("Player1").X, One("Player1").Y));
        Assert.Contains("LineRenderer off", One("Pointer").State);
    }

    [Fact]
    public void PlayerCarriesThreeItemsSweatsAtTheLimitLeavesTheFourthAndDropsOnRightClick()
    {
        Play("GameScene", "wait 4.1\nscreen", ToNearestItem("Player1"), ToNearestItem("Player1"), ToNearestItem("Player1"));
        Assert.Equal(3, Count("sound Player1: _se_ItemPickUp"));
        // At three items the player shows pitch 1.3 and a playing sweat particle system.
        Assert.Contains("pitch 1.3", One("Player1").State);
        Assert.Contains("ParticleSystem playing", Screen().Where(o => o.Name == "Sweat").First().State);
        var slots = Screen().Where(o => o.Name == "Slot").Take(3).ToList();
        var weights = UnityEngine.Resources.LoadAll<ItemInfo>("Prefabs/ItemInfo").ToDictionary(i => i.name, i => i.weight);
        // Each slot's X scale is the item's weight divided by 3, checked to 2 decimals.
        Assert.All(slots, s => Assert.Equal(weights[Regex.Match(s.State, @"Image (\S+)").Groups[1].Value] / 3.0, s.ScaleX, 2));
        Play("GameScene", "wait 4.1\nscreen", ToNearestItem("Player1"), ToNearestItem("Player1"), ToNearestItem("Player1"), ToNearestItem("Player1"));
        var fourth = One("Player1");
        Assert.Equal(3, Count("sound Player1: _se_ItemPickUp"));
        // A fourth pickup fails: the pickup sound count stays at three and an Item remains under
        // the player.
        Assert.Contains(Screen(), o => o.Name == "Item" && Distance(o, fourth.X, fourth.Y) < 0.01f);
        Play("GameScene", "wait 4.1\nscreen", ToNearestItem("Player1"), ToNearestItem("Player1"), ToNearestItem("Player1"),
            () => Mouse(One("Player1").X, One("Player1").Y) + "\nrclick\nwait 0.1\nscreen");
        Assert.Equal(1, Count("sound Player1: _se_ItemDrop"));
        // Dropping one item on right-click brings the pitch back to 1.2 and stops the sweat.
        Assert.Contains("pitch 1.2", One("Player1").State);
        Assert.Contains("ParticleSystem stopped", Screen().Where(o => o.Name == "Sweat").First().State);
    }

    [Fact]
    public void RightClickOnAPlayerWithNoItemDropsNothing()
    {
        Play("GameScene", "wait 4.1", Mouse(-4, 0), "rclick\nwait 0.5");
        // The right-click is logged even though nothing is dropped.
        Assert.Contains("log clicked->Right", _out.ToString());
        Assert.Equal(0, Count("_se_ItemDrop"));
    }

    [Fact]
    public void BottleTakesTheItemsScoresThemFillsAndLastsIntoTheResultUntilTheTitle()
    {
        Play("GameScene", "wait 4.1\nscreen", ToNearestItem("Player1"), ToNearestItem("Player1"), () => Send("Player1", 0, 0), "wait 1\nscreen");
        var carried = GameManager.currentItemList;
        Assert.NotEmpty(carried);
        var putIns = Regex.Matches(_out.ToString(), @"(\S+) sound BottleController: _se_PutIn").Select(m => float.Parse(m.Groups[1].Value)).ToList();
        Assert.Equal(carried.Count, putIns.Count);
        // Zip pairs each put-in time with the one before it, so consecutive items go in 0.1 s
        // apart.
        Assert.All(putIns.Skip(1).Zip(putIns), p => Assert.Equal(0.1, p.First - p.Second, 2));
        // The score is zero-padded to five digits. For example, 120 prints as 00120.
        Assert.Contains(string.Format("text ScoreText: {0:00000}", carried.Sum(i => i.score)), _out.ToString());
        var water = One("Water");
        // The water height is 1 plus 0.05 per unit of carried weight. For example, weights 4 and 6
        // give 1.5.
        Assert.Equal(Math.Round(1 + carried.Sum(i => i.weight) * 0.05, 2), water.ScaleY, 2);
        // Each channel starts at 1 before the carried items' colours are added, then the result is
        // scaled.
        Assert.Contains(Rgba(Scaled(1 + carried.Sum(i => i.red), 1 + carried.Sum(i => i.green), 1 + carried.Sum(i => i.blue)), 0.8f), water.State);
        Assert.Contains(Rgba(Scaled(GameManager.themeRed, GameManager.themeGreen, GameManager.themeBlue), 0.8f), One("ThemeBottle").State);
        Play("GameScene", "wait 70\nscreen");
        // The theme bottle persists into the result scene and is gone once the title button is
        // pressed.
        Assert.Contains(Screen(), o => o.Name == "ThemeBottle");
        Play("GameScene", "wait 70\npress TitleButton\nwait 2\nscreen");
        Assert.DoesNotContain(Screen(), o => o.Name == "ThemeBottle");
        Assert.Contains("playing", One("TitleBGM").State);
    }

    [Fact]
    public void PlayerWithNoItemPutsNothingInTheBottle()
    {
        Play("GameScene", "wait 4.1\nscreen", () => Send("Player1", 0, 0));
        // Reaching the bottle with empty hands is still logged, but no put-in sound plays.
        Assert.Contains("log Bottle", _out.ToString());
        Assert.Equal(0, Count("_se_PutIn"));
    }

    [Fact]
    public void MusicLayersStartTogetherAndFadeInAsTheWaterPassesTheirThresholds()
    {
        // When no item is on screen the step waits a second instead, because ToNearestItem would
        // throw.
        Func<string> trip = () => Screen().Count(o => o.Name == "Item") == 0 ? "wait 1\nscreen" : ToNearestItem("Player1")();
        var steps = new List<object> { "wait 4.1\nscreen" };
        for (int i = 0; i < 2; i++) steps.AddRange(new object[] { trip, trip, trip, () => Send("Player1", 0, 0) });
        Play("GameScene", steps.Append("wait 1.5\nscreen").ToArray());
        // Carriage returns are removed so the three consecutive start lines match on any newline
        // style.
        Assert.Contains("0.02 sound BGM: _bgms[0]\n0.02 sound BGM: _bgms[1]\n0.02 sound BGM: _bgms[2]", _out.ToString().Replace("\r", ""));
        Assert.InRange(GameManager.waterLevel, 10.01f, 20);
        // With the water level between 10.01 and 20, layers 0 and 1 are at full volume and layer 2
        // is silent.
        Assert.Matches("_bgms.0. volume 1 .*_bgms.1. volume 1 .*_bgms.2. volume 0 ", One("BGM").State);
    }

    [Fact]
    public void MusicLayersOnlyRise()
    {
        string volumes() => string.Join(" ", Regex.Matches(One("BGM").State, @"volume (\S+)").Select(m => m.Groups[1].Value));
        var seen = new List<string>();
        // The water level is set directly between steps: 15, then 5, then 25. Dropping to 5 must
        // not lower any layer.
        Play("GameScene", "wait 0.1", () => { GameManager.waterLevel = 15; return "wait 1.1\nscreen"; }, () => { seen.Add(volumes()); GameManager.waterLevel = 5; return "wait 1.1\nscreen"; },
            () => { seen.Add(volumes()); GameManager.waterLevel = 25; return "wait 1.1\nscreen"; });
        seen.Add(volumes());
        Assert.Equal(new[] { "1 1 0", "1 1 0", "1 1 1" }, seen);
    }

    [Fact]
    public void ResultRatesTheColourMatchShowsRankBonusTotalQueenAndMusicAndGoesBackToTheTitle()
    {
        (GameManager.themeRed, GameManager.themeGreen, GameManager.themeBlue) = (6, 3, 0);
        (GameManager.elementRed, GameManager.elementGreen, GameManager.elementBlue) = (5, 5, 2);
        // With theme (6, 3, 0) and elements (5, 5, 2), the result lines must appear consecutively
        // at 0.02 with rank OK! and a 1000 bonus.
        Play("ResultScene", "wait 0.1\nscreen");
        int total = GameManager.resultScore + 1000;
        Assert.Contains($"text ScoreText: {GameManager.resultScore}\n0.02 text RankText: OK!\n0.02 text BonusText: ボーナス!+1000\n0.02 text TotalText: {total}", _out.ToString());
        Assert.Contains("_images_queelResult[Ok]", One("QueenImage").State);
        Assert.Contains("_bgms_result[Ok] volume 1 pitch 1 playing", One("Result").State);
        Play("ResultScene", "wait 0.1\npress TitleButton\nwait 2");
        Assert.Contains("sound TitleButton: _se_button", _out.ToString());
        Assert.Contains("scene TitleScene", _out.ToString());
    }

    [Fact]
    public void ResultRanksGoodFromSeventyFiveAndOkFromFifty()
    {
        (GameManager.themeRed, GameManager.themeGreen, GameManager.themeBlue) = (2, 0, 0);
        // The pairs sit either side of each rank boundary against a pure-red theme: 0.75 green is
        // Good!, 0.76 is OK!, and red 0.5 is OK! while 0.48 is Bad....
        foreach (var (red, green, rank) in new[] { (1f, 0.75f, "Good!"), (1f, 0.76f, "OK!"), (0.5f, 1f, "OK!"), (0.48f, 1f, "Bad...") })
        {
            (GameManager.elementRed, GameManager.elementGreen, GameManager.elementBlue) = (red, green, 0);
            Play("ResultScene", "wait 0.1");
            Assert.Contains("text RankText: " + rank, _out.ToString());
        }
    }

    [Fact]
    public void TweetWritesTheScreenshotAndOpensTheTweetWithTextLinkAndHashtags()
    {
        // The screenshot is deleted first, so the file's presence proves this run wrote it. The
        // path is relative to the working directory.
        if (File.Exists("screenshots/screenshot.png")) File.Delete("screenshots/screenshot.png");
        Play("ResultScene", "wait 0.1\npress TweetButton\nwait 0.1");
        Assert.True(File.Exists("screenshots/screenshot.png"));
        // Checks the opened tweet address for its text, link and at least one hashtag.
        Assert.Matches(@"url https://twitter.com/intent/tweet\?text=I mixed my colour!&url=https://example.com/colour&hashtags=\S+", _out.ToString());
    }

    [Fact]
    public void TestSceneGreetsAndEachSpaceDropsAnItemAndRecomputesTheWater()
    {
        Play("TestScene", "wait 0.1\nkey Space\nwait 0.6\nscreen");
        Assert.Contains("0.02 log Hello, Pelvitia.", _out.ToString());
        // Finds the item whose name appears between spaces in the BottleItem state.
        var item = UnityEngine.Resources.LoadAll<ItemInfo>("Prefabs/ItemInfo").Single(i => One("BottleItem").State.Contains(" " + i.name + " "));
        Assert.Equal(Math.Round(item.weight * 0.05f, 2), One("Water").Y, 2);
        float all = 3 + item.red + item.green + item.blue;
        // Each channel is (1 + c) / (3 + r + g + b) + 0.3 with alpha 0.4. For example, an item (2,
        // 0, 1) gives "rgba(0.8, 0.47, 0.63, 0.4)".
        Assert.Contains(Rgba(((1 + item.red) / all + 0.3f, (1 + item.green) / all + 0.3f, (1 + item.blue) / all + 0.3f), 0.4f), One("Water").State);
    }

    [Fact]
    public void SceneChangeTestHandsOffToItsNextSceneThroughTheEyecatch()
    {
        // At 0.6 s the eyecatch covers the screen, and TitleScene loads at 1.02.
        Play("SceneChangeTest", "wait 0.6\nscreen\nwait 1");
        Assert.Contains("_Threshold=0", One("Eyecatch").State);
        Assert.Contains("1.02 scene TitleScene", _out.ToString());
    }
}
