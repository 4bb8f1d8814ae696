/*
 * Streams star dust past the ship. Create lays a few star dust planes across the screen at the
 * star dust depth; Update moves them right to left at the ship's current speed scaled to screen
 * units, and a plane that has left on the left comes back in on the right. Cleare removes them.
 */
using System.Collections.Generic;
using UnityEngine;

public class UStarDustEmitter
{
    const int PLANE_COUNT = 4;
    const float PLANE_GAP = 320f;
    const float POS_Y = 320f;
    /// <summary>
    /// Screen units per second for one unit of ship speed: 15,000,000 gives 300 units per second.
    /// </summary>
    const float SPEED_SCALE = 0.00002f;

    UPlayerShipMgr m_refShip;

    List<GameObject> m_listPlane = new List<GameObject>();

    public void Create(UPlayerShipMgr refShip)
    {
        m_refShip = refShip;

        GameObject goPrefab = UAssetFinder.GetSimplePlane();
        GameObject goParent = UAssetFinder.GetParentUniverse();
        Texture texStarDust = UAssetFinder.GetTexStarDust();

        for (int i = 0; i < PLANE_COUNT; ++i)
        {
            Vector3 vPos = new Vector3(PLANE_GAP * 0.5f + PLANE_GAP * i, POS_Y, UConst.Z_DEPTH_STARDUST);
            GameObject go = UnityEngine.Object.Instantiate(goPrefab, vPos, Quaternion.identity) as GameObject;
            go.transform.parent = goParent.transform;
            go.renderer.material.mainTexture = texStarDust;

            m_listPlane.Add(go);
        }
    }

    public void Cleare()
    {
        foreach (GameObject go in m_listPlane)
        {
            UnityEngine.Object.Destroy(go);
        }
        m_listPlane.Clear();
    }

    public void Update()
    {
        float fDelta = m_refShip.nCurSpeed * SPEED_SCALE * UUtil.deltaTime;

        foreach (GameObject go in m_listPlane)
        {
            Vector3 vPos = go.transform.position;
            vPos.x -= fDelta;

            // Back in on the right, one full row of planes further on.
            if (vPos.x < -PLANE_GAP * 0.5f)
            {
                vPos.x += PLANE_GAP * PLANE_COUNT;
            }
            go.transform.position = vPos;
        }
    }
}
