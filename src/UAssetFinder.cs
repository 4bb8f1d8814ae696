/*
 * Gives the rest of the game one place to reach assets and scene objects by fixed name. Prefabs,
 * materials, textures and audio clips are loaded from Resources folder paths. Live objects are
 * found with GameObject.Find and then narrowed with Transform.FindChild and GetComponent. Nothing
 * is cached, so every call repeats the search or load, and a caller that needs an object often
 * should keep the result. The nested GUI, GUIShop and Sound classes only group more lookups of the
 * same kinds. Each getter needs an object or asset of exactly that name, so renaming one in the
 * editor breaks it without any compile error.
 */
using System;
using UnityEngine;

public class UAssetFinder
{
	public static GameObject GetSimplePlane()
	{
		// Resources.Load returns null for a missing path, and `as GameObject` also turns an asset
		// of another type into null, so callers must check the result before instantiating it.
		return Resources.Load( "SimplePlane/PFSimplePlane") as GameObject;
	}
	public static GameObject GetPlayerShip()
	{
		// GameObject.Find searches only active objects in loaded scenes and returns null
		// otherwise; the plain getters here pass that null straight on to the caller.
		return GameObject.Find("PlayerShip");
	}
	public static GameObject GetPlayerShipControlUp()
	{
		return GameObject.Find("ControlUp");
	}
	public static GameObject GetPlayerShipControlDown()
	{
		return GameObject.Find("ControlDown");
	}
	public static GameObject LoadAsteroid()
	{
		return Resources.Load( "Asteroid/PFAsteroid") as GameObject;
	}
	public static GameObject LoadPFMissile()
	{
		return Resources.Load( "Projectile/PFMissile") as GameObject;
	}
	public static GameObject LoadPFTractorBeam()
	{
		return Resources.Load( "Beam/PFTractorBeam") as GameObject;
	}
	public static GameObject LoadPFMoney()
	{
		return Resources.Load( "Money/PFMoney") as GameObject;
	}
	public static GameObject LoadGUITarget()
	{
		return Resources.Load( "GUI/PFTarget") as GameObject;
	}
	public static GameObject LoadEffExplosion()
	{
		return Resources.Load( "Effect/PFEffExplosion") as GameObject;
	}
	public static GameObject LoadEffShipExplosion()
	{
		return Resources.Load( "Effect/PFEffShipExplosion") as GameObject;
	}
	public static GameObject GetParentEnemy()
	{
		return GameObject.Find("ParentEnemy");
	}
	public static GameObject GetParentMoney()
	{
		return GameObject.Find("ParentMoney");
	}
	public static GameObject GetParentProjectile()
	{
		return GameObject.Find("ParentProjectile");
	}
	public static GameObject GetParentBeam()
	{
		return GameObject.Find("ParentBeam");
	}
	public static GameObject GetParentEffect()
	{
		return GameObject.Find("ParentEffect");
	}
	public static GameObject GetParentTargetGUI()
	{
		return GameObject.Find("ParentTargetGUI");
	}
	public static GameObject GetParentSpawner()
	{
		return GameObject.Find("ParentSpawner");
	}
	public static GameObject GetParentUniverse()
	{
		return GameObject.Find("ParentUniverse");
	}
	public static Vector3 GetSpawnerPos(GameObject parent, int nIndex)
	{
		// D2 pads the index to two digits, so index 3 gives "Spawner03" and 12 gives "Spawner12";
		// an index of 100 or more yields three digits.
		string strName = "Spawner" + nIndex.ToString("D2");
		// FindChild looks among the parent's direct children, not the whole scene, and a missing
		// spawner makes this line throw NullReferenceException rather than return a default. The
		// result is the world-space position, not localPosition.
		return parent.transform.FindChild(strName).position;
	}
	public static Material LoadMatAsteroid(int nIndex)
	{
		// Uses the same two-digit naming as the spawners, so index 7 loads "Asteroid/Asteroid07";
		// the result is null if that material is absent.
		return Resources.Load("Asteroid/Asteroid" + nIndex.ToString("D2")) as Material;
	}
	public static tk2dSprite GetTK2DSprite(GameObject parent)
	{
		return parent.GetComponent<tk2dSprite>();
	}

