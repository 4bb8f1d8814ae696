/*
 * Handles gameplay-scene messages: touch gestures and control-pad input, collisions between the
 * ship, projectiles, enemies and minerals, targeting, pausing, and the moves back to the shop.
 * Each handler reads its parameters from the UMessage by index, skips the message if one is
 * missing, and acts on shared managers under UGlobal, such as the player ship, enemy, money,
 * effect and input managers, the play GUI and the tutorial. Leaving from the pause menu and losing
 * the ship both settle the run the same way: score from distance, update records, bank collected
 * money as minerals and save, then set the return type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UMsgHandler_Comm
{
    static Dictionary<string, int> bt;
    /// <summary>
    /// All handlers are static, so building one instance per manager is enough to register every
    /// gameplay message.
    /// </summary>
    public UMsgHandler_Comm(UMsgHandlerMgr refHandlerMgr)
    {
        refHandlerMgr.AddHandler(UMsgID.TIME_ELAPSED_1SEC, new EventHandler(TimeElapsed1Sec));
    
        refHandlerMgr.AddHandler(UMsgID.SYS_SCENE_PAUSE, new EventHandler(ScenePause));
        refHandlerMgr.AddHandler(UMsgID.SYS_SCENE_RESUME , new EventHandler(SceneResume));
        refHandlerMgr.AddHandler(UMsgID.SYS_SCENE_RETURN , new EventHandler(SceneReturn));

        refHandlerMgr.AddHandler(UMsgID.PLAY_RETIRE, new EventHandler(PlayRetire));

        refHandlerMgr.AddHandler(UMsgID.SCENE_CHANGE_SHOP, new EventHandler(GoToShop));
      
        refHandlerMgr.AddHandler(UMsgID.PLAYER_HIT_ENTITY, new EventHandler(PlayerHitEntity));
        refHandlerMgr.AddHandler(UMsgID.PLAYER_SHIP_DAMAGED, new EventHandler(PlayerShipDamaged));
        refHandlerMgr.AddHandler(UMsgID.PLAYER_HIT_MONEY, new EventHandler(PlayerHitMoney));

        refHandlerMgr.AddHandler(UMsgID.PROJECTILE_HIT_ENTITY, new EventHandler(ProjectileHitEntity));

        refHandlerMgr.AddHandler(UMsgID.PROC_TARGETS, new EventHandler(ProcTargets));
		
		refHandlerMgr.AddHandler(UMsgID.ENEMY_ENTERED, new EventHandler(EnemyEntered));
		
        refHandlerMgr.AddHandler(UMsgID.ENTITY_LEAVED, new EventHandler(EntityLeaved));

        refHandlerMgr.AddHandler(UMsgID.ENEMY_DESTROYED_BY_PLAYER, new EventHandler(EnemyDestroyedByPlayer));


        refHandlerMgr.AddHandler(UMsgID.TOUCH_CONTROL_PAD_UP, new EventHandler(TouchControlPadUp));
        refHandlerMgr.AddHandler(UMsgID.TOUCH_CONTROL_PAD_DOWN, new EventHandler(TouchControlPadDown));
        refHandlerMgr.AddHandler(UMsgID.TOUCH_RELEASE_MOVE_STOP, new EventHandler(TouchReleaseMoveStop));

        refHandlerMgr.AddHandler(UMsgID.ENTITY_TARGETED, new EventHandler(EntityTargeted));
        refHandlerMgr.AddHandler(UMsgID.MONEY_TARGETED, new EventHandler(MoneyTargeted));
        refHandlerMgr.AddHandler(UMsgID.SPAWN_MONEY, new EventHandler(SpawnMoney));
        refHandlerMgr.AddHandler(UMsgID.MONEY_LEAVED, new EventHandler(MoneyLeaved));

        refHandlerMgr.AddHandler(UMsgID.FUEL_EXHAUSTED, new EventHandler(FuelExhausted));

        refHandlerMgr.AddHandler(UMsgID.TURRET_TARGET_ENEMY_SHOW, new EventHandler(TurretTargetEnemyShow));
        refHandlerMgr.AddHandler(UMsgID.TURRET_TARGET_ENEMY_HIDE, new EventHandler(TurretTargetEnemyHide));
        refHandlerMgr.AddHandler(UMsgID.TURRET_TARGET_MINERAL_SHOW, new EventHandler(TurretTargetMineralShow));
        refHandlerMgr.AddHandler(UMsgID.TURRET_TARGET_MINERAL_HIDE, new EventHandler(TurretTargetMineralHide));

        refHandlerMgr.AddHandler(UMsgID.GUI_SHOW_NOTI_RIBBON, new EventHandler(GUIShowNotiRibbon));
        refHandlerMgr.AddHandler(UMsgID.VOC_THIS_PLANET_IS, new EventHandler(VOCThisPlanetIs));
        refHandlerMgr.AddHandler(UMsgID.FG_DRAG, new EventHandler(FGDrag));
        refHandlerMgr.AddHandler(UMsgID.FG_DOWN, new EventHandler(FGDown));
        refHandlerMgr.AddHandler(UMsgID.FG_UP, new EventHandler(FGUp));
        refHandlerMgr.AddHandler(UMsgID.FG_DPINCH, new EventHandler(FGPinch));
    }
    
   
    private static bool TimeElapsed1Sec(UMessage msg)
    {
        int sec = (int)msg.GetParam(0);
	    return true;
    }

    private static bool ScenePause(UMessage msg)
    {
        // A time scale of 0 is paired with the 1 set by SceneResume, SceneReturn and PlayRetire,
        // each of which leaves the pause state.
        UUtil.SetTimeScale(0f);
        UGlobal.gGUIMgrPlay.ShowPauseMenu(true);
        return true;
    }
    private static bool SceneResume(UMessage msg)
    {
        UUtil.SetTimeScale(1f);
        UGlobal.gGUIMgrPlay.ShowPauseMenu(false);
        return true;
    }

    private static bool SceneReturn(UMessage msg)
    {
        // Restores the time scale first, because this is reached from the pause menu.
        UUtil.SetTimeScale(1f);
        UGlobal.gGUIMgrPlay.ShowPauseMenu(false);

        // Distance becomes score by integer division by 1,000,000; a position of 3,500,000 adds 3.
        // The long is narrowed to int for TakeScore.
        long nScore = UFormula.CalcScoreByDistance(UGlobal.gPlayerShipMgr.Position.value);
        UGlobal.gPlayerShipMgr.TakeScore((int)nScore);

        // Records are assigned and the run's money is added to the stored minerals before Save, so
        // the saved data includes this run.
        UGlobal.gPlayData.AssignHighestSailDistance(UGlobal.gPlayerShipMgr.Position.value);
        UGlobal.gPlayData.AssignHighestScore(UGlobal.gPlayerShipMgr.nScore);
        UGlobal.gPlayData.IncreaseMineral(UGlobal.gPlayerShipMgr.nMoney);
        USaveLoadMgr.Save();
        // Tells the shop how the run ended; RETIRE and DAMAGED are the other values set in this
        // file.
        UGlobal.gPlayData.SetReturnType(RETURN_TYPE.RETURN);
        UMsgRouter.SceneChangeShop();
        return true;
    }

    private static bool PlayRetire(UMessage msg)
    {
        // This handler itself scores nothing, banks no money and does not save; it restores time,
        // marks the run as retired, changes scene and counts a play.
        UUtil.SetTimeScale(1f);

        UGlobal.gPlayData.SetReturnType(RETURN_TYPE.RETIRE);
        UGlobal.gScenePlay.ChangeScene_ShopByRetire();
        UGlobal.gPlayData.IncreasePlayCount();
        return true;
    }
    private static bool GoToShop(UMessage msg)
    {
        // Counts a play just as retiring does, but sets no return type.
        UGlobal.gScenePlay.ChangeScene_Shop();
        UGlobal.gPlayData.IncreasePlayCount();
        return true;
    }


    private static bool PlayerHitEntity(UMessage msg)
    {
        int nUID = 0;
        if( !msg.GetParam<int>(0,ref nUID) ){ return true; }

        // A targeted entity loses its marker before the enemy manager handles the collision, so
        // the GUI keeps no marker for it.
        if (UGlobal.gGUIMgrPlay.TargetMgr.IsTargeted(nUID))
        {
            UGlobal.gGUIMgrPlay.TargetMgr.DestroyTarget(nUID);
        }

        // The enemy side of the collision is handled first, then the ship takes damage.
        UGlobal.gEnemyMgr.HitPlayerShip(nUID);
        UGlobal.gPlayerShipMgr.Damage();

        return true;
    }

    private static bool PlayerShipDamaged(UMessage msg)
    {
        // Settles the run exactly as SceneReturn does, computing score, records, minerals and
        // save, but marks the return as DAMAGED.
        long nScore = UFormula.CalcScoreByDistance(UGlobal.gPlayerShipMgr.Position.value);
        UGlobal.gPlayerShipMgr.TakeScore((int)nScore);

        int nHighestScore = UGlobal.gPlayData.nHighestScore;
        UGlobal.gPlayData.AssignHighestSailDistance(UGlobal.gPlayerShipMgr.Position.value);
        UGlobal.gPlayData.AssignHighestScore(UGlobal.gPlayerShipMgr.nScore);
        UGlobal.gPlayData.IncreaseMineral(UGlobal.gPlayerShipMgr.nMoney);
        USaveLoadMgr.Save();
        UGlobal.gPlayData.SetReturnType(RETURN_TYPE.DAMAGED);

        // The enemy manager, money manager and target markers are told about the loss only after
        // the save.
        UGlobal.gEnemyMgr.OnPlayerShipDamaged();
        UGlobal.gMoneyMgr.OnPlayerShipDamaged();
        UGlobal.gGUIMgrPlay.TargetMgr.OnPlayerShipDamaged();

        // bBestRecord is true only when the run score is strictly greater than the best score as
        // read before AssignHighestScore; an equal score does not count.
        bool bBestRecord = false;
        if (UGlobal.gPlayerShipMgr.nScore > nHighestScore)
        {
            bBestRecord = true;
        }

        UGlobal.gGUIMgrPlay.SetStateResult(bBestRecord);
		USoundMgr.PlayHitExplosionPlayer();

        return true;
    }

    private static bool PlayerHitMoney(UMessage msg)
    {
        int nUID = 0;
        if (!msg.GetParam<int>(0, ref nUID)) { return true; }

        if (UGlobal.gGUIMgrPlay.TargetMgr.IsTargeted(nUID))
        {
            UGlobal.gGUIMgrPlay.TargetMgr.DestroyTarget(nUID);
        }

        // The marker is removed even if the money is already gone; in that case no amount is
        // taken.
        UMoney money = UGlobal.gMoneyMgr.Find(nUID);
        if (money == null)
        {
            return true;
        }

        // The amount is credited first, then the beam locked on this UID is destroyed, then the
        // money, so no beam is left aimed at a removed UID.
        UGlobal.gPlayerShipMgr.TakeMoney(money.nAmount);
        UGlobal.gPlayerShipMgr.TractorBeamMgr.DestroyBeamByTarget(nUID);
        UGlobal.gMoneyMgr.DestroyMoney(nUID);
		USoundMgr.PlayTakeMineral();

        return true;
    }

    private static bool ProjectileHitEntity(UMessage msg)
    {
        int nProjectileUID = 0;
        int nEnemyUID = 0;
        if (!msg.GetParam<int>(0, ref nProjectileUID)) { return true; }
        // The projectile UID is at index 0 and the enemy UID at index 1; if either is missing,
        // nothing happens.
        if (!msg.GetParam<int>(1, ref nEnemyUID)) { return true; }

        UProjectile projectile = UGlobal.gPlayerShipMgr.ProjectileMgr.Find(nProjectileUID);
        // If the projectile UID is unknown, the hit is logged and dropped, so the enemy takes no
        // damage.
        if (projectile == null)
        {
            UDebug.Log("ProjectileUID= " + nProjectileUID);
            return true;
        }

        UGlobal.gEffectMgr.NewEffectExplosion(projectile.vPos);

        // The enemy explosion appears only if the enemy is still found, but the damage below is
        // applied by UID either way.
        UEnemy enemy = UGlobal.gEnemyMgr.Find(nEnemyUID);
        if (enemy != null)
        {
            UGlobal.gEffectMgr.NewEffectExplosion(enemy.vPos);
        }
		
        // The damage comes from the projectile's level, so it is read before the projectile is
        // destroyed.
        UGlobal.gEnemyMgr.DamagedByPlayer(nEnemyUID, projectile.damage);
        
        UGlobal.gPlayerShipMgr.ProjectileMgr.DestroyProjectile(nProjectileUID);

        return true;
    }

    private static bool ProcTargets(UMessage msg)
    {
        return true; 
    }


	
	private static bool EnemyEntered(UMessage msg) {
		int enemyUID = 0;
		if (!msg.GetParam<int>(0, ref enemyUID)) { return true; }

        // The only reaction to an enemy entering is the tutorial hook.
        UGlobal.gScenePlay.TutorialMgr.OnEnemyEntered(enemyUID);
		return true;
	}

	
	

 
    private static bool EntityLeaved(UMessage msg)
    {
        int nUID = 0;
        if (!msg.GetParam<int>(0, ref nUID)) { return true; }


        // A leaving entity only loses its target marker; the entity itself is not removed here.
        if (UGlobal.gGUIMgrPlay.TargetMgr.IsTargeted(nUID))
        {
            UGlobal.gGUIMgrPlay.TargetMgr.DestroyTarget(nUID);
        }
        return true; 
    }

    private static bool EnemyDestroyedByPlayer(UMessage msg)
    {
        int nType = 0;
        // This message carries an ENEMY_TYPE value rather than a UID, and UDTEnemy maps that type
        // to the score awarded.
        if (!msg.GetParam<int>(0,ref nType)) { return true; }

        ENEMY_TYPE eType = (ENEMY_TYPE)nType;
        int nScore = UDTEnemy.GetScore(eType);
        UGlobal.gPlayerShipMgr.TakeScore(nScore);

        return true;
    }

    
    
    private static bool TouchControlPadUp(UMessage msg)
    {
        // Moving up or down also notifies the tutorial; releasing the pad only stops the ship.
        UGlobal.gPlayerShipMgr.MoveUp();
        UGlobal.gScenePlay.TutorialMgr.OnMovePlayerShip();
        return true;
    }
    private static bool TouchControlPadDown(UMessage msg)
    {
        UGlobal.gPlayerShipMgr.MoveDown();
        UGlobal.gScenePlay.TutorialMgr.OnMovePlayerShip();
        return true;
    }
    private static bool TouchReleaseMoveStop(UMessage msg)
    {
        UGlobal.gPlayerShipMgr.MoveStop();
        return true;
    }

    private static bool EntityTargeted(UMessage msg)
    {
        int nUID = 0;
        if (!msg.GetParam<int>(0, ref nUID)) { return true; }

        // The ship locks on first, then the tutorial is told which UID was targeted.
        UGlobal.gPlayerShipMgr.LockOnEnemy(nUID);
        UGlobal.gScenePlay.TutorialMgr.OnEnemyTargeted(nUID);
        return true;
    }


    private static bool MoneyTargeted(UMessage msg)
    {
        int nUID = 0;
        if (!msg.GetParam<int>(0, ref nUID)) { return true; }

        UGlobal.gPlayerShipMgr.LockOnMoney(nUID);
        UGlobal.gScenePlay.TutorialMgr.OnMoneyTargeted(nUID);

        return true;
    }
    private static bool SpawnMoney(UMessage msg)
    {
        float fPosX = 0.0f;
        float fPosY = 0.0f;
        int nAmount = 0;

        if (!msg.GetParam<float>(0, ref fPosX)) { return true; }
        if (!msg.GetParam<float>(1, ref fPosY)) { return true; }
        // The parameters are x at index 0, y at index 1 and amount at index 2; the created money's
        // new UID is passed to the tutorial.
        if (!msg.GetParam<int>(2, ref nAmount)) { return true; }

        UMoney mineral = UGlobal.gMoneyMgr.CreateMoney(fPosX, fPosY, nAmount);
        UGlobal.gScenePlay.TutorialMgr.OnSpawnMoney(mineral.nUID);

        return true; 
    }
    private static bool MoneyLeaved(UMessage msg)
    {
        int nUID = 0;
        if (!msg.GetParam<int>(0, ref nUID)) { return true; }

        
        if (UGlobal.gGUIMgrPlay.TargetMgr.IsTargeted(nUID))
        {
            UGlobal.gGUIMgrPlay.TargetMgr.DestroyTarget(nUID);
        }
        return true; 
    }


    private static bool FuelExhausted(UMessage msg)
    {
        // Running out of fuel hides the engine effect and shows the fuel alert; it does not end
        // the run here.
        UGlobal.gPlayerShipMgr.HideEngineEff();
        UGlobal.gGUIMgrPlay.ShowFuelAlert(true);
        return true;
    }

    private static bool TurretTargetEnemyShow(UMessage msg)
    {
        int nTargetUID = 0;
        if (!msg.GetParam<int>(0, ref nTargetUID)) { return true; }
        
        // These four handlers only update turret and beam target markers in the play GUI, keyed by
        // the target UID.
        UGlobal.gGUIMgrPlay.TurretInfo.ShowTargetTurret(nTargetUID);
        return true;
    }
    private static bool TurretTargetEnemyHide(UMessage msg)
    {
        int nTargetUID = 0;
        if (!msg.GetParam<int>(0, ref nTargetUID)) { return true; }

        UGlobal.gGUIMgrPlay.TurretInfo.HideTargetTurret(nTargetUID);
        return true;
    }
    private static bool TurretTargetMineralShow(UMessage msg)
    {
        int nTargetUID = 0;
        if (!msg.GetParam<int>(0, ref nTargetUID)) { return true; }

        UGlobal.gGUIMgrPlay.TurretInfo.ShowTargetBeam(nTargetUID);
        return true;
    }
    private static bool TurretTargetMineralHide(UMessage msg)
    {
        int nTargetUID = 0;
        if (!msg.GetParam<int>(0, ref nTargetUID)) { return true; }

        UGlobal.gGUIMgrPlay.TurretInfo.HideTargetBeam(nTargetUID);
        return true;
    }

    private static bool GUIShowNotiRibbon(UMessage msg)
    {
        string str = string.Empty ;
        if (!msg.GetParam<string>(0,ref str)) { return true; }
        UGlobal.gGUIMgrPlay.NotiRibbon.TweenShow(str);
        return true;
    }

    private static bool VOCThisPlanetIs(UMessage msg)
    {
        string str = string.Empty;
        if(!msg.GetParam<string>(0,ref str) ){ return true; }
        // Only these seven exact names play a voice line; any other string, including a different
        // capitalisation, does nothing.
        switch(str)
        {
            case "Earth": { USoundMgr.PlayThisPlanetIsEarth(); } break;
            case "Moon": { USoundMgr.PlayThisPlanetIsMoon(); } break;
            case "Mars": { USoundMgr.PlayThisPlanetIsMars(); } break;
            case "Jupiter": { USoundMgr.PlayThisPlanetIsJupiter(); } break;
            case "Saturn": { USoundMgr.PlayThisPlanetIsSaturn(); } break;
            case "Uranus": { USoundMgr.PlayThisPlanetIsUranus(); } break;
            case "Neptune": { USoundMgr.PlayThisPlanetIsNeptune(); } break;
        }
        return true;
    }

    static bool FGDrag(UMessage msg)
    {
        DragGesture dg = null;
        if (!msg.GetParam<DragGesture>(0, ref dg)) { return true; }

        // Drags, and pinches below, are ignored while the pause menu is showing.
        if (UGlobal.gGUIMgrPlay.PauseMenu.IsShow()) { return true; }
        
        UGlobal.gInputMgr.Drag(dg);
        return true;
    }

    static bool FGPinch(UMessage msg)
    {
        PinchGesture pg = null;
        if (!msg.GetParam<PinchGesture>(0, ref pg)) { return true; }
        
        if (UGlobal.gGUIMgrPlay.PauseMenu.IsShow()) { return true; }
        
        UGlobal.gInputMgr.Pinch(pg);
        return true;
    }

    static bool FGDown(UMessage msg)
    {
        float fPosX = 0.0f;
        float fPosY = 0.0f;
        if (!msg.GetParam<float>(0, ref fPosX)) { return true; }
        if (!msg.GetParam<float>(1, ref fPosY)) { return true; }

        // A tap is dropped while paused. In the result state it completes the result display, and
        // in the end state it requests the shop scene. Only otherwise does it reach the input
        // manager. Result is checked before end.
        if (UGlobal.gGUIMgrPlay.PauseMenu.IsShow()) { return true; }

        if (UGlobal.gGUIMgrPlay.IsStateResult)
        {
            UGlobal.gGUIMgrPlay.ResultUpdateComplete();
            return true;
        }
        if(UGlobal.gGUIMgrPlay.IsStateEnd)
        {
            UMsgRouter.SceneChangeShop();
            return true;
        }

        UGlobal.gInputMgr.Down(fPosX, fPosY);
        return true;
    }

    static bool FGUp(UMessage msg)
    {
        float fPosX = 0.0f;
        float fPosY = 0.0f;
        if (!msg.GetParam<float>(0, ref fPosX)) { return true; }
        if (!msg.GetParam<float>(1, ref fPosY)) { return true; }
        
        // Unlike FGDown, FGDrag and FGPinch, releases are forwarded even while the pause menu is
        // showing.
        UGlobal.gInputMgr.Up(fPosX, fPosY);
        return true;
    }

}
