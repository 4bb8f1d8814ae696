/*
 * Runs tutorial hints: a move hint that fades as the ship moves, and a list of markers for new
 * enemies and money. Spawn events add markers, which are removed when targeted or when they report
 * destroyed in Update. Once either the best score or the current score exceeds 50, no new markers
 * are added.
 */
using System.Collections.Generic;
using UnityEngine;

public class UTutorialMgr
{
    #region [ Member Variables ]
    GameObject m_goMove;

	/// <summary>
	/// Goes false once a score passes 50 and is never set back to true here. Existing markers still
	/// update until they are destroyed.
	/// </summary>
	bool m_bEnable = true;
    List<UTutorialTarget> m_listTarget = new List<UTutorialTarget>();

    List<UTutorialTarget> m_listGarbage = new List<UTutorialTarget>();
    #endregion

    public void Create()
	{
        m_goMove = UAssetFinder.GetTutorialMove();

        // Players past a score of 50 never see the move hint.
        if (UGlobal.gPlayData.nHighestScore > 50 || UGlobal.gPlayerShipMgr.nScore > 50)
        {
            UUtil.SetActive(m_goMove, false);
        }
    }

	public void Update()
    {
        if (m_bEnable == true)
        {
            if (UGlobal.gPlayData.nHighestScore > 50 || UGlobal.gPlayerShipMgr.nScore > 50)
            {
                m_bEnable = false;
            }
        }

        foreach (var elem in m_listTarget)
        {
            elem.Update();
            if (elem.bDestroyed == true)
            {
                m_listGarbage.Add(elem);
            }
        }

        // Markers are removed after the loop because changing a List during foreach throws.
        if (m_listGarbage.Count > 0)
        {
            foreach (UTutorialTarget element in m_listGarbage)
            {
                m_listTarget.Remove(element);
            }

            m_listGarbage.Clear();
        }
	}

    public void OnEnemyEntered(int nUID)
    {
        if(m_bEnable == false)
        {
            return;
        }

        UTutorialTarget obj = new UTutorialTarget();
        obj.Create(nUID, ENTITY_TYPE.ENEMY);
        m_listTarget.Add(obj);

    }
    public void OnSpawnMoney(int nUID)
    {
        if (m_bEnable == false)
        {
            return;
        }

        UTutorialTarget obj = new UTutorialTarget();
        obj.Create(nUID, ENTITY_TYPE.MONEY);
        m_listTarget.Add(obj);

    }
    public void OnEnemyTargeted(int nUID)
    {
        if (m_bEnable == false)
        {
            return;
        }

        UTutorialTarget obj = Find(nUID);
        if (obj == null) return;

        obj.Destroy();
        m_listTarget.Remove(obj);
    }
    public void OnMoneyTargeted(int nUID)
    {
        if (m_bEnable == false)
        {
            return;
        }

        UTutorialTarget obj = Find(nUID);
        if (obj == null) return;

        obj.Destroy();
        m_listTarget.Remove(obj);
    }
    public void OnMovePlayerShip()
    {
        if (UUtil.GetActive(m_goMove) == false)
        {
            return;
        }
        var spr = m_goMove.GetComponent<tk2dSprite>();
        Color c = spr.color;
        // Each move takes 0.35 off the alpha, so 1.0 goes to 0.65, then 0.30, then clamps at 0 and
        // hides the hint on the third call.
        c.a -= 0.35f;
        if (c.a <= 0f)
        {
            c.a = 0f;
        }
        spr.color = c;
        if(c.a <= 0f)
        {
            UUtil.SetActive(m_goMove, false);
        }
    }

    /// <summary>
    /// Linear search that returns the first marker with that target id, or null.
    /// </summary>
    public UTutorialTarget Find(int nUID)
    {
        foreach(var elem in m_listTarget)
        {
            if (elem.nTargetUID == nUID)
            {
                return elem;
            }
        }
        return null;
    }
}
