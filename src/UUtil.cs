using UnityEngine;

public class UUtil
{
	public static float deltaTime { get { return Time.deltaTime; } }

	public static void  SetTimeScale(float fScale)
	{
		Time.timeScale = fScale;
	}

	public static void  SetActive(GameObject go, bool bActive)
	{
		if(go == null)
			return;

		go.SetActive(bActive);
	}

	public static bool  GetActive(GameObject go)
	{
		if(go == null)
			return false;

		return go.activeSelf;
	}

	/// <summary>
	/// 0 to nMax, both ends included.
	/// </summary>
	public static int  Random(int nMax)
	{
		return Random(0, nMax);
	}

	/// <summary>
	/// nMin to nMax, both ends included.
	/// </summary>
	public static int  Random(int nMin, int nMax)
	{
		return UnityEngine.Random.Range(nMin, nMax + 1);
	}

	public static float  Random(float fMin, float fMax)
	{
		return UnityEngine.Random.Range(fMin, fMax);
	}

	public static void  ShowTweenScale(GameObject go, float fTime, Vector3 vFrom)
	{
		go.transform.localScale = vFrom;
		TweenScale.Begin(go, fTime, Vector3.one);
	}

	/// <summary>
	/// Fits the 2D camera and the UI Root to the screen so the whole 960x640 layout shows.
	/// </summary>
	public static void  UpdateCamResolution()
	{
		float fScale = Mathf.Max(960f / Screen.width, 640f / Screen.height);

		Camera cam = UAssetFinder.GetCameraCOM();
		cam.orthographicSize = Screen.height * fScale / 2f;

		UIRoot uiRoot = UAssetFinder.GetUIRoot();
		uiRoot.manualHeight = (int)(Screen.height * fScale);
	}
}
