/*
 * Keeps the lock-on markers, one per targeted asteroid or mineral, keyed by the target's UID and
 * remembering the number of the turret or tractor beam that locked on. Update keeps each marker on
 * its target and drops it once the target is gone. Dropping a marker posts the hide message for
 * its turret row; OnPlayerShipDamaged and Clear remove every marker without posting.
 */
using System.Collections.Generic;
using UnityEngine;

public class UGUITargetMgr
{
    /// <summary>
    /// One lock-on marker: the number of the turret or beam that locked on, which picks the hide
    /// message, the target type, which says which manager to look the target up in, and the marker
    /// object.
    /// </summary>
    class TARGET_NODE
    {
        public int nTurretNo;
        public TARGET_TYPE eType;
        public GameObject go;
    }

    GameObject m_goParent;

    Dictionary<int, TARGET_NODE> m_dicTarget = new Dictionary<int, TARGET_NODE>();
    /// <summary>
    /// UIDs whose target is gone, gathered during Update's loop and removed after it, because a
    /// Dictionary can't be changed while it is being enumerated.
    /// </summary>
    List<int> m_listGarbage = new List<int>();

    public void Create()
    {
        m_goParent = UAssetFinder.GetParentTargetGUI();
    }

    public void Clear()
    {
        foreach (var elem in m_dicTarget)
        {
            UnityEngine.Object.Destroy(elem.Value.go);
        }
        m_dicTarget.Clear();
    }

    public void Update()
    {
        foreach (var elem in m_dicTarget)
        {
            Vector3 vPos;
            if (!FindTargetPos(elem.Key, elem.Value.eType, out vPos))
            {
                m_listGarbage.Add(elem.Key);
                continue;
            }

            // The target's own z is replaced so the marker always draws at the GUI depth.
            vPos.z = UConst.DEPTH_TARGET_GUI;
            elem.Value.go.transform.position = vPos;
        }

        if (m_listGarbage.Count > 0)
        {
            foreach (int nUID in m_listGarbage)
            {
                DestroyTarget(nUID);
            }
            m_listGarbage.Clear();
        }
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException if nUID already has a marker; IsTargeted tells
    /// whether it has one.
    /// </summary>
    public void CreateTarget(int nTurretNo, int nUID, Vector3 vPos, TARGET_TYPE eType)
    {
        vPos.z = UConst.DEPTH_TARGET_GUI;

        TARGET_NODE node = new TARGET_NODE();
        node.nTurretNo = nTurretNo;
        node.eType = eType;
        node.go = UnityEngine.Object.Instantiate(UAssetFinder.LoadGUITarget(), vPos, Quaternion.identity) as GameObject;
        node.go.transform.parent = m_goParent.transform;

        tk2dSprite sprite = node.go.GetComponent<tk2dSprite>();
        // MONEY targets get the mineral marker sprite; every other type gets the entity sprite.
        if (eType == TARGET_TYPE.MONEY)
        {
            sprite.SetSprite(UConst.SPRITE_NAME_TARGET_MONEY);
        }
        else
        {
            sprite.SetSprite(UConst.SPRITE_NAME_TARGET_ENTITY);
        }

        m_dicTarget.Add(nUID, node);

        USoundMgr.PlayLockOn();
    }

    public bool IsTargeted(int nUID)
    {
        return m_dicTarget.ContainsKey(nUID);
    }

    public void DestroyTarget(int nUID)
    {
        if (m_dicTarget.ContainsKey(nUID) == false)
        {
            return;
        }

        // The node is kept after removal so its type and turret number can still choose which hide
        // message to post.
        TARGET_NODE node = m_dicTarget[nUID];
        UnityEngine.Object.Destroy(node.go);
        m_dicTarget.Remove(nUID);

        if (node.eType == TARGET_TYPE.MONEY)
        {
            UMsgRouter.TurretTargetMineralHide(node.nTurretNo);
        }
        else
        {
            UMsgRouter.TurretTargetEnemyHide(node.nTurretNo);
        }
    }

    public void OnPlayerShipDamaged()
    {
        Clear();
    }

    /// <summary>
    /// A mineral counts as gone when the money manager has no entry or the entry is flagged
    /// destroyed. For an asteroid, only a missing entry counts, because bDestroyed isn't checked
    /// here. vPos stays a zero vector whenever the result is false.
    /// </summary>
    bool FindTargetPos(int nUID, TARGET_TYPE eType, out Vector3 vPos)
    {
        vPos = new Vector3();

        if (eType == TARGET_TYPE.MONEY)
        {
            UMoney money = UGlobal.gMoneyMgr.Find(nUID);
            if (money == null || money.bDestroyed) { return false; }

            vPos = money.vPos;
            return true;
        }

        UEnemy enemy = UGlobal.gEnemyMgr.Find(nUID);
        if (enemy == null) { return false; }

        vPos = enemy.vPos;
        return true;
    }
}
