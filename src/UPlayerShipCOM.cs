/*
 * Turns the player ship's trigger contacts into router messages. It tells asteroids from money by
 * a substring of the other object's name and passes that object's id.
 */
using UnityEngine;

public class UPlayerShipCOM : MonoBehaviour
{	
    //////////////////////////////////////
    // Public Methods
    //////////////////////////////////////
    private void Start ()
    {
    }
    private void Update ()
    {    
    }
    private void OnTriggerEnter(Collider coll)
	{
		if(coll.collider.name.Contains("PFAsteroid"))
		{
            UEnemyCOM enemyCOM = coll.collider.GetComponent<UEnemyCOM>();
            // A matching name with no component fails the assert, and the contact is ignored.
            if (UDebug.Assert(enemyCOM != null) == false)
            {
                return;
            }


            UMsgRouter.PlayerHitEntity(
                enemyCOM.nUID);
		}
		else if(coll.collider.name.Contains("PFMoney"))
		{
            UMoneyCOM moneyCOM = coll.collider.GetComponent<UMoneyCOM>();
            if (UDebug.Assert(moneyCOM != null) == false)
            {
                return;
            }

            UMsgRouter.PlayerHitMoney(
                    moneyCOM.nUID);
        }
	}
}
