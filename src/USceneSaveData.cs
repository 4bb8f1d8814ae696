using UnityEngine;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Xml;

public class USceneSaveData : MonoBehaviour
{
    private const string ELE_ROOT = "ROOT";
    private const string ELE_SAVE_DATA = "SAVE_DATA";
    private const string ATT_VERSION = "DB0";
    private const string ATT_HIGHEST_DISTANCE = "DB1";
    private const string ATT_HIGHEST_SCORE = "DB2";
    private const string ATT_MINERAL = "DB3";
    private const string ATT_GEM = "DB4";
    private const string ATT_FUEL = "DB5";
    private const string ATT_ENGINE = "DB6";
    private const string ATT_RATE = "DB7";
    private const string ATT_TURRET1 = "DB10-1";
    private const string ATT_TURRET2 = "DB10-2";
    private const string ATT_TURRET3 = "DB10-3";
    private const string ATT_TURRET4 = "DB10-4";
    private const string ATT_TURRET5 = "DB10-5";
    private const string ATT_BEAM1 = "DB11-1";
    private const string ATT_BEAM2 = "DB11-2";
    private const string ATT_BEAM3 = "DB11-3";
    private const string ATT_BEAM4 = "DB11-4";
    private const string ATT_BEAM5 = "DB11-5";
    private const string ATT_VALIDATION = "DB100";
    private const string ATT_VALIDATION2 = "DB101";
    private const string SAVE_FILE_NAME = "save_data.dat";

    static StringBuilder m_sb = new StringBuilder();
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

    static void SetAtt(XmlNode nodeSaveData, string strAttName, string strVal)
    {
        if(nodeSaveData.Attributes[strAttName] == null)
        {
            XmlAttribute att = nodeSaveData.OwnerDocument.CreateAttribute(strAttName);
            nodeSaveData.Attributes.Append(att);
        }
        nodeSaveData.Attributes[strAttName].Value = strVal;
    }

    static long GetAttLong(XmlNode nodeSaveData, string strAttName)
    {
        if(nodeSaveData.Attributes[strAttName] == null)
        {
            return 0;
        }
        long nVal;
        string strVal = nodeSaveData.Attributes[strAttName].Value;
        long.TryParse(strVal, out nVal);
        return nVal;
    }
    static int GetAttInt(XmlNode nodeSaveData, string strAttName)
    {
        if (nodeSaveData.Attributes[strAttName] == null)
        {
            return 0;
        }
        int nVal;
        string strVal = nodeSaveData.Attributes[strAttName].Value;
        int.TryParse(strVal, out nVal);
        return nVal;
    }
    static string GetAttStr(XmlNode nodeSaveData, string strAttName)
    {
        if (nodeSaveData.Attributes[strAttName] == null)
        {
            return string.Empty;
        }
        string strVal = nodeSaveData.Attributes[strAttName].Value;
        return strVal;
    }

    public static string GetPathForDocumentsFile(string fileName)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            m_sb.Remove(0, m_sb.Length);
            m_sb.Append(Application.persistentDataPath);
            m_sb.Append("/");
            m_sb.Append(fileName);
            return m_sb.ToString();
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            string path = Application.persistentDataPath;
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(path, fileName);
        }
        else
        {
            string path = Application.dataPath;
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(Path.Combine(path, "Documents"), fileName);
        }
    }

    static string MakeValidationStr()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("val=");
        sb.Append(UGlobal.gPlayData.nHighestDistance);
        sb.Append(UGlobal.gPlayData.nHighestScore);
        sb.Append(UGlobal.gPlayData.nMineral);
        sb.Append(UGlobal.gPlayData.nGem);
        sb.Append(UGlobal.gPlayData.nFuel);
        sb.Append(UGlobal.gPlayData.nEngineLV);
        sb.Append(UGlobal.gPlayData.nRate);
        sb.Append(UGlobal.gPlayData.GetTurretLV(0));
        sb.Append(UGlobal.gPlayData.GetTurretLV(1));
        sb.Append(UGlobal.gPlayData.GetTurretLV(2));
        sb.Append(UGlobal.gPlayData.GetTurretLV(3));
        sb.Append(UGlobal.gPlayData.GetTurretLV(4));
        sb.Append(UGlobal.gPlayData.GetTractorBeamLV(0));
        sb.Append(UGlobal.gPlayData.GetTractorBeamLV(1));
        sb.Append(UGlobal.gPlayData.GetTractorBeamLV(2));
        sb.Append(UGlobal.gPlayData.GetTractorBeamLV(3));
        sb.Append(UGlobal.gPlayData.GetTractorBeamLV(4));
        return sb.ToString();
    }
    
    static string MakeValidationStr2()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }
    static string GetDataPath()
    {
        string path = string.Format("{0}/../../Documents", Application.dataPath);
        if (Directory.Exists(path))
            return path;
        path = string.Format("{0}/..", Application.dataPath);
        return path;
    }
}
