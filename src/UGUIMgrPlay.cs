/*
 * Drives the in-game HUD through three states (PLAY, RESULT, END) and reads live values from
 * UGlobal.gPlayerShipMgr. Create builds the sub-widgets and caches the label objects, so it must
 * run before Update or any Show method. Update dispatches on the state, and the notification
 * ribbon is updated in every state. SetStateResult swaps the play panel for the result screen and
 * the navigator. The state becomes END when the result screen reports it has finished or when
 * ResultUpdateComplete is called.
 */
using UnityEngine;


public class UGUIMgrPlay
{
    enum STATE
    {
        PLAY,
        RESULT,
        END
    }
    /// <summary>
    /// Starts in PLAY; Create also resets it to PLAY.
    /// </summary>
    STATE m_state = STATE.PLAY;


    /// <summary>
    /// Gates the speed, distance and AU label refresh in Update_Play, which feeds it frame delta
    /// time; those labels change only when Ready returns true.
    /// </summary>
    private UTimeRegulator m_timerUpdate = new UTimeRegulator(1.0f);


    private UGUITargetMgr m_TargetMgr;
    private UGUITurretInfo m_TurretInfo;
    private UGUINotiRibbon m_NotiRibbon;
    private UGUINavigator m_Navigator;
    

    public bool IsStatePlay { get { return m_state == STATE.PLAY; } }
    public bool IsStateResult { get { return m_state == STATE.RESULT; } }
    public bool IsStateEnd { get { return m_state == STATE.END; } }
    public UGUIPlayPauseMenu PauseMenu { get { return m_PauseMenu; } }
    public UGUITargetMgr TargetMgr { get { return m_TargetMgr; } }
    public UGUITurretInfo TurretInfo { get { return m_TurretInfo; } } 
    public UGUINotiRibbon NotiRibbon { get { return m_NotiRibbon; } }


    private GameObject m_panelPlay;
    private UILabel	m_labelSpeed;
    private UILabel	m_labelMeter;
    private UILabel	m_labelAU;
    private UILabel	m_labelScore;
    private UILabel	m_labelMineral;

    private UGUIPlayFuel m_Fuel;
    private GameObject m_goFuelAlert;

	private UGUIPlayPauseMenu m_PauseMenu;
	private UGUIPlayResult m_PlayResult;

    /// <summary>
    /// The sub-widgets are created first and the label lookups come next, because the text
    /// assignments at the end need the cached labels.
    /// </summary>
    public void Create()
    {
        m_TargetMgr = new UGUITargetMgr();
        m_TargetMgr.Create();

        m_TurretInfo = new UGUITurretInfo();
        m_TurretInfo.Create();

        m_NotiRibbon = new UGUINotiRibbon();
        m_NotiRibbon.Create();

        m_Navigator = new UGUINavigator();
        m_Navigator.Create();

		m_panelPlay = UAssetFinder.GUI.GetPanelPlay();
		m_labelSpeed = UAssetFinder.GUI.GetLabelSpeed();
		m_labelMeter = UAssetFinder.GUI.GetLabelMeter();
		m_labelAU = UAssetFinder.GUI.GetLabelAU();
		m_labelScore = UAssetFinder.GUI.GetLabelScore();
		m_labelMineral = UAssetFinder.GUI.GetLabelMoney();

		m_PauseMenu = new UGUIPlayPauseMenu();
		m_PauseMenu.Create();

        m_Fuel = new UGUIPlayFuel();
        m_Fuel.Create();


        m_goFuelAlert = UAssetFinder.GUI.GetFuelAlert();
        // The fuel alert starts hidden; only ShowFuelAlert turns it on.
        UUtil.SetActive(m_goFuelAlert, false);

		m_PlayResult = new UGUIPlayResult();
		m_PlayResult.Create();

		UUtil.SetActive(m_panelPlay, true);
		m_state = STATE.PLAY;

		// The "#,#" format adds group separators, so a speed of 12345 shows as "12,345".
		m_labelSpeed.text = UGlobal.gPlayerShipMgr.nCurSpeed.ToString("#,#");
		m_labelMeter.text = "0";
		m_labelAU.text = "0.00";
    }

    /// <summary>
    /// Resets only the target manager and turret info; the other widgets and the state are left as
    /// they are.
    /// </summary>
    public void Clear()
    {
        m_TargetMgr.Clear();
        m_TurretInfo.Clear();
    }

    /// <summary>
    /// END has no branch, so in that state only the ribbon keeps updating.
    /// </summary>
    public void Update()
    {
        switch (m_state)
        {
        case STATE.PLAY:
            Update_Play();
            break;
        case STATE.RESULT:
            Update_Result();
            break;
        }       

        m_NotiRibbon.Update();
    }

