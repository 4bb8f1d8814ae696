/*
 * Logs a few Vector3.Angle results and some storage paths to the Unity console, and changes no
 * state.
 */
using UnityEngine;
using System.IO;

///<summary>
/// SimpleTest
///</summary>
public class TestSimple
{
    #region [ Static Methods ]
    public static void Run()
    {
        Vector3 lookDir = new Vector3(1, 0, 0);
        Vector3 targetDir = new Vector3(100, 75);
        // Angle returns unsigned degrees from 0 to 180. Against the x axis, (100, 75, 0) gives
        // about 36.87. Each negative-y vector below prints the same angle as its positive-y twin.
        float angle = Vector3.Angle(lookDir, targetDir);
        MonoBehaviour.print("앵글 : " + angle);

        angle = Vector3.Angle(lookDir, new Vector3(0,100,0));
        MonoBehaviour.print("앵글2 : " + angle);

        angle = Vector3.Angle(lookDir, new Vector3(100, 100, 0));
        MonoBehaviour.print("앵글3 : " + angle);

        angle = Vector3.Angle(lookDir, new Vector3(100, -100, 0));
        MonoBehaviour.print("앵글3 : " + angle);

        angle = Vector3.Angle(lookDir, new Vector3(0, -100, 0));
        MonoBehaviour.print("앵글 : " + angle);

        // Cuts off the last five characters, and the next line then cuts at the last '/'. For
        // example, "/a/b/Data" becomes "/a/b" and then "/a".
        string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
        path = path.Substring(0, path.LastIndexOf('/'));
        MonoBehaviour.print(Path.Combine(Path.Combine(path, "Documents"), "TestFileName"));
        MonoBehaviour.print(Application.persistentDataPath);
        MonoBehaviour.print(USaveLoadMgr.GetPathForDocumentsFile("save_data.dat"));
    }
    #endregion
}
