/*
 * Drives the player's ship each frame. It advances the large-scale position by the current speed
 * and burns fuel on a timer, halving speed once fuel runs out. While up or down is held, it moves
 * the ship object vertically between fixed limits, and it announces each planet as its stored
 * position is passed. Create must run before Update: it fetches the scene objects, sets speed from
 * the engine level and builds the projectile, tractor beam, turret and drone managers. Those
 * managers are updated ahead of the ship's own logic. Locking, launching, scoring and damage are
 * called from outside and forward to those managers, the GUI target manager and UMsgRouter.
 */
using UnityEngine;
using System.Collections.Generic;


public class UPlayerShipMgr
{
  enum STATE
  {
    IDLE,
    DAMAGED,
  }
  
  enum STATE_MOVE
  {
    STOP,
    UP,
    DOWN,
  }

  /// <summary>
  /// Default forward speed; Create replaces it with the engine-level value.
  /// </summary>
  const long		SPEED = 15000000;							//15 * 1000 * 1000;

  STATE						m_state;
  STATE_MOVE			m_stateMove;
  UnityEngine.GameObject	m_go;
  UnityEngine.GameObject	m_goControlUp;
  UnityEngine.GameObject	m_goControlDown;
  UPosition				m_position;
  long						m_nCurSpeed = SPEED;

  UProjectileMgr	m_ProjectileMgr				= new UProjectileMgr();
  UTractorBeamMgr	m_TractorBeamMgr			= new UTractorBeamMgr();
  UShipTurretMgr	m_TurretMgr						= new UShipTurretMgr();
  UDroneMgr				m_DronMgr							= new UDroneMgr();

  int					m_nScore;
  int					m_nMoney;
  /// <summary>
  /// Each successful Ready costs one fuel unit. m_timerConsumeFuel is polled only while moving up
  /// or down, and m_timerFuel only during forward flight before exhaustion.
  /// </summary>
  UTimeRegulator	m_timerConsumeFuel		= new UTimeRegulator( 0.2f );
  UTimeRegulator	m_timerFuel						= new UTimeRegulator( 1 );
  /// <summary>
  /// Set once fuel first reaches zero, so the speed halving and FuelExhausted happen only once per
  /// Create.
  /// </summary>
  bool					m_bExhausted					= false;

  /// <summary>
  /// Index and position of the next planet to announce; a zero position value stops the checks.
  /// </summary>
  int					m_nJournalDestIndex;
  UPosition				m_vJournalDest;

  //==================================================================//
  //==================================================================//
  //
  // 외부 인터페이스
  //
  public bool IsDamaged { get { return ( m_state == STATE.DAMAGED ); } }
  public bool IsMoving { get { return ( m_stateMove != STATE_MOVE.STOP ); } }

  public Vector3 vTransformPos { get { return m_go.transform.position; } }

  public UPosition Position { get { return m_position; } }

  public long nCurSpeed { get { return m_nCurSpeed; } }

  public UProjectileMgr ProjectileMgr { get { return m_ProjectileMgr; } }
  public UTractorBeamMgr TractorBeamMgr { get { return m_TractorBeamMgr; } }
  public UShipTurretMgr TurretMgr { get { return m_TurretMgr; } }

  public int nScore { get { return m_nScore; } }
  public int nMoney { get { return m_nMoney; } }

  //
  // 초기화 및 해제
  //
  public void Create( System.Collections.Generic.List<DATA_TURRET_INFO> listTurretInfo, System.Collections.Generic.List<DATA_TRACTOR_BEAM_INFO> listTractorBeamInfo )
  {
    m_state			= STATE.IDLE;
    m_stateMove = STATE_MOVE.STOP;
    m_go				= UAssetFinder.GetPlayerShip();
    m_goControlUp		= UAssetFinder.GetPlayerShipControlUp();
    m_goControlDown		= UAssetFinder.GetPlayerShipControlDown();
    m_nCurSpeed = UDTPlayerShip.GetSpeed(UGlobal.gPlayData.nEngineLV);

    m_ProjectileMgr.Create(this);
    m_TractorBeamMgr.Create(this);
    m_TurretMgr.Create(this);
    m_DronMgr.Create(this, UGlobal.gPlayData.nDroneLV);

    m_nScore			= 0;
    m_nMoney			= 0;
    m_position.Clear();

    int i = 0;
    // Turrets and tractor beams are both registered on the turret manager, each slot numbered by
    // its position in its list.
    for (i = 0; i < listTurretInfo.Count; i++)
    {
      m_TurretMgr.AddTurrets(i, listTurretInfo[i].eType, listTurretInfo[i].nLV );
    }

		for ( i = 0; i < listTractorBeamInfo.Count; i++ )
    {
			m_TurretMgr.AddTracktorBeam( i, listTractorBeamInfo[ i ].eType, listTractorBeamInfo[ i ].nLV );
    }
    
    m_nJournalDestIndex = 0;
    m_vJournalDest = UGlobal.gUniObjInfoMgr.GetPosBYIndex(m_nJournalDestIndex);

    // Restarts the cruise fuel timer and clears the exhausted flag so a new run burns fuel from
    // the start at engine-level speed.
    m_timerFuel.Restart();
    m_bExhausted = false;
  }

