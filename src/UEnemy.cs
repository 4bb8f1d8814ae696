/*
 * A reusable asteroid. New instantiates the prefab once, parented and inactive, and Create
 * reactivates it for a new UID, type and size with the type's hit points and material. Enter puts
 * it at a spawner point with its speeds. Destroy only flags and deactivates it, while Delete
 * releases the object. Each frame Update moves it left at its speed and up or down at its drift,
 * turning the drift back at the top and bottom of the screen, and destroys it once it has left
 * the screen on the left.
 */
using UnityEngine;

public class UEnemy
{
    int m_nUID;

    ENEMY_TYPE m_eType;

    GameObject m_go;
    UEnemyCOM m_com;

    bool m_bDestroy;

    float m_fSize;
    float m_fHP;

    /// <summary>
    /// Movement along x in units per second; negative is leftward.
    /// </summary>
    float m_fSpeed;

    /// <summary>
    /// Vertical drift in units per second; its sign flips when the centre reaches the top or the
    /// bottom of the screen, so the asteroid stays on screen.
    /// </summary>
    float m_fHorizonDir;

    public UEnemy()
    {
    }

    public int nUID { get { return m_nUID; } }
    public Vector3 vPos { get { return ( m_go != null ? m_go.transform.position : new Vector3()); } }
    public bool bDestroyed { get { return m_bDestroy; } }

    // Instantiates the prefab
    public void New()
    {
        GameObject goPrefab = UAssetFinder.LoadAsteroid();
        m_go = UnityEngine.Object.Instantiate(goPrefab, new Vector3(0,0,0), Quaternion.identity) as GameObject;

        GameObject goParent = UAssetFinder.GetParentEnemy();
        m_go.transform.parent = goParent.transform;

        Deactive();
    }

    public void Delete()
    {
        UnityEngine.Object.Destroy(m_go);
        m_go = null;
    }

    public void Create(int newUID, ENEMY_TYPE eType, float fSize)
    {
        Active();

        m_bDestroy = false;

        m_nUID = newUID;
        m_eType = eType;
        m_fSize = fSize;
        m_fHP = UDTEnemy.GetHP(m_eType);

        m_com = m_go.GetComponent<UEnemyCOM>();
        m_com.SetUID(m_nUID);

        // The box collider is 1 x 1, so the scale makes it size x size.
        m_go.transform.localScale = new Vector3(m_fSize, m_fSize, 1f);
        m_go.renderer.material = UAssetFinder.LoadMatAsteroid(UDTEnemy.GetMaterialIndex(m_eType));
    }

    public void Enter(Vector3 vPos, float fSpeed, float fHorizonDir)
    {
        m_go.transform.position = vPos;
        m_fSpeed = fSpeed;
        m_fHorizonDir = fHorizonDir;

        UMsgRouter.EnemyEntered(m_nUID);
    }

    public void Destroy()
    {
        m_bDestroy = true;
        Deactive();
    }

    void Active()
    {
        UUtil.SetActive(m_go, true);
    }

    void Deactive()
    {
        UUtil.SetActive(m_go, false);
    }

    public void Update()
    {
        if (m_bDestroy) { return; }

        Vector3 vPos = m_go.transform.position;
        float fMinPosY = 0f;
        float fMaxPosY = 640f;
        if ((vPos.y < fMinPosY && m_fHorizonDir < 0f) || (vPos.y > fMaxPosY && m_fHorizonDir > 0f))
        {
            m_fHorizonDir *= -1f;
        }

        vPos.x += m_fSpeed * UUtil.deltaTime;
        vPos.y += m_fHorizonDir * UUtil.deltaTime;
        m_go.transform.position = vPos;

        // Destroys itself once it has left the screen.
        if (vPos.x + m_fSize * 0.5f < 0f)
        {
            UMsgRouter.EntityLeaved(m_nUID);
            Destroy();
        }
    }

    public void DamagedByPlayer(float fDamage)
    {
        if (m_bDestroy) { return; }

        m_fHP -= fDamage;
        if (m_fHP > 0f) { return; }

        Explode();
        UMsgRouter.EnemyDestroyedByPlayer((int)m_eType);
        UMsgRouter.SpawnMoney(vPos.x, vPos.y, (int)m_eType);
        Destroy();
    }

    public void HitPlayerShip()
    {
        if (m_bDestroy) { return; }

        Explode();
        Destroy();
    }

    void Explode()
    {
        UGlobal.gEffectMgr.NewEffectExplosion(vPos);
        USoundMgr.PlayHitExplosionEnemy();
    }
}
