/*
 * Holds the game's shared state as static fields: play data, scenes, the message-handler manager,
 * universe info and view managers, gameplay managers, GUI managers and input. Create builds all
 * the managers once and then initializes the payment managers; later calls do nothing. Create
 * leaves the scene fields unset.
 */
using UnityEngine;

public class UGlobal
{
  public static int nVersion = 1000;
  /// <summary>
  /// Increments before returning, so the first ID handed out is 1 and each read gives a new number.
  /// </summary>
  public static int NewUID { get { return ++m_nUIDGen; } }
  private static int m_nUIDGen;

  static UGlobal s_Instance;
  /// <summary>
  /// Singleton instance
  /// </summary>
  public static UGlobal inst
  {
    get
    {
      if (s_Instance == null)
      {
        s_Instance = new UGlobal();
      }
      return s_Instance;
    }
  }

  void Start(){ UDebug.Log("Created Global Object."); }
  
  

  static bool m_bCreated = false;
  //
	// Member Static Variables
  public static UPlayData gPlayData;

  public static USceneTitle gSceneTitle;
  public static USceneCredit gSceneCredit;
  public static USceneShop gSceneShop;
  public static UScenePlay gScenePlay;

	public static UMsgHandlerMgr			gMsgHandlerMgr;
  public static UUniObjInfoMgr    gUniObjInfoMgr;
  public static UUniLocalViewMgr  gUniLocalViewMgr;

  public static UPlayerShipMgr    gPlayerShipMgr;
  public static UEnemyMgr         gEnemyMgr;
  public static UMoneyMgr         gMoneyMgr;
  public static UEffectMgr        gEffectMgr;

  public static UGUIMgrShop       gGUIMgrShop;
  public static UGUIMgrPlay       gGUIMgrPlay;

  public static UInputMgr         gInputMgr;

  //
  // Member Methods
	public static void Create()
	{
		// Makes repeated calls no-ops; m_bCreated is set only after every manager has been built.
		if( m_bCreated ) return;
    
    gPlayData                     = new UPlayData();
		gMsgHandlerMgr                = new UMsgHandlerMgr();
    gUniObjInfoMgr                = new UUniObjInfoMgr();
    gUniLocalViewMgr              = new UUniLocalViewMgr();

    gPlayerShipMgr                = new UPlayerShipMgr();
    gEnemyMgr                     = new UEnemyMgr();
    gMoneyMgr                     = new UMoneyMgr();
    gEffectMgr                    = new UEffectMgr();

    gGUIMgrShop                    = new UGUIMgrShop();
    gGUIMgrPlay                   = new UGUIMgrPlay();

    gInputMgr                     = new UInputMgr();
    
    UPaymentManager.Init();
    UPaymentMgr_Android.init();

    m_bCreated = true;
	}

  void OnApplicationQuit()
  {
    s_Instance = null;
  }
}
