/*
 * Routes shop-scene messages to their effects: the constructor binds each shop UMsgID to a static
 * handler, and each handler reads typed parameters from the UMessage, then calls UShoperSystem or
 * the shop GUI under UGlobal.gGUIMgrShop. Every upgrade purchase follows one pattern. It checks
 * affordability against UGlobal.gPlayData.nMineral, upgrades one level, posts a ribbon message
 * through UMsgRouter and plays a sound, and then refreshes its panel whether or not the purchase
 * went through. Gem purchases hand off to the platform store and leave a processing indicator on
 * screen.
 */
using System;
using UnityEngine;

public class UMsgHandler_Shop
{
    /// <summary>
    /// Build this once with the handler manager so the shop message IDs are registered; the
    /// handlers are static, so the instance holds no state of its own.
    /// </summary>
    public UMsgHandler_Shop(UMsgHandlerMgr refHandlerMgr)
    {
        refHandlerMgr.AddHandler(UMsgID.SHOP_SCENE_CHANGE_PLAY, new EventHandler(SceneChangePlay));
        refHandlerMgr.AddHandler(UMsgID.SHOP_SCENE_CHANGE_TITLE, new EventHandler(SceneChangeTitle));
        refHandlerMgr.AddHandler(UMsgID.SHOP_BUY_TURRET, new EventHandler(BuyTurret));        
        refHandlerMgr.AddHandler(UMsgID.SHOP_BUY_BEAM, new EventHandler(BuyBeam));
        refHandlerMgr.AddHandler(UMsgID.SHOP_BUY_ENGINE, new EventHandler(BuyEngine));
        refHandlerMgr.AddHandler(UMsgID.SHOP_BUY_FUEL, new EventHandler(BuyFuel));
        refHandlerMgr.AddHandler(UMsgID.SHOP_BUY_FUEL100, new EventHandler(BuyFuel100));
        refHandlerMgr.AddHandler(UMsgID.SHOP_BUY_DRONE, new EventHandler(BuyDrone));
        refHandlerMgr.AddHandler(UMsgID.SHOP_CLICK_VOYAGE_LOG, new EventHandler(ClickVoyageLog));
        refHandlerMgr.AddHandler(UMsgID.SHOP_CLICK_VOYAGE_LOG_OK, new EventHandler(ClickVoyageLogOK));
        refHandlerMgr.AddHandler(UMsgID.SHOP_LAUNCH, new EventHandler(Launch));
        refHandlerMgr.AddHandler(UMsgID.SHOP_SHOW_MSG_BOX_OK, new EventHandler(ShowMsgBoxOK));
        refHandlerMgr.AddHandler(UMsgID.SHOP_CLICK_MSG_BOX_OK, new EventHandler(ClickMsgBoxOK));
        refHandlerMgr.AddHandler(UMsgID.SHOP_SHOW_MSG_BOX_YN, new EventHandler(ShowMsgBoxYN));
        refHandlerMgr.AddHandler(UMsgID.SHOP_CLICK_MSG_BOX_YES, new EventHandler(ClickMsgBoxYES));
        refHandlerMgr.AddHandler(UMsgID.SHOP_CLICK_MSG_BOX_NO, new EventHandler(ClickMsgBoxNO));
        refHandlerMgr.AddHandler(UMsgID.SHOP_SHOW_NOTI_RIBBON, new EventHandler(GUIShowNotiRibbon));
        refHandlerMgr.AddHandler(UMsgID.SHOP_SHOW_CHARGE_MONEY, new EventHandler(GUIShowChargeMoney));
        refHandlerMgr.AddHandler(UMsgID.SHOP_BUY_MINERAL, new EventHandler(BuyMineral));
        refHandlerMgr.AddHandler(UMsgID.SHOP_BUY_GEM, new EventHandler(BuyGem));
    }
   
    private static bool SceneChangePlay(UMessage msg)
    {
        UGlobal.gSceneShop.ChangeScene_Play();
        return true;
    }
    
