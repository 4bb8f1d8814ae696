/*
 * Component on a projectile object that keeps its own id and its target id, both filled by Input.
 * It reports asteroid contacts to the router as a hit on that enemy's id.
 */
using UnityEngine;

public class UProjectileCOM : MonoBehaviour
{
	//////////////////////////////////////
	// Member variables
	//////////////////////////////////////

	int m_nUID = 0;
    int m_TargetEntityUID = 0;

	//////////////////////////////////////
	// Public Methods
	//////////////////////////////////////

    public int nUID
    {
        get
        {
            return m_nUID;
        }
    }
    public int nTargetEntityUID
    {
        get
        {
            return m_TargetEntityUID;
        }
    }
	public void Input(int nUID, int nTargetEntityUID)
	{
		m_nUID = nUID;
        m_TargetEntityUID = nTargetEntityUID;
	}
	
	private void Start()
	{
    }

	private void Update()
	{
	}
	
	private void OnTriggerEnter(Collider coll)
	{
		// Only names containing "PFAsteroid" are handled, and every other contact is ignored.
		if(coll.collider.name.Contains("PFAsteroid"))
		{
            UEnemyCOM enemyCOM = coll.collider.GetComponent<UEnemyCOM>();
            UMsgRouter.ProjectileHitEntity(m_nUID,
                enemyCOM.nUID);
		}
	}
}