	public static GameObject GetPFPlanet_Earth()
	{
		return Resources.Load("Universe/Planets/PFEarth") as GameObject;
	}
	public static GameObject GetPFPlanet_Moon()
	{
		return Resources.Load("Universe/Planets/PFMoon") as GameObject;
	}
	public static GameObject GetPFPlanet_Mars()
	{
		return Resources.Load("Universe/Planets/PFMars") as GameObject;
	}
	public static GameObject GetPFPlanet_Jupiter()
	{
		return Resources.Load("Universe/Planets/PFJupiter") as GameObject;
	}
	public static GameObject GetPFPlanet_Saturn()
	{
		return Resources.Load("Universe/Planets/PFSaturn") as GameObject;
	}
	public static GameObject GetPFPlanet_Uranus()
	{
		return Resources.Load("Universe/Planets/PFUranus") as GameObject;
	}
	public static GameObject GetPFPlanet_Neptune()
	{
		return Resources.Load("Universe/Planets/PFNeptune") as GameObject;
	}
	public static Texture GetTexStarDust()
	{
		// Unlike the `as` loaders, this direct cast throws InvalidCastException if the asset at
		// that path is not a Texture; a missing asset still yields null.
		return (Texture)Resources.Load("Universe/StarDust");
	}
	public static GameObject LoadTutorialTarget()
	{
		return (GameObject)Resources.Load("GUI/PFTutorialTarget");
	}
	public static GameObject GetTutorialMove()
	{
		return GameObject.Find("TutorialMove");
	}
	public static UShopLaunchDirectionCOM GetShopLaunchDirection()
	{
		// If no active LaunchDirection object exists, ob is null and the next line throws instead
		// of the method returning null.
		GameObject ob = GameObject.Find("LaunchDirection");
		UShopLaunchDirectionCOM com = ob.GetComponent<UShopLaunchDirectionCOM>();
		return com;
	}
	public static GameObject GetShopPlayerShipEngine()
	{
		return GameObject.Find("PlayerShipEngine");
	}
	public static GameObject GetPlayerDrone()
	{
		return GameObject.Find("PlayerDrone");
	}
	public static Transform GetGlobalObjectTransform()
	{
		GameObject ob = GameObject.Find("GlobalObject");
		Transform tr = ob.transform;
		return tr;
	}
	public static GameObject Get2DMainCamera()
	{
		return GameObject.Find("2DMainCamera");
	}
	public static GameObject GetNGUICamera()
	{
		return GameObject.Find("NGUICamera");
	}
	public static tk2dCamera Get2DTKCameraCOM()
	{
		// Shares its lookup with GetCameraCOM through Get2DMainCamera, so the tk2dCamera and the
		// Camera come from the same object.
		GameObject ob = Get2DMainCamera();
		return ob.GetComponent<tk2dCamera>();
	}
	public static Camera GetCameraCOM()
	{
		GameObject ob = Get2DMainCamera();
		return ob.GetComponent<Camera>();
	}
	public static Camera GetNGUICameraCOM()
	{
		GameObject ob = GetNGUICamera();
		return ob.GetComponent<Camera>();
	}
	public static UIRoot GetUIRoot()
	{
		GameObject ob = GameObject.Find("UI Root");
		return ob.GetComponent<UIRoot>();
	}

	public static GameObject LoadPFShipCabin()
	{
		return Resources.Load("Cabins/PFShipCabin") as GameObject;
	}

