/*
 * A mineral dropped by a destroyed asteroid. Create instantiates the prefab under ParentMoney at
 * the drop point with the sprite and amount of its money type. Each frame Update drifts it left
 * and, once it has left the screen, posts MoneyLeaved and destroys itself; while a tractor beam
 * pulls it, it flies straight to the player ship instead, until the ship's collider takes it.
 * Destroy flags it and releases the object.
 */
using UnityEngine;

public class UMoney
{
    const float SPEED_DRIFT_X = -100f;

    int m_nUID;
    int m_nAmount;

    GameObject m_go;

    bool m_bDestroy;

    bool m_bTract;
    /// <summary>
    /// Speed toward the ship in units per second while tracted.
    /// </summary>
    float m_fTractPower;

    public int nUID { get { return m_nUID; } }
    public int nAmount { get { return m_nAmount; } }
    public Vector3 vPos { get { return ( m_go != null ? m_go.transform.position : new Vector3()); } }
    public bool bDestroyed { get { return m_bDestroy; } }

    public void Create(int newUID, Vector3 vPos, MONEY_TYPE eType)
    {
        m_nUID = newUID;
        m_bDestroy = false;
        m_bTract = false;

        GameObject goPrefab = UAssetFinder.LoadPFMoney();
        m_go = UnityEngine.Object.Instantiate(goPrefab, vPos, Quaternion.identity) as GameObject;

        GameObject goParent = UAssetFinder.GetParentMoney();
        m_go.transform.parent = goParent.transform;

        UMoneyCOM com = m_go.GetComponent<UMoneyCOM>();
        com.SetUID(m_nUID);

        tk2dSprite sprite = m_go.GetComponent<tk2dSprite>();
        sprite.SetSprite(UDTMoney.GetSpriteName(eType));

        m_nAmount = UDTMoney.GetAmount(eType);
    }

    public void Destroy()
    {
        m_bDestroy = true;

        if (m_go != null)
        {
            UnityEngine.Object.Destroy(m_go);
            m_go = null;
        }
    }

    public void Update()
    {
        if (m_bDestroy) { return; }

        Vector3 vPos = m_go.transform.position;
        if (m_bTract)
        {
            Vector3 vTarget = UGlobal.gPlayerShipMgr.vTransformPos;
            vTarget.z = vPos.z;
            m_go.transform.position = Vector3.MoveTowards(vPos, vTarget, m_fTractPower * UUtil.deltaTime);
            return;
        }

        vPos.x += SPEED_DRIFT_X * UUtil.deltaTime;
        m_go.transform.position = vPos;

        // Destroys itself once it has left the screen.
        float fMinPosX = -50f;
        if (vPos.x < fMinPosX)
        {
            UMsgRouter.MoneyLeaved(m_nUID);
            Destroy();
        }
    }

    public void Tract(float fPower)
    {
        m_bTract = true;
        m_fTractPower = fPower;
    }

    public void OnPlayerShipDamaged()
    {
        m_bTract = false;
    }
}
