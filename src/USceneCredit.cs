/*
 * Runs the credit scene. Awake creates the globals and sets the camera resolution. Update goes
 * back to the title on the Android back key and otherwise passes queued messages to the global
 * handler manager.
 */
using UnityEngine;

public class USceneCredit : MonoBehaviour
{
	private void Awake()
    {
        UGlobal.Create();

        UGlobal.gSceneCredit = this;

        UUtil.UpdateCamResolution();
    }

	private void OnDestroy()
    {
        
    }

	private void Update()
    {
        // Return to the title when the Android back button is pressed.
	    if( Application.platform == RuntimePlatform.Android )
	    {
		    // Returns straight after starting the title load, so no queued messages are processed
		    // in that frame.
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

    public void ChangeScene_Title()
    {
        Application.LoadLevel( UConst.SCENE_TITLE );
    }
    
    ////////////////////////////////////////////////////////////////
    ///  Widget events
    ////////////////////////////////////////////////////////////////
    public void OnClickBack()
    {
        UMsgRouter.CreditSceneChangeTitle();
    }
}