  public void Clear()
  {
    m_ProjectileMgr.Clear();
    m_TractorBeamMgr.Clear();
    m_TurretMgr.Clear();
    m_DronMgr.Clear();
  }

  //
  //	업데이트
  //
  public void Update()
  {
    // Sub-managers update every frame, even after the ship is damaged.
    m_ProjectileMgr.Update();
    m_TractorBeamMgr.Update();
    m_TurretMgr.Update();
    m_DronMgr.Update();

    if ( m_state == STATE.IDLE )
    {
      // Adds speed times frame time through UPosition's double addition: for example, 15,000,000
      // at 0.016 s adds 240,000 to Low.
      m_position += m_nCurSpeed * UUtil.deltaTime;      // 위치이동
      if (!m_bExhausted)
      {
        if (m_timerFuel.Ready(UUtil.deltaTime))         // 연료 소모
          UGlobal.gPlayData.DecreaseFuel(1);

        if (UGlobal.gPlayData.nFuel <= 0)               // 연료 소진
        {
          // Speed halves only once because m_bExhausted then keeps this block from running again
          // until Create.
          m_nCurSpeed /= 2;
          m_bExhausted = true;
          UMsgRouter.FuelExhausted();
        }
      }
    }

    //
    // 상하 이동
    if( m_stateMove == STATE_MOVE.UP )
    {
      // Vertical movement drains fuel on its own timer. If fuel reaches zero, movement stops and
      // return skips the control sync and planet check for this frame.
      if (m_timerConsumeFuel.Ready( UUtil.deltaTime ))
      { UGlobal.gPlayData.DecreaseFuel(1); }
      if (UGlobal.gPlayData.nFuel <= 0)
      {
        m_stateMove = STATE_MOVE.STOP;
        return;
      }

      m_go.transform.Translate( Vector3.up * UDTPlayerShip.GetVSpeed(UGlobal.gPlayData.nEngineLV ) * UUtil.deltaTime );
      // Clamps at the top limit of 540 and stops, so holding up cannot push past it; the bottom
      // limit below works the same way at 100.
      if( m_go.transform.position.y > 540f )
      {
        m_go.transform.position = new Vector3( m_go.transform.position.x, 540f, m_go.transform.position.z );
        m_stateMove = STATE_MOVE.STOP;
      }
    }
    else if( m_stateMove == STATE_MOVE.DOWN )
    {
      if (m_timerConsumeFuel.Ready( UUtil.deltaTime ))
      {	UGlobal.gPlayData.DecreaseFuel(1); }
      if (UGlobal.gPlayData.nFuel <= 0)
      {
        m_stateMove = STATE_MOVE.STOP;
        return;
      }

      m_go.transform.Translate( -Vector3.up * UDTPlayerShip.GetVSpeed(UGlobal.gPlayData.nEngineLV ) * UUtil.deltaTime );
      if( m_go.transform.position.y < 100f )
      {
        m_go.transform.position = new Vector3( m_go.transform.position.x, 100f, m_go.transform.position.z );
        m_stateMove = STATE_MOVE.STOP;
      }
    }

    // The up and down control objects follow the ship so their positions match it.
    m_goControlUp.transform.position    = m_go.transform.position;
    m_goControlDown.transform.position  = m_go.transform.position;
    Update_Journal();
  }

