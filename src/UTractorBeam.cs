/*
 * One tractor beam from the player ship to the mineral it pulls. The beam prefab is one unit long
 * along +x, so Update puts it at the ship, stretches it to the distance and turns it toward the
 * mineral. Once that mineral is gone the beam only hides itself, since the manager's dictionary is
 * being iterated; the manager removes it through Destroy.
 */
using UnityEngine;

public class UTractorBeam
{
    int m_nUID;

    int m_TargetEntityUID;

    GameObject m_go;

    public int TargetEntityUID { get { return m_TargetEntityUID; } }

    public void Create(int newUID, int nTargetEntityUID, Vector3 vShipPos, int nLV)
    {
        m_nUID = newUID;
        m_TargetEntityUID = nTargetEntityUID;

        GameObject goPrefab = UAssetFinder.LoadPFTractorBeam();
        m_go = UnityEngine.Object.Instantiate(goPrefab, vShipPos, Quaternion.identity) as GameObject;

        GameObject goParent = UAssetFinder.GetParentBeam();
        m_go.transform.parent = goParent.transform;

        Update();
    }

    public void Destroy()
    {
        UnityEngine.Object.Destroy(m_go);
        m_go = null;
    }

    public void Update()
    {
        UMoney target = UGlobal.gMoneyMgr.Find(m_TargetEntityUID);
        if (target == null || target.bDestroyed)
        {
            UUtil.SetActive(m_go, false);
            return;
        }

        Vector3 vShipPos = UGlobal.gPlayerShipMgr.vTransformPos;
        Vector3 vDir = target.vPos - vShipPos;
        vDir.z = 0f;

        float fAngle = Mathf.Atan2(vDir.y, vDir.x) * Mathf.Rad2Deg;

        m_go.transform.position = vShipPos;
        m_go.transform.localScale = new Vector3(vDir.magnitude, m_go.transform.localScale.y, m_go.transform.localScale.z);
        m_go.transform.localEulerAngles = new Vector3(0f, 0f, fAngle);
    }
}