	/// <summary>
	/// Lookups for the in-game HUD, the info panels, the pause and result panels, the message
	/// boxes, the navigator and the charge screens. Methods that take a parent search only below
	/// the object they are given.
	/// </summary>
	public class GUI
	{
		public static GameObject GetPanelPlay()
		{
			return GameObject.Find("Panel_Game");
		}
		public static UILabel GetLabelSpeed()
		{
			// Each label getter finds the object by name and then reads its UILabel. A missing
			// object throws, while a missing component returns null.
			GameObject ob = GameObject.Find("GUILabelSpeed");
			return ob.GetComponent<UILabel>();
		}
		public static UILabel GetLabelMeter()
		{
			GameObject ob = GameObject.Find("GUILabelMeter");
			return ob.GetComponent<UILabel>();
		}
		public static UILabel GetLabelAU()
		{
			GameObject ob = GameObject.Find("GUILabelAU");
			return ob.GetComponent<UILabel>();
		}
		public static UILabel GetLabelScore()
		{
			GameObject ob = GameObject.Find("GUILabelScore");
			return ob.GetComponent<UILabel>();
		}
		public static UILabel GetLabelMoney()
		{
			GameObject ob = GameObject.Find("GUILabelMoney");
			return ob.GetComponent<UILabel>();
		}

		public static GameObject GetFuel()
		{
			return GameObject.Find("GUIFuel");
		}
		public static GameObject GetFuelAlert()
		{
			return GameObject.Find("GUIFuelAlert");
		}

		// 터렛 정보
		public static GameObject GetTurretInfoBase()
		{
			return GameObject.Find("GUITurretInfoBase");
		}
		public static GameObject GetTurretInfo(GameObject parent, int index)
		{
			// With D2 padding, index 0 gives "PFGUITurret00". The child must sit directly under
			// parent, or FindChild returns null and .gameObject throws.
			string name = "PFGUITurret" + index.ToString("D2");
			return parent.transform.FindChild(name).gameObject;
		}
		public static GameObject GetTurretTrackerBeamInfo(GameObject parent, int index)
		{
			string name = "PFGUITurretBeam" + index.ToString("D2");
			return parent.transform.FindChild(name).gameObject;
		}
		public static UISprite GetTurretIcon(GameObject parent)
		{
			return parent.transform.FindChild("TurretIcon").GetComponent<UISprite>();
		}
		public static UILabel GetTurretLVLabel(GameObject parent)
		{
			return parent.transform.FindChild("LabelLV").GetComponent<UILabel>();
		}
		public static GameObject GetTurretTarget(GameObject parent)
		{
			// This is the only method here that checks the FindChild result. A turret entry
			// without a Target child therefore gives null instead of an exception, and callers
			// must handle that null.
			Transform tr = parent.transform.FindChild("Target");
			if (tr == null)
			{
				return null;
			}
			return tr.gameObject;
		}

		// 엔진 정보
		public static GameObject GetEngineInfo()
		{
			return GameObject.Find("GUIEngine");
		}
		public static UILabel GetLabelEngineLV(GameObject parent)
		{
			// Uses the same child name as GetTurretLVLabel, so which label comes back depends only
			// on the parent passed in.
			return parent.transform.FindChild("LabelLV").GetComponent<UILabel>();
		}
		public static UILabel GetLabelEnginePrice(GameObject parent)
		{
			// GetLabelFuelPrice, GetTurretLabelPrice and GetPackagePriceLabel also search for
			// LabelPrice, so the parent alone decides which price label is returned.
			return parent.transform.FindChild("LabelPrice").GetComponent<UILabel>();
		}

		// 연료 정보
		public static GameObject GetFuelInfo()
		{
			return GameObject.Find("GUIFuelMax");
		}
		public static UILabel GetLabelFuelAmount(GameObject parent)
		{
			return parent.transform.FindChild("LabelFuel").GetComponent<UILabel>();
		}
		public static UILabel GetLabelFuelPrice(GameObject parent)
		{
			return parent.transform.FindChild("LabelPrice").GetComponent<UILabel>();
		}

		// 일시정지 메뉴
		public static GameObject GetPanelPauseMenu()
		{
			return GameObject.Find("Panel_Pause");
		}

