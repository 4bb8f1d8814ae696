/*
 * Drives one player drone. Create fetches the drone's object and sets its level. While idle, each
 * Update moves the drone up and down and, on a fixed timer, fires at the enemy closest to the
 * owner ship. Level 0 hides the drone and makes Update return at once. OnDamaged switches to the
 * stop state, after which Update does nothing more.
 */
using UnityEngine;

public class UDroneMgr
{
    #region [ Enums ]
    private enum STATE
    {
        IDLE, //위아래로 흔들림
        STOP, //stop
    }
    #endregion

    #region [ Member Variables ]
    UPlayerShipMgr m_owner = null;
    GameObject m_go = null;

    /// <summary>
    /// Set when the level is 0, and Update skips all work while it is true.
    /// </summary>
    bool m_bNO = false;
    int m_nLV = 0;
    UDroneMgr.STATE m_state = STATE.IDLE;
    /// <summary>
    /// Paces missile launches, and Ready is fed each frame's delta time.
    /// </summary>
    UTimeRegulator m_timerLaunchMissile = new UTimeRegulator(0.18f);
    /// <summary>
    /// Only the sign matters: positive moves up and negative moves down.
    /// </summary>
    float m_fMoveDir = 1f;
    #endregion

    #region [ Public Methods ]
    public void Create(UPlayerShipMgr owner, int nLV)
    {
        m_owner = owner;
        m_go = UAssetFinder.GetPlayerDrone();

        m_nLV = nLV;
        if (m_nLV == 0)
        {
            m_bNO = true;
            UUtil.SetActive(m_go, false);
            return;
        }
        m_bNO = false;
        UUtil.SetActive(m_go, true);

        m_state = STATE.IDLE;
    }
    public void Clear()
    {
        if (m_go != null)
        {
            GameObject.Destroy(m_go.gameObject);
            GameObject.Destroy(m_go);
            m_go = null;
        }
    }
    public void Update()
    {
        if(m_bNO == true)
        {
            return;
        }

        switch(m_state)
        {
            case STATE.IDLE:
                Update_Idle();
                break;
            case STATE.STOP:
                break;
        }

    }
    #endregion

    #region [ Private Methods ]
    private void Update_Idle()
    {
        if(m_fMoveDir > 0f)
        {
            m_go.transform.Translate(Vector3.up * UConst.SPEED_DRONE * UUtil.deltaTime);
            // Passing 440 snaps y back to 440 and flips direction, so the drone stays between 200
            // and 440.
            if(m_go.transform.position.y > 440f)
            {
                m_fMoveDir = -1f;
                Vector3 v = m_go.transform.position;
                v.y = 440f;
                m_go.transform.position = v;
            }
        }
        else
        {
            m_go.transform.Translate(-Vector3.up * UConst.SPEED_DRONE * UUtil.deltaTime);
            if (m_go.transform.position.y < 200f)
            {
                m_fMoveDir = 1f;
                Vector3 v = m_go.transform.position;
                v.y = 200f;
                m_go.transform.position = v;
            }
        }

        if (m_timerLaunchMissile.Ready(UUtil.deltaTime) == false)
        { 
            return;
        }

        // Distance is measured from the owner ship, not the drone, and with no enemy the shot is
        // skipped.
        UEnemy closestEnemy = UGlobal.gEnemyMgr.FindClosest(m_owner.vTransformPos);
        if (closestEnemy == null)
        {
            return;
        }

        m_owner.ProjectileMgr.CreateProjectile(m_go.transform.position,
            closestEnemy.nUID,
            m_nLV);
    }
    #endregion

    #region [ Events ]
    public void OnDamaged()
    {
        m_state = STATE.STOP;
    }
    #endregion
}
