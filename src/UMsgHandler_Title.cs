/// <summary>
/// Registers three title-scene message handlers with the handler manager: one clears saved data,
/// and the others switch the title scene to the shop or credit scene. Each handler returns true.
/// </summary>
public class UMsgHandler_Title
{
	public UMsgHandler_Title(UMsgHandlerMgr refHandlerMgr)
	{
		refHandlerMgr.AddHandler(UMsgID.TITLE_CLEAR_DATA, ClearData);
		refHandlerMgr.AddHandler(UMsgID.TITLE_SCENE_CHANGE_SHOP, SceneChangeShop);
		refHandlerMgr.AddHandler(UMsgID.TITLE_SCENE_CHANGE_CREDIT, SceneChangeCredit);
	}
	
	private static bool  ClearData(UMessage msg)
	{
		USaveLoadMgr.ClearData();
		
		return true;
	}
	
	private static bool  SceneChangeShop(UMessage msg)
	{
		UGlobal.gSceneTitle.ChangeScene_Shop();
		
		return true;
	}
	
	private static bool  SceneChangeCredit(UMessage msg)
	{
		UGlobal.gSceneTitle.ChangeScene_Credit();
		return true;
	}
}
