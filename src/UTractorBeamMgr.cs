/*
 * Keeps the player ship's tractor beams, keyed by a fresh UID, each aimed at one entity. Create
 * must set the owner before CreateBeam, which reads the owner's position.
 */
using System.Collections.Generic;
using UnityEngine;


public class UTractorBeamMgr
{
    UPlayerShipMgr m_owner;

    Dictionary<int, UTractorBeam> m_dicBeam = new Dictionary<int, UTractorBeam>();

    public UTractorBeamMgr() 
	{ 
	}
    
    public void Create(UPlayerShipMgr owner)
    {
        m_owner = owner;
    }

    public void Clear()
    {
        foreach (KeyValuePair<int, UTractorBeam> kv in m_dicBeam)
        {
            kv.Value.Destroy();
        }
        m_dicBeam.Clear();

    }

    public void Update()
    {
        foreach (KeyValuePair<int, UTractorBeam> kv in m_dicBeam)
        {
            kv.Value.Update();
        }
    }

    // 빔을 생성한다
    public void CreateBeam(int nEntityUID, int nLV)
    {
        int nBeamUID = UGlobal.NewUID;

        UTractorBeam beam = new UTractorBeam();
        Vector3 vPos = m_owner.vTransformPos;
        beam.Create(nBeamUID, nEntityUID, vPos, nLV);

        m_dicBeam.Add(nBeamUID, beam);
    }
    
    // 생성된 빔을 파괴 한다.
    public void DestroyBeamByTarget(int nTargetEntityUID)
    {
        // Stops at the first match, which also keeps the foreach from continuing over a dictionary
        // that DestroyBeam has just changed; only one beam per target is removed.
        foreach(KeyValuePair<int, UTractorBeam> kv in m_dicBeam)
        {
            if (kv.Value.TargetEntityUID != nTargetEntityUID) { continue; }
            DestroyBeam(kv.Key);
            break;
        }
    }

    public void DestroyBeam(int nUID)
    {
        if (!m_dicBeam.ContainsKey(nUID)) { return; }
        UTractorBeam beam = m_dicBeam[nUID];
        beam.Destroy();
        m_dicBeam.Remove(nUID);
    }

    /// <summary>
    /// Losing the ship destroys every beam.
    /// </summary>
    public void OnDamaged()
    {
        Clear();
    }
}
