/*
 * Turns each game event into a single post to UMsgCenter, so callers never handle message IDs or
 * packing themselves. Every method is static and keeps no state, so calls can come in any order
 * and from any object. Events without data post only their UMsgID. Events with data build a fresh
 * ArrayList, add the arguments in parameter order, and post it with the ID. That add order is the
 * contract with receivers, which must read each value at the position it was added and unbox it as
 * the exact type added.
 */
using UnityEngine;
using System.Collections;

public class UMsgRouter {

	/// <summary>
	/// Nothing needs an instance, because every router method is static.
	/// </summary>
	public UMsgRouter()
	{
		
	}
	
	/////////////////////////////////////// system area ///////////////////////////////////////
	public static void SysScenePause()
	{
		// The system, scene-change, retire and targeting-pass messages carry no values, so
		// receivers act on the ID alone.
		UMsgCenter.PostMsg(UMsgID.SYS_SCENE_PAUSE);
	}
	
	public static void SysSceneResume()
	{
		UMsgCenter.PostMsg(UMsgID.SYS_SCENE_RESUME);
	}
	
	public static void SysSceneReturn()
	{
		UMsgCenter.PostMsg(UMsgID.SYS_SCENE_RETURN);
	}
	
	/////////////////////////////////////// play area ///////////////////////////////////////
	public static void PlayRetire()
	{
		UMsgCenter.PostMsg(UMsgID.PLAY_RETIRE);
	}
	
	public static void SceneChangeShop()
	{
		UMsgCenter.PostMsg(UMsgID.SCENE_CHANGE_SHOP);
	}
	
	/////////////////////////////////////// status message area ///////////////////////////////////////
	public static void TickElapsed1Sec(int nWholeGameHour)
	{
		// A new list is built on every call, so no two posts share one list. For example, passing
		// 125 posts a list whose item 0 is the boxed int 125.
		ArrayList AL  = new ArrayList();
		
		AL.Add(nWholeGameHour);
		
		UMsgCenter.PostMsg(UMsgID.TIME_ELAPSED_1SEC, AL);	
	}

	public static void	PlayerHitEntity(int nEnemyID)
	{
		ArrayList AL  = new ArrayList();
		
		AL.Add(nEnemyID);
		
		// The enemy's ID is the only value in the list.
		UMsgCenter.PostMsg(UMsgID.PLAYER_HIT_ENTITY, AL);	
	}
	
	public static void	PlayerShipDamaged()
	{
		// No values are sent, not even which ship or how much damage.
		UMsgCenter.PostMsg(UMsgID.PLAYER_SHIP_DAMAGED);
	}
	
	public static void	PlayerHitMoney(int nMoneyUID)
	{
		ArrayList AL  = new ArrayList();
		
		AL.Add(nMoneyUID);
		
		UMsgCenter.PostMsg(UMsgID.PLAYER_HIT_MONEY, AL);
	}
	
	public static void	ProjectileHitEntity		(int nProjectileUID, int nEntityUID)
	{
		ArrayList AL = new ArrayList();
		
		// The order is fixed: projectile at index 0, entity at index 1. Swapping these two lines
		// would compile and run, but receivers would silently get the IDs the wrong way round.
		AL.Add(nProjectileUID);
		AL.Add(nEntityUID);
		
		UMsgCenter.PostMsg(UMsgID.PROJECTILE_HIT_ENTITY, AL); 
	}
	
	
	public static void	ProcTargets()
	{
		UMsgCenter.PostMsg(UMsgID.PROC_TARGETS);
	}
	
	public static void EnemyEntered(int nEntityUID)
	{
		ArrayList AL  = new ArrayList();
		
		// Enter, leave and target messages each carry one entity UID at index 0.
		AL.Add(nEntityUID);
		
		UMsgCenter.PostMsg(UMsgID.ENEMY_ENTERED, AL);
	}

	public static void EntityLeaved(int nEntityUID)
	{
		ArrayList AL  = new ArrayList();
		
		AL.Add(nEntityUID);
		
		UMsgCenter.PostMsg(UMsgID.ENTITY_LEAVED, AL);
	}
	
	public static void	EnemyDestroyedByPlayer(int nEnemyType)
	{
		ArrayList AL = new ArrayList();
		
		// Unlike the other enemy messages, this one sends the enemy type rather than a UID.
		AL.Add(nEnemyType);
		
		UMsgCenter.PostMsg(UMsgID.ENEMY_DESTROYED_BY_PLAYER, AL); 
	}
	
	public static void TouchControlPadUp()
	{
		UMsgCenter.PostMsg(UMsgID.TOUCH_CONTROL_PAD_UP);
	}
	
	public static void TouchControlPadDown()
	{
		UMsgCenter.PostMsg(UMsgID.TOUCH_CONTROL_PAD_DOWN);
	}
	
	public static void TouchReleaseMoveStop()
	{
		UMsgCenter.PostMsg(UMsgID.TOUCH_RELEASE_MOVE_STOP);
	}
	
