/// <summary>
/// Registers a handler that switches the credit scene back to the title scene when its message
/// arrives.
/// </summary>
public class UMsgHandler_Credit
{
	public UMsgHandler_Credit(UMsgHandlerMgr refHandlerMgr)
	{
		refHandlerMgr.AddHandler(UMsgID.CREDIT_SCENE_CHANGE_TITLE, SceneChangeTitle);
	}
	
	private static bool  SceneChangeTitle(UMessage msg)
	{
		UGlobal.gSceneCredit.ChangeScene_Title();
		return true;
	}
}