    void Update_Play()
    {
        m_TargetMgr.Update();
        m_TurretInfo.Update();
        m_Fuel.Update();

        // Sub-widgets update every frame, but the speed, distance and AU texts are rebuilt only on
        // timer ticks.
        if (m_timerUpdate.Ready(UUtil.deltaTime))
        {
            m_labelSpeed.text = UGlobal.gPlayerShipMgr.nCurSpeed.ToString("#,#");
            m_labelMeter.text = UGlobal.gPlayerShipMgr.Position.value.ToString("#,#");
            // The AU text is the position divided by 150,000,000, shown with two decimals: a
            // position of 300,000,000 gives "2.00".
            double fAU = UGlobal.gPlayerShipMgr.Position.value / 150000000.0;
            m_labelAU.text = fAU.ToString("N2");
        }
        // Score and money are refreshed every frame, outside the timer gate.
        m_labelScore.text = UGlobal.gPlayerShipMgr.nScore.ToString();
        m_labelMineral.text = UGlobal.gPlayerShipMgr.nMoney.ToString();
    }

    /// <summary>
    /// Polls the result screen; once IsEnd is true the state moves to END and Update stops calling
    /// this method.
    /// </summary>
    void Update_Result()
    {
        m_PlayResult.Update();

        if(m_PlayResult.IsEnd())
        {
            SetStateEnd();
        }
    }

    /// <summary>
    /// Switches to RESULT, hides the play panel and shows the result screen and navigator.
    /// bNewRecord chooses the new-record sound and banner.
    /// </summary>
    public void SetStateResult(bool bNewRecord)
    {
        m_state = STATE.RESULT;

        UUtil.SetActive(m_panelPlay, false);
        m_PlayResult.Show( true ); 
        m_Navigator.Show( true ); 

        GUI_NAVI_MARKER eNavigatorMarker = GUI_NAVI_MARKER.EARTH;
        // Gets the name of the last object the ship has reached, or "Earth" before the first; any
        // name not listed below leaves the EARTH default.
        string sNaviPlanetName = UGlobal.gUniObjInfoMgr.GetPlanetNameByShipPos( UGlobal.gPlayerShipMgr.Position.value );
        switch( sNaviPlanetName )
        {
            case "Earth"    : eNavigatorMarker = GUI_NAVI_MARKER.EARTH;     break; // "Earth"
            case "Moon"     : eNavigatorMarker = GUI_NAVI_MARKER.MOON;      break; // "Moon"
            case "Mars"     : eNavigatorMarker = GUI_NAVI_MARKER.MARS;      break; // "Mars"
            case "Jupiter"  : eNavigatorMarker = GUI_NAVI_MARKER.JUPITER;   break; // "Jupiter"
            case "Saturn"   : eNavigatorMarker = GUI_NAVI_MARKER.SATURN;    break; // "Saturn"
            case "Uranus"   : eNavigatorMarker = GUI_NAVI_MARKER.URANUS;    break; // "Uranus"
            case "Neptune"  : eNavigatorMarker = GUI_NAVI_MARKER.NEPTUNE;   break; // "Neptune"
        }

        // The navigator gets the span between the two objects around the ship and the ship's
        // distance beyond the last object it reached.
        long nRealGap = UGlobal.gUniObjInfoMgr.GetRealGapByShipPos( UGlobal.gPlayerShipMgr.Position );
        long nRatio = UGlobal.gUniObjInfoMgr.GetPlanetPosByShipPos( UGlobal.gPlayerShipMgr.Position );        
        m_Navigator.SetNaviPos(eNavigatorMarker, nRealGap, nRatio);


        if( bNewRecord )
        {
			AudioClip refClip = UAssetFinder.Sound.GetNewRecord(); // new record
			// Plays a one-shot clip at the world origin.
			AudioSource.PlayClipAtPoint(refClip, Vector3.zero);

            m_PlayResult.ShowNewRecord( true );
        }
        else
        {
            m_PlayResult.ShowNewRecord( false );
        }
    }

	/// <summary>
	/// A second path to END: it finishes the result screen at once instead of waiting for IsEnd.
	/// </summary>
	public void ResultUpdateComplete()
	{
		m_PlayResult.UpdateComplete();
		SetStateEnd();
	}


	private void SetStateEnd()
	{
		m_state = STATE.END;
	}

	public void ShowPauseMenu(bool bShow)
	{
		m_PauseMenu.Show(bShow);
	}

    /// <summary>
    /// The fuel gauge and the alert are shown in turn: showing the alert hides the gauge, and
    /// hiding the alert shows it.
    /// </summary>
    public void ShowFuelAlert(bool bShow)
    {
        m_Fuel.Show(!bShow);
        UUtil.SetActive(m_goFuelAlert, bShow);
    }
}
