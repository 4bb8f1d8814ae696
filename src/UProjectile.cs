/*
 * A reusable homing missile. New instantiates the prefab once, parented and inactive, and Create
 * reactivates it for a new UID, target, start point and level. Destroy only flags and deactivates
 * it, while Delete releases the object. Each frame Update steers toward the target enemy while
 * that enemy exists, otherwise keeps its last heading, and destroys itself once it leaves the
 * screen bounds.
 */
using UnityEngine;

public class UProjectile
{
    int m_nUID;

    int m_TargetEntityUID;

    GameObject m_go;
    UProjectileCOM m_com;

    bool m_bDestroy;

    Vector3 m_vStart = new Vector3();

    Vector3 m_vDir = new Vector3(1.0f, 0.0f, 0.0f);

    int m_nLV = 1;

    /// <summary>
    /// Starts as level-1 damage until Create sets the value for the given level.
    /// </summary>
    float m_damage = UDTTurret.Damage(1);

    public UProjectile()
    {
    }

    public Vector3 vPos { get { return ( m_go != null ? m_go.transform.position : new Vector3()); } }
    public bool bDestroyed { get { return m_bDestroy; } }

    public float damage { get { return m_damage; } }

    // 프리팹 생성
    public void New()
    {
        GameObject goPrefab = UAssetFinder.LoadPFMissile();
        m_go = UnityEngine.Object.Instantiate(goPrefab, new Vector3(0,0,0), Quaternion.identity) as GameObject;
        
        GameObject goParent = UAssetFinder.GetParentProjectile();
        m_go.transform.parent = goParent.transform;

        Deactive();
    }

    public void Delete()
    {
        UnityEngine.Object.Destroy(m_go.gameObject);
        UnityEngine.Object.Destroy(m_go);
        m_go = null;
    }


    public void Create(int newUID, int nTargetEntityUID, Vector3 vStart, int nLV)
    {
        Active();

        m_bDestroy = false;

        m_nUID = newUID;

        m_TargetEntityUID = nTargetEntityUID;

        m_vStart = vStart;
		// The object is placed on the z = 1000 plane; m_vStart keeps the caller's z because it was
		// assigned before this change.
		vStart.z = UConst.Z_DEPTH_PROJECTILE;
        m_go.transform.position = vStart;

        m_com = m_go.GetComponent<UProjectileCOM>();
        m_com.Input(m_nUID, m_TargetEntityUID);

        m_nLV = nLV;
        float damage = UDTTurret.Damage(m_nLV);
        m_damage = damage;

        string sName = UDTTurret.GetSpriteName(m_nLV);
        tk2dSprite sprite = m_go.GetComponent<tk2dSprite>();
        sprite.SetSprite(sName);
    }

    public void Destroy()
    {
        m_bDestroy = true;
        Deactive();
    }

    public void Active()
    {
        UUtil.SetActive(m_go, true);
    }

    public void Deactive()
    {
        UUtil.SetActive(m_go, false);
    }

    public void Update()
    {
        if (m_bDestroy) { return; }

        UEnemy target = UGlobal.gEnemyMgr.Find(m_TargetEntityUID);
        if( target != null )
        {
            Vector3 vTarget = target.vPos;
            Vector3 vPos = m_go.transform.position;

			// Both points are put on the same z plane, so the direction and angle are planar.
			vTarget.z = UConst.Z_DEPTH_PROJECTILE;
			vPos.z = UConst.Z_DEPTH_PROJECTILE;

            m_vDir = vTarget - vPos;

            Vector3 vZeroRotation = new Vector3(1f,0f,m_vDir.z);
                     
            // Vector3.Angle is unsigned, from 0 to 180, and is measured from +x. It is negated
            // when the target is below, so a target straight down gives 90, turned into -90.
            float angle = Vector3.Angle(vZeroRotation, m_vDir);
            if (vPos.y > vTarget.y)
            {
                angle *= -1f;
            }
            
            m_go.transform.localEulerAngles = new Vector3(0f, 0f, angle);
        }

        // With no target found, the previous direction is kept; the initial heading is +x.
        m_vDir.Normalize();
        Vector3 vForward = m_vDir;
        // Moves at 1100 units per second scaled by frame time; z is never advanced.
        float fSpeed = UConst.SPEED_MISSILE * UUtil.deltaTime;
        vForward.x *= fSpeed;
        vForward.y *= fSpeed;
        
        m_go.transform.position += vForward;
        float fMinPosX = -100f;
        float fMaxPosX = 1160f;
        float fMinPosY = -100f;
        float fMaxPosY = 740f;

        // 화면 밖에 나가게 되면 자신을 파괴한다.
        if (m_go.transform.position.x < fMinPosX || m_go.transform.position.x > fMaxPosX || m_go.transform.position.y < fMinPosY || m_go.transform.position.y > fMaxPosY)
        {
            Destroy();
            return;
        }
    }
}
