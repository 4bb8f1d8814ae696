/*
 * Awake creates the globals, then runs 1000 rounds that fill the play data with random values,
 * save, load back and log the result. Each frame, Update drains the message queue into the handler
 * manager and recycles each message. Two public methods switch scenes.
 */
using UnityEngine;

public class USceneSaveData : MonoBehaviour
{
	private void Awake()
	{	
        UGlobal.Create();

        //Rand
        for(int i=0;i<1000;++i)
        {
            UGlobal.gPlayData.SetEngineLV(UUtil.Random(10) + 1);
            UGlobal.gPlayData.SetFuel(UUtil.Random(500));
            UGlobal.gPlayData.SetGem(UUtil.Random(1000000));
            UGlobal.gPlayData.SetMineral(UUtil.Random(1000000));
            UGlobal.gPlayData.SetRate(UUtil.Random(1));
            UGlobal.gPlayData.SetHighestSailDistance(UUtil.Random(100000000));

            USaveLoadMgr.Save();
            // A failed load raises an assert, but the loop carries on.
            if (USaveLoadMgr.Load() == false)
            {
                UDebug.Assert(false, "Load Fail");
            }
            print("Count= " + i.ToString() 
                + ", Dist= " + UGlobal.gPlayData.nHighestDistance
                + ", Rate= " + UGlobal.gPlayData.nRate);
        }
    }

    private void OnDestroy()
    {
    }
    private void Update()
	{
		// Loops until PopMsg returns null, so every queued message is handled in this call,
		// including any posted while handling.
		while(true)
		{
			UMessage msg = UMsgCenter.PopMsg();
			if(msg == null)
			{
				break;
			}
			
			this.ProcEvent(msg);
			UMsgCenter.Recycle(msg);
		}
	}
	
	private void ProcEvent(UMessage msg)
	{
		if(UGlobal.gMsgHandlerMgr.ProcEvent(msg) == true)
		{
			return;
		}
	}
	
	////////////////////////////////////////////////////////////////
	///  Widget events
	////////////////////////////////////////////////////////////////
	public void ChangeScene_Shop()
	{		
		Application.LoadLevel("SceneShop");
	}

    public void ChangeScene_Credit()
    {
        Application.LoadLevel("SceneCredit");
    }
}
