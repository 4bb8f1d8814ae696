/*
 * Runs the play scene. Awake creates the globals, and when no turret or beam has a level it seeds
 * them and sets minerals. It then creates the managers in a fixed order: object info, the player
 * ship from the saved turret and beam lists, the local view around that ship, then enemies, money,
 * effects, GUI, input and tutorial. Update ticks them in that same order every frame, handles the
 * Android back key and passes queued messages on. Both scene changes clear every manager through
 * End before loading the shop.
 */
using UnityEngine;

public class UScenePlay : MonoBehaviour
{
    private UTutorialMgr m_TutorialMgr = null;
    public UTutorialMgr TutorialMgr{ get { return m_TutorialMgr; } }

	private void Awake()
    {
        UGlobal.Create();

        UGlobal.gScenePlay = this;

        UUtil.UpdateCamResolution();

        if( UGlobal.gPlayData.GetTurretCount() == 0 )
        {
            UShoperSystem.UpgradeTurret( 0, 99999, 10, true );
            UShoperSystem.UpgradeTurret( 1, 99999, 9, true );
            UShoperSystem.UpgradeTurret( 2, 99999, 8, true );
            UGlobal.gPlayData.SetMineral( 100000 );
        }
        
        if( UGlobal.gPlayData.GetTractorBeamCount() == 0 )
        {
            UShoperSystem.UpgradeTractorBeam( 0, 99999, 1, true );
            UShoperSystem.UpgradeTractorBeam( 1, 99999, 10, true );
            UShoperSystem.UpgradeTractorBeam( 2, 99999, 8, true );
            UShoperSystem.UpgradeTractorBeam( 3, 99999, 7, true );
        }
        
        UGlobal.gUniObjInfoMgr.Create();
        
        // The ship is built from the play data lists after the seeding above, and it must exist
        // before the local view, which is created with it.
        UGlobal.gPlayerShipMgr.Create( UGlobal.gPlayData.listTurretInfo, UGlobal.gPlayData.listTractorBeamInfo );
        
        UGlobal.gUniLocalViewMgr.Create( UGlobal.gPlayerShipMgr );
        UGlobal.gEnemyMgr.Create();
        UGlobal.gMoneyMgr.Create();
        UGlobal.gEffectMgr.Create();
        
        UGlobal.gGUIMgrPlay.Create();
        UGlobal.gInputMgr.Create();

        m_TutorialMgr = new UTutorialMgr();
        m_TutorialMgr.Create();
        
        UDebug.Log( "===== Start Test =====" );
        TestSimple.Run();
        UDebug.Log( "===== End Test =====" );
    }
    
    private void End()
    {
        UGlobal.gUniObjInfoMgr.Clear();
        UGlobal.gPlayerShipMgr.Clear();
        UGlobal.gUniLocalViewMgr.Clear();
        UGlobal.gEnemyMgr.Clear();
        UGlobal.gMoneyMgr.Clear();
        UGlobal.gEffectMgr.Clear();
        
        UGlobal.gGUIMgrPlay.Clear();
        UGlobal.gInputMgr.Clear();
    }

	private void Update()
    {
        UGlobal.gPlayerShipMgr.Update();
        UGlobal.gUniLocalViewMgr.Update();
        UGlobal.gEnemyMgr.Update();
        UGlobal.gMoneyMgr.Update();
        UGlobal.gEffectMgr.Update();
        
        UGlobal.gGUIMgrPlay.Update();
        UGlobal.gInputMgr.Update();
        
        m_TutorialMgr.Update();
        
        // Pause, or quit when already paused, on the Android back button.
	    if( Application.platform == RuntimePlatform.Android )
	    {
		    if( Input.GetKeyUp( KeyCode.Escape ) )
		    {
                // A first back press posts a pause message, and a press while the pause menu is
                // showing quits the app.
                if( UGlobal.gGUIMgrPlay.PauseMenu.IsShow() == true )
                    Application.Quit();
                else
                    UMsgRouter.SysScenePause();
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
    
    public void ChangeScene_Shop()
    {
        End();
        Application.LoadLevel( UConst.SCENE_SHOP );
    }
    
    public void ChangeScene_ShopByRetire()
    {
        End();
        Application.LoadLevel( UConst.SCENE_SHOP );
    }

    ////////////////////////////////////////////////////////////////
    ///  Widget events
    ////////////////////////////////////////////////////////////////
    public void OnClickPause()
    {
        UMsgRouter.SysScenePause();
    }

    public void OnClickResume()
    {
        UMsgRouter.SysSceneResume();
    }

    public void OnClickReturn()
    {
        UMsgRouter.SysSceneReturn();
    }

    public void OnClickRetire()
    {
        UMsgRouter.PlayRetire();
    }
}
