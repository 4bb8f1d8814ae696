public class UWaveDecorater
{
    UTimeRegulator m_timerPhase0 = new UTimeRegulator( 30 );     //  30초간 탄탄대로

    UTimeRegulator m_timerBigAsteroid = new UTimeRegulator( 20 ); // 큰유석 스폰 시간
    UTimeRegulator m_timerCopper = new UTimeRegulator( 20 ); //구리 원석 스폰 시간

    UTimeRegulator m_timerFireBall = new UTimeRegulator( 30 );   //  불운석 스폰 시간
    
    
    UTimeRegulator m_timerFireBall2 = new UTimeRegulator( 13 );   //  불운석 복 스폰 시간


    int m_nPhase = 0;

    UEnemyMgr m_refOwner;

    float fTimeFireBall = 30;


    public UWaveDecorater()
    {
        
    }

    public void Create( UEnemyMgr refOwner )
    {
        m_refOwner = refOwner;
        m_nPhase = 0;
        m_timerPhase0.Restart();
        m_timerBigAsteroid.SetTime( 30 + UUtil.Random( 0, 5 ) );  //  랜덤을 줌
        m_timerCopper.SetTime( 30 + UUtil.Random( 0, 3 ) );    //  랜덤을 줌

        fTimeFireBall = 30;
        m_timerFireBall.SetTime( fTimeFireBall );
        m_timerFireBall2.Restart();
    }

    public void Update()
    {
        //  페이즈에 따라 다른 방식으로 업데이트 진행
        switch( m_nPhase )
        {
            case 0:
                UpdatePhase0();
                break;

            case 1:
                UpdatePhase1();
                break;

            case 2:
                UpdatePhase2();
                break;

            default:
                break;
        }

        //  공용으로 업데이트 되는 항목 
        //  보스전 이벤트용 스폰 대상 (모든웨이브에서)
        if ( m_timerCopper.Ready( UUtil.deltaTime) )
        {
            int nPer = UUtil.Random( 100 );
            if ( nPer < 30 )
            {
                m_refOwner.SpawnCopperEnemy8();
            }
        }

        if ( m_timerBigAsteroid.Ready( UUtil.deltaTime ) )
        {
            m_refOwner.SpawnBIgEnemy7();

            //  랜덤을 줌
            m_timerBigAsteroid.SetTime( 20 + UUtil.Random( 0, 5 ) );
        }
    }

    void UpdatePhase0()
    {
        if ( m_timerPhase0.Ready( UUtil.deltaTime ) )
        {
            //  다음 페이즈 진입
            m_nPhase = 1;
        }
    }


    void UpdatePhase1()
    {
        if ( m_timerFireBall.Ready( UUtil.deltaTime ) )
        {
            m_refOwner.SpawnFireBall9();

            //  지속시간이 너무 짧으면 난이도가 너무 쉬우니까 생성 속도 조절
            fTimeFireBall -= 0.5f;

            if ( fTimeFireBall < 5 )
            {
                m_nPhase = 2;

                fTimeFireBall = 5;
            }

            //  발사 간격 바꿈
            m_timerFireBall.SetTime( fTimeFireBall );
        }
    }

    void UpdatePhase2()
    {
        
        if ( m_timerFireBall.Ready( UUtil.deltaTime ) )   //  5초 마다 발사
        {
            m_refOwner.SpawnFireBall9();
        }

        if( m_timerFireBall2.Ready( UUtil.deltaTime ) )   //  13초 마다 발사
        {
            m_refOwner.SpawnFireBall9();
        }
    }
}
