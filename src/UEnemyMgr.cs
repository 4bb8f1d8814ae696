/*
 * Keeps the set of live enemies: it spawns them from an object pool on a timer and through a
 * UWaveDecorater, updates each one every frame, and returns destroyed ones to the pool. Create
 * must run first, because it allocates the pool, reads five spawner positions and hands itself to
 * the wave helper, which calls back into the public Spawn methods. Update spawns only while the
 * state is RUNNING, and OnPlayerShipDamaged stops that for good. Lookups by UID scan m_listEnemy
 * linearly.
 */
using UnityEngine;
using System.Collections.Generic;

public class UEnemyMgr
{
    const int DEFAULT_POOL_SIZE = 10;
    

    enum STATE
    {
        RUNNING,
        STOPED,
    }

    /// <summary>
    /// Defaults to RUNNING, the enum's zero value, even before Create runs; only
    /// OnPlayerShipDamaged sets STOPED and only Create sets RUNNING again.
    /// </summary>
    STATE m_state;
    
    /// <summary>
    /// The first delegate builds a pool entry by constructing a UEnemy and calling New; the second
    /// tears an entry down by calling Delete.
    /// </summary>
    UObjectPool<UEnemy> m_pool = new UObjectPool<UEnemy>( DEFAULT_POOL_SIZE,  
                                                          () => 
                                                          {
                                                              UEnemy newEnemy = new UEnemy();
                                                              newEnemy.New();

                                                              return newEnemy;
                                                          }, 
                                                          (UEnemy obj) => 
                                                          {
                                                              obj.Delete();
                                                              obj = null;
                                                          }
                                                        );

    /// <summary>
    /// Active enemies in insertion order; FindClosest's tie rule depends on this order.
    /// </summary>
    List<UEnemy> m_listEnemy = new List<UEnemy>();
    /// <summary>
    /// Destroyed enemies are collected here during the Update loop, because removing them from
    /// m_listEnemy inside its own foreach would throw InvalidOperationException.
    /// </summary>
    List<UEnemy> m_listGarbage = new List<UEnemy>();

    /// <summary>
    /// The first batch comes after 3 seconds of accumulated deltaTime; SpawnEnemies sets every
    /// later interval.
    /// </summary>
    UTimeRegulator m_timerSpawner = new UTimeRegulator(3);
    List<Vector3> m_listSpawnerPos = new List<Vector3>();

    UWaveDecorater m_WaveDecorater = new UWaveDecorater();


    public void Create()
    {
        m_state = STATE.RUNNING;

        m_pool.Allocate();

        //  Spawner아이템을 가져와서 스폰하는 좌표 생성
        GameObject parentSpawner = UAssetFinder.GetParentSpawner();
        // Without a spawner parent Create returns here, so the spawner positions are not refilled
        // and the wave helper never gets its owner.
        if ( !UDebug.Assert( parentSpawner != null ) ) return;

        // Cleared before refilling so that a second Create does not append a second set of five
        // positions.
        m_listSpawnerPos.Clear();
        for ( int i = 0; i < 5; ++i )
        {
            Vector3 pos = UAssetFinder.GetSpawnerPos( parentSpawner, i );
            m_listSpawnerPos.Add( pos );
        }

        m_WaveDecorater.Create( this );
    }

    
    public void Clear()
    {
        m_listEnemy.Clear();

        m_pool.Destroy();
    }

    
    public void Update()
    {
        // The spawn timer and the wave helper advance only while RUNNING; in STOPED their elapsed
        // time stops accumulating.
        if ( m_state == STATE.RUNNING )
        {
            //  시간이 됐으면 Enemy 스폰
            if ( m_timerSpawner.Ready(UUtil.deltaTime) )
            {
                SpawnEnemies();
            }

            //  웨이브 업데이트
            m_WaveDecorater.Update();
        }
        else if ( m_state == STATE.STOPED)
        {
            //  Nothing to do

        }



        // Existing enemies keep updating in either state; those that flag bDestroyed during their
        // update are queued for return to the pool.
        foreach ( UEnemy enemy in m_listEnemy )
        {
            enemy.Update();

            if( enemy.bDestroyed )
            {
                m_listGarbage.Add( enemy );
            }


        }

        //  풀로 되돌림
        if ( m_listGarbage.Count > 0 )
        {
            // Each enemy is removed from the active list (a linear search) and pushed back so a
            // later Pop can reuse it.
            foreach ( UEnemy enemy in m_listGarbage )
            {
                m_listEnemy.Remove( enemy );
                m_pool.Push( enemy );
            }

            // Emptying the queue keeps the same enemy from being pushed twice on the next frame.
            m_listGarbage.Clear();
        }
    }

