/*
 * Owns the live money pickups in one list. CreateMoney spawns them, Update advances each one and
 * drops any flagged bDestroyed, DestroyMoney removes one by UID, and Find looks one up.
 * OnPlayerShipDamaged forwards the event to every pickup.
 */
using System.Collections.Generic;
using UnityEngine;

public class UMoneyMgr
{
    private List<UMoney> m_listMoney = new List<UMoney>();

	public void Create()
	{
	}

    public void Clear()
    {
		m_listMoney.Clear();
    }

    public void Update()
    {
        // Items to drop are gathered first and removed afterwards, because removing from a List
        // during foreach throws InvalidOperationException.
        List<UMoney> listRemove = new List<UMoney>();

        foreach (var money in m_listMoney)
        {
            money.Update();
            if( money.bDestroyed )
                listRemove.Add( money );
        }

        foreach (var item in listRemove)
        {
			m_listMoney.Remove(item);
        }
    }

    /// <summary>
    /// A linear scan that returns the first pickup with a matching nUID, or null if there is none.
    /// </summary>
    public UMoney Find(int nEnemyID)
    {
        foreach (var money in m_listMoney)
        {
            if (money.nUID == nEnemyID)
            {
                return money;
            }
        }

        return null;
    }

    /// <summary>
    /// Higher grades split into several smaller pickups at the same point: GRADE7 gives 4 + 1 = 5
    /// GRADE2 pickups, while GRADE8 and GRADE9 give 10 GRADE4 and 10 GRADE6. Only the last one
    /// created is returned; other types give a single pickup.
    /// </summary>
    public UMoney CreateMoney(float fX, float fY, int nEnemyType)
    {
        ENEMY_TYPE eEnemyType = (ENEMY_TYPE)nEnemyType;
        if (eEnemyType == ENEMY_TYPE.GRADE7)
        {
            for( int i = 0; i < 4; ++i )
                _CreateMoney(fX, fY, ENEMY_TYPE.GRADE2);

            eEnemyType = ENEMY_TYPE.GRADE2;
        }
        else if (eEnemyType == ENEMY_TYPE.GRADE8)
        {
            for( int i = 0; i < 9; ++i )
                _CreateMoney(fX, fY, ENEMY_TYPE.GRADE4);

            eEnemyType = ENEMY_TYPE.GRADE4;
        }
        else if (eEnemyType == ENEMY_TYPE.GRADE9)
        {
			for( int i = 0; i < 9; ++i )
				_CreateMoney(fX, fY, ENEMY_TYPE.GRADE6);

			eEnemyType = ENEMY_TYPE.GRADE6;
        }

		return _CreateMoney(fX, fY, eEnemyType);
    }
    UMoney _CreateMoney(float fX, float fY, ENEMY_TYPE eEnemyType)
    {
		// The money type comes from UDTMoney's mapping for the enemy type, and each pickup gets a
		// fresh UGlobal.NewUID.
		MONEY_TYPE eMoneyType = UDTMoney.GetMoneyType(eEnemyType);

        UMoney money = new UMoney();
        money.Create(UGlobal.NewUID, new Vector3(fX, fY), eMoneyType);
        m_listMoney.Add(money);

        return money;
    }

    public void DestroyMoney(int nEntityUID)
    {
		foreach( var money in m_listMoney )
		{
			if (money.nUID != nEntityUID)
				continue;

			money.Destroy();
            // The list is changed inside foreach, but the break right after means the enumerator
            // is never advanced past the change.
            m_listMoney.Remove(money);
			break;
		}
    }
    

    public void OnPlayerShipDamaged()
    {
        foreach (var money in m_listMoney)
        {
            money.OnPlayerShipDamaged();
        }
    }

    
}
