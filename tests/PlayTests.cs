/*
 * Each test starts the console player in the play scene through GameRun, with the "|"-separated
 * commands it writes, and then reads the printed screens back. The static helpers turn that
 * printout into lists of lines per screen, and then into positions, box widths and label texts by
 * object name. Live objects are reached through Host and the globals through UGlobal. Setup
 * actions such as BEAM and GUARD change the play data after GameRun has reset and created the
 * globals, so each run begins as if earlier play had left that state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The play scene. Runs are deterministic: tap points and times come from earlier
// runs. Waves enter at 3 s and 6.4 s; the unguarded ship is hit at 6.9 s.
public class PlayTests
{
    // Destroys the first wave's top asteroid, then taps the mineral it drops.
    const string MINERAL = "wait 3.5|tap 985 640|wait 1.2|tap 812 619|";

    /// <summary>
    /// Tractor beam slot 0 at level 10, so a tapped mineral can be pulled in.
    /// </summary>
    static readonly Action BEAM = () => Data.SetTractorBeamLV(0, 10);
    /// <summary>
    /// A high engine and drone level keep asteroids off the ship, so runs last long enough to reach
    /// planets.
    /// </summary>
    static readonly Action GUARD = () => { Data.SetEngineLV(10); Data.SetDroneLV(15); };

    /// <summary>
    /// Read anew on each use, because every GameRun.Play resets the statics and creates a new
    /// UPlayData.
    /// </summary>
    static UPlayData Data { get { return UGlobal.gPlayData; } }

    // Plays a run; returns its screens, each from a ControlUp line (always shown) to the next or a scene.
    static List<List<string>> Play(GameRun game, string commands, Action setup = null, string platform = "Android")
    {
        // Each "|" becomes a line break, and a final one ends the last command.
        game.Play(commands.Replace("|", "\n") + "\n", new[] { "--platform", platform, "--scene", "ScenePlay" }, setup);
        // Splitting on "\nControlUp " starts a new screen at each ControlUp line, and Skip(1)
        // drops the output before the first one. TakeWhile cuts a screen at a "scene " line, so
        // objects of a later scene never count.
        return string.Join("\n", game.Lines).Split("\nControlUp ").Skip(1)
                     .Select(c => ("ControlUp " + c).Split('\n').TakeWhile(l => !l.StartsWith("scene ")).ToList()).ToList();
    }

    // x, y and box width of each object of that name (or its clone).
    static List<int[]> At(List<string> screen, string name)
    {
        // The name may carry "(Clone)". A box group that is absent gives 0, and Skip(1) leaves out
        // the whole-match group, so each array is x, y, box.
        return screen.Select(l => Regex.Match(l, "^" + name + "(?:\\(Clone\\))? x=(-?\\d+) y=(-?\\d+)(?: box=(\\d+))?")).Where(m => m.Success)
                     .Select(m => m.Groups.Cast<Group>().Skip(1).Select(g => g.Success ? int.Parse(g.Value) : 0).ToArray()).ToList();
    }

    static bool Shows(List<string> screen, string name) { return At(screen, name).Count > 0; }

    /// <summary>
    /// Last throws when the screen has no line for that name, so a missing label fails the test
    /// rather than giving an empty text.
    /// </summary>
    static string Text(List<string> screen, string name)
    {
        return Regex.Match(screen.Last(l => l.StartsWith(name + " x=")), "text=\"(.*)\"").Groups[1].Value;
    }

    /// <summary>
    /// A prefix match, so instantiated clones such as "PFAsteroid(Clone)" are included.
    /// </summary>
    static List<GameObject> Active(string prefix) { return Host.ActiveObjects().Where(go => go.name.StartsWith(prefix)).ToList(); }

    // Flight, waves, shooting and the end of a run
    [Fact]
    public void FlightFollowsEngineSpeedAndEmptyTankHalvesItOnce()
    {
        // Disposing deletes the test's data folder, and with it any save file.
        using (GameRun game = new GameRun())
        {
            var s = Play(game, "wait 1|screen|wait 1|screen|wait 2|screen", () => { Data.SetEngineLV(3); Data.SetFuel(2); });

            Assert.Equal(new[] { "21,000,000", "0.14", "1" }, new[] { "GUILabelSpeed", "GUILabelAU", "LabelFuel" }.Select(n => Text(s[0], n)));
            Assert.StartsWith("21,000,0", Text(s[0], "GUILabelMeter"));
            // The alert is hidden at the start and shown after 1 s, when it replaces the GUIFuel
            // gauge.
            Assert.True(!Shows(s[0], "GUIFuelAlert") && Shows(s[1], "GUIFuelAlert") && !Shows(s[1], "GUIFuel"));
            // Half speed from 2 s, still half at 4 s: 2 x 21,000,000 + 2 x 10,500,000.
            Assert.Equal("10,500,000", Text(s[2], "GUILabelSpeed"));
            Assert.StartsWith("63,000,0", Text(s[2], "GUILabelMeter"));
            // The engine effect object no longer exists once the tank is empty.
            Assert.Null(GameRun.Find("EngineEff"));
        }
    }

    [Fact]
    public void ControlPadMovesShipToTheLimitAndCostsFuel()
    {
        using (GameRun game = new GameRun())
        {
            // The pad at y 620 lies in ControlUp's box, and the one at y 20 lies in ControlDown's.
            var s = Play(game, "down 150 620|wait 1|screen|wait 1|screen|up 150 620|down 150 20|wait 0.5|up 150 20|screen|wait 0.5|screen");

            // 200 a second up to 540; 1 s of moving costs 5 fuel besides 1 of flight.
            Assert.Equal(new[] { 520, 540, 433, 433 }, s.Select(x => At(x, "ControlUp")[0][1]));
            // After the first second 6 units are gone, and the second screen shows just one less.
            Assert.Equal(new[] { "994", "993" }, s.Take(2).Select(x => Text(x, "LabelFuel")));
            // The ship stays where the pads left it after they are released.
            Assert.Equal(433f, GameRun.Find("PlayerShip").transform.position.y, 0);
        }
    }

    [Fact]
    public void WavesEnterAtTheFiveSpawnersWithTheirTypesAndTimersAndLeave()
    {
        using (GameRun game = new GameRun())
        {
            // Forty screens taken 0.034 s apart cover about 1.36 s, from 2.9 s across the wave at
            // 3 s.
            string scan = string.Concat(Enumerable.Repeat("|wait 0.034|screen", 40));
            // For each asteroid on the first screen that shows any, x > 1040 means it has only
            // just entered. Its y maps down to a spawner row by integer division: y 319 gives 80 +
            // 299 / 120 * 120 = 320. Any other asteroid maps to 0 and spoils the expected list.
            Func<List<List<string>>, IEnumerable<int>> spawners = runs => At(runs.First(x => Shows(x, "PFAsteroid")), "PFAsteroid")
                .Select(p => p[0] > 1040 ? 80 + (p[1] - 20) / 120 * 120 : 0).OrderBy(y => y);
            // The last wait takes the run past 20 s.
            var s = Play(game, "wait 2.9|screen" + scan + "|wait 17");
            Assert.False(Shows(s[0], "PFAsteroid"));
            Assert.Equal(new[] { 80, 200, 320, 440, 560 }, spawners(s));
            // None spawn after the hit at 6.9 s; all have left by 20 s.
            Assert.Empty(Active("PFAsteroid"));

            // A second run uses each spawner once too.
            s = Play(game, "wait 1|click BtnPause|click BtnRetire|wait 1|click BtnLaunch|wait 4|screen" + scan);
            Assert.False(Shows(s[0], "PFAsteroid"));
            Assert.Equal(new[] { 80, 200, 320, 440, 560 }, spawners(s));

            // The drone guards the ship for about 60 s. The screens at 29.9 s and 32 s fall on
            // either side of larger asteroids appearing.
            s = Play(game, "wait 29.9|screen|wait 2.1|screen|wait 28.2", () => Data.SetDroneLV(15));
            // The third value of each entry is the box width.
            Assert.DoesNotContain(At(s[0], "PFAsteroid"), p => p[2] > 250);
            Assert.Contains(At(s[1], "PFAsteroid"), p => p[2] == 500);
            Assert.Contains(At(s[1], "PFAsteroid"), p => p[2] >= 275 && p[2] <= 325);
            // At 900,000,000 a wave is GRADE1, 2, 2, 2, 3; the first fire ball comes at 60 s.
            Assert.Equal("00 01 01 01 02 08", string.Join(" ", Active("PFAsteroid").Select(go => go.GetComponent<Renderer>().material.name.Substring(8)).OrderBy(n => n)));
        }
    }

    [Fact]
    public void TappedAsteroidIsLockedShotScoredAndDropsMinerals()
    {
        using (GameRun game = new GameRun())
        {
            // The tap at 985, 640 hits the first wave's top asteroid.
            var s = Play(game, "wait 3.5|tap 985 640|screen|wait 0.45|screen|wait 0.75|screen");

            // Assert.Single shows that the one tap locks once.
            Assert.Single(game.Lines, "sound SE_LockOn");
            int[] target = At(s[0], "PFTarget").Single();
            // The marker sits exactly on the locked asteroid.
            Assert.Contains(s[0], l => l == "PFTarget(Clone) x=" + target[0] + " y=" + target[1] + " sprite=Target");
            Assert.Contains(At(s[0], "PFAsteroid"), p => p[0] == target[0] && p[1] == target[1]);
            // The turret row's Target marker lights once, for the one busy turret.
            Assert.Equal(225, At(s[0], "Target").Single()[0]);
            Assert.Equal(2, At(s[1], "PFMissile").Count);

            // One of the wave's five asteroids is gone.
            Assert.Equal(4, At(s[2], "PFAsteroid").Count);
            Assert.False(Shows(s[2], "PFTarget") || Shows(s[2], "Target"));
            // Where the missile hit, on the asteroid, and as it blew up.
            Assert.Equal(3, At(s[2], "PFEffExplosion").Count);
            Assert.True(Shows(s[2], "PFMoney") && Text(s[2], "GUILabelScore") == "10");
            Assert.Contains("sound SE_HitExplosionEnemy", game.Lines);
        }
    }

    [Fact]
    public void DroneBobsAndShootsTheClosestAsteroid()
    {
        using (GameRun game = new GameRun())
        {
            // The drone starts at 300 and reaches 440 after 1.4 s, then falls back 10 to 430. The
            // next 1.5 s take it down 150 to 280.
            var s = Play(game, "screen|wait 1.5|screen|wait 1.5|screen|wait 0.3", () => Data.SetDroneLV(3));
            // Up and down at 100 a second between 200 and 440.
            Assert.Equal(new[] { 300, 430, 280 }, s.Select(x => At(x, "PlayerDrone")[0][1]));

            // The point 150, 320 is where the ship starts.
            GameObject closest = Active("PFAsteroid").OrderBy(go => Vector3.Distance(go.transform.position, new Vector3(150, 320, 0))).First();
            Assert.NotEmpty(Active("PFMissile"));
            // Every missile carries the drone's sprite and aims at that closest asteroid's UID.
            Assert.All(Active("PFMissile"), go => Assert.True(go.GetComponent<tk2dSprite>().spriteName == "Missile03"
                && go.GetComponent<UProjectileCOM>().nTargetEntityUID == closest.GetComponent<UEnemyCOM>().nUID));
        }
    }

    [Fact]
    public void CrashSettlesCountsUpAndGoesToTheShopWhichRefuels()
    {
        using (GameRun game = new GameRun())
        {
            // By the end of the mineral run plus 2.5 s the hit at 6.9 s has happened. The first
            // tap ends the count-up and the second leaves for the shop.
            var s = Play(game, MINERAL + "wait 2.5|screen|tap 480 320|screen|tap 480 320|wait 0.5",
                         () => { BEAM(); Data.SetFuel(500); }, "LinuxPlayer");

            Assert.Contains("sound SE_HitExplosionPlayer", game.Lines);
            Assert.Contains("sound NewRecord", game.Lines);
            Assert.True(Shows(s[0], "PFEffShipExplosion") && Shows(s[0], "GUINewRecord"));
            // The first screen is taken while the distance is still counting up toward its final
            // value.
            Assert.InRange(long.Parse(Text(s[0], "GUILabelDistance").Replace(",", "")), 1, 104500005);
            Assert.Equal(new[] { "104,500,006", "114", "1" }, new[] { "GUILabelDistance", "GUILabelScore", "GUILabelMineral" }.Select(n => Text(s[1], n)));

            Assert.Contains("sound Supply", game.Lines.SkipWhile(l => l != "scene SceneShop"));
            // 494 units were left after the run, and the shop adds 100.
            Assert.Equal(500 - 6 + 100, Data.nFuel);
            Assert.Equal(1, Data.nPlayCount);

            // A fresh start reloads the save, so these values prove they were written. The
            // starting 100000 minerals plus the one taken gives 100001.
            game.Play("");
            Assert.Equal(100001, Data.nMineral);
            Assert.Equal(114, Data.nHighestScore);
        }
    }

    [Theory]
    [InlineData("BtnReturn", true)]
    [InlineData("BtnRetire", false)]
    public void PauseStopsTimeAndReturnBanksTheRunButRetireDoesNot(string button, bool bBanks)
    {
        using (GameRun game = new GameRun())
        {
            // Earth's x is compared across the pause, the resume and the end of the run.
            var s = Play(game, MINERAL + "wait 0.8|click BtnPause|screen|wait 1|screen|click BtnResume|wait 0.6|screen|click BtnPause|click " + button + "|wait 0.5", BEAM, "LinuxPlayer");

            List<int> earth = s.Select(x => At(x, "PFEarth")[0][0]).ToList();
            // While paused, Earth keeps its place through a full second.
            Assert.True(Shows(s[0], "BtnResume") && earth[1] == earth[0]);
            Assert.True(!Shows(s[2], "BtnResume") && earth[2] < earth[0]);

            Assert.Equal("scene SceneShop", game.Lines.Last(l => l.StartsWith("scene")));
            // The taken mineral is counted and time runs again after leaving the pause, whichever
            // button is used.
            Assert.True(UGlobal.gPlayerShipMgr.nMoney == 1 && Data.nPlayCount == 1 && Time.timeScale == 1f);
            Assert.Equal(bBanks ? RETURN_TYPE.RETURN : RETURN_TYPE.RETIRE, Data.eReturnType);
            Assert.Equal(bBanks ? 100001 : 100000, Data.nMineral);
            // Only Return records the run's distance as the best; Retire leaves it at 0.
            Assert.Equal(bBanks ? UGlobal.gPlayerShipMgr.Position.value : 0, Data.nHighestDistance);
            Assert.Equal(bBanks, File.Exists(game.SaveFile));
        }
    }

    // Minerals and the tutorial
    [Fact]
    public void TappedMineralIsPulledInAndTakenAndOthersLeave()
    {
        using (GameRun game = new GameRun())
        {
            // Three asteroids die at once; the one beam takes the first mineral tapped.
            var s = Play(game, "wait 3.5|tap 975 337|wait 1.2|screen|tap 800 362|screen|tap 776 300|screen|wait 1.5|screen|wait 9", BEAM);

            // Three asteroids close together die at once, each dropping one Money1 mineral.
            Assert.Equal(3, s[0].Count(l => l.StartsWith("PFMoney(Clone)") && l.Contains("sprite=Money1")));
            Assert.Contains(s[1], l => l.StartsWith("PFTarget(Clone)") && l.EndsWith("sprite=TargetMoney"));
            Assert.True(At(s[1], "Target").Single()[0] == 525 && Shows(s[1], "PFTractorBeam"));
            // A second mineral tap finds the single beam busy, and the ribbon says so.
            Assert.Equal("Need more tractor beam turret", Text(s[2], "Label"));

            Assert.Equal("1", Text(s[3], "GUILabelMoney"));
            Assert.Contains("sound SE_TakeMineral", game.Lines);
            Assert.False(Shows(s[3], "PFTractorBeam") || Shows(s[3], "PFTarget") || Shows(s[3], "Target"));
            // After 9 s more the untaken minerals and their tutorial marks are all gone.
            Assert.Empty(Active("PFMoney").Concat(Active("PFTutorialTarget")));

            // The big (GRADE7) and the copper (GRADE8) asteroid the drone shoots drop 5 and 10.
            s = Play(game, "wait 34|screen", () => Data.SetDroneLV(15));
            // The key x * 1000 + y gathers the minerals lying on one point, and its count is a
            // drop's size.
            List<int> piles = At(s[0], "PFMoney").GroupBy(p => p[0] * 1000 + p[1]).Select(g => g.Count()).ToList();
            Assert.True(piles.Contains(5) && piles.Contains(10));
        }
    }

    [Fact]
    public void TutorialMarksNewAsteroidsAndMineralsAndMovesFadeTheHint()
    {
        using (GameRun game = new GameRun())
        {
            var s = Play(game, "wait 3.5|screen|tap 985 640|screen|wait 1.2|screen" + string.Concat(Enumerable.Repeat("|down 150 620|up 150 620|screen", 3)));

            // Positions of every object of that name as sorted "x,y" strings, so sets can be
            // compared regardless of print order.
            Func<List<string>, string, string> xy = (x, n) => string.Join(" ", At(x, n).Select(p => p[0] + "," + p[1]).OrderBy(p => p));
            // Each asteroid gets a tutorial mark at its own position.
            Assert.Equal(xy(s[0], "PFAsteroid"), xy(s[0], "PFTutorialTarget"));
            // The tapped asteroid loses its mark, leaving four.
            Assert.Equal(4, At(s[1], "PFTutorialTarget").Count);
            Assert.Contains(xy(s[2], "PFMoney"), xy(s[2], "PFTutorialTarget").Split(' '));
            // The hint stays through two moves and is gone after the third.
            Assert.Equal(new[] { true, true, false }, s.Skip(3).Select(x => Shows(x, "TutorialMove")));

            // With a best score of 51 already set, neither the marks nor the hint appear.
            s = Play(game, "wait 3.5|screen", () => Data.SetHighestScore(51));
            Assert.False(Shows(s[0], "PFTutorialTarget") || Shows(s[0], "TutorialMove"));
        }
    }

    // Planets and the navigator
    [Fact]
    public void PlanetsScrollInAndPassTheShipAsStarDustStreams()
    {
        using (GameRun game = new GameRun())
        {
            // 42,000,000 a second: Earth (100,000,000) is reached at 2.38 s, Mars (400,000,000) at 9.5 s.
            var s = Play(game, "screen|wait 2.38|screen|wait 5.62|screen", GUARD);
            // Single requires each planet to be printed exactly once on the screen.
            Func<int, string, int> x = (i, planet) => At(s[i], "PF" + planet).Single()[0];

            Assert.True(x(0, "Earth") > 150 && x(0, "Earth") < 960 && x(0, "Moon") > 960 && x(0, "Mars") > 960);
            Assert.True(Math.Abs(x(1, "Earth") - 150) < 10 && x(1, "Moon") > 150 && x(1, "Moon") < 960);
            Assert.True(x(2, "Earth") < 150 && x(2, "Moon") < 150 && x(2, "Mars") > 150 && x(2, "Mars") < 960 && x(2, "Jupiter") > 960);

            // Four star dust planes always span the screen and its margins, and 720 checks that
            // they move between screens.
            Assert.All(s, screen => Assert.Equal(4, At(screen, "PFSimplePlane").Count(p => p[0] >= -160 && p[0] <= 1120)));
            Assert.NotEqual(At(s[1], "PFSimplePlane").Select(p => p[0]), At(s[2], "PFSimplePlane").Select(p => p[0]));
            Assert.All(Active("PFSimplePlane"), go => Assert.Equal("StarDust", go.GetComponent<Renderer>().material.mainTexture.name));
        }
    }

    [Fact]
    public void EachPlanetPassedIsAnnouncedInOrder()
    {
        using (GameRun game = new GameRun())
        {
            var s = Play(game, "wait 2.5|screen|wait 1|screen|wait 6.5|screen|wait 12.5|screen", GUARD);

            Assert.Equal(new[] { "Reach Earth", "Reach Moon", "Reach Mars", "Reach Jupiter" }, s.Select(x => Text(x, "Label")));
            // Substring(10) drops "sound This", leaving the index and planet name of each clip, in
            // the order they played.
            Assert.Equal("0Earth 1Moon 2Mars 3Jupiter", string.Join(" ", game.Lines.Where(l => l.StartsWith("sound This")).Select(l => l.Substring(10))));
        }
    }

    [Fact]
    public void NavigatorPutsTheShipBetweenThePassedAndTheNextPlanetAndNoNewRecordOnATie()
    {
        using (GameRun game = new GameRun())
        {
            // The run ends at 104,500,006 (score 104): 15% from Earth to Moon. The best distance,
            // 250,000,000, is 4/9 from Moon to Mars; the best score equals the run's.
            var s = Play(game, "wait 8|screen|tap 480 320|tap 480 320|wait 0.5|click BtnVoyageLog|wait 0.5|screen",
                         () => { Data.SetHighestSailDistance(250000000); Data.SetHighestScore(104); });
            // The lines printed after the shop scene loads, where the voyage log shows.
            List<string> shop = game.Lines.SkipWhile(l => l != "scene SceneShop").ToList();

            // Markers are 100 apart, so 15% of the way past Marker0 is 15.
            Assert.Equal(At(s[0], "Marker0")[0][0] + 15, At(s[0], "ProgressShip")[0][0]);
            // 4/9 of the 100 from Marker1 is 44.4, which prints as 44.
            Assert.Equal(At(shop, "Marker1")[0][0] + 44, At(shop, "ProgressShip")[0][0]);
            Assert.Equal("250,000,000", Text(shop, "GUILabelSailingDistance"));
            Assert.Equal(104, UGlobal.gPlayerShipMgr.nScore);
            // A score equal to the best counts as no new record.
            Assert.False(Shows(s[0], "GUINewRecord") || game.Lines.Contains("sound NewRecord"));
        }
    }

    // Rules the play rests on
    [Theory]
    [InlineData(3)]
    [InlineData(5)]
    public void BusyTurretsAskForMoreOnlyBelowFive(int nTurrets)
    {
        using (GameRun game = new GameRun())
        {
            // One asteroid of the first wave, then the five of the second: six targets.
            var s = Play(game, "wait 6.4|tap 320 180|tap 1040 82|tap 1030 200|tap 1020 325|tap 1010 443|tap 1000 561|screen",
                         () => { for (int i = 0; i < nTurrets; i++) Data.SetTurretLV(i, 1); });

            // With six asteroids tapped, only as many targets appear as there are turrets at level
            // 1.
            Assert.Equal(nTurrets, At(s[0], "PFTarget").Count);
            // The request appears only while fewer than five turrets are available.
            Assert.Equal(nTurrets < 5, Text(s[0], "Label") == "Need more missile turret");
        }
    }

    [Theory]
    [InlineData("Android", true)]
    [InlineData("LinuxPlayer", false)]
    public void BackKeyPausesAndWhilePausedQuitsOnAndroid(string platform, bool bAndroid)
    {
        using (GameRun game = new GameRun())
        {
            // The first back key comes during play, and the second after 0.5 s more.
            var s = Play(game, "wait 1|back|wait 0.5|screen|back|wait 0.5", null, platform);

            Assert.Equal(bAndroid, Shows(s[0], "BtnResume"));
            // "quit" is printed only on Android, after the second back key.
            Assert.Equal(bAndroid, game.Lines.Contains("quit"));
        }
    }
}
