/*
 * Keeps the player's progress in memory: currencies, fuel, records, engine and drone levels,
 * rating flag, play count, return reason and a level for each turret and tractor beam slot. Values
 * are read through getter properties and changed only through the Set, Assign, Increase and
 * Decrease methods. The Increase and Decrease methods clamp currencies and fuel between zero and
 * the UConst caps. Scenes reach the shared instance through UGlobal.gPlayData. A slot level of 0
 * means the slot is empty, and the shop and play scenes test for that to detect fresh data and
 * seed starting equipment.
 */
using UnityEngine;
using System.Collections.Generic;

public class UPlayData
{
    private int m_nMineral = 0;
    private int m_nGem = 0;
    private int m_nFuel = UConst.MAX_FUEL_AMOUNT;
    private long m_nHighestDistance = 0;
    private int m_nHighestScore = 0;
    /// <summary>
    /// Engine starts at level 1 and SetEngineLV ignores 0, so that setter never stores 0 here; the
    /// drone starts at 0 and SetDroneLV stores any value.
    /// </summary>
    private int m_nEngineLV = 1;
    private int m_nRate = 0;
    private int m_nPlayCount = 0;
    private int m_nDroneLV = 0;
    private RETURN_TYPE m_eReturnType = RETURN_TYPE.NONE;
    private List<DATA_TURRET_INFO> m_listTurretInfo = new List<DATA_TURRET_INFO>();
    private List<DATA_TRACTOR_BEAM_INFO> m_listTractorBeamInfo = new List<DATA_TRACTOR_BEAM_INFO>();

    /// <summary>
    /// Fills both lists with MAX_TURRET_COUNT (5) NORMAL slots at level 0, so indexes 0 to 4 exist
    /// from the start and both count methods return 0 until a level is set.
    /// </summary>
    public UPlayData()
    {
        for( int i = 0; i < UConst.MAX_TURRET_COUNT; i++ )
        {
            DATA_TURRET_INFO stDataTurretInfo = new DATA_TURRET_INFO();
            stDataTurretInfo.eType = TURRET_TYPE.NORMAL;
            stDataTurretInfo.nLV = 0;
            m_listTurretInfo.Add( stDataTurretInfo );
        }
        
        for( int i = 0; i < UConst.MAX_TURRET_COUNT; i++ )
        {
            DATA_TRACTOR_BEAM_INFO stDataTractorBeamInfo = new DATA_TRACTOR_BEAM_INFO();
            stDataTractorBeamInfo.eType = TRACTER_BEAM_TYPE.NORMAL;
            stDataTractorBeamInfo.nLV = 0;
            m_listTractorBeamInfo.Add( stDataTractorBeamInfo );
        }
    }
    
    public int nMineral { get { return m_nMineral; } }
    public int nGem { get { return m_nGem; } }
    public long nHighestDistance { get { return m_nHighestDistance; } }
    public int nHighestScore { get { return m_nHighestScore; } }
    public int nFuel { get { return m_nFuel; } }
    public int nEngineLV { get { return m_nEngineLV; } }
    public int nRate { get { return m_nRate; } }
    public int nPlayCount { get { return m_nPlayCount; } }
    public List<DATA_TURRET_INFO> listTurretInfo { get { return m_listTurretInfo; } }
    public List<DATA_TRACTOR_BEAM_INFO> listTractorBeamInfo { get { return m_listTractorBeamInfo; } }
    public int nDroneLV { get { return m_nDroneLV; } }

    public RETURN_TYPE eReturnType { get { return m_eReturnType; } }
    /// <summary>
    /// Resets only the currencies and the two records; fuel, levels, rating, play count and return
    /// type keep their values.
    /// </summary>
    public void ClearData()
    {
        m_nMineral = 0;
        m_nGem = 0;
        m_nHighestDistance = 0;
        m_nHighestScore = 0;
    }
    
    /// <summary>
    /// Overwrites the record even with a smaller value, unlike AssignHighestSailDistance, which
    /// keeps the larger of the two.
    /// </summary>
    public void SetHighestSailDistance( long nDistance )
    {
        m_nHighestDistance = nDistance;
    }
    
    /// <summary>
    /// Keeps a running maximum: with a record of 500, passing 300 leaves 500 and passing 700 stores
    /// 700.
    /// </summary>
    public void AssignHighestSailDistance( long nDistance )
    {
        if( m_nHighestDistance < nDistance )
            m_nHighestDistance = nDistance;
    }

    public void SetHighestScore( int nScore )
    {
        m_nHighestScore = nScore;
    }

    public void AssignHighestScore( int nScore )
    {
        if( m_nHighestScore < nScore )
            m_nHighestScore = nScore;
    }

