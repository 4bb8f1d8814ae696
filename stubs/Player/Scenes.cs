/*
 * Stand-in for the engine's scene files and for the prefabs, materials, textures and clips under
 * Resources. Those files are not written: each scene builder here creates the plain set of named
 * objects the scripts look up, laid out on the 960x640 screen, with the scene's script on one object
 * created last, and Load builds a new stand-in asset for each Resources path. Art is blank
 * placeholders: sprites only carry a name. NGUI widgets sit under "UI Root" at pixels from the
 * screen's centre; world objects use screen pixels directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
	static readonly string[] PLANETS = { "Earth", "Moon", "Mars", "Jupiter", "Saturn", "Uranus", "Neptune" };

	/// <summary>
	/// Buttons of the scene being built; Script wires them to the scene's script object.
	/// </summary>
	static List<UIButtonMessage> s_listButton = new List<UIButtonMessage>();

	public static void Register()
	{
		Host.Scenes["SceneTitle"]		= BuildTitle;
		Host.Scenes["SceneCredit"]		= BuildCredit;
		Host.Scenes["SceneShop"]		= BuildShop;
		Host.Scenes["ScenePlay"]		= BuildPlay;
		Host.Scenes["SceneSaveData"]	= BuildSaveData;
		Host.ResourceLoader = Load;
	}

	////////////////////////////////////////////////////////////////
	///  Scenes
	////////////////////////////////////////////////////////////////
	static void BuildTitle()
	{
		GameObject goRoot = Common();
		Obj("SoundMultipleScene", null, 0, 0).AddComponent<USoundMultipleScene>();
		Label("GUILabelTitle", goRoot, 0, 150, "Title");
		Button("BtnStart", goRoot, 0, -40, 240, 70, "OnClickStart");
		Button("BtnCredit", goRoot, 0, -130, 240, 70, "OnClickCredit");
		Button("BtnClearData", goRoot, 380, -270, 160, 50, "OnClickClearData");
		Script<USceneTitle>("SceneTitle");
	}

	static void BuildCredit()
	{
		GameObject goRoot = Common();
		Label("GUILabelCredit", goRoot, 0, 60, "Credit");
		Button("BtnBack", goRoot, 0, -220, 200, 70, "OnClickBack");
		Script<USceneCredit>("SceneCredit");
	}

	static void BuildSaveData()
	{
		GameObject goRoot = Common();
		Button("BtnShop", goRoot, 0, 40, 240, 70, "ChangeScene_Shop");
		Button("BtnCredit", goRoot, 0, -60, 240, 70, "ChangeScene_Credit");
		Script<USceneSaveData>("SceneSaveData");
	}

	static void BuildShop()
	{
		GameObject goRoot = Common();

		// Top bar
		Button("BtnTitle", goRoot, -410, 280, 100, 50, "OnClickTitle");
		Label("GUILabelMineral", goRoot, -250, 280, "0");
		Label("GUILabelGem", goRoot, -80, 280, "0");
		Button("BtnCharge", goRoot, 60, 280, 120, 50, "OnClickCharge");
		Button("BtnVoyageLog", goRoot, 390, 280, 140, 50, "OnClickVoyageLog");

		// Turrets and tractor beams, engine, fuel and drone
		TurretRows(Obj("GUITurretInfoBase", goRoot, -200, 60), true);

		GameObject goEngine = Button("GUIEngine", goRoot, 330, 140, 160, 80, "OnClickEngine");
		Label("LabelLV", goEngine, -40, 20, "");
		Label("LabelPrice", goEngine, 0, -20, "");

		GameObject goFuel = Button("GUIFuelMax", goRoot, 300, 40, 160, 80, "OnClickFuel");
		Label("LabelFuel", goFuel, -40, 20, "");
		Label("LabelPrice", goFuel, 0, -20, "");
		Button("BtnFuel100", goRoot, 430, 40, 80, 80, "OnClickFuel100");

		GameObject goDrone = Button("GUIDrone", goRoot, 330, -60, 160, 80, "OnClickDrone");
		Label("LabelLV", goDrone, -40, 20, "");
		Label("LabelPrice", goDrone, 0, -20, "");

		Button("BtnLaunch", goRoot, 380, -260, 160, 70, "OnClickLaunch");

		// Boxes and panels over the shop, hidden by the scripts after they find them
		GameObject goMsgBoxOK = Obj("GUIMsgBoxOK", goRoot, 0, 0);
		Label("MsgLabel", goMsgBoxOK, 0, 30, "");
		Button("BtnMsgBoxOK", goMsgBoxOK, 0, -50, 120, 50, "OnClickMsgBoxOK");

		GameObject goMsgBoxYN = Obj("GUIMsgBoxYN", goRoot, 0, 0);
		Label("MsgLabel", goMsgBoxYN, 0, 30, "");
		Button("BtnMsgBoxYes", goMsgBoxYN, -80, -50, 120, 50, "OnClickMsgBoxYes");
		Button("BtnMsgBoxNo", goMsgBoxYN, 80, -50, 120, 50, "OnClickMsgBoxNo");

		GameObject goVoyageLog = Obj("GUIVoyageLog", goRoot, 0, 0);
		Navigator(goVoyageLog, 0, 60);
		Label("GUILabelHighestScore", goVoyageLog, 100, -40, "");
		Label("GUILabelSailingDistance", goVoyageLog, 100, -90, "");
		Button("BtnVoyageLogOK", goVoyageLog, 0, -170, 120, 50, "OnClickVoyageLogOK");

		GameObject goCharge = Obj("GUIChargeMoney", goRoot, 0, 0);
		for( int i = 0; i < 3; ++i )
		{
			GameObject goGem = Button("GUIChargeGem" + i, goCharge, -200 + i * 200, 80, 160, 100, "OnClickChargeGem");
			Label("LabelAmount", goGem, 0, 20, "");
			Label("LabelPrice", goGem, 0, -20, "");

			GameObject goMineral = Button("GUIChargeMineral" + i, goCharge, -200 + i * 200, -60, 160, 100, "OnClickChargeMineral");
			Label("LabelAmount", goMineral, 0, 20, "");
			Label("LabelPrice", goMineral, 0, -20, "");
		}
		Button("BtnChargeClose", goCharge, 0, -180, 120, 50, "OnClickChargeClose");

		Sprite("GUIProcessing", goRoot, 0, 0, "Processing");
		NotiRibbon(goRoot);

		// The ship that launches
		GameObject goShip = Tk2d("PlayerShip", null, 200, 150, "PlayerShip");
		Tk2d("PlayerShipEngine", goShip, -70, 0, "PlayerShipEngine");
		Obj("LaunchDirection", null, 0, 0).AddComponent<UShopLaunchDirectionCOM>();

		Script<USceneShop>("SceneShop");
	}

	static void BuildPlay()
	{
		GameObject goRoot = Common();
		Obj("GlobalObject", null, 0, 0);

		Obj("ParentEnemy", null, 0, 0);
		Obj("ParentMoney", null, 0, 0);
		Obj("ParentProjectile", null, 0, 0);
		Obj("ParentBeam", null, 0, 0);
		Obj("ParentEffect", null, 0, 0);
		Obj("ParentTargetGUI", null, 0, 0);
		Obj("ParentUniverse", null, 0, 0);

		// Asteroids enter at these points, off the right edge
		GameObject goSpawner = Obj("ParentSpawner", null, 0, 0);
		for( int i = 0; i < 5; ++i )
			Obj("Spawner" + i.ToString("D2"), goSpawner, UConst.POS_ENEMY_STARTING_X, 80 + i * 120);

		// The ship, and the control pads the ship manager keeps on it: each box reaches from the
		// ship's edge up or down across the whole screen
		GameObject goShip = Tk2d("PlayerShip", null, 150, 320, "PlayerShip");
		goShip.AddComponent<UPlayerShipCOM>();
		goShip.AddComponent<BoxCollider>().size = new Vector3(100, 50, 1);
		Tk2d("EngineEff", goShip, -70, 0, "EngineEff");

		BoxCollider boxUp = Obj("ControlUp", null, 150, 320).AddComponent<BoxCollider>();
		boxUp.center	= new Vector3(0, 330, 0);
		boxUp.size		= new Vector3(240, 640, 1);
		BoxCollider boxDown = Obj("ControlDown", null, 150, 320).AddComponent<BoxCollider>();
		boxDown.center	= new Vector3(0, -330, 0);
		boxDown.size	= new Vector3(240, 640, 1);

		Tk2d("PlayerDrone", null, 90, 300, "PlayerDrone");
		Tk2d("TutorialMove", null, 260, 320, "TutorialMove");

		// Play panel; its GUILabelScore comes before the result's, so GameObject.Find returns it
		GameObject goGame = Obj("Panel_Game", goRoot, 0, 0);
		Label("GUILabelSpeed", goGame, -380, 290, "");
		Label("GUILabelMeter", goGame, -180, 290, "");
		Label("GUILabelAU", goGame, 0, 290, "");
		Label("GUILabelScore", goGame, 180, 290, "");
		Label("GUILabelMoney", goGame, 320, 290, "");
		Button("BtnPause", goGame, 430, 285, 80, 60, "OnClickPause");
		GameObject goFuel = Sprite("GUIFuel", goGame, -400, -285, "Fuel");
		Label("LabelFuel", goFuel, 50, 0, "");
		Sprite("GUIFuelAlert", goGame, -400, -285, "FuelAlert");
		TurretRows(Obj("GUITurretInfoBase", goGame, 0, -285), false);

		GameObject goPause = Obj("Panel_Pause", goRoot, 0, 0);
		Button("BtnResume", goPause, 0, 80, 200, 60, "OnClickResume");
		Button("BtnReturn", goPause, 0, 0, 200, 60, "OnClickReturn");
		Button("BtnRetire", goPause, 0, -80, 200, 60, "OnClickRetire");

		GameObject goResult = Obj("Panel_Result", goRoot, 0, 0);
		Sprite("GUINewRecord", goResult, 0, 220, "NewRecord");
		Label("GUILabelDistance", Obj("GUIResultDistance", goResult, 0, 150), 150, 0, "");
		Label("GUILabelScore", Obj("GUIResultScore", goResult, 0, 100), 150, 0, "");
		Label("GUILabelMineral", Obj("GUIResultMineral", goResult, 0, 50), 150, 0, "");
		Navigator(goResult, 0, -100);

		NotiRibbon(goRoot);
		Obj("FingerGestures", null, 0, 0).AddComponent<UFGEventObject>();

		Script<UScenePlay>("ScenePlay");
	}

	////////////////////////////////////////////////////////////////
	///  Resources
	////////////////////////////////////////////////////////////////
	static UnityEngine.Object Load(string path)
	{
		string strFile = path.Substring(path.LastIndexOf('/') + 1);
		if( path.StartsWith("Sound/") )
			return new AudioClip { name = strFile };

		for( int i = 0; i <= 8; ++i )
		{
			if( path == "Asteroid/Asteroid" + i.ToString("D2") )
				return new Material { name = strFile };
		}
		foreach( string strPlanet in PLANETS )
		{
			if( path == "Universe/Planets/PF" + strPlanet )
				return Tk2d(strFile, null, 0, 0, strPlanet);
		}

		GameObject go;
		switch( path )
		{
		case "Asteroid/PFAsteroid":
			go = Obj(strFile, null, 0, 0);
			go.AddComponent<UEnemyCOM>();
			go.AddComponent<BoxCollider>().size = new Vector3(1, 1, 1);
			go.AddComponent<Renderer>();
			return go;
		case "Projectile/PFMissile":
			go = Tk2d(strFile, null, 0, 0, "Missile");
			go.AddComponent<UProjectileCOM>();
			go.AddComponent<BoxCollider>().size = new Vector3(40, 16, 1);
			return go;
		case "Money/PFMoney":
			go = Tk2d(strFile, null, 0, 0, "Money");
			go.AddComponent<UMoneyCOM>();
			go.AddComponent<BoxCollider>().size = new Vector3(48, 48, 1);
			return go;
		case "Beam/PFTractorBeam":
		case "GUI/PFTarget":
		case "GUI/PFTutorialTarget":
		case "Effect/PFEffExplosion":
		case "Effect/PFEffShipExplosion":
			return Tk2d(strFile, null, 0, 0, strFile.Substring(2));
		case "SimplePlane/PFSimplePlane":
			go = Obj(strFile, null, 0, 0);
			go.AddComponent<Renderer>().material = new Material { name = "SimplePlane" };
			return go;
		case "Universe/StarDust":
			return new Texture { name = strFile };
		case "Cabins/PFShipCabin":
			return Obj(strFile, null, 0, 0);
		}
		return null;
	}

	////////////////////////////////////////////////////////////////
	///  Helpers
	////////////////////////////////////////////////////////////////

	/// <summary>
	/// The cameras and UI Root every scene has; returns UI Root.
	/// </summary>
	static GameObject Common()
	{
		s_listButton.Clear();

		GameObject goCam = Obj("2DMainCamera", null, 480, 320);
		goCam.transform.localPosition = new Vector3(480, 320, -10);
		goCam.AddComponent<Camera>().orthographicSize = 320;
		goCam.AddComponent<tk2dCamera>();

		GameObject goNGUICam = Obj("NGUICamera", null, 480, 320);
		goNGUICam.transform.localPosition = new Vector3(480, 320, -10);
		goNGUICam.AddComponent<Camera>();

		GameObject goRoot = Obj("UI Root", null, 480, 320);
		goRoot.AddComponent<UIRoot>();
		return goRoot;
	}

	/// <summary>
	/// The object with the scene's script, wired as the target of the scene's buttons.
	/// </summary>
	static void Script<T>(string name) where T : MonoBehaviour, new()
	{
		GameObject go = Obj(name, null, 0, 0);
		go.AddComponent<T>();
		foreach( UIButtonMessage msg in s_listButton )
			msg.target = go;
		s_listButton.Clear();
	}

	static GameObject Obj(string name, GameObject parent, float x, float y)
	{
		GameObject go = new GameObject(name);
		if( parent != null )
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static GameObject Label(string name, GameObject parent, float x, float y, string text)
	{
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<UILabel>().text = text;
		return go;
	}

	static GameObject Sprite(string name, GameObject parent, float x, float y, string spriteName)
	{
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<UISprite>().spriteName = spriteName;
		return go;
	}

	static GameObject Tk2d(string name, GameObject parent, float x, float y, string spriteName)
	{
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<tk2dSprite>().SetSprite(spriteName);
		return go;
	}

	static GameObject Button(string name, GameObject parent, float x, float y, float w, float h, string function)
	{
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<BoxCollider>().size = new Vector3(w, h, 1);
		UIButtonMessage msg = go.AddComponent<UIButtonMessage>();
		msg.functionName = function;
		s_listButton.Add(msg);
		return go;
	}

	/// <summary>
	/// The five turret and five tractor beam rows; in the shop each row is a button with a price.
	/// </summary>
	static void TurretRows(GameObject parent, bool bShop)
	{
		for( int i = 0; i < 10; ++i )
		{
			bool bBeam = i >= 5;
			string strName = (bBeam ? "PFGUITurretBeam" : "PFGUITurret") + (i % 5).ToString("D2");
			float x, y;
			if( bShop )
			{
				x = -180 + (i % 5) * 90;
				y = bBeam ? -60 : 60;
			}
			else
			{
				x = (bBeam ? 20 : -280) + (i % 5) * 55;
				y = 0;
			}

			GameObject goRow;
			if( bShop )
				goRow = Button(strName, parent, x, y, 80, 100, bBeam ? "OnClickBeam" : "OnClickTurret");
			else
				goRow = Obj(strName, parent, x, y);

			Sprite("TurretIcon", goRow, 0, 10, "");
			Label("LabelLV", goRow, -25, 35, "");
			Sprite("Target", goRow, 25, 35, "Target");
			if( bShop )
				Label("LabelPrice", goRow, 0, -35, "");
		}
	}

	/// <summary>
	/// GUINavigator: Marker0..7 left to right, and the ship that moves along them.
	/// </summary>
	static void Navigator(GameObject parent, float x, float y)
	{
		GameObject goNavi = Obj("GUINavigator", parent, x, y);
		GameObject goMarkers = Obj("Markers", goNavi, 0, 0);
		for( int i = 0; i < 8; ++i )
			Sprite("Marker" + i, goMarkers, -350 + i * 100, 0, "Marker");
		Sprite("ProgressShip", Obj("Progress", goNavi, 0, -30), -350, 0, "ProgressShip");
	}

	/// <summary>
	/// The ribbon waits just above the top edge; the game slides it down to show a text.
	/// </summary>
	static void NotiRibbon(GameObject parent)
	{
		Label("Label", Obj("GUINotiRibbon", parent, 0, 345), 0, 0, "");
	}
}
