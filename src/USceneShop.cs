/*
 * Runs the shop scene. Awake seeds starting turrets and tractor beams when none have a level,
 * builds the object info and decides whether to show the native rating popup. It then refuels
 * after a damaged return and builds the shop GUI, which OnDestroy clears again along with the
 * object info. Update drives the GUI, handles the Android back key and passes queued messages on.
 * Leaving for the title or for play saves progress first, and OnRatePopUpClose pays the rating
 * reward when the popup closes.
 */
using UnityEngine;

public class USceneShop : MonoBehaviour
{
	private void Awake()
    {
        UGlobal.Create();

        UGlobal.gSceneShop = this;

        UUtil.UpdateCamResolution();
        
        // Seeds slots 0 and 1 at level 1 only when every slot is still empty, which is the state a
        // new UPlayData starts in; tractor beams get the same treatment below.
        if( UGlobal.gPlayData.GetTurretCount() == 0 )
        {
            UShoperSystem.UpgradeTurret( 0, 0, 1, true );
            UShoperSystem.UpgradeTurret( 1, 0, 1, true );
        }
        
        if( UGlobal.gPlayData.GetTractorBeamCount() == 0 )
        {
            UShoperSystem.UpgradeTractorBeam( 0, 0, 1, true );
            UShoperSystem.UpgradeTractorBeam( 1, 0, 1, true );
        }
        
        UGlobal.gUniObjInfoMgr.Create();
        
        // The popup is offered only while nRate is 0, and then only when the best distance reaches
        // 400000000 or the play count is a nonzero multiple of 3. With a count of 3 the popup
        // shows, and on Android the count then moves to 4, so the next visit is not triggered by
        // the count again.
        bool bIsRatePopUp = false;
        if( UGlobal.gPlayData.nRate == 0 )
        {
            if( UGlobal.gPlayData.nHighestDistance >= 400000000 )
                bIsRatePopUp = true;
            if( UGlobal.gPlayData.nPlayCount != 0 &&
                UGlobal.gPlayData.nPlayCount % 3 == 0 )
                bIsRatePopUp = true;
        }
        
        if( bIsRatePopUp == true )
        {
            if( Application.platform == RuntimePlatform.IPhonePlayer )
            {
                IOSRateUsPopUp iosRatePopUp = IOSRateUsPopUp.Create("Like this space game?", "Please rate to support future updates! If you rate, you will gain minerals " + UConst.MINERAL_BY_RATE + "!!");
                iosRatePopUp.addEventListener(CEvent.COMPLETE, OnRatePopUpClose);
            }
            else if( Application.platform == RuntimePlatform.Android )
            {
                string apk_name = "com.zendetor.spaceflight";
                string str_url = "market://details?id=" + apk_name;
                AndroidRateUsPopUp androidRatePopUp = AndroidRateUsPopUp.Create ("Like this space game?",  "Please rate to support future updates! If you rate, you will gain minerals " + UConst.MINERAL_BY_RATE + "!!", str_url );
                androidRatePopUp.addEventListener(CEvent.COMPLETE, OnRatePopUpClose);

                UGlobal.gPlayData.IncreasePlayCount();
            }
        }
        
        // The return type is reset before refuelling, so each damaged return gives 100 fuel once;
        // IncreaseFuel caps the total at 1000, so 950 becomes 1000.
        if( UGlobal.gPlayData.eReturnType == RETURN_TYPE.DAMAGED )
        {
            UGlobal.gPlayData.SetReturnType( RETURN_TYPE.NONE );
            UGlobal.gPlayData.IncreaseFuel( 100 );
            USoundMgr.PlaySupply();
        }
        
        UGlobal.gGUIMgrShop.Create();
    }
    
	private void OnDestroy()
    {
        UGlobal.gUniObjInfoMgr.Clear();
        UGlobal.gGUIMgrShop.Clear();
    }
    
	private void Update()
    {
        UGlobal.gGUIMgrShop.Update();
        
        // Return to the title when the Android back button is pressed.
	    if( Application.platform == RuntimePlatform.Android )
	    {
		    if( Input.GetKeyUp( KeyCode.Escape ) )
		    {
                ChangeScene_Title();
                return;
		    }
	    }

        for( ; ; )
        {
            UMessage stMsg = UMsgCenter.PopMsg();
            
            if( stMsg == null )
                break;

            ProcEvent( stMsg );

            UMsgCenter.Recycle( stMsg );
        }
    }
    
    private void ProcEvent( UMessage msg )
    {
        if( UGlobal.gMsgHandlerMgr.ProcEvent( msg ) )
            return;
    }

    /// <summary>
    /// Saves before LoadLevel so progress changed in the shop, including rating rewards, carries
    /// over the scene change.
    /// </summary>
    public void ChangeScene_Title()
    {
        USaveLoadMgr.Save();
        Application.LoadLevel( UConst.SCENE_TITLE );
    }

