/*
 * Holds a fixed table of seven universe objects with UIDs 100–106, each with a position, parallax
 * factor, name and prefab. The table is stored both in a dictionary by UID and in a list in
 * insertion order. The ship-position queries walk the list in order and depend on positions rising
 * along it. Create must run before any query, and Clear empties both collections.
 */
using System;
using System.Collections.Generic;

public class UUniObjInfoMgr
{
    /// <summary>
    /// These are double constants built from float literals, so they carry float rounding.
    /// BuildRouteInfo multiplies them into the High part of a position, and the views receive them.
    /// </summary>
    const double PARALLAX_EARTH = 0.000005f;
    const double PARALLAX_MOON = 0.000010f;
    const double PARALLAX_MARS = 0.0000045f;
    const double PARALLAX_JUPITER = 0.0000035f;
    const double PARALLAX_SATURN = 0.000003f;
    const double PARALLAX_URANUS = 0.000002f;
    const double PARALLAX_NEPTUNE = 0.0000015f;

    private int m_nUIDGen = 0;


    private Dictionary<int, UUniObjInfo> m_dicObjInfo = new Dictionary<int, UUniObjInfo>();
    public Dictionary<int, UUniObjInfo> dicObjInfo { get { return m_dicObjInfo; } }

    private List<UUniObjInfo> m_listObjInfo = new List<UUniObjInfo>();


    public void Create()
    {
        // Every position is given as High with Low 0, and each entry is further along than the one
        // before, which the in-order list scans rely on.
        NewObjInfo(  100, UNIOBJ_TYPE.PLANET,     100, 0, PARALLAX_EARTH,        "Earth",   UAssetFinder.GetPFPlanet_Earth()   );
        NewObjInfo(  101, UNIOBJ_TYPE.SATELLITE,  130, 0, PARALLAX_MOON,         "Moon",    UAssetFinder.GetPFPlanet_Moon()    );
        NewObjInfo(  102, UNIOBJ_TYPE.PLANET,     400, 0, PARALLAX_MARS,         "Mars",    UAssetFinder.GetPFPlanet_Mars()    );
        NewObjInfo(  103, UNIOBJ_TYPE.PLANET,     900, 0, PARALLAX_JUPITER,      "Jupiter", UAssetFinder.GetPFPlanet_Jupiter() );
        NewObjInfo(  104, UNIOBJ_TYPE.PLANET,   1650, 0, PARALLAX_SATURN,       "Saturn",  UAssetFinder.GetPFPlanet_Saturn()  );
        NewObjInfo(  105, UNIOBJ_TYPE.PLANET,   3150, 0, PARALLAX_URANUS,       "Uranus",  UAssetFinder.GetPFPlanet_Uranus()  );
        NewObjInfo(  106, UNIOBJ_TYPE.PLANET,   4600, 0, PARALLAX_NEPTUNE,      "Neptune", UAssetFinder.GetPFPlanet_Neptune() );
    }

    public void Clear()
    {
        m_dicObjInfo.Clear();
        m_listObjInfo.Clear();
    }
    

    /// <summary>
    /// A duplicate UID fails the assert and returns null. refParam is cast to a GameObject only for
    /// PLANET and SATELLITE.
    /// </summary>
    private UUniObjInfo NewObjInfo(int newUID, UNIOBJ_TYPE type, long nPosHigh, double fPosLow, double parallax, string strName, object refParam)
    {
        if (false == UDebug.Assert(false == m_dicObjInfo.ContainsKey(newUID)))
            return null;

        UUniObjInfo objInfo = new UUniObjInfo();

        objInfo.nUID = newUID;
        objInfo.type = type;
        objInfo.position.High = nPosHigh;
        objInfo.position.Low = fPosLow;
        objInfo.parallax = parallax;
        objInfo.strName = strName;

        if (type == UNIOBJ_TYPE.PLANET || type == UNIOBJ_TYPE.SATELLITE)
        {
            objInfo.pfPrefab = (UnityEngine.GameObject)refParam;
        }


        m_dicObjInfo.Add(newUID, objInfo);

        m_listObjInfo.Add(objInfo);
        
 		return objInfo;
    }

    public UUniObjInfo FindObj(int nUID)
    {
        if (!m_dicObjInfo.ContainsKey(nUID))
            return null;

        return m_dicObjInfo[nUID];
    }
    
