/*
 * A tutorial marker on one asteroid or mineral. Create instantiates the marker under
 * ParentTargetGUI on its target, Update keeps it there and, once the target is gone, releases it
 * and flags it destroyed for UTutorialMgr to drop.
 */
using UnityEngine;

public class UTutorialTarget
{
    int m_nTargetUID;

    ENTITY_TYPE m_eType;

    GameObject m_go;

    bool m_bDestroy;

    public int nTargetUID { get { return m_nTargetUID; } }
    public bool bDestroyed { get { return m_bDestroy; } }

    public void Create(int nTargetUID, ENTITY_TYPE eType)
    {
        m_nTargetUID = nTargetUID;
        m_eType = eType;
        m_bDestroy = false;

        GameObject goPrefab = UAssetFinder.LoadTutorialTarget();
        m_go = UnityEngine.Object.Instantiate(goPrefab, new Vector3(0, 0, UConst.DEPTH_TARGET_GUI), Quaternion.identity) as GameObject;

        GameObject goParent = UAssetFinder.GetParentTargetGUI();
        m_go.transform.parent = goParent.transform;

        Update();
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

        Vector3 vPos;
        if (m_eType == ENTITY_TYPE.MONEY)
        {
            UMoney money = UGlobal.gMoneyMgr.Find(m_nTargetUID);
            if (money == null || money.bDestroyed)
            {
                Destroy();
                return;
            }
            vPos = money.vPos;
        }
        else
        {
            UEnemy enemy = UGlobal.gEnemyMgr.Find(m_nTargetUID);
            if (enemy == null)
            {
                Destroy();
                return;
            }
            vPos = enemy.vPos;
        }

        vPos.z = UConst.DEPTH_TARGET_GUI;
        m_go.transform.position = vPos;
    }
}
