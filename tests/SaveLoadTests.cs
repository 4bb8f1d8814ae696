/*
 * Checks that progress is written to the save file and read back, by driving the game through
 * scripted GameRun sessions. Each test passes Play a script of click, wait and screen commands. It
 * may add command-line arguments or a setup action that seeds UGlobal.gPlayData. It then checks
 * the file on disk, on-screen labels or the logged output lines. Several tests call Play twice on
 * one GameRun, so the second run starts from what the first left on disk.
 */
using System.IO;
using System.Linq;
using Xunit;

public class SaveLoadTests
{
    [Fact]
    public void MineralsBankedInARunAreThereAtTheNextStart()
    {
        using (GameRun game = new GameRun())
        {
            // Starting straight in ScenePlay, pausing and returning ends the run. The minerals and
            // ship position are then read from the globals, and the save file must already exist.
            game.Play("wait 2\nclick BtnPause\nclick BtnReturn\nwait 1\n", new[] { "--scene", "ScenePlay" });
            int nMineral = UGlobal.gPlayData.nMineral;
            long nDistance = UGlobal.gPlayerShipMgr.Position.value;
            Assert.True(nMineral >= 100000);
            Assert.True(File.Exists(game.SaveFile));

            // The second Play has no arguments, so BtnStart on the title leads to the shop. Its
            // mineral label must equal the banked amount with thousands separators ("#,#"), e.g.
            // 123456 shows as "123,456". The position reached must have become the highest
            // distance record.
            game.Play("click BtnStart\nwait 1\nscreen\n");
            Assert.Equal(nMineral.ToString("#,#"), game.Label("GUILabelMineral"));
            Assert.Equal(nDistance, UGlobal.gPlayData.nHighestDistance);
        }
    }

    [Theory]
    [InlineData("LinuxPlayer", "Documents/save_data.dat")]
    [InlineData("IPhonePlayer", "Documents/save_data.dat")]
    [InlineData("Android", "save_data.dat")]
    public void SaveFileLiesUnderTheDataFolderForEachPlatform(string platform, string relative)
    {
        using (GameRun game = new GameRun())
        {
            // The two paths are compared with backslashes turned into slashes, so separator style
            // can't break the match. Android keeps the file directly in the data folder, while the
            // other two platforms use a Documents subfolder.
            game.Play("click BtnClearData\nwait 1\n", new[] { "--platform", platform });
            Assert.Equal(Path.Combine(game.DataDir, relative).Replace('\\', '/'),
                         USaveLoadMgr.GetPathForDocumentsFile("save_data.dat").Replace('\\', '/'));
            Assert.True(File.Exists(Path.Combine(game.DataDir, relative)));
        }
    }

    [Theory]
    [InlineData("DB3=\"", "DB3=\"9")]
    [InlineData("DB101=\"", "DB101=\"9")]
    [InlineData("</ROOT>", "<x/ROOT>")]
    [InlineData("SAVE_DATA", "SAVE_DATX")]
    public void EditedOrUnreadableSaveFileFailsValidationAndQuits(string before, string after)
    {
        using (GameRun game = new GameRun())
        {
            // Seeding minerals and clearing data makes the run write a save. Each case then alters
            // one part of its text (a digit put in front of a DB3 or DB101 value, the closing root
            // tag, or the SAVE_DATA name) and writes it back.
            game.Play("click BtnClearData\nwait 1\n", setup: () => UGlobal.gPlayData.SetMineral(500));
            string text = File.ReadAllText(game.SaveFile);
            // Without this check, a Replace that finds nothing would leave the file unchanged and
            // still valid.
            Assert.Contains(before, text);
            File.WriteAllText(game.SaveFile, text.Replace(before, after));

            // The next run loads the altered file. It must log an error ending in "Save Data
            // Validation Failed!", and its last non-empty line must be "quit".
            game.Play("wait 1\n");
            Assert.Contains(game.Lines, l => l.StartsWith("error") && l.EndsWith("Save Data Validation Failed!"));
            Assert.Equal("quit", game.Lines.Last(l => l.Length > 0));
        }
    }

    [Fact]
    public void ClearDataZeroesCurrenciesAndRecordsButKeepsFuelAndLevels()
    {
        using (GameRun game = new GameRun())
        {
            // Every field is seeded with a non-zero value before BtnClearData, and a second run
            // then loads what clearing saved.
            game.Play("click BtnClearData\nwait 1\n", setup: () =>
            {
                UGlobal.gPlayData.SetMineral(700);
                UGlobal.gPlayData.SetGem(30);
                UGlobal.gPlayData.SetHighestSailDistance(5000000);
                UGlobal.gPlayData.SetHighestScore(40);
                UGlobal.gPlayData.SetFuel(321);
                UGlobal.gPlayData.SetEngineLV(4);
                UGlobal.gPlayData.SetTurretLV(2, 6);
            });
            game.Play("wait 1\n");

            UPlayData data = UGlobal.gPlayData;
            // Minerals, gems, highest distance and highest score come back as 0, while fuel 321,
            // engine level 4 and turret slot 2 at level 6 survive the clear.
            Assert.Equal(new long[] { 0, 0, 0, 0 }, new long[] { data.nMineral, data.nGem, data.nHighestDistance, data.nHighestScore });
            Assert.Equal(new[] { 321, 4, 6 }, new[] { data.nFuel, data.nEngineLV, data.GetTurretLV(2) });
        }
    }

    [Fact]
    public void SaveDataSceneRunsItsRoundsAndItsButtonsChangeScene()
    {
        using (GameRun game = new GameRun())
        {
            // Opened directly, SceneSaveData must log exactly 1000 "Count= …, Dist= …, Rate= …"
            // lines with no error before BtnCredit switches to the credits. A second run checks
            // that BtnShop leads to the shop.
            game.Play("click BtnCredit\nwait 1\n", new[] { "--scene", "SceneSaveData" });

            Assert.Equal(1000, game.Lines.Count(l => l.StartsWith("log Count= ") && l.Contains(", Dist= ") && l.Contains(", Rate= ")));
            Assert.DoesNotContain(game.Lines, l => l.StartsWith("error"));
            Assert.Equal("scene SceneCredit", game.Lines.Last(l => l.StartsWith("scene")));

            game.Play("click BtnShop\nwait 1\n", new[] { "--scene", "SceneSaveData" });
            Assert.Equal("scene SceneShop", game.Lines.Last(l => l.StartsWith("scene")));
        }
    }
}