    /// <summary>
    /// Returns destination minus start; if either UID is unknown it returns a default UPosition.
    /// </summary>
    public UPosition CalcDistance(int nStartSiteID, int nDestSiteID)
    {
        UUniObjInfo objInfo = FindObj(nStartSiteID);
        if (objInfo == null)
            return new UPosition();
        
        UUniObjInfo destSite = FindObj(nDestSiteID);
        if (destSite == null)
            return new UPosition();
        
        return destSite.position - objInfo.position;
    }

    /// <summary>
    /// Widens the range by 2 in High on each side, in whichever direction the range runs. Each
    /// object's High is scaled by its parallax and truncated before the test; for example Mars at
    /// 400 × 0.0000045 gives 0.0018, which truncates to 0.
    /// </summary>
    public void BuildRouteInfo(UPosition posLeft, UPosition posRight, List<UUniObjInfo> refRouteObjList)
    {
        refRouteObjList.Clear();

        if (posLeft <= posRight)
        {
            posLeft.High -= 2;
            posRight.High += 2;

            foreach (var pair in m_dicObjInfo)
            {
                UUniObjInfo planetInfo = pair.Value;
                UPosition pos = planetInfo.position;
                pos.High = (int)( (float)(pos.High) * planetInfo.parallax );

                if (posLeft <= pos
                    && pos <= posRight)
                {
                    refRouteObjList.Add(planetInfo);
                }
            }
        }
        else
        {
            posLeft.High += 2;
            posRight.High -= 2;

            foreach (var pair in m_dicObjInfo)
            {
                UUniObjInfo planetInfo = pair.Value;
                UPosition pos = planetInfo.position;
                pos.High = (int)((float)(pos.High) * planetInfo.parallax);

                if (posRight <= pos
                    && pos <= posLeft)
                {
                    refRouteObjList.Add(planetInfo);
                }
            }
        }
        
    }

    /// <summary>
    /// Returns the Nth object in insertion order, or UPosition(0) when the index is out of range.
    /// </summary>
    public UPosition GetPosBYIndex(int nJournalDestIndex)
    {
        int nIndex = 0;
        foreach (var objInfo in m_listObjInfo)
        {
            if (nIndex == nJournalDestIndex)
                return objInfo.position;

            nIndex++;
        }

        return new UPosition(0);
    }
    
    public string GetPlanetNameBYIndex(int nJournalDestIndex)
    {
        int nIndex = 0;
        foreach( var objInfo  in m_listObjInfo )
        {
            if( nIndex == nJournalDestIndex )
                return objInfo.strName;

            nIndex++;
        }
        return "Unknown Planet";
    }

    /// <summary>
    /// Returns the name of the last object whose position.value is at or below the ship's. A ship
    /// between Mars (400) and Jupiter (900) in High units gets "Mars"; before the first object it
    /// gets "Earth".
    /// </summary>
    public string GetPlanetNameByShipPos(long nPosShip)
    {
        string sLastRetVal = "Earth";

        foreach( var objInfo in m_listObjInfo )
        {
            if( nPosShip < objInfo.position.value )
                return sLastRetVal;

            sLastRetVal = objInfo.strName;
        }
        return sLastRetVal;
    }

    /// <summary>
    /// At or before the first object, returns that object's own position value. Between objects i
    /// and i+1, returns the gap between them. Beyond the last object, or with an empty list,
    /// returns 1500000000.
    /// </summary>
    public long GetRealGapByShipPos(UPosition posShip)
    {
        for( int i = 0; i < m_listObjInfo.Count; ++i )
        {
            UUniObjInfo objInfo = m_listObjInfo[i];

            if( i == 0 )
            {
                if( posShip <= objInfo.position )
                    return objInfo.position.value;
            }

            if( i + 1 >= m_listObjInfo.Count )
                return 1500000000;

            UUniObjInfo objInfoNext = m_listObjInfo[i + 1];
            if( objInfo.position <= posShip && posShip <= objInfoNext.position )
                return objInfoNext.position.value - objInfo.position.value;
        }

        return 1500000000;
    }

    /// <summary>
    /// Returns the ship's offset past the last object it has reached; before the first object the
    /// base stays 0, so the ship's own value is returned.
    /// </summary>
    public long GetPlanetPosByShipPos(UPosition posShip)
    {
        UPosition posPlanet = new UPosition(0);

        for( int i = 0; i < m_listObjInfo.Count; ++i )
        {
            UUniObjInfo objInfo = m_listObjInfo[i];
            if( posShip < objInfo.position )
                break;

            posPlanet = objInfo.position;
        }
        return posShip.value - posPlanet.value;
    }


    /// <summary>
    /// Pre-increment makes the first UID 1.
    /// </summary>
    private int NewUID()
    {
        return ++m_nUIDGen;
    }

}