		// 결과
		public static GameObject GetPanelResult()
		{
			return GameObject.Find("Panel_Result");
		}
		public static UILabel GetLabelResultDistance()
		{
			GameObject result = GameObject.Find("GUIResultDistance");
			// Works in two steps: the result section is found by its global name, then its label
			// is taken from that section's direct children. Either one being absent throws.
			GameObject dist = result.transform.FindChild("GUILabelDistance").gameObject;
			return dist.GetComponent<UILabel>();
		}
		public static UILabel GetLabelResultScore()
		{
			GameObject result= GameObject.Find("GUIResultScore");
			GameObject score = result.transform.FindChild("GUILabelScore").gameObject;
			return score.GetComponent<UILabel>();
		}

		public static UILabel GetLabelResultMineral()
		{
			GameObject result = GameObject.Find("GUIResultMineral");
			GameObject money = result.transform.FindChild("GUILabelMineral").gameObject;
			return money.GetComponent<UILabel>();
		}

		// 새 기록
		public static GameObject GetNewRecord()
		{
			return GameObject.Find("GUINewRecord");
		}

		// 공지사항
		public static GameObject GetGUINotiRibbon()
		{
			return GameObject.Find("GUINotiRibbon");
		}

		// 메시지 박스
		public static GameObject GetMsgBoxOK()
		{
			return GameObject.Find("GUIMsgBoxOK");
		}
		public static UILabel GetMsgBoxOKLabel(GameObject parent)
		{
			return parent.transform.FindChild("MsgLabel").GetComponent<UILabel>();
		}

		public static GameObject GetMsgBoxYN()
		{
			return GameObject.Find("GUIMsgBoxYN");
		}
		public static UILabel GetMsgBoxYNLabel(GameObject parent)
		{
			return parent.transform.FindChild("MsgLabel").GetComponent<UILabel>();
		}

		// 항해 지도
		public static GameObject GetNavigator()
		{
			return GameObject.Find("GUINavigator");
		}
		public static Vector2 GetNaviMarkerEarth(int index)
		{
			// Walks from GUINavigator to Markers to "Marker" plus the unpadded index, so 3 gives
			// "Marker3" and 12 gives "Marker12", unlike the D2 names elsewhere. Each step throws
			// if its object is missing.
			GameObject mark = GameObject.Find("GUINavigator").transform.FindChild("Markers").FindChild("Marker" + index.ToString()).gameObject;
			// Drops z and returns localPosition, which is the marker's position relative to
			// Markers, not its world position.
			return new Vector2(mark.transform.localPosition.x, mark.transform.localPosition.y);
		}
		public static GameObject GetProgressShip(Transform parent)
		{
			// Takes a Transform rather than a GameObject and descends two levels, first to
			// Progress and then to ProgressShip.
			return parent.FindChild("Progress").FindChild("ProgressShip").gameObject;
		}

		// 비행 기록
		public static GameObject GetVoyageLog()
		{
			return GameObject.Find("GUIVoyageLog");
		}

		// 충전소
		public static GameObject GetChargeMoney()
		{
			return GameObject.Find("GUIChargeMoney");
		}
		public static GameObject GetChargeGem(GameObject parent, int index)
		{
			// Uses the unpadded index, as the navigator markers do, so index 2 looks for
			// "GUIChargeGem2".
			return parent.transform.FindChild("GUIChargeGem" + index.ToString()).gameObject;
		}
		public static GameObject GetChargeMineral(GameObject parent, int index)
		{
			return parent.transform.FindChild("GUIChargeMineral" + index.ToString()).gameObject;
		}
		public static UILabel GetPackageAmountLabel(GameObject parent)
		{
			return parent.transform.FindChild("LabelAmount").GetComponent<UILabel>();
		}
		public static UILabel GetPackagePriceLabel(GameObject parent)
		{
			return parent.transform.FindChild("LabelPrice").GetComponent<UILabel>();
		}
	}