    public void SetMineral(int nPrice)
    {
        m_nMineral = nPrice;
    }
    
    public void SetGem( int nGem )
    {
        m_nGem = nGem;
    }
    
    public void SetFuel(int nFuel)
    {
        m_nFuel = nFuel;
    }
    
    /// <summary>
    /// Adds first and then clamps to MAX_MINERAL_AMOUNT, so any part of a gain above the cap is
    /// lost. A negative argument lowers the total without the zero clamp that DecreaseMineral
    /// applies.
    /// </summary>
    public void IncreaseMineral( int nPrice )
    {
        m_nMineral += nPrice;
        
        if( m_nMineral > UConst.MAX_MINERAL_AMOUNT )
            m_nMineral = UConst.MAX_MINERAL_AMOUNT;
    }

    /// <summary>
    /// Clamps at 0 instead of refusing, so callers must check the balance first: deducting 800 from
    /// 500 leaves 0 and gives no signal.
    /// </summary>
    public void DecreaseMineral( int nPrice )
    {
        m_nMineral -= nPrice;
    
        if( m_nMineral < 0 )
            m_nMineral = 0;
    }
    
    public void IncreaseFuel( int nFuel )
    {
        m_nFuel += nFuel;
        
        if( m_nFuel > UConst.MAX_FUEL_AMOUNT )
            m_nFuel = UConst.MAX_FUEL_AMOUNT;
    }
    
    public void DecreaseFuel( int nFUel )
    {
        m_nFuel -= nFUel;
        if( m_nFuel < 0 )
            m_nFuel = 0;
    }
    
    public void IncreaseGem( int nGem )
    {
        m_nGem += nGem;

        if( m_nGem > UConst.MAX_GEM_AMOUNT )
            m_nGem = UConst.MAX_GEM_AMOUNT;
    }

    public void DecreaseGem( int nGem )
    {
        m_nGem -= nGem;
        if( m_nGem < 0 )
            m_nGem = 0;
    }
    
    /// <summary>
    /// Counts slots whose level is above 0, wherever they sit in the list: if only slots 0 and 3
    /// have levels, the result is 2.
    /// </summary>
    public int GetTurretCount()
    {
        int nSum = 0;

        foreach( DATA_TURRET_INFO stInfo in m_listTurretInfo )
        {
            if( stInfo.nLV > 0 )
                nSum += 1;
        }

        return nSum;
    }
    
    /// <summary>
    /// An index past the end returns 0, the same value as an empty slot.
    /// </summary>
    public int GetTurretLV( int index )
    {
        if( m_listTurretInfo.Count <= index )
            return 0;

        return m_listTurretInfo[index].nLV;
    }

    /// <summary>
    /// Ignores level 0 and indexes past the end, so this method cannot empty a slot. The element is
    /// read, changed and written back because the list indexer returns a copy when the element is a
    /// value type.
    /// </summary>
    public void SetTurretLV( int index, int nLV )
    {
        if( nLV == 0 )
            return;
        
        if( index >= m_listTurretInfo.Count )
            return;

        DATA_TURRET_INFO stInfo = m_listTurretInfo[ index ];
        stInfo.nLV = nLV;
        m_listTurretInfo[ index ] = stInfo;
    }

    public int GetTractorBeamCount()
    {
        int nSum = 0;

        foreach( DATA_TRACTOR_BEAM_INFO stInfo in m_listTractorBeamInfo )
        {
            if( stInfo.nLV > 0 )
                nSum += 1;
        }

        return nSum;
    }
    
    public int GetTractorBeamLV( int index )
    {
        if( m_listTractorBeamInfo.Count <= index )
            return 0;

        return m_listTractorBeamInfo[ index ].nLV;
    }

    /// <summary>
    /// Follows the same rules as SetTurretLV, applied to the tractor beam list.
    /// </summary>
    public void SetTractorBeamLV( int index, int nLV )
    {
        if( nLV == 0 )
            return;
        
        if( index >= m_listTractorBeamInfo.Count )
            return;

        DATA_TRACTOR_BEAM_INFO stInfo = m_listTractorBeamInfo[ index ];
        stInfo.nLV = nLV;
        m_listTractorBeamInfo[index] = stInfo;
    }
    
    public void SetEngineLV( int nLV )
    {
        if( nLV == 0 ) return;
        
        m_nEngineLV = nLV;
    }
    
    public void SetRate( int nRate )
    {
        m_nRate = nRate;
    }
    
    public void IncreasePlayCount()
    {
        m_nPlayCount++;
    }
    
    public void SetDroneLV( int newDroneLV )
    {
        m_nDroneLV = newDroneLV;
    }
    
    public void SetReturnType( RETURN_TYPE eType )
    {
        m_eReturnType = eType;
    }
}
