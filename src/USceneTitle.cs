/*
 * Starts the title scene. Awake creates the globals, sets the camera resolution, loads saved
 * progress and clears the return type. Update quits on the Android back key, and otherwise passes
 * every queued message to the global handler manager.
 */
using UnityEngine;

public class USceneTitle : MonoBehaviour
{
    private void Awake()
    {
        UGlobal.Create();

        UGlobal.gSceneTitle = this;

        UUtil.UpdateCamResolution();
        
        // If the save fails to load, the assert reports it and the app quits, but Awake still runs
        // to its end in that frame.
        bool bLoad = USaveLoadMgr.Load();
        if( bLoad == false )
        {
            UDebug.Assert( false, "Save Data Validation Failed!" );
            Application.Quit();
        }

        UGlobal.gPlayData.SetReturnType( RETURN_TYPE.NONE );
    }

    private void OnDestroy()
    {
        
    }

    private void Update()
    {
        // To Quit game when press the Android back button.
	    if( Application.platform == RuntimePlatform.Android )
	    {
		    if( Input.GetKeyUp( KeyCode.Escape ) )
		    {
			    Application.Quit();
                return;
		    }
	    }
        
        // Loops until PopMsg returns null, so messages posted while handling are also processed
        // this frame; each message goes back through Recycle after its handler runs.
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
        Application.LoadLevel( UConst.SCENE_SHOP );
    }

    public void ChangeScene_Credit()
    {
        Application.LoadLevel( UConst.SCENE_CREDIT );
    }

    ////////////////////////////////////////////////////////////////
    ///  Widget events
    ////////////////////////////////////////////////////////////////
    public void OnClickStart()
    {
        UMsgRouter.TitleSceneChangeShop();
    }

    public void OnClickCredit()
    {
        UMsgRouter.TitleSceneChangeCredit();
    }

    public void OnClickClearData()
    {
        UMsgRouter.TitleClearData();
    }
}