	public static void EntityTargeted(int nEntityUID)
	{
		ArrayList AL  = new ArrayList();
		
		AL.Add(nEntityUID);
		
		UMsgCenter.PostMsg(UMsgID.ENTITY_TARGETED, AL);
	}

	public static void MoneyTargeted(int nMoneyUID)
	{
		ArrayList AL  = new ArrayList();
		
		AL.Add(nMoneyUID);
		
		UMsgCenter.PostMsg(UMsgID.MONEY_TARGETED, AL);
	}
	
	public static void SpawnMoney(float x, float y, int nEnemyType)
	{
		ArrayList AL  = new ArrayList();
		
		// SpawnMoney(3.5f, -2f, 4) posts [3.5f, -2f, 4]. The two floats are boxed as float, so a
		// receiver that unboxes them as double throws InvalidCastException.
		AL.Add(x);
		AL.Add(y);
		AL.Add(nEnemyType);
		
		UMsgCenter.PostMsg(UMsgID.SPAWN_MONEY, AL);	
	}
	
	public static void MoneyLeaved(int nEntityUID)
	{
		ArrayList AL  = new ArrayList();
		
		AL.Add(nEntityUID);
		
		UMsgCenter.PostMsg(UMsgID.MONEY_LEAVED, AL);
	}
	
	public static void	FuelExhausted()
	{
		UMsgCenter.PostMsg(UMsgID.FUEL_EXHAUSTED);
	}
	
	public static void TurretTargetEnemyShow	(int nTurretIndex)
	{
		ArrayList AL  = new ArrayList();
		
		// The four turret Show and Hide methods differ only in their message ID, and each sends
		// just the turret index.
		AL.Add(nTurretIndex);
		
		UMsgCenter.PostMsg(UMsgID.TURRET_TARGET_ENEMY_SHOW, AL);
	}
	
	public static void TurretTargetEnemyHide	(int nTurretIndex)
	{
		ArrayList AL  = new ArrayList();
		
		AL.Add(nTurretIndex);
		
		UMsgCenter.PostMsg(UMsgID.TURRET_TARGET_ENEMY_HIDE, AL);
	}
	
	public static void TurretTargetMineralShow	(int nTurretIndex)
	{
		ArrayList AL  = new ArrayList();
		
		AL.Add(nTurretIndex);
		
		UMsgCenter.PostMsg(UMsgID.TURRET_TARGET_MINERAL_SHOW, AL);
	}
	
	public static void TurretTargetMineralHide	(int nTurretIndex)
	{
		ArrayList AL  = new ArrayList();
		
		AL.Add(nTurretIndex);
		
		UMsgCenter.PostMsg(UMsgID.TURRET_TARGET_MINERAL_HIDE, AL);
	}
	
	public static void GUIShowNotiRibbon		(string strMsg)
	{
		ArrayList AL  = new ArrayList();
		
		// The text goes into the list as passed, with no check for null or empty.
		AL.Add(strMsg);
		
		UMsgCenter.PostMsg(UMsgID.GUI_SHOW_NOTI_RIBBON, AL);
	}
	
	/////////////////////////////////////// playground area ///////////////////////////////////////
	public static void FGDrag(DragGesture gesture)
	{
		ArrayList AL  = new ArrayList();
		
		// The gesture object is sent whole, and receivers read its fields themselves.
		AL.Add(gesture);
		
		UMsgCenter.PostMsg(UMsgID.FG_DRAG, AL);      
	}


	public static void FGPinch(PinchGesture e)
	{
		ArrayList AL  = new ArrayList();
		
		AL.Add(e);
		
		// Pinch uses the ID FG_DPINCH, which differs in form from the other FG_ IDs.
		UMsgCenter.PostMsg(UMsgID.FG_DPINCH, AL);      
	}
	

	public static void FGDown(float fX, float fY)
	{
		ArrayList AL  = new ArrayList();
		
		// Press and release both send X at index 0 and Y at index 1, as boxed floats.
		AL.Add(fX);
		AL.Add(fY);
		
		UMsgCenter.PostMsg(UMsgID.FG_DOWN, AL);  
	}
	
	public static void FGUp(float fX, float fY)
	{
		ArrayList AL  = new ArrayList();
		
		AL.Add(fX);
		AL.Add(fY);
		
		UMsgCenter.PostMsg(UMsgID.FG_UP, AL);  
	}
	
	/////////////////////////////////////// title area ///////////////////////////////////////
	public static void TitleClearData()
	{
		UMsgCenter.PostMsg(UMsgID.TITLE_CLEAR_DATA);
	}
	
	public static void TitleSceneChangeShop()
	{
		UMsgCenter.PostMsg(UMsgID.TITLE_SCENE_CHANGE_SHOP);
	}
	
	public static void TitleSceneChangeCredit()
	{
		UMsgCenter.PostMsg(UMsgID.TITLE_SCENE_CHANGE_CREDIT);
	}
	
