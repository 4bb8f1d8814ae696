/*
 * Keeps the owner's live projectiles in a dictionary keyed by a global id, drawing objects from a
 * pool of ten. Create must run first so the pool is allocated. CreateProjectile then pops, places
 * and registers one; Update ticks them all and returns destroyed ones to the pool; Clear tears
 * everything down.
 */
using System.Collections.Generic;
using UnityEngine;

///<summary>
/// Projectile Manager
/// </summary>
public class UProjectileMgr
{
    private const int DEFAULT_POOL_SIZE = 10;

    UPlayerShipMgr m_owner = null;
    UObjectPool<UProjectile> m_pool = new UObjectPool<UProjectile>(DEFAULT_POOL_SIZE,
        () => { UProjectile obj = new UProjectile(); obj.New(); return obj; },
        (UProjectile obj) => { obj.Delete(); obj = null; });
    Dictionary<int, UProjectile> m_dicProjectile = new Dictionary<int, UProjectile>();
    /// <summary>
    /// Ids of projectiles found destroyed during this Update, removed only after the dictionary
    /// loop ends.
    /// </summary>
    List<int> m_listGarbage = new List<int>();

    public void Create(UPlayerShipMgr owner)
    {
        m_owner = owner;
        m_pool.Allocate();
    }
    public void Clear()
    {
        foreach (var elem in m_dicProjectile)
        {
            elem.Value.Destroy();
        }
        m_dicProjectile.Clear();

        m_pool.Destroy();
    }
    public void CreateProjectile(Vector3 vStart, int nEntityUID, int nLV)
    {
        int uid = UGlobal.NewUID;
        UProjectile obj = m_pool.Pop();
        Vector3 vStart3 = vStart;
        // Flattens the start point onto the z = 0 plane.
        vStart3.z = 0f;
        obj.Create(uid, nEntityUID, vStart3, nLV);
        m_dicProjectile.Add(uid, obj);
    }
    public void DestroyProjectile(int nUID)
    {
        if (m_dicProjectile.ContainsKey(nUID) == false)
        {
            return;
        }
        UProjectile p = m_dicProjectile[nUID];
        p.Destroy();
    }
    public void Update()
    {
        foreach (var elem in m_dicProjectile)
        {
            elem.Value.Update();
            if (elem.Value.bDestroyed == true)
            {
                m_listGarbage.Add(elem.Key);
            }
        }
        // Removal waits until here because changing a Dictionary while enumerating it throws
        // InvalidOperationException.
        if(m_listGarbage.Count > 0)
        {
            foreach (int element in m_listGarbage)
            {
                m_dicProjectile[element].Destroy();
                m_pool.Push(m_dicProjectile[element]);
                m_dicProjectile.Remove(element);
            }
            m_listGarbage.Clear();
        }
    }
    /// <summary>
    /// Returns null for an id that is not registered.
    /// </summary>
    public UProjectile Find(int nProjectileUID)
    {
        if (m_dicProjectile.ContainsKey(nProjectileUID) == false)
        {
            return null;
        }
        return m_dicProjectile[nProjectileUID];
    }
}
