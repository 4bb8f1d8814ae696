/*
 * Save builds ROOT/SAVE_DATA with one attribute per value under short coded names, followed by the
 * two check attributes. Load stores every value into UGlobal.gPlayData before checking, so a file
 * that fails the check has already overwritten the values in memory. A missing or unparsable value
 * reads as 0, and the file's location depends on the platform, through GetPathForDocumentsFile.
 */
using UnityEngine;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Xml;

/// <summary>
/// Saves the player's progress (UGlobal.gPlayData) to an XML file and loads it back, checking it
/// with a hash of the values and the device's identifier.
/// </summary>
public class USaveLoadMgr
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
    /// <summary>
    /// Holds the MD5 of MakeValidationStr as lowercase hex.
    /// </summary>
    private const string ATT_VALIDATION = "DB100";
    /// <summary>
    /// Holds the device identifier that was current at save time.
    /// </summary>
    private const string ATT_VALIDATION2 = "DB101";
    private const string SAVE_FILE_NAME = "save_data.dat";

    /// <summary>
    /// Reused by GetPathForDocumentsFile on iPhone; it is emptied before each use.
    /// </summary>
    static StringBuilder m_sb = new StringBuilder();

    /// <summary>
    /// Writes every value of UGlobal.gPlayData, then the hash of the values and the device's
    /// identifier for Load to check. Makes the file's folder when it is missing.
    /// </summary>
    public static void Save()
    {
        string strPath = GetPathForDocumentsFile(SAVE_FILE_NAME);
        string strDir = Path.GetDirectoryName(strPath);
        if (!Directory.Exists(strDir))
        {
            Directory.CreateDirectory(strDir);
        }

        XmlDocument doc = new XmlDocument();
        XmlNode nodeRoot = doc.CreateElement(ELE_ROOT);
        doc.AppendChild(nodeRoot);
        XmlNode nodeSaveData = doc.CreateElement(ELE_SAVE_DATA);
        nodeRoot.AppendChild(nodeSaveData);

        UPlayData data = UGlobal.gPlayData;
        SetAtt(nodeSaveData, ATT_VERSION, UGlobal.nVersion.ToString());
        SetAtt(nodeSaveData, ATT_HIGHEST_DISTANCE, data.nHighestDistance.ToString());
        SetAtt(nodeSaveData, ATT_HIGHEST_SCORE, data.nHighestScore.ToString());
        SetAtt(nodeSaveData, ATT_MINERAL, data.nMineral.ToString());
        SetAtt(nodeSaveData, ATT_GEM, data.nGem.ToString());
        SetAtt(nodeSaveData, ATT_FUEL, data.nFuel.ToString());
        SetAtt(nodeSaveData, ATT_ENGINE, data.nEngineLV.ToString());
        SetAtt(nodeSaveData, ATT_RATE, data.nRate.ToString());
        SetAtt(nodeSaveData, ATT_TURRET1, data.GetTurretLV(0).ToString());
        SetAtt(nodeSaveData, ATT_TURRET2, data.GetTurretLV(1).ToString());
        SetAtt(nodeSaveData, ATT_TURRET3, data.GetTurretLV(2).ToString());
        SetAtt(nodeSaveData, ATT_TURRET4, data.GetTurretLV(3).ToString());
        SetAtt(nodeSaveData, ATT_TURRET5, data.GetTurretLV(4).ToString());
        SetAtt(nodeSaveData, ATT_BEAM1, data.GetTractorBeamLV(0).ToString());
        SetAtt(nodeSaveData, ATT_BEAM2, data.GetTractorBeamLV(1).ToString());
        SetAtt(nodeSaveData, ATT_BEAM3, data.GetTractorBeamLV(2).ToString());
        SetAtt(nodeSaveData, ATT_BEAM4, data.GetTractorBeamLV(3).ToString());
        SetAtt(nodeSaveData, ATT_BEAM5, data.GetTractorBeamLV(4).ToString());
        // The hash is computed from gPlayData itself, the same values written above, so Load can
        // recompute it from the values it reads back.
        SetAtt(nodeSaveData, ATT_VALIDATION, MakeHash(MakeValidationStr()));
        // Stored as plain text; Load compares it with the running device's identifier.
        SetAtt(nodeSaveData, ATT_VALIDATION2, MakeValidationStr2());

        // Overwrites any existing save file at the path.
        doc.Save(strPath);
    }

    /// <summary>
    /// Without a file a new player keeps UPlayData's starting values and the result is true.
    /// With one, every value is read back into UGlobal.gPlayData; the result is false when the
    /// file is not XML or holds no ROOT/SAVE_DATA, when the hash does not match the values read,
    /// or when the file was saved on another device.
    /// </summary>
    public static bool Load()
    {
        string strPath = GetPathForDocumentsFile(SAVE_FILE_NAME);
        // A missing file returns true and leaves gPlayData untouched.
        if (!File.Exists(strPath))
        {
            return true;
        }

        XmlDocument doc = new XmlDocument();
        // Only a malformed document becomes false; other exceptions from reading the file reach
        // the caller.
        try
        {
            doc.Load(strPath);
        }
        catch (XmlException)
        {
            return false;
        }
        // The path is evaluated from the document node, so the root element must be named ROOT.
        XmlNode nodeSaveData = doc.SelectSingleNode(ELE_ROOT + "/" + ELE_SAVE_DATA);
        if (nodeSaveData == null)
        {
            return false;
        }

        UPlayData data = UGlobal.gPlayData;
        // The distance is read as a long and every other value as an int.
        data.SetHighestSailDistance(GetAttLong(nodeSaveData, ATT_HIGHEST_DISTANCE));
        data.SetHighestScore(GetAttInt(nodeSaveData, ATT_HIGHEST_SCORE));
        data.SetMineral(GetAttInt(nodeSaveData, ATT_MINERAL));
        data.SetGem(GetAttInt(nodeSaveData, ATT_GEM));
        data.SetFuel(GetAttInt(nodeSaveData, ATT_FUEL));
        data.SetEngineLV(GetAttInt(nodeSaveData, ATT_ENGINE));
        data.SetRate(GetAttInt(nodeSaveData, ATT_RATE));
        data.SetTurretLV(0, GetAttInt(nodeSaveData, ATT_TURRET1));
        data.SetTurretLV(1, GetAttInt(nodeSaveData, ATT_TURRET2));
        data.SetTurretLV(2, GetAttInt(nodeSaveData, ATT_TURRET3));
        data.SetTurretLV(3, GetAttInt(nodeSaveData, ATT_TURRET4));
        data.SetTurretLV(4, GetAttInt(nodeSaveData, ATT_TURRET5));
        data.SetTractorBeamLV(0, GetAttInt(nodeSaveData, ATT_BEAM1));
        data.SetTractorBeamLV(1, GetAttInt(nodeSaveData, ATT_BEAM2));
        data.SetTractorBeamLV(2, GetAttInt(nodeSaveData, ATT_BEAM3));
        data.SetTractorBeamLV(3, GetAttInt(nodeSaveData, ATT_BEAM4));
        data.SetTractorBeamLV(4, GetAttInt(nodeSaveData, ATT_BEAM5));

        // The hash is rebuilt from gPlayData after the setters have run, so any edited value makes
        // it differ. So does any value that failed to parse and became 0.
        if (GetAttStr(nodeSaveData, ATT_VALIDATION) != MakeHash(MakeValidationStr()))
        {
            return false;
        }
        // A file copied from another device fails here even when its hash matches.
        if (GetAttStr(nodeSaveData, ATT_VALIDATION2) != MakeValidationStr2())
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Clears the currencies and records (UPlayData.ClearData) and saves at once.
    /// </summary>
    public static void ClearData()
    {
        // Saving right away makes the file and its hash match the cleared values.
        UGlobal.gPlayData.ClearData();
        Save();
    }

    /// <summary>
    /// MD5 of the UTF-8 bytes, written as two lowercase hex digits per byte ("x2" turns byte 10
    /// into "0a"), 32 characters in all.
    /// </summary>
    static string MakeHash(string str)
    {
        MD5 md5 = MD5.Create();
        byte[] arrHash = md5.ComputeHash(Encoding.UTF8.GetBytes(str));
        StringBuilder sb = new StringBuilder();
        foreach (byte b in arrHash)
        {
            sb.Append(b.ToString("x2"));
        }
        return sb.ToString();
    }

    /// <summary>
    /// Creates the attribute when it is missing, then sets its value. On the fresh document Save
    /// builds, every attribute is created here.
    /// </summary>
    static void SetAtt(XmlNode nodeSaveData, string strAttName, string strVal)
    {
        if(nodeSaveData.Attributes[strAttName] == null)
        {
            XmlAttribute att = nodeSaveData.OwnerDocument.CreateAttribute(strAttName);
            nodeSaveData.Attributes.Append(att);
        }
        nodeSaveData.Attributes[strAttName].Value = strVal;
    }

    /// <summary>
    /// A missing attribute gives 0. TryParse also leaves 0 in nVal when the text isn't a number, so
    /// "abc" reads as 0 too.
    /// </summary>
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
    /// <summary>
    /// A missing attribute gives string.Empty rather than null, so the comparisons in Load need no
    /// null check.
    /// </summary>
    static string GetAttStr(XmlNode nodeSaveData, string strAttName)
    {
        if (nodeSaveData.Attributes[strAttName] == null)
        {
            return string.Empty;
        }
        string strVal = nodeSaveData.Attributes[strAttName].Value;
        return strVal;
    }

    /// <summary>
    /// iPhone uses persistentDataPath/fileName. Android uses the parent folder of
    /// persistentDataPath: "/x/y/files" gives "/x/y/save_data.dat". Other platforms use a Documents
    /// folder beside the folder of dataPath: "/p/Assets" gives "/p/Documents/save_data.dat".
    /// </summary>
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
            // If the path has no '/', LastIndexOf returns -1 and Substring throws
            // ArgumentOutOfRangeException.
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

    /// <summary>
    /// The values are appended after "val=" in save order with no separators. For example, distance
    /// 1200, score 350 and mineral 40 start the string as "val=120035040".
    /// </summary>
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
    
    /// <summary>
    /// Unity's SystemInfo identifier for the running device.
    /// </summary>
    static string MakeValidationStr2()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }
    /// <summary>
    /// Returns dataPath/../../Documents when that folder exists, otherwise dataPath/.. without
    /// checking it.
    /// </summary>
    static string GetDataPath()
    {
        string path = string.Format("{0}/../../Documents", Application.dataPath);
        if (Directory.Exists(path))
            return path;
        path = string.Format("{0}/..", Application.dataPath);
        return path;
    }
}
