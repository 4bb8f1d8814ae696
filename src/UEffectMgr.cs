/*
 * Plays the short-lived explosion effects. Each New* call instantiates an effect prefab under
 * ParentEffect at the effect depth, and Update destroys it once its life has run out. Create must
 * run in the scene before the first effect, since it fetches the parent; Clear removes them all.
 */
using System.Collections.Generic;
using UnityEngine;

public class UEffectMgr
{
    const float LIFE_EXPLOSION = 0.5f;
    const float LIFE_SHIP_EXPLOSION = 1.0f;

    class EFFECT_NODE
    {
        public GameObject go;
        public UTimeRegulator timerLife;
    }

    GameObject m_goParent;

    List<EFFECT_NODE> m_listEffect = new List<EFFECT_NODE>();
    List<EFFECT_NODE> m_listGarbage = new List<EFFECT_NODE>();

    public void Create()
    {
        m_goParent = UAssetFinder.GetParentEffect();
    }

    public void Clear()
    {
        foreach (EFFECT_NODE node in m_listEffect)
        {
            UnityEngine.Object.Destroy(node.go);
        }
        m_listEffect.Clear();
    }

    public void Update()
    {
        foreach (EFFECT_NODE node in m_listEffect)
        {
            if (node.timerLife.Ready(UUtil.deltaTime))
            {
                m_listGarbage.Add(node);
            }
        }

        if (m_listGarbage.Count > 0)
        {
            foreach (EFFECT_NODE node in m_listGarbage)
            {
                UnityEngine.Object.Destroy(node.go);
                m_listEffect.Remove(node);
            }
            m_listGarbage.Clear();
        }
    }

    public void NewEffectExplosion(Vector3 vPos)
    {
        NewEffect(UAssetFinder.LoadEffExplosion(), vPos, LIFE_EXPLOSION);
    }

    public void NewEffectShipExplosion(Vector3 vPos)
    {
        NewEffect(UAssetFinder.LoadEffShipExplosion(), vPos, LIFE_SHIP_EXPLOSION);
    }

    void NewEffect(GameObject goPrefab, Vector3 vPos, float fLife)
    {
        vPos.z = UConst.Z_DEPTH_EFFECT;

        EFFECT_NODE node = new EFFECT_NODE();
        node.go = UnityEngine.Object.Instantiate(goPrefab, vPos, Quaternion.identity) as GameObject;
        node.go.transform.parent = m_goParent.transform;
        node.timerLife = new UTimeRegulator(fLife);

        m_listEffect.Add(node);
    }
}