    public void ChangeScene_Play()
    {
        USaveLoadMgr.Save();
        Application.LoadLevel( UConst.SCENE_PLAY );
    }

    ////////////////////////////////////////////////////////////////
    ///  Widget events
    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// The row's index is the last two characters of its name (PFGUITurret00 .. PFGUITurret04).
    /// </summary>
    public void OnClickTurret( GameObject go )
    {
        UMsgRouter.ShopBuyTurret( int.Parse( go.name.Substring( go.name.Length - 2 ) ) );
    }

    public void OnClickBeam( GameObject go )
    {
        UMsgRouter.ShopBuyBeam( int.Parse( go.name.Substring( go.name.Length - 2 ) ) );
    }

    public void OnClickEngine()
    {
        UMsgRouter.ShopBuyEngine();
    }

    public void OnClickFuel()
    {
        UMsgRouter.ShopBuyFuel();
    }

    public void OnClickFuel100()
    {
        UMsgRouter.ShopBuyFuel100();
    }

    public void OnClickDrone()
    {
        UMsgRouter.ShopBuyDrone();
    }

    public void OnClickVoyageLog()
    {
        UMsgRouter.ShopClickVoyageLog();
    }

    public void OnClickVoyageLogOK()
    {
        UMsgRouter.ShopClickVoyageLogOK();
    }

    public void OnClickMsgBoxOK()
    {
        UMsgRouter.ShopClickMsgBoxOK();
    }

    public void OnClickMsgBoxYes()
    {
        UMsgRouter.ShopClickMsgBoxYES();
    }

    public void OnClickMsgBoxNo()
    {
        UMsgRouter.ShopClickMsgBoxNO();
    }

    public void OnClickCharge()
    {
        UMsgRouter.ShopShowChargeMoney( true );
    }

    public void OnClickChargeClose()
    {
        UMsgRouter.ShopShowChargeMoney( false );
    }

    /// <summary>
    /// The package's index is the last character of its name (GUIChargeMineral0 .. 2).
    /// </summary>
    public void OnClickChargeMineral( GameObject go )
    {
        UMsgRouter.ShopBuyMineral( int.Parse( go.name.Substring( go.name.Length - 1 ) ) );
    }

    public void OnClickChargeGem( GameObject go )
    {
        UMsgRouter.ShopBuyGem( int.Parse( go.name.Substring( go.name.Length - 1 ) ) );
    }

    public void OnClickLaunch()
    {
        UMsgRouter.ShopLaunch();
    }

    public void OnClickTitle()
    {
        UMsgRouter.ShopSceneChangeTitle();
    }

    /// <summary>
    /// Removes itself from the popup first, so each popup's COMPLETE is handled once. RATED and
    /// DECLINED both set the rate flag, which stops further popups, grant their minerals and save
    /// at once; any other result only advances the play count.
    /// </summary>
    void OnRatePopUpClose(CEvent e)
    {
        e.dispatcher.removeEventListener(CEvent.COMPLETE, OnRatePopUpClose);

        string str_action = e.data.ToString();

        if (str_action == "RATED")
        {
            if( Application.platform == RuntimePlatform.IPhonePlayer )
            {
                IOSNative.showMessage("Thanks for you rate.", "Here is minerals!");
            }
            else if( Application.platform == RuntimePlatform.Android )
            {
                AndroidNative.showMessage("Thanks for you rate.", "Here is minerals!");
            }

            UGlobal.gPlayData.SetRate(1);
            UGlobal.gPlayData.IncreaseMineral( UConst.MINERAL_BY_RATE );
            UMsgRouter.ShopShowMsgBoxOK( UConst.STR_EARN_MINERALS );
            USaveLoadMgr.Save();
        }
        else if (str_action == "DECLINED")
        {
            if( Application.platform == RuntimePlatform.IPhonePlayer )
            {
                IOSNative.showMessage("Okay.", "You selected NO. But you may need minerals for flight to space. Here is some minerals! Have a happy flight!");
            }
            else if( Application.platform == RuntimePlatform.Android )
            {
                AndroidNative.showMessage("Okay.", "You selected NO. But you may need minerals for flight to space. Here is some minerals! Have a happy flight!");
            }
            
            UGlobal.gPlayData.SetRate(1);
            UGlobal.gPlayData.IncreaseMineral( UConst.MINERAL_BY_NO_RATE );
            USoundMgr.PlayTakeMineral();
            UMsgRouter.ShopShowMsgBoxOK( UConst.STR_EARN_MINERALS );
            USaveLoadMgr.Save();
        }
        else
        {
            UGlobal.gPlayData.IncreasePlayCount();
        }
    }
}