  //
  // 외부 인터페이스
  //
  public void LockOnEnemy( int nEntityUID )
  {
    // Skips entities already targeted and then needs a lockable turret. The hint ribbon only
    // appears with fewer than five turrets, so with five or more turrets all unavailable it
    // returns silently.
    if (UGlobal.gGUIMgrPlay.TargetMgr.IsTargeted( nEntityUID )) return;

    if( !m_TurretMgr.Lockable() )
    {
			if ( m_TurretMgr.TurretCount < UConst.MAX_TURRET_COUNT )
				UMsgRouter.GUIShowNotiRibbon("Need more missile turret");

			return;
    }

    UEnemy Enemy = UGlobal.gEnemyMgr.Find( nEntityUID );
    if( Enemy == null ) return;

    // The returned turret number links the GUI target marker to the turret that locked on.
    int nTurretNo = m_TurretMgr.LockOn( nEntityUID );
    UGlobal.gGUIMgrPlay.TargetMgr.CreateTarget( nTurretNo, nEntityUID, Enemy.vPos, TARGET_TYPE.ENTITY );
  }

  public void LockOnMoney( int nMoneyUID )
  {
    if (UGlobal.gGUIMgrPlay.TargetMgr.IsTargeted(nMoneyUID)) return;

    // Same flow as LockOnEnemy, but it checks tractor beam availability and looks up money instead
    // of enemies.
    if (!m_TurretMgr.LockableTractorBeam())
    {
			if ( m_TurretMgr.TractorBeamCount < UConst.MAX_TURRET_COUNT )
				UMsgRouter.GUIShowNotiRibbon("Need more tractor beam turret");

			return;
    }

    UMoney Money = UGlobal.gMoneyMgr.Find(nMoneyUID);
    if (Money == null) return;

    int nTurretNo = m_TurretMgr.LockOnMoney(nMoneyUID);
    UGlobal.gGUIMgrPlay.TargetMgr.CreateTarget(nTurretNo, nMoneyUID, Money.vPos, TARGET_TYPE.MONEY);
  }

  public void LaunchMissile( int nTargetEntityUID, int nLV )
  {
    m_ProjectileMgr.CreateProjectile( vTransformPos, nTargetEntityUID, nLV );	
  }

  public void LaunchTractorBeam( int nTargetEntityUID, int nLV )
  {
    m_TractorBeamMgr.CreateBeam(nTargetEntityUID, nLV);
  }

  public void Damage()
  {
    // Runs only once: it zeroes speed, stops vertical movement and hides the ship, notifies the
    // sub-managers and spawns the explosion. Because forward motion needs IDLE, the position then
    // stops advancing.
    if( m_state == STATE.DAMAGED ) return;

    m_nCurSpeed = 0;
    m_stateMove = STATE_MOVE.STOP;
    UUtil.SetActive( m_go, false );

    m_TractorBeamMgr.OnDamaged();
    m_TurretMgr.OnDamaged();
    m_DronMgr.OnDamaged();
    UGlobal.gEffectMgr.NewEffectShipExplosion( vTransformPos );

    m_state = STATE.DAMAGED;

    UMsgRouter.PlayerShipDamaged();
  }

  public void TakeScore( int nScore )
  {
    m_nScore += nScore;
  }

  public void TakeMoney( int nAmount )
  {
    m_nMoney += nAmount;
  }

  public void HideEngineEff()
  {
    // Iterating a Transform yields only direct children, so a deeper EngineEff object is not
    // hidden.
    foreach (Transform child in m_go.transform)
    {
      if (child.name == "EngineEff")
      {
        UUtil.SetActive(child.gameObject, false);
      }
    }
  }

  //
  // Gui 인터페이스
  //
  public void MoveUp()
  {
    // Vertical movement cannot start with no fuel left or once the ship is damaged.
    if (UGlobal.gPlayData.nFuel <= 0 || IsDamaged) return;
    m_stateMove = STATE_MOVE.UP;
  }

  public void MoveDown()
  {
    if (UGlobal.gPlayData.nFuel <= 0 || IsDamaged) return;
    m_stateMove = STATE_MOVE.DOWN;
  }

  public void MoveStop()
  {
    m_stateMove = STATE_MOVE.STOP;
  }

  void Update_Journal()
  {
    // A destination whose combined value is zero is treated as no further planet.
    if (m_vJournalDest.value == 0) return;

    // At most one planet is announced per frame, even if several were passed at once.
    if (m_position >= m_vJournalDest)
    {
      string planetName = UGlobal.gUniObjInfoMgr.GetPlanetNameBYIndex(m_nJournalDestIndex);
      UMsgRouter.GUIShowNotiRibbon("Reach " + planetName.ToString());
      UMsgRouter.VOCThisPlanetIs(planetName);

      m_nJournalDestIndex++;
      m_vJournalDest = UGlobal.gUniObjInfoMgr.GetPosBYIndex(m_nJournalDestIndex);
    }
  }
}
