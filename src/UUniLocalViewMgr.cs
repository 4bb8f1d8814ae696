/*
 * Keeps one view object for each universe object in UGlobal.gUniObjInfoMgr, keyed by that object's
 * UID, plus a star dust emitter bound to the player ship. Create sets up the emitter and builds
 * the views, Update advances both each frame, and Clear tears them down.
 */
using System.Collections.Generic;
using UnityEngine;

public class UUniLocalViewMgr
{
    private UStarDustEmitter m_StarDustEmitter = new UStarDustEmitter();

    Dictionary<int, UUniLocalViewObj> m_dicViewObject = new Dictionary<int, UUniLocalViewObj>();
    List<UUniObjInfo> m_tempUniObjInfoList = new List<UUniObjInfo>();

    public void Create(UPlayerShipMgr refOurShip)
    {
        m_StarDustEmitter.Create(refOurShip);

        // Dictionary.Add throws on a repeated UID, so BuildRoute must not run twice without a
        // Clear in between.
        BuildRoute();
    }


    public void Clear()
    {
        m_StarDustEmitter.Cleare();

		// Keeps only a view whose UID is 0; every other view is destroyed.
		ClearView(0);
    }

    public void Update()
    {
        m_StarDustEmitter.Update();

        foreach( var pair in m_dicViewObject )
        {
            pair.Value.Update();
        }
    }

    public void BuildRoute()
    {
        int UID = 0;

        foreach (var pair in UGlobal.gUniObjInfoMgr.dicObjInfo)
        {
            UUniObjInfo objInfoPlanet = pair.Value;

            UUniLocalViewObj refView = null;

            UID++;
            refView = new UUniLocalViewObj(objInfoPlanet.nUID);
            // The view gets the object's type, the High and Low parts of its position, and its
            // parallax factor.
            refView.Create(objInfoPlanet.type, objInfoPlanet.position.High, objInfoPlanet.position.Low, objInfoPlanet.parallax);
            refView.SetPlanetPrefab(objInfoPlanet.pfPrefab);

            m_dicViewObject.Add(objInfoPlanet.nUID, refView);
        }
    }


    public UUniLocalViewObj Find(int nUID)
    {
        if (!m_dicViewObject.ContainsKey(nUID))
            return null;

        return m_dicViewObject[nUID];
    }


    /// <summary>
    /// Destroys every view except the one whose UID matches, then rebuilds the dictionary holding
    /// only that view. The dictionary is cleared only after the loop, so it is never changed while
    /// being enumerated.
    /// </summary>
    private void ClearView( int nRemainSiteUID )
    {
        UUniLocalViewObj refRemainSiteView = null;

        foreach (var pair in m_dicViewObject)
        {
            if (pair.Value.UID == nRemainSiteUID)
            {
                refRemainSiteView = pair.Value;
                continue;
            }

            pair.Value.Destroy();
        }

        m_dicViewObject.Clear();

		if (refRemainSiteView != null)
			m_dicViewObject.Add(refRemainSiteView.UID, refRemainSiteView);
    }
}
