/*
 * Turns touches into game messages sent through UMsgRouter, by raycasting from the camera that
 * UAssetFinder.GetCameraCOM returns. Colliders named "ControlUp" and "ControlDown" act as the
 * control pad, and colliders that carry UEnemyCOM or UMoneyCOM become targets. Update polls the
 * active touches while the ship moves and sends a stop when none is on the pad. Down and Drag
 * check the pad and targets, and Up either stops movement or processes the targets. The class
 * keeps no state of its own.
 */
using UnityEngine;

public class UInputMgr
{
    public void Create()
    {
    }
    
    public void Clear()
    {        
    }

    /// <summary>
    /// Runs only while the ship is moving. If no current touch is on a pad button, including when
    /// there are no touches at all, a stop message is sent every frame.
    /// </summary>
    public void Update()
    {
        if (!UGlobal.gPlayerShipMgr.IsMoving   )
            return;

        bool bIsPushButton = false;
        for (int i = 0; i < Input.touchCount; ++i)
        {
            float fX = Input.touches[i].position.x;
            float fY = Input.touches[i].position.y;

            Camera cam = UAssetFinder.GetCameraCOM();
            Ray ray = cam.ScreenPointToRay(new Vector3(fX, fY));
            // RaycastAll returns every collider along the ray, not only the nearest, so a pad
            // button behind another collider still counts.
            RaycastHit[] results = Physics.RaycastAll(ray);
            foreach (var item in results)
            {
                if( item.collider.name == "ControlUp" || item.collider.name == "ControlDown" )
                    bIsPushButton = true;
            }
        }

        if( !bIsPushButton )
            UMsgRouter.TouchReleaseMoveStop();
    }

    /// <summary>
    /// Checks every current touch instead of the gesture's own position.
    /// </summary>
    public void Drag(DragGesture gesture)
    {

        for (int i = 0; i < Input.touchCount; ++i)
        {
            float fX = Input.touches[i].position.x;
            float fY = Input.touches[i].position.y;
            
            CheckControlPad(fX, fY);
            CheckTarget(fX, fY);
        }
    }


    public void Pinch(PinchGesture e)
    {
    }
    
    public void Down(float fX, float fY)
    {
        CheckControlPad(fX, fY);
        CheckTarget(fX, fY);
    }

	/// <summary>
	/// A release over a pad button stops movement and skips target processing; a release anywhere
	/// else calls ProcTargets.
	/// </summary>
	public void Up(float fX, float fY)
	{
        Camera cam = UAssetFinder.GetCameraCOM();
        Ray ray = cam.ScreenPointToRay(new Vector3(fX, fY));

        RaycastHit[] results = Physics.RaycastAll(ray);
        foreach (var item in results)
        {
            if( item.collider.name == "ControlUp" || item.collider.name == "ControlDown" )
            {
                UMsgRouter.TouchReleaseMoveStop();
                return;
            }
        }

        UMsgRouter.ProcTargets();
    }


    public void CheckControlPad(float fX, float fY)
    {
        Camera cam = UAssetFinder.GetCameraCOM();
        Ray ray = cam.ScreenPointToRay(new Vector3(fX, fY));

        RaycastHit[] results = Physics.RaycastAll(ray);
        // Each pad collider the ray hits sends its own message, so a ray through both buttons
        // sends both messages.
        foreach (var item in results) {
            if( item.collider.name == "ControlUp") {
                UMsgRouter.TouchControlPadUp();
            } else if( item.collider.name == "ControlDown") {
                UMsgRouter.TouchControlPadDown();
            }            
        }
   }

    public void CheckTarget(float fX, float fY)
    {
        Camera cam = UAssetFinder.GetCameraCOM();
        Ray ray = cam.ScreenPointToRay(new Vector3(fX, fY));
        RaycastHit[] results = Physics.RaycastAll(ray);
        // Each hit collider is checked for an enemy first and then for money. A collider with both
        // components yields only the enemy message, and several hits can each send one.
        foreach (var item in results)
        {
            UEnemyCOM refEnemyCOM = item.collider.GetComponent<UEnemyCOM>();
            if (refEnemyCOM)
            {
                UMsgRouter.EntityTargeted(refEnemyCOM.nUID);
                continue;
            }

            UMoneyCOM refMoneyCOM = item.collider.GetComponent<UMoneyCOM>();
            if (refMoneyCOM)
            {
                UMsgRouter.MoneyTargeted(refMoneyCOM.nUID);
                continue;
            }
        }
    }
}