	/// <summary>
	/// Lookups for the shop screen's labels and panels, with the same find-then-GetComponent
	/// failure behaviour as GUI.
	/// </summary>
	public class GUIShop
	{
		public static UILabel GetLabelMineral()
		{
			GameObject ob = GameObject.Find("GUILabelMineral");
			return ob.GetComponent<UILabel>();
		}
		public static UILabel GetLabelGem()
		{
			GameObject ob = GameObject.Find("GUILabelGem");
			return ob.GetComponent<UILabel>();
		}
		public static UILabel GetLabelHighestScore()
		{
			GameObject ob = GameObject.Find("GUILabelHighestScore");
			return ob.GetComponent<UILabel>();
		}
		public static UILabel GetLabelSailingDistance()
		{
			GameObject ob = GameObject.Find("GUILabelSailingDistance");
			return ob.GetComponent<UILabel>();
		}

		// 터렛 정보
		public static UILabel GetTurretLabelPrice(GameObject parent)
		{
			return parent.transform.FindChild("LabelPrice").GetComponent<UILabel>();
		}

		// 처리 중...
		public static GameObject GetProcessing()
		{
			return GameObject.Find("GUIProcessing");
		}

		// 드론
		public static GameObject GetDroneInfo()
		{
			return GameObject.Find("GUIDrone");
		}
	}

	/// <summary>
	/// Every loader here uses a direct cast, so a non-AudioClip asset at a path throws
	/// InvalidCastException while a missing one returns null.
	/// </summary>
	public class Sound
	{
		public static AudioClip LoadSoundUpgrade()
		{
			return (AudioClip)Resources.Load("Sound/Upgrade");
		}
		public static AudioClip LoadSoundFuelIsFull()
		{
			return (AudioClip)Resources.Load("Sound/FuelIsFull");
		}
		public static AudioClip LoadSoundSupply()
		{
			return (AudioClip)Resources.Load("Sound/Supply");
		}
		public static AudioClip LoadSoundNotEnoughMinerals()
		{
			return (AudioClip)Resources.Load("Sound/NotEnoughMinerals");
		}
		public static AudioClip LoadSoundNotEnoughGems()
		{
			return (AudioClip)Resources.Load("Sound/NotEnoughGems");
		}
		/// <summary>
		/// Loads an audio clip even though it shares its name with GUI.GetNewRecord, which finds a
		/// scene object instead.
		/// </summary>
		public static AudioClip GetNewRecord()
		{
			return (AudioClip)Resources.Load("Sound/NewRecord");
		}
		public static AudioClip LoadSE_Inferno_AMBIENT()
		{
			return (AudioClip)Resources.Load("Sound/SE_Inferno_AMBIENT");
		}
		public static AudioClip LoadSE_HitExplosionEnemy()
		{
			return (AudioClip)Resources.Load("Sound/SE_HitExplosionEnemy");
		}
		public static AudioClip LoadSE_HitExplosionPlayer()
		{
			return (AudioClip)Resources.Load("Sound/SE_HitExplosionPlayer");
		}
		public static AudioClip LoadSE_LockOn()
		{
			return (AudioClip)Resources.Load("Sound/SE_LockOn");
		}
		public static AudioClip LoadSE_TakeMineral()
		{
			return (AudioClip)Resources.Load("Sound/SE_TakeMineral");
		}
		public static AudioClip LoadVocThisEarth()
		{
			// The voice clip names carry a digit from 0 to 6 before the planet name, following the
			// same order as the GetPFPlanet_ loaders above.
			return (AudioClip)Resources.Load("Sound/This0Earth");
		}
		public static AudioClip LoadVocThisMoon()
		{
			return (AudioClip)Resources.Load("Sound/This1Moon");
		}
		public static AudioClip LoadVocThisMars()
		{
			return (AudioClip)Resources.Load("Sound/This2Mars");
		}
		public static AudioClip LoadVocThisJupiter()
		{
			return (AudioClip)Resources.Load("Sound/This3Jupiter");
		}
		public static AudioClip LoadVocThisSaturn()
		{
			return (AudioClip)Resources.Load("Sound/This4Saturn");
		}
		public static AudioClip LoadVocThisUranus()
		{
			return (AudioClip)Resources.Load("Sound/This5Uranus");
		}
		public static AudioClip LoadVocThisNeptune()
		{
			return (AudioClip)Resources.Load("Sound/This6Neptune");
		}
	}

}