	/////////////////////////////////////// shop area ///////////////////////////////////////
	public static void ShopBuyTurret(int index)
	{
		ArrayList AL  = new ArrayList();
		
		// The turret and beam purchases send only the index the caller passes; its range is not
		// checked here.
		AL.Add(index);
		
		UMsgCenter.PostMsg(UMsgID.SHOP_BUY_TURRET, AL);
	}
	
	public static void ShopBuyBeam(int index)
	{
		ArrayList AL  = new ArrayList();
		
		AL.Add(index);
		
		UMsgCenter.PostMsg(UMsgID.SHOP_BUY_BEAM, AL);
	}
	
	public static void ShopBuyEngine()
	{		
		UMsgCenter.PostMsg(UMsgID.SHOP_BUY_ENGINE);
	}
	
	public static void ShopBuyFuel()
	{		
		UMsgCenter.PostMsg(UMsgID.SHOP_BUY_FUEL);
	}

	public static void ShopBuyFuel100()
	{		
		// This is a separate ID from SHOP_BUY_FUEL, so receivers tell the two purchases apart by
		// ID alone.
		UMsgCenter.PostMsg(UMsgID.SHOP_BUY_FUEL100);
	}
	
	public static void ShopBuyDrone()
	{		
		UMsgCenter.PostMsg(UMsgID.SHOP_BUY_DRONE);
	}
	
	public static void ShopClickVoyageLog()
	{		
		UMsgCenter.PostMsg(UMsgID.SHOP_CLICK_VOYAGE_LOG);
	}
	
	public static void ShopClickVoyageLogOK()
	{		
		UMsgCenter.PostMsg(UMsgID.SHOP_CLICK_VOYAGE_LOG_OK);
	}
	
	public static void ShopSceneChangePlay()
	{
		UMsgCenter.PostMsg(UMsgID.SHOP_SCENE_CHANGE_PLAY);
	}

	public static void ShopSceneChangeTitle()
	{
		UMsgCenter.PostMsg(UMsgID.SHOP_SCENE_CHANGE_TITLE);
	}
	
	public static void ShopLaunch()
	{
		UMsgCenter.PostMsg(UMsgID.SHOP_LAUNCH);
	}
	
	public static void ShopShowMsgBoxOK(string strMsg)
	{
		ArrayList AL  = new ArrayList();
		
		// The OK and YES/NO boxes are opened with their text, while the button clicks come back as
		// separate messages that carry no values.
		AL.Add(strMsg);
		
		UMsgCenter.PostMsg(UMsgID.SHOP_SHOW_MSG_BOX_OK, AL);
	}
	
	public static void ShopClickMsgBoxOK()
	{
		UMsgCenter.PostMsg(UMsgID.SHOP_CLICK_MSG_BOX_OK);
	}
	
	public static void ShopShowMsgBoxYN(string strMsg)
	{
		ArrayList AL  = new ArrayList();
		
		AL.Add(strMsg);
		
		UMsgCenter.PostMsg(UMsgID.SHOP_SHOW_MSG_BOX_YN, AL);
	}
	
	public static void ShopClickMsgBoxYES()
	{
		UMsgCenter.PostMsg(UMsgID.SHOP_CLICK_MSG_BOX_YES);
	}

	public static void ShopClickMsgBoxNO()
	{
		UMsgCenter.PostMsg(UMsgID.SHOP_CLICK_MSG_BOX_NO);
	}
	
	public static void ShopShowNotiRibbon		(string strMsg)
	{
		ArrayList AL  = new ArrayList();
		
		AL.Add(strMsg);
		
		UMsgCenter.PostMsg(UMsgID.SHOP_SHOW_NOTI_RIBBON, AL);
	}

	public static void ShopShowChargeMoney(bool bShow)
	{
		ArrayList AL  = new ArrayList();
		
		// The flag is boxed as bool, so a receiver must unbox it as bool.
		AL.Add(bShow);
		
		UMsgCenter.PostMsg(UMsgID.SHOP_SHOW_CHARGE_MONEY, AL);
	}

	public static void ShopBuyMineral(int index)
	{
		ArrayList AL  = new ArrayList();
		
		AL.Add(index);
		
		// The mineral and gem purchases send only the index the caller passes.
		UMsgCenter.PostMsg(UMsgID.SHOP_BUY_MINERAL, AL);
	}	
	
	public static void ShopBuyGem(int index)
	{
		ArrayList AL  = new ArrayList();
		
		AL.Add(index);
		
		UMsgCenter.PostMsg(UMsgID.SHOP_BUY_GEM, AL);
	}	
	
	/////////////////////////////////////// credit area ///////////////////////////////////////
	public static void CreditSceneChangeTitle()
	{
		UMsgCenter.PostMsg(UMsgID.CREDIT_SCENE_CHANGE_TITLE);
	}
	
	/////////////////////////////////////// voice area ///////////////////////////////////////
	public static void	VOCThisPlanetIs(string strDestName)
	{
		ArrayList AL  = new ArrayList();
		
		// The destination name is sent as passed, as the only item in the list.
		AL.Add(strDestName);
		
		UMsgCenter.PostMsg(UMsgID.VOC_THIS_PLANET_IS, AL);
	}
}