    private static bool BuyTurret(UMessage msg)
    {
        int nType = 0;
        // A message with no int at index 0 is dropped before anything is bought or refreshed.
        if(!msg.GetParam<int>(0, ref nType) ){ return true; }
        if (UShoperSystem.BuyableTurret(nType, UGlobal.gPlayData.nMineral))
        {
            // Runs only after BuyableTurret has approved the same type and mineral count, and
            // always asks for a single level.
            UShoperSystem.UpgradeTurret(nType, UGlobal.gPlayData.nMineral, 1, false);
            // The ribbon and the sound are feedback for a successful upgrade only; a refused
            // purchase gives neither.
            UMsgRouter.ShopShowNotiRibbon("Upgrade");
            USoundMgr.PlayUpgrade();
        }

        // This refresh runs on both outcomes, so the panel always shows the current levels. Both
        // lists are passed because turrets and beams share this panel.
        UGlobal.gGUIMgrShop.TurretInfo.Refresh(UGlobal.gPlayData.listTurretInfo, UGlobal.gPlayData.listTractorBeamInfo);
        return true;
    }
    private static bool BuyBeam(UMessage msg)
    {
        int nType = 0;
        if (!msg.GetParam<int>(0, ref nType)) { return true; }
        if (UShoperSystem.BuyableTractorBeam(nType, UGlobal.gPlayData.nMineral))
        {
            // Mirrors BuyTurret with beam-specific checks; nType selects which beam is upgraded.
            UShoperSystem.UpgradeTractorBeam(nType, UGlobal.gPlayData.nMineral, 1, false);
            UMsgRouter.ShopShowNotiRibbon("Upgrade");
            USoundMgr.PlayUpgrade();
        }

        // Beams share the turret panel, so buying a beam redraws the turret rows too.
        UGlobal.gGUIMgrShop.TurretInfo.Refresh(UGlobal.gPlayData.listTurretInfo, UGlobal.gPlayData.listTractorBeamInfo);
        return true;
    }
    private static bool BuyEngine(UMessage msg)
    {
        // There is no type parameter, because only the single engine level matters.
        if (UShoperSystem.BuyableEngine(UGlobal.gPlayData.nMineral))
        {
            UShoperSystem.UpgradeEngine(UGlobal.gPlayData.nMineral, 1, false);
            UMsgRouter.ShopShowNotiRibbon("Upgrade");
            USoundMgr.PlayUpgrade();
        }
        UGlobal.gGUIMgrShop.EngineInfo.Refresh(UGlobal.gPlayData.nEngineLV);        
        return true;
    }
    private static bool BuyFuel(UMessage msg)
    {
        // Cost checks and any feedback for fuel are left to UShoperSystem; this handler neither
        // refreshes a panel nor plays a sound.
        UShoperSystem.BuyFuel();
        return true;
    }
    private static bool BuyFuel100(UMessage msg)
    {
        UShoperSystem.BuyFuel100();
        return true;
    }
    private static bool BuyDrone(UMessage msg)
    {
        if (UShoperSystem.BuyableDrone(UGlobal.gPlayData.nMineral))
        {
            // Like the upgrades, it spends minerals only after BuyableDrone has approved the
            // current count, then redraws the drone panel on either outcome.
            UShoperSystem.BuyDrone(UGlobal.gPlayData.nMineral, 1);
            UMsgRouter.ShopShowNotiRibbon("Upgrade");
            USoundMgr.PlayUpgrade();
        }
        UGlobal.gGUIMgrShop.DroneInfo.Refresh(UGlobal.gPlayData.nDroneLV);
        return true;
    }
    private static bool ClickVoyageLog(UMessage msg)
    {
        UGlobal.gGUIMgrShop.ShowVoyageLog(true);
        return true;
    }
    private static bool ClickVoyageLogOK(UMessage msg)
    {
        UGlobal.gGUIMgrShop.ShowVoyageLog(false);
        return true;
    }
    private static bool SceneChangeTitle(UMessage msg)
    {
        UGlobal.gSceneShop.ChangeScene_Title();
        return true;

    }
    private static bool Launch(UMessage msg)
    {
        // Launch is handed to the scene's launch-direction component, looked up at the time of the
        // call, rather than changing scene directly as SceneChangePlay does.
        UShopLaunchDirectionCOM comLaunch = UAssetFinder.GetShopLaunchDirection();
        comLaunch.Launch();
        return true;
    }
    