    /// <summary>
    /// The first UID match decides the result: an enemy still listed but flagged destroyed counts
    /// as not found, as does a missing UID.
    /// </summary>
    public UEnemy Find(int nEnemyUID)
    {
        foreach ( UEnemy enemy in m_listEnemy )
        {
            if ( enemy.nUID == nEnemyUID )
            {
                if ( enemy.bDestroyed )
                {

                    return null;
                }
                else
                {
                    return enemy;
                }
            }
        }

        return null;
    }

    public UEnemy FindClosest( Vector3 vFrom )
    {
        // Z is zeroed on both points so that only XY distance counts.
        vFrom.z = 0;

        // Enemies more than 10000 units away are never chosen, and an empty list returns null;
        // because the test is <=, a tie goes to the later enemy in the list.
        float fClosestDistance = 10000;
        UEnemy closest = null;

        foreach ( UEnemy enemy in m_listEnemy )
        {
            Vector3 vTargetPos = enemy.vPos;
            vTargetPos.z = 0;

            float fDistance = Vector3.Distance( vFrom, vTargetPos );
            if ( fDistance <= fClosestDistance )
            {
                fClosestDistance = fDistance;
                closest = enemy;
            }
        }
        
        return closest;
    }

    /// <summary>
    /// Forwards the hit to the first enemy with a matching UID and does nothing if none matches;
    /// unlike Find, it does not skip enemies flagged destroyed.
    /// </summary>
    public void HitPlayerShip( int nEnemyID )
    {
        foreach ( UEnemy enemy in m_listEnemy )
        {
            if ( enemy.nUID == nEnemyID )
            {
                enemy.HitPlayerShip();
                break;
            }
        }
    }

    /// <summary>
    /// Same lookup as HitPlayerShip; the damage goes to the first UID match only.
    /// </summary>
    public void DamagedByPlayer( int nEntityUID, float fDamage )
    {
        foreach ( UEnemy enemy in m_listEnemy )
        {
            if ( enemy.nUID == nEntityUID )
            {
                enemy.DamagedByPlayer( fDamage );
                break;
            }
        }
    }

    void SpawnEnemies()
    {
        // The copy lets positions be removed as they are used, so each enemy in one batch starts
        // at a different spawner.
        List<Vector3> temp = m_listSpawnerPos.GetRange( 0, m_listSpawnerPos.Count );

        // Each pass consumes one entry of temp, so a batch gets distinct positions only while
        // MAX_ENEMY_SPAWN_COUNT is no larger than the number of spawner positions.
        for ( int i = 0; i < UConst.MAX_ENEMY_SPAWN_COUNT; ++i )
        {
            UEnemy enemy = m_pool.Pop();

            ENEMY_TYPE type = UDTEnemyWave.GetEnemyType(
                                    UGlobal.gPlayerShipMgr.Position.value, i );
            // Base size 200 shifted by UUtil.Random(-25, 25), so about 175 to 225.
            float fSize = 200 + UUtil.Random( -25, 25 );
            enemy.Create( UGlobal.NewUID, type, fSize );


            //  스폰 좌표를 랜덤하게 선택후 랜덤하게 날라가는 방향 지정
            int nPos = UUtil.Random( ( temp.Count - 1 ) );
            Vector3 vPos = temp[nPos];
            float fSpeed = UDTEnemyWave.GetSpeed( UGlobal.gPlayerShipMgr.Position.value );
            // Subtracting Random(0, 50) - 25 moves the table speed by up to 25 either way; for
            // example, a table speed of 100 and a roll of 40 give 85.
            fSpeed -= ( UUtil.Random( 0, 50 ) - 25 );

            // Sideways drift between -150 and 150, centered by subtracting 150.
            float fHorizonDir = ( UUtil.Random( 0, 300 ) - 150f );
            enemy.Enter( vPos, fSpeed, fHorizonDir );


            //  List에 등록후 삭제
            m_listEnemy.Add( enemy );

            // The used position is dropped so the next enemy in this batch picks from the rest.
            temp.RemoveAt( nPos );
        }
        


        //  다음 스폰 시간 갱신
        float fSpawnTime = UDTEnemyWave.GetSpawnTime( UGlobal.gPlayerShipMgr.Position.value );
        // For example, a table spawn time of 3 and a roll of 0.7 (fluctuation 0.2) give 2.8
        // seconds until the next batch.
        float fFluctuateTime = UUtil.Random(0f, 1.0f) - 0.5f;   //  -0.5 ~ 0.5

        // SetTime also zeroes elapsed time, so the new interval counts from this frame.
        m_timerSpawner.SetTime( fSpawnTime - fFluctuateTime);
  

    }


