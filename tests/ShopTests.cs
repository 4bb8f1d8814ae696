/*
 * Exercises the shop scene: seeding a new player, upgrades and their prices, fuel purchases, the
 * voyage log, mineral and gem charging through the platform stores, the rate pop-up, launch and
 * leaving for the title. Most tests open SceneShop directly through Shop() and seed
 * UGlobal.gPlayData in the setup action. They then read the resulting data, the UILabel texts
 * found with GameObject.Find, and the sound, scene, native and popup lines GameRun logs. Prices
 * come from UDTShop rather than literals, so the checks follow its tables. The two store
 * subclasses answer every purchase with a success event handed to Host.Later.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// A store that answers paid, installed by a test in place of the iOS store stand-in.
/// </summary>
class PaidStore : InAppPurchaseManager
{
    /// <summary>
    /// Instead of asking a store, hands Host.Later a dispatch of a product_bought event carrying
    /// the requested id.
    /// </summary>
    public override void buyProduct(string id)
    {
        Host.Later(() => dispatch("product_bought", new IOSStoreKitResponce { productIdentifier = id }));
    }
}

class PaidAndroidStore : AndroidInAppPurchaseManager
{
    /// <summary>
    /// Does the same for Android: any id is answered through Host.Later with ON_PRODUCT_PURCHASED
    /// and a result marked successful.
    /// </summary>
    public override void purchase(string id)
    {
        Host.Later(() => dispatch(ON_PRODUCT_PURCHASED, new AndroidBillingResult { productId = id, isSuccess = true }));
    }
}

public class ShopTests
{
    /// <summary>
    /// Builds the arguments that open the shop scene directly on the given platform, LinuxPlayer
    /// unless told otherwise.
    /// </summary>
    static string[] Shop(string platform = "LinuxPlayer") { return new[] { "--scene", "SceneShop", "--platform", platform }; }

    /// <summary>
    /// Reads the UILabel on the named object, or on its named child. GameObject.Find returns null
    /// for an object that isn't active, so asking for a closed panel throws here.
    /// </summary>
    static string Text(string name, string child = null)
    {
        Transform t = GameObject.Find(name).transform;
        return (child == null ? t : t.Find(child)).GetComponent<UILabel>().text;
    }

    /// <summary>
    /// Searches the logged screen dumps for a line that starts with the name and a space and ends
    /// with text="…". This finds labels that were shown at some point even if they are gone when
    /// the run ends.
    /// </summary>
    static bool Shown(GameRun game, string name, string text)
    {
        return game.Lines.Any(l => l.StartsWith(name + " ") && l.EndsWith(" text=\"" + text + "\""));
    }

    /// <summary>
    /// Android writes its save straight into the data folder; the other platforms use
    /// game.SaveFile.
    /// </summary>
    static string SaveOf(GameRun game, string platform)
    {
        return platform == "Android" ? Path.Combine(game.DataDir, "save_data.dat") : game.SaveFile;
    }

    static UPlayData Data { get { return UGlobal.gPlayData; } }

    [Fact]
    public void OpeningSeedsANewPlayerAndShowsMoneyLevelsAndPrices()
    {
        using (GameRun game = new GameRun())
        {
            // A new player entering from the title gets turret and tractor-beam slots 0 and 1 at
            // level 1 and the rest at 0. Labels show zero money, the next level prices from
            // UDTShop, fuel 1000 with price 0, and drone level 0.
            game.Play("click BtnStart\nwait 0.1\n");
            Assert.Equal(new[] { 1, 1, 0, 0, 0 }, Enumerable.Range(0, 5).Select(Data.GetTurretLV));
            Assert.Equal(new[] { 1, 1, 0, 0, 0 }, Enumerable.Range(0, 5).Select(Data.GetTractorBeamLV));
            Assert.Equal("0", Text("GUILabelMineral"));
            Assert.Equal("0", Text("GUILabelGem"));
            Assert.Equal("1", Text("PFGUITurretBeam01", "LabelLV"));
            Assert.Equal(UDTShop.PriceTurret(2).ToString(), Text("PFGUITurret00", "LabelPrice"));
            Assert.Equal(UDTShop.PriceBeam(1).ToString(), Text("PFGUITurretBeam04", "LabelPrice"));
            Assert.Equal(new[] { "1", UDTShop.PriceEngine(2).ToString() }, new[] { Text("GUIEngine", "LabelLV"), Text("GUIEngine", "LabelPrice") });
            Assert.Equal(new[] { "1000", "0" }, new[] { Text("GUIFuelMax", "LabelFuel"), Text("GUIFuelMax", "LabelPrice") });
            Assert.Equal(new[] { "0", UDTShop.PriceDrone(1).ToString() }, new[] { Text("GUIDrone", "LabelLV"), Text("GUIDrone", "LabelPrice") });
            Assert.DoesNotContain(game.Lines, l => l.StartsWith("error"));

            // A player who already owns a turret keeps his slots; only the empty beams are seeded.
            game.Play("wait 0.1\n", Shop(), () => { Data.SetMineral(1234567); Data.SetGem(2500); Data.SetTurretLV(2, 4); });
            // With slot 2 already at level 4, slots 0 and 1 stay at 0 while beam 0 still becomes
            // 1. Money labels use thousands separators, e.g. 1234567 shows as "1,234,567".
            Assert.Equal(new[] { 0, 0, 4 }, Enumerable.Range(0, 3).Select(Data.GetTurretLV));
            Assert.Equal(1, Data.GetTractorBeamLV(0));
            Assert.Equal("4", Text("PFGUITurret02", "LabelLV"));
            Assert.Equal("1,234,567", Text("GUILabelMineral"));
            Assert.Equal("2,500", Text("GUILabelGem"));
        }
    }

    [Fact]
    public void DamagedReturnRefuelsOnceUpToTheCap()
    {
        using (GameRun game = new GameRun())
        {
            // A DAMAGED return with 950 fuel tops up only to the 1000 cap. The return type is
            // reset to NONE, so the refuel can't repeat, and the Supply sound is logged exactly
            // once.
            game.Play("wait 0.1\n", Shop(), () => { Data.SetReturnType(RETURN_TYPE.DAMAGED); Data.SetFuel(950); });
            Assert.Equal(1000, Data.nFuel);
            Assert.Equal(RETURN_TYPE.NONE, Data.eReturnType);
            Assert.Single(game.Lines, "sound Supply");
            Assert.Equal("1000", Text("GUIFuelMax", "LabelFuel"));
        }
    }

    [Fact]
    public void TurretUpgradeTakesThePriceOrRefusesWithoutEnoughMinerals()
    {
        using (GameRun game = new GameRun())
        {
            // The player holds 2 × price − 1 minerals. The click on turret 1 raises it from 1 to 2
            // and leaves price − 1, one short of the same price for turret 0. That upgrade is
            // refused with the message box and the NotEnoughMinerals sound.
            int nPrice = UDTShop.PriceTurret(2);
            game.Play("click PFGUITurret01\nwait 0.1\nclick PFGUITurret00\nwait 0.1\n", Shop(), () => Data.SetMineral(2 * nPrice - 1));
            Assert.Equal(new[] { 1, 2 }, new[] { Data.GetTurretLV(0), Data.GetTurretLV(1) });
            Assert.Equal(nPrice - 1, Data.nMineral);
            Assert.Equal("2", Text("PFGUITurret01", "LabelLV"));
            Assert.Equal(UDTShop.PriceTurret(3).ToString(), Text("PFGUITurret01", "LabelPrice"));
            Assert.Equal("Upgrade", Text("GUINotiRibbon", "Label"));
            Assert.Equal("Not Enough Minerals", Text("GUIMsgBoxOK", "MsgLabel"));
            Assert.Equal(new[] { "sound Upgrade", "sound NotEnoughMinerals" }, game.Lines.Where(l => l.StartsWith("sound ")));

            // A further run finds turret 1 still at level 2.
            game.Play("wait 0.1\n");
            Assert.Equal(2, Data.GetTurretLV(1));
        }
    }

    /// <summary>
    /// The three tables share the theory's index i: 0 is turret slot 4, 1 is tractor beam 3, 2 is
    /// the engine and 3 the drone. Each entry gives a level setter, a getter and the UDTShop price
    /// function for a target level.
    /// </summary>
    static readonly Action<int>[] s_arrSetLV = { n => Data.SetTurretLV(4, n), n => Data.SetTractorBeamLV(3, n), n => Data.SetEngineLV(n), n => Data.SetDroneLV(n) };
    static readonly Func<int>[] s_arrGetLV = { () => Data.GetTurretLV(4), () => Data.GetTractorBeamLV(3), () => Data.nEngineLV, () => Data.nDroneLV };
    static readonly Func<int, int>[] s_arrPrice = { UDTShop.PriceTurret, UDTShop.PriceBeam, UDTShop.PriceEngine, UDTShop.PriceDrone };

    [Theory]
    [InlineData(0, "PFGUITurret04", 15, "Turret Level is Full")]
    [InlineData(1, "PFGUITurretBeam03", 10, "Turret Level is Full")]
    [InlineData(2, "GUIEngine", 10, "Engine Level is Full")]
    [InlineData(3, "GUIDrone", 15, "Drone Level is Full")]
    public void UpgradesReachTheirCapWithExactlyThePriceThenAreFull(int i, string strButton, int nCap, string strFull)
    {
        using (GameRun game = new GameRun())
        {
            // Setup puts the item one level below its cap and gives exactly the cap level's price.
            // For the engine, that is level 9 with PriceEngine(10) minerals. The first click
            // spends it all to reach the cap, and the second meets the full level, so one Upgrade
            // sound plays and minerals end at 0.
            string strClick = "click " + strButton + "\nwait 0.1\n";
            game.Play(strClick + strClick, Shop(), () => { s_arrSetLV[i](nCap - 1); Data.SetMineral(s_arrPrice[i](nCap)); });
            Assert.Equal(nCap, s_arrGetLV[i]());
            Assert.Equal(0, Data.nMineral);
            Assert.Equal(strFull, Text("GUIMsgBoxOK", "MsgLabel"));
            Assert.Single(game.Lines, "sound Upgrade");
            Assert.Equal(nCap.ToString(), Text(strButton, "LabelLV"));
        }
    }

    [Fact]
    public void FuelMaxFillsTheTankThenSaysFull()
    {
        using (GameRun game = new GameRun())
        {
            // From 900 fuel, the first click buys the missing 100 for PriceOfFuel(100) out of 5000
            // minerals. The second click on a full tank only shows "Fuel is full", and the price
            // label reads 0.
            game.Play("click GUIFuelMax\nwait 0.1\nclick GUIFuelMax\nwait 0.1\n", Shop(), () => { Data.SetFuel(900); Data.SetMineral(5000); });
            Assert.Equal(1000, Data.nFuel);
            Assert.Equal(5000 - UDTShop.PriceOfFuel(100), Data.nMineral);
            Assert.Equal(new[] { "1000", "0" }, new[] { Text("GUIFuelMax", "LabelFuel"), Text("GUIFuelMax", "LabelPrice") });
            Assert.Equal("Supply", Text("GUINotiRibbon", "Label"));
            Assert.Equal("Fuel is full", Text("GUIMsgBoxOK", "MsgLabel"));
            Assert.Equal(new[] { "sound Supply", "sound FuelIsFull" }, game.Lines.Where(l => l.StartsWith("sound ")));
        }
    }

    [Fact]
    public void Fuel100SpendsAtMost100AndNoMineralsBuyNoFuel()
    {
        using (GameRun game = new GameRun())
        {
            // BtnFuel100 spends 100 of the 250 minerals and adds BuyableFuelByMineral(100) fuel to
            // the 500.
            game.Play("click BtnFuel100\nwait 0.1\n", Shop(), () => { Data.SetFuel(500); Data.SetMineral(250); });
            Assert.Equal(500 + UDTShop.BuyableFuelByMineral(100), Data.nFuel);
            Assert.Equal(150, Data.nMineral);

            // The minerals buy less than a full tank; then none are left.
            game.Play("click GUIFuelMax\nwait 0.1\nclick BtnFuel100\nwait 0.1\n", Shop(), () => { Data.SetFuel(500); Data.SetMineral(150); });
            // GUIFuelMax is limited by the 150 minerals held, adding BuyableFuelByMineral(150).
            // The BtnFuel100 click after it is refused with the Not Enough Minerals message and
            // sound.
            Assert.Equal(500 + UDTShop.BuyableFuelByMineral(150), Data.nFuel);
            Assert.Equal(0, Data.nMineral);
            Assert.Equal("Not Enough Minerals", Text("GUIMsgBoxOK", "MsgLabel"));
            Assert.Equal("sound NotEnoughMinerals", game.Lines.Last(l => l.StartsWith("sound ")));
        }
    }

    [Fact]
    public void VoyageLogShowsRecordsAndPlacesTheShipThenOKCloses()
    {
        using (GameRun game = new GameRun())
        {
            // Half way from the Earth (100,000,000) to the Moon (130,000,000): half way from Marker0 to Marker1.
            game.Play("click BtnVoyageLog\nwait 0.1\nscreen\nclick BtnVoyageLogOK\nwait 0.1\n", Shop(),
                () => { Data.SetHighestSailDistance(115000000); Data.SetHighestScore(12345); });
            Assert.Equal("115,000,000", game.Label("GUILabelSailingDistance"));
            Assert.Equal("12,345", game.Label("GUILabelHighestScore"));
            Assert.Contains(game.Lines, l => l.StartsWith("ProgressShip x=180 "));
            Assert.Null(GameObject.Find("GUIVoyageLog"));
        }
    }

    [Fact]
    public void ChargeBuysAMineralPackageWithGemsOrRefusesAndCloses()
    {
        using (GameRun game = new GameRun())
        {
            // The player holds exactly the gem price of mineral package 1. The script screens the
            // open panel, buys package 1, closes the OK box, then reopens the panel and tries
            // package 0 with no gems left.
            int nGem = UDTShop.GemPriceOfMineralPackage(1);
            game.Play("click BtnCharge\nwait 0.1\nscreen\nclick GUIChargeMineral1\nwait 0.1\nscreen\n" +
                "click BtnMsgBoxOK\nclick BtnCharge\nwait 0.1\nclick GUIChargeMineral0\nwait 0.1\n", Shop(), () => Data.SetGem(nGem));
            // These labels come from the screen dumps. The dollar price uses two decimals, e.g.
            // 1.5 shows as "$1.50".
            Assert.True(Shown(game, "LabelAmount", UDTShop.AmountMineralPackage(2).ToString()));
            Assert.True(Shown(game, "LabelPrice", "$" + UDTShop.DollarPriceOfGemPackage(1).ToString("0.00")));
            Assert.True(Shown(game, "MsgLabel", "Bought Minerals"));
            Assert.Equal(UDTShop.AmountMineralPackage(1), Data.nMineral);
            Assert.Equal(0, Data.nGem);
            Assert.Equal("Not Enough Gems", Text("GUIMsgBoxOK", "MsgLabel"));
            Assert.Contains("sound NotEnoughGems", game.Lines);
            // After the refused package 0, the charge panel must be closed.
            Assert.Null(GameObject.Find("GUIChargeMoney"));
        }
    }

    [Theory]
    [InlineData("IPhonePlayer", true)]
    [InlineData("Android", true)]
    [InlineData("LinuxPlayer", false)]
    public void StoresAnswerUnpaidAndAddNoGems(string platform, bool bStore)
    {
        using (GameRun game = new GameRun())
        {
            // Gem package 2 is chosen with 5 gems, the panel closes and a processing object is
            // dumped. On both mobile platforms the store logs a native failure and the processing
            // object goes away. On Linux no native line appears at all, and in every case the gems
            // stay at 5.
            game.Play("click BtnCharge\nwait 0.1\nclick GUIChargeGem2\nscreen\nwait 0.1\n", Shop(platform), () => Data.SetGem(5));
            Assert.Equal(5, Data.nGem);
            Assert.Null(GameObject.Find("GUIChargeMoney"));
            Assert.Contains(game.Lines, l => l.StartsWith("GUIProcessing "));
            if (bStore)
            {
                Assert.Contains("native Fail: Payments are not available in this build", game.Lines);
                Assert.Null(GameObject.Find("GUIProcessing"));
            }
            else
                Assert.DoesNotContain(game.Lines, l => l.StartsWith("native "));
        }
    }

    [Theory]
    [InlineData("IPhonePlayer", "com.zendetor.spaceflight.cashtem2")]
    [InlineData("Android", "gem_package_2")]
    public void APaidStoreAddsThePackagesGems(string platform, string strProduct)
    {
        using (GameRun game = new GameRun())
        {
            // Setup swaps in the paying store for the platform and then runs the matching payment
            // manager's init. The purchase must add AmountGemPackage(2), log success with the
            // platform's product id, and remove the processing object.
            game.Play("click BtnCharge\nwait 0.1\nclick GUIChargeGem2\nwait 0.1\n", Shop(platform), () =>
            {
                Data.SetGem(5);
                if (platform == "Android") { AndroidInAppPurchaseManager.instance = new PaidAndroidStore(); UPaymentMgr_Android.init(); }
                else { InAppPurchaseManager.instance = new PaidStore(); UPaymentManager.Init(); }
            });
            Assert.Equal(5 + UDTShop.AmountGemPackage(2), Data.nGem);
            Assert.Contains("native Success: product " + strProduct + " is purchased", game.Lines);
            Assert.Null(GameObject.Find("GUIProcessing"));

            // A fresh run on the same platform still holds the gems.
            game.Play("wait 0.1\n", new[] { "--platform", platform });
            Assert.Equal(5 + UDTShop.AmountGemPackage(2), Data.nGem);
        }
    }

    [Theory]
    [InlineData("Android", "RATED", 3000, 1, 4)]
    [InlineData("IPhonePlayer", "DECLINED", 1000, 1, 3)]
    [InlineData("Android", "LATER", 0, 0, 5)]
    public void RatePopUpAnswerPaysSetsTheFlagAndSavesOrOnlyCountsAPlay(string platform, string strAnswer, int nMineral, int nRate, int nPlayCount)
    {
        using (GameRun game = new GameRun())
        {
            // Three plays are counted before the shop opens, and the script answers the pop-up.
            // RATED pays 3000 and DECLINED 1000; both set the rate to 1, show "Earn Minerals" and
            // write a save. LATER pays nothing, leaves the rate at 0 and writes no save.
            game.Play("wait 0.1\nanswer " + strAnswer + "\nwait 0.1\n", Shop(platform), () => { for (int i = 0; i < 3; i++) Data.IncreasePlayCount(); });
            Assert.Contains(game.Lines, l => l.StartsWith("popup "));
            Assert.Equal(new[] { nMineral, nRate, nPlayCount }, new[] { Data.nMineral, Data.nRate, Data.nPlayCount });
            Assert.Equal(nRate == 1, GameObject.Find("GUIMsgBoxOK") != null && Text("GUIMsgBoxOK", "MsgLabel") == "Earn Minerals");
            Assert.Equal(nRate == 1, File.Exists(SaveOf(game, platform)));
        }
    }

    [Theory]
    [InlineData("Android", 0, 0, 0L, false)]
    [InlineData("Android", 0, 4, 0L, false)]
    [InlineData("IPhonePlayer", 0, 1, 400000000L, true)]
    [InlineData("IPhonePlayer", 0, 1, 399999999L, false)]
    [InlineData("Android", 1, 3, 400000000L, false)]
    [InlineData("LinuxPlayer", 0, 3, 400000000L, false)]
    public void RatePopUpOpensOnlyUnratedOnMobileAtEveryThirdPlayOrFar(string platform, int nRate, int nPlayCount, long nDistance, bool bPopUp)
    {
        using (GameRun game = new GameRun())
        {
            // The pop-up is expected only on mobile with rate 0. In these cases iPhone at one play
            // opens it at a highest distance of 400,000,000 but not at 399,999,999. Android at 0
            // or 4 plays, a rated player and Linux all stay without it.
            game.Play("wait 0.1\n", Shop(platform), () =>
            {
                Data.SetRate(nRate);
                Data.SetHighestSailDistance(nDistance);
                for (int i = 0; i < nPlayCount; i++) Data.IncreasePlayCount();
            });
            Assert.Equal(bPopUp, game.Lines.Any(l => l.StartsWith("popup ")));
        }
    }

    [Fact]
    public void LaunchIgnitesSlidesTheShipAndLoadsPlayAfterAbout2Point5Seconds()
    {
        using (GameRun game = new GameRun())
        {
            // Screen dumps are taken 1 s and 2.2 s after BtnLaunch. They show the ignition sound,
            // the "All Engine Running" label, and the engine and ship slid to x 280 and 350.
            // ScenePlay must load only after the last dumped BtnLaunch line, and a save must be
            // written.
            game.Play("click BtnLaunch\nwait 1\nscreen\nwait 1.2\nscreen\nwait 0.6\n", Shop());
            string[] lines = game.Lines;
            Assert.Contains("sound SE_Inferno_AMBIENT", lines);
            Assert.Equal("All Engine Running", game.Label("Label"));
            Assert.Contains("PlayerShipEngine x=280 y=150 sprite=PlayerShipEngine", lines);
            Assert.Contains("PlayerShip x=350 y=150 sprite=PlayerShip", lines);
            Assert.True(Array.IndexOf(lines, "scene ScenePlay") > Array.FindLastIndex(lines, l => l.StartsWith("BtnLaunch ")));
            Assert.True(File.Exists(game.SaveFile));
        }
    }

    [Theory]
    [InlineData("LinuxPlayer", "click BtnTitle", true)]
    [InlineData("Android", "back", true)]
    [InlineData("LinuxPlayer", "back", false)]
    public void TitleButtonAndAndroidBackKeySaveAndGoToTheTitle(string platform, string strCommand, bool bLeaves)
    {
        using (GameRun game = new GameRun())
        {
            // The title button on Linux and the back key on Android save and switch to SceneTitle.
            // The back key on Linux leaves the shop in place and writes nothing, and no case
            // quits.
            game.Play(strCommand + "\nwait 0.1\n", Shop(platform));
            Assert.Equal(bLeaves ? "scene SceneTitle" : "scene SceneShop", game.Lines.Last(l => l.StartsWith("scene ")));
            Assert.Equal(bLeaves, File.Exists(SaveOf(game, platform)));
            Assert.DoesNotContain("quit", game.Lines);
        }
    }
}