    private static bool ShowMsgBoxOK(UMessage msg)
    {
        string str = string.Empty;
        // Without a string at index 0 no box is shown; the string becomes the box text as given.
        if(!msg.GetParam<string>(0, ref str) ){ return true; }
        UGlobal.gGUIMgrShop.MsgBoxOK.Show(true, str);
        return true;
    }
    private static bool ClickMsgBoxOK(UMessage msg)
    {
        UGlobal.gGUIMgrShop.MsgBoxOK.Hide();
        return true;
    }
    private static bool ShowMsgBoxYN(UMessage msg)
    {
        string str = string.Empty;
        // The yes/no box only shows text here; what the answer triggers lives in AnswerYes and
        // AnswerNo on MsgBoxYN.
        if (!msg.GetParam<string>(0, ref str)) { return true; }
        UGlobal.gGUIMgrShop.MsgBoxYN.Show(str);
        return true;
    }
    private static bool ClickMsgBoxYES(UMessage msg)
    {
        UGlobal.gGUIMgrShop.MsgBoxYN.AnswerYes();
        return true;
    }
    private static bool ClickMsgBoxNO(UMessage msg)
    {
        UGlobal.gGUIMgrShop.MsgBoxYN.AnswerNo();
        return true;
    }
    private static bool GUIShowNotiRibbon(UMessage msg)
    {
        string str = string.Empty;
        if (!msg.GetParam<string>(0, ref str)) { return true; }
        UGlobal.gGUIMgrShop.NotiRibbon.TweenShow(str);
        return true;
    }

    private static bool GUIShowChargeMoney(UMessage msg)
    {
        bool isShow = false;
        // A missing bool leaves the panel as it is; when present, the bool both opens and closes
        // the charge panel.
        if (!msg.GetParam<bool>(0, ref isShow)) { return true; }
        UGlobal.gGUIMgrShop.ChargeMoney.Show(isShow);
        return true;
    }

    private static bool BuyMineral(UMessage msg)
    {
        int nCost = 0;
        // The int at index 0 is passed to BuyMineral unchanged, which shows the confirmation or
        // the lack of gems. After it returns, the charge panel is closed.
        if (!msg.GetParam<int>(0, ref nCost)) { return true; }

        UShoperSystem.BuyMineral(nCost);

        UMsgRouter.ShopShowChargeMoney(false);
        return true;
    }

    private static bool BuyGem(UMessage msg)
    {
        int nCost = 0;
        if (!msg.GetParam<int>(0, ref nCost)) { return true; }

        // The store is chosen by runtime platform. The int picks one of three packs, 0 to 2, and a
        // value outside that range requests nothing. Other platforms request nothing either.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            switch(nCost)
            {
                case 0:
                    UPaymentManager.buyItem("com.zendetor.spaceflight.cashtem0");
                    break;
                case 1:
                    UPaymentManager.buyItem("com.zendetor.spaceflight.cashtem1");
                    break;
                case 2:
                    UPaymentManager.buyItem("com.zendetor.spaceflight.cashtem2");
                    break;
            }
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            switch (nCost)
            {
                case 0:
                    UPaymentMgr_Android.buyItem("gem_package_0");
                    break;
                case 1:
                    UPaymentMgr_Android.buyItem("gem_package_1");
                    break;
                case 2:
                    UPaymentMgr_Android.buyItem("gem_package_2");
                    break;
            }
        }
        // These two calls run on every path, whatever the platform or pack index; the store's
        // result is handled outside this handler.
        UGlobal.gGUIMgrShop.ChargeMoney.Show(false);
        UGlobal.gGUIMgrShop.ShowProcessing(true);
        return true;
    }
}