    //  보스레벨 특수 아이템 추가 기능
    public void SpawnBIgEnemy7()
    {
        // Spawns one large enemy of size 500 with no sideways drift; it draws from the full
        // spawner list, so it can share a position with other enemies.
        UEnemy enemy = m_pool.Pop();

        ENEMY_TYPE type = ENEMY_TYPE.GRADE7;
        
        float fSize = 500;
        enemy.Create( UGlobal.NewUID, type, fSize );


        //  스폰 좌표를 랜덤하게 선택
        int nPos = UUtil.Random( ( m_listSpawnerPos.Count - 1 ) );
        Vector3 vPos = m_listSpawnerPos[nPos];
        
        // The speed ends between -50 and -75 once the random amount is subtracted.
        float fSpeed = -50;
        fSpeed -= UUtil.Random(0, 25);

        enemy.Enter( vPos, fSpeed, 0 );


        //  List에 등록
        m_listEnemy.Add( enemy );
    }

    /// <summary>
    /// Spawns one enemy of size about 275 to 325, with speed -100 minus up to 25 and a random
    /// sideways drift of ±150.
    /// </summary>
    public void SpawnCopperEnemy8()
    {
        UEnemy enemy = m_pool.Pop();

        ENEMY_TYPE type = ENEMY_TYPE.GRADE8;
        
        float fSize = 300 + UUtil.Random( -25, 25 );
        enemy.Create( UGlobal.NewUID, type, fSize );


        //  스폰 좌표를 랜덤하게 선택후 랜덤하게 날라가는 방향 지정
        int nPos = UUtil.Random( ( m_listSpawnerPos.Count - 1 ) );
        Vector3 vPos = m_listSpawnerPos[nPos];
        
        float fSpeed = -100;

        fSpeed -= UUtil.Random(0, 25);
        float fHorizonDir = ( UUtil.Random( 0, 300 ) - 150f );
        enemy.Enter( vPos, fSpeed, fHorizonDir );


        //  List에 등록
        m_listEnemy.Add( enemy );
    }

    /// <summary>
    /// Spawns one enemy of size about 175 to 225 that moves straight, with speed between -170 and
    /// -195.
    /// </summary>
    public void SpawnFireBall9()
    {
        UEnemy enemy = m_pool.Pop();

        ENEMY_TYPE type = ENEMY_TYPE.GRADE9;
        
        float fSize = 200 + UUtil.Random( -25, 25 );
        enemy.Create( UGlobal.NewUID, type, fSize );


        //  스폰 좌표를 랜덤하게 선택
        int nPos = UUtil.Random( ( m_listSpawnerPos.Count - 1 ) );
        Vector3 vPos = m_listSpawnerPos[nPos];
        
        float fSpeed = -170;

        fSpeed -= UUtil.Random(0, 25);
        enemy.Enter( vPos, fSpeed, 0 );


        //  List에 등록
        m_listEnemy.Add( enemy );
    }

    /// <summary>
    /// Update stops spawning and stops advancing the wave helper, but it keeps updating and
    /// recycling the enemies already live.
    /// </summary>
    public void OnPlayerShipDamaged()
    {
        m_state = STATE.STOPED;
    }
}
