/*
 * The on-screen view of one planet or satellite along the route. Update places it from the signed
 * gap between its position and the ship's, scaled by its parallax: it stands gap * parallax units
 * to the right of the ship's x, so it comes in from the right as the ship nears it, is at the
 * ship's x when the two positions are equal, and moves on to the left after.
 */
using UnityEngine;

public class UUniLocalViewObj
{
    const float POS_Y = 320f;

    int m_nUID;

    UNIOBJ_TYPE m_type;
    UPosition m_position;
    double m_parallax;

    GameObject m_go;

    public int UID { get { return m_nUID; } }

    public UUniLocalViewObj(int nUID)
    {
        m_nUID = nUID;
    }

    public void Create(UNIOBJ_TYPE type, long nPosHigh, double fPosLow, double parallax)
    {
        m_type = type;
        m_position.Set(nPosHigh, fPosLow);
        m_parallax = parallax;
    }

    public void SetPlanetPrefab(GameObject pfPrefab)
    {
        float fZ = UConst.Z_DEPTH_PLANET;
        if (m_type == UNIOBJ_TYPE.SATELLITE)
        {
            fZ = UConst.Z_DEPTH_SATELITE;
        }

        m_go = UnityEngine.Object.Instantiate(pfPrefab, new Vector3(0f, POS_Y, fZ), Quaternion.identity) as GameObject;

        GameObject goParent = UAssetFinder.GetParentUniverse();
        m_go.transform.parent = goParent.transform;

        Update();
    }

    public void Update()
    {
        // UPosition's minus operator gives the unsigned gap, so the signed gap is taken part by part.
        UPosition posShip = UGlobal.gPlayerShipMgr.Position;
        double fGap = (m_position.High - posShip.High) * UConst.UNIT_POS_HIGH + (m_position.Low - posShip.Low);

        Vector3 vPos = m_go.transform.position;
        vPos.x = UGlobal.gPlayerShipMgr.vTransformPos.x + (float)(fGap * m_parallax);
        m_go.transform.position = vPos;
    }

    public void Destroy()
    {
        UnityEngine.Object.Destroy(m_go);
        m_go = null;
    }
}
