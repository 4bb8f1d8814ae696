/*
 * Builds the in-game and shop GUI panels and the player ship's turret and tractor-beam logic that
 * feeds the turret panel. Each panel class finds its objects through UAssetFinder in Create, which
 * must run before any other member touches its fields, then changes labels and activation through
 * UUtil. UShipTurretMgr owns both turret lists, and their list positions are the slot indexes used
 * everywhere else. UGUITurretInfo reads that manager in Create, and the manager reports each newly
 * locked slot through UMsgRouter. Several panels read shared state from UGlobal, mainly play data
 * and the player ship manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UGUITurretInfo
{
	/// <summary>
	/// Root object of the turret panel; every slot object is looked up beneath it.
	/// </summary>
	private GameObject m_TurretInfoBase;
	/// <summary>
	/// One GUI slot per turret index. This array and the tractor-beam array below match the ship's
	/// two lists in UShipTurretMgr index for index.
	/// </summary>
	private GUITURRET_INFO[] m_listTurret = new GUITURRET_INFO[UConst.MAX_TURRET_COUNT];
	private GUITURRET_INFO[] m_listTurretTackerBeam = new GUITURRET_INFO[UConst.MAX_TURRET_COUNT];

	public UGUITurretInfo()
	{}
	
	/// <summary>
	/// For each slot index it first caches the icon, level label and target marker, then shows that
	/// turret's type and level if the ship's turret manager has a turret at that index.
	/// UGlobal.gPlayerShipMgr and its TurretMgr must already exist. After TurretMgr.Clear every
	/// lookup returns null, so each slot keeps its prefab look.
	/// </summary>
	public void  Create()
	{
		m_TurretInfoBase = UAssetFinder.GUI.GetTurretInfoBase();
		for(int loop = 0; loop < UConst.MAX_TURRET_COUNT; loop++)
		{
			GameObject	goTurret = UAssetFinder.GUI.GetTurretInfo(m_TurretInfoBase, loop);

			GUITURRET_INFO  sTurret = new GUITURRET_INFO();
			sTurret.spriteIcon	= UAssetFinder.GUI.GetTurretIcon(goTurret);
			sTurret.labelLV	= UAssetFinder.GUI.GetTurretLVLabel(goTurret);
			sTurret.target	= UAssetFinder.GUI.GetTurretTarget(goTurret);
			m_listTurret[loop]	= sTurret;

			UShipTurret		refTurret = UGlobal.gPlayerShipMgr.TurretMgr.FindByIndex(loop);
			if(refTurret == null)
				continue;

			InitTurret(ref m_listTurret[loop], refTurret.eType, refTurret.nLV);
		}

		for(int loop = 0; loop < UConst.MAX_TURRET_COUNT; loop++)
		{
			GameObject	goTurret = UAssetFinder.GUI.GetTurretTrackerBeamInfo(m_TurretInfoBase, loop);
			GUITURRET_INFO	sTurret = new GUITURRET_INFO();
			sTurret.spriteIcon	= UAssetFinder.GUI.GetTurretIcon(goTurret);
			sTurret.labelLV		= UAssetFinder.GUI.GetTurretLVLabel(goTurret);
			sTurret.target		= UAssetFinder.GUI.GetTurretTarget(goTurret);
			m_listTurretTackerBeam[loop]	= sTurret;

			UShipTurret_TracterBeam		refTurret = UGlobal.gPlayerShipMgr.TurretMgr.FindTracterBeamByIndex(loop);
			if(refTurret == null)
				continue;

			InitTurretTrackerBeam(ref m_listTurretTackerBeam[loop], refTurret.eType, refTurret.nLV);
		}
	}
	
	public void  Clear()
	{}
	
	public void  Update()
	{}
	
	/// <summary>
	/// Blanks every slot in both rows to the NONE icon at level 0 with an empty level label. Target
	/// markers are left as they are.
	/// </summary>
	public void  Reset()
	{
		for(int loop = 0; loop < UConst.MAX_TURRET_COUNT; loop++)
		{
			GUITURRET_INFO  sTurret = m_listTurret[loop];
			sTurret.spriteIcon.spriteName	= UDTTurret.GetGUIIcon(TURRET_TYPE.NONE, 0);
			// MakePixelPerfect resizes the sprite to the new icon's native size, so it is called
			// after each spriteName change.
			sTurret.spriteIcon.MakePixelPerfect();
			sTurret.labelLV.text		= string.Empty;
			m_listTurret[loop] = sTurret;
		}

		for(int loop = 0; loop < UConst.MAX_TURRET_COUNT; loop++)
		{
			GUITURRET_INFO  sTurret = m_listTurretTackerBeam[loop];
			sTurret.spriteIcon.spriteName	= UDTTurret.GetGUIIcon(TRACTER_BEAM_TYPE.NONE, 0);
			sTurret.spriteIcon.MakePixelPerfect();
			sTurret.labelLV.text		= string.Empty;
			m_listTurretTackerBeam[loop] = sTurret;
		}
	}
	
	/// <summary>
	/// After a full Reset, slot k shows entry k of each list, so slots past a list's Count stay
	/// blank. For example, two turret entries fill slots 0 and 1 and leave the rest on the NONE
	/// icon. Each list must hold at most MAX_TURRET_COUNT entries, because slot k is indexed
	/// directly.
	/// </summary>
	public void  Refresh(List<DATA_TURRET_INFO> listTurretInfo, List<DATA_TRACTOR_BEAM_INFO> listTractorBeamInfo)
	{
		Reset();

		for(int loop = 0; loop < listTurretInfo.Count; loop++)
		{
			InitTurret(ref m_listTurret[loop], listTurretInfo[loop].eType, listTurretInfo[loop].nLV);
		}

		for(int loop = 0; loop < listTractorBeamInfo.Count; loop++)
		{
			InitTurretTrackerBeam(ref m_listTurretTackerBeam[loop], listTractorBeamInfo[loop].eType, listTractorBeamInfo[loop].nLV);
		}
	}
	
	/// <summary>
	/// The icon is chosen from type and level together. Level 0 leaves the label empty instead of
	/// showing "0". The target marker is hidden, so re-initialising a slot also clears any lock
	/// display.
	/// </summary>
	private void  InitTurret(ref GUITURRET_INFO refTurret, TURRET_TYPE eType, int nLV)
	{
		refTurret.spriteIcon.spriteName	= UDTTurret.GetGUIIcon(eType, nLV);
		refTurret.spriteIcon.MakePixelPerfect();
		if(nLV == 0)
			refTurret.labelLV.text = string.Empty;
		else
			refTurret.labelLV.text = nLV.ToString();
		
		UUtil.SetActive(refTurret.target, false);
	}

	/// <summary>
	/// Same steps as InitTurret for the tractor-beam row, with the icon looked up by
	/// TRACTER_BEAM_TYPE.
	/// </summary>
	private void  InitTurretTrackerBeam(ref GUITURRET_INFO refTurret, TRACTER_BEAM_TYPE eType, int nLV)
	{
		refTurret.spriteIcon.spriteName	= UDTTurret.GetGUIIcon(eType, nLV);
		refTurret.spriteIcon.MakePixelPerfect();
		if(nLV == 0)
			refTurret.labelLV.text = string.Empty;
		else
			refTurret.labelLV.text = nLV.ToString();
		
		UUtil.SetActive(refTurret.target, false);
	}

	/// <summary>
	/// Turns on the lock marker of turret slot index; indexes at or beyond the slot count are
	/// ignored.
	/// </summary>
	public void  ShowTargetTurret(int index)
	{
		if(index >= m_listTurret.Length)
			return;

		GUITURRET_INFO  sTurret = m_listTurret[index];
		UUtil.SetActive(sTurret.target, true);
	}

	/// <summary>
	/// Turns off the lock marker of turret slot index; indexes at or beyond the slot count are
	/// ignored.
	/// </summary>
	public void  HideTargetTurret(int index)
	{
		if(index >= m_listTurretTackerBeam.Length)
			return;

		GUITURRET_INFO  sTurret = m_listTurret[index];
		UUtil.SetActive(sTurret.target, false);
	}

	/// <summary>
	/// Beam-row counterpart of ShowTargetTurret.
	/// </summary>
	public void  ShowTargetBeam(int index)
	{
		if(index >= m_listTurretTackerBeam.Length)
			return;

		GUITURRET_INFO  sTurret = m_listTurretTackerBeam[index];
		UUtil.SetActive(sTurret.target, true);
	}
	
	/// <summary>
	/// Beam-row counterpart of HideTargetTurret.
	/// </summary>
	public void  HideTargetBeam(int index)
	{
		if(index >= m_listTurretTackerBeam.Length)
			return;

		GUITURRET_INFO  sTurret = m_listTurretTackerBeam[index];
		UUtil.SetActive(sTurret.target, false);
	}
}

/// <summary>
/// Slides a text ribbon down by MOVE_Y_DELTA when shown and back up once m_timer fires. Create must
/// run first, because it records the resting position.
/// </summary>
public class UGUINotiRibbon
{
	private const	float	TIME_TWEEN		= 0.5f;
	private const	float	MOVE_Y_DELTA	= 50;

	private GameObject		m_GUINotiRibbon;
	private UILabel			m_label;
	/// <summary>
	/// Resting local y captured in Create; every show and hide position is measured from it.
	/// </summary>
	private float			m_fTweenStartingY;
	
	/// <summary>
	/// Reused target vector. Its x and z keep the values from Create, and only y changes.
	/// </summary>
	private Vector3			m_vTween = new Vector3();
	/// <summary>
	/// Constructed with 5f. TweenShow restarts it, and Update hides the ribbon once it reports
	/// ready.
	/// </summary>
	private UTimeRegulator	m_timer = new UTimeRegulator(5f);

	/// <summary>
	/// True between TweenShow and a hide; Update only counts down while it is set.
	/// </summary>
	private bool			m_bShow;
	
	public UGUINotiRibbon()
	{}

	public void  Create()
	{
		m_GUINotiRibbon		= UAssetFinder.GUI.GetGUINotiRibbon();
		m_label				= m_GUINotiRibbon.GetComponentInChildren<UILabel>();
		m_fTweenStartingY	= m_GUINotiRibbon.transform.localPosition.y;
		m_vTween.Set(m_GUINotiRibbon.transform.localPosition.x, m_GUINotiRibbon.transform.localPosition.y, m_GUINotiRibbon.transform.localPosition.z);
	}
	
	/// <summary>
	/// Does nothing while hidden. While shown it feeds UUtil.deltaTime to the timer each frame and
	/// starts the hide tween once the timer is ready.
	/// </summary>
	public void  Update()
	{
		if(!m_bShow)
			return;
		
		if(!m_timer.Ready(UUtil.deltaTime))
			return;
		
		TweenHide();
	}

	/// <summary>
	/// Snaps the ribbon to its resting y before tweening, so repeated calls always start from the
	/// same place. With a resting y of 200 it moves to 150 over TIME_TWEEN. Restarting the timer
	/// gives each new message the full display time.
	/// </summary>
	public void  TweenShow(string strText)
	{
		m_vTween.y = m_fTweenStartingY;
		m_GUINotiRibbon.transform.localPosition = m_vTween;

		m_vTween.y = m_fTweenStartingY - MOVE_Y_DELTA;
		TweenPosition.Begin(m_GUINotiRibbon, TIME_TWEEN, m_vTween);
		
		m_bShow = true;
		m_label.text = strText;

		m_timer.Restart();
	}

	/// <summary>
	/// Tweens back up to the resting y and clears the shown flag, which stops Update's countdown.
	/// The timer is not restarted here; TweenShow does that.
	/// </summary>
	public void  TweenHide()
	{
		m_vTween.y = m_fTweenStartingY;
		TweenPosition.Begin(m_GUINotiRibbon, TIME_TWEEN, m_vTween);

		m_bShow = false;
	}
	
	/// <summary>
	/// Returns the ribbon to the resting y at once, with no tween, clears the shown flag and
	/// restarts the timer.
	/// </summary>
	public void  Hide()
	{
		m_vTween.y = m_fTweenStartingY;
		m_GUINotiRibbon.transform.localPosition = m_vTween;

		m_bShow = false;
		m_timer.Restart();
	}
}

public class UGUINavigator
{
	private	const	int PLANET_MARKER_COUNT		= 8;
	
	private GameObject	m_go;
	private GameObject	m_ProgressShip;
	/// <summary>
	/// Local positions of the planet markers, cached once in Create; SetNaviPos reads only their x.
	/// </summary>
	private Vector2[]	m_arrMarkers = new Vector2[PLANET_MARKER_COUNT];
	
	public UGUINavigator()
	{}
	
	public void  Create()
	{
		m_go			= UAssetFinder.GUI.GetNavigator();

		for(int i = 0; i < PLANET_MARKER_COUNT; i++)
		{
			m_arrMarkers[i] = UAssetFinder.GUI.GetNaviMarkerEarth(i);
		}

		m_ProgressShip	= UAssetFinder.GUI.GetProgressShip(m_go.transform);
	}
	
	public void  Update()
	{}
	
	public void  Show(bool bShow)
	{
		UUtil.SetActive(m_go, bShow);
	}
	
	/// <summary>
	/// Places the progress ship between marker eMarker and the next one by the fraction
	/// nCurLocalPos / nRealGap. For example, markers at x 100 and 300, a gap of 1000 and a local
	/// position of 250 give a ratio of 0.25, an offset of 50 and a ship x of 150. Because the next
	/// marker is read, (int)eMarker + 1 must be below 8 unless the clamp branch is taken.
	/// </summary>
	public void  SetNaviPos(GUI_NAVI_MARKER eMarker, long nRealGap, long nCurLocalPos)
	{
		int i = (int)eMarker;

		Vector2 vTarget = m_arrMarkers[i];
		// At or past the gap the ship is pinned to the last marker. With a gap of 0 and a
		// non-negative position, this branch also keeps the division below from running.
		if(nCurLocalPos >= nRealGap)
		{
			vTarget = m_arrMarkers[m_arrMarkers.Length - 1];
			m_ProgressShip.transform.localPosition = new Vector3(vTarget.x, 0, 0);
			return;
		}

		float	fTotalMarkerGap = m_arrMarkers[i + 1].x - m_arrMarkers[i].x;
		// Both longs are converted to double before dividing, so the ratio keeps its fraction.
		double	fRatio = (double)nCurLocalPos / (double)nRealGap;
		float	fGap = fTotalMarkerGap * (float)fRatio;		
		m_ProgressShip.transform.localPosition = new Vector3(m_arrMarkers[i].x + fGap, 0, 0);
	}
}

public class UGUIPlayFuel
{
	private GameObject	m_go;
	private UILabel		m_label;
	
	public UGUIPlayFuel()
	{}
	
	public void  Create()
	{
		m_go = UAssetFinder.GUI.GetFuel();
		m_label = m_go.GetComponentInChildren<UILabel>();
	}
	
	/// <summary>
	/// Rewrites the label on every call from shared play data, so it follows fuel changes without
	/// any notification.
	/// </summary>
	public void  Update()
	{
		m_label.text = UGlobal.gPlayData.nFuel.ToString();
	}
	
	public void  Show(bool bShow)
	{
		UUtil.SetActive(m_go, bShow);
	}
}

public class UGUIPlayPauseMenu
{
	private GameObject	m_panelPauseMenu;

	public UGUIPlayPauseMenu()
	{}
	
	public void  Create()
	{
		// The panel starts hidden once found.
		m_panelPauseMenu= UAssetFinder.GUI.GetPanelPauseMenu();
		this.Show(false);
	}
	
	public void  Show(bool bShow)
	{
		UUtil.SetActive(m_panelPauseMenu, bShow);
	}
	
	/// <summary>
	/// Reads the panel's activation through UUtil instead of keeping a flag of its own.
	/// </summary>
	public bool  IsShow()
	{
		return UUtil.GetActive(m_panelPauseMenu);
	}
}

public class UGUIPlayResult
{
	private	GameObject	m_panelResult;
	private UILabel		m_labelResultDistance;
	private UILabel		m_labelResultScore;
	private UILabel		m_labelResultMineral;
	private GameObject	m_goNewRecord;

	/// <summary>
	/// Displayed values that count up toward the player ship's final distance, score and money.
	/// </summary>
	private long	m_nResultDistance;
	private float	m_fResultScore;
	private float	m_fResultMineral;
	/// <summary>
	/// Set on the first Update in which all three counters reach their targets; only Create clears
	/// it.
	/// </summary>
	private	bool	m_bEnd;

	public UGUIPlayResult()
	{}
	
	public void  Create()
	{
		m_panelResult	= UAssetFinder.GUI.GetPanelResult();
		m_labelResultDistance	= UAssetFinder.GUI.GetLabelResultDistance();
		m_labelResultScore		= UAssetFinder.GUI.GetLabelResultScore();
		m_labelResultMineral	= UAssetFinder.GUI.GetLabelResultMineral();
		m_goNewRecord			= UAssetFinder.GUI.GetNewRecord();

		m_nResultDistance	= 0;
		m_fResultScore	= 0;
		m_fResultMineral	= 0;
		m_bEnd	= false;
		this.Show(false);
	}
	
	/// <summary>
	/// Each call adds deltaTime/2 of each final value, so the count-up takes about two seconds
	/// whatever the totals. For example, a distance of 10000 at a frame time of 0.02 s adds 100 per
	/// frame and finishes after 100 frames. A counter that overshoots is clamped back to its
	/// target.
	/// </summary>
	public void  Update()
	{
		float fDelta = UUtil.deltaTime / 2f;

		long nDeltaDistance = (long)((double)UGlobal.gPlayerShipMgr.Position.value * (double)fDelta);
		// Truncating to long can give 0 for short distances or frames, and the counter would then
		// never advance; adding at least 1 per frame keeps it moving.
		if(nDeltaDistance == 0)
			nDeltaDistance = 1;
		m_nResultDistance+= nDeltaDistance;

		m_fResultScore	+= UGlobal.gPlayerShipMgr.nScore * fDelta;
		m_fResultMineral	+= UGlobal.gPlayerShipMgr.nMoney * fDelta;

		bool	bCompleteDistance = false;
		bool	bCompleteScore = false;
		bool	bCompleteMineral = false;
		if(m_nResultDistance >= UGlobal.gPlayerShipMgr.Position.value)
		{
			m_nResultDistance = UGlobal.gPlayerShipMgr.Position.value;
			bCompleteDistance = true;
		}

		if(m_fResultScore >= UGlobal.gPlayerShipMgr.nScore)
		{			
			m_fResultScore	= UGlobal.gPlayerShipMgr.nScore;
			bCompleteScore = true;
		}

		if(m_fResultMineral >= UGlobal.gPlayerShipMgr.nMoney)
		{			
			m_fResultMineral	= UGlobal.gPlayerShipMgr.nMoney;
			bCompleteMineral = true;
		}

		m_labelResultDistance.text	= m_nResultDistance.ToString("#,#");
		// Score and mineral are accumulated as floats; the labels show only the truncated integer
		// part.
		m_labelResultScore.text		= (((int)m_fResultScore).ToString());
		m_labelResultMineral.text	= (((int)m_fResultMineral).ToString());

        if (bCompleteDistance && bCompleteScore && bCompleteMineral)
        {
            m_bEnd = true;
        }
	}

	/// <summary>
	/// Jumps all three counters and labels straight to their final values. It does not set m_bEnd.
	/// </summary>
	public void  UpdateComplete()
	{
		m_nResultDistance	= UGlobal.gPlayerShipMgr.Position.value;
		m_fResultScore	= UGlobal.gPlayerShipMgr.nScore;
		m_fResultMineral	= UGlobal.gPlayerShipMgr.nMoney;

		m_labelResultDistance.text	= m_nResultDistance.ToString("#,#");
		m_labelResultScore.text		= (((int)m_fResultScore).ToString());
		m_labelResultMineral.text	= (((int)m_fResultMineral).ToString());
	}
	
	/// <summary>
	/// True once Update has brought all three counters to their targets.
	/// </summary>
	public bool  IsEnd()	{ return m_bEnd; }
	
	public void  Show(bool bShow)	{	UUtil.SetActive(m_panelResult, bShow); }
	public void  ShowNewRecord(bool bShow)	{	UUtil.SetActive(m_goNewRecord, bShow); }
}

public class UGUIMsgBoxOK
{
	private GameObject	m_MsgBoxOK;
	private UILabel		m_Label;

	public UGUIMsgBoxOK()
	{}

	public void  Create()
	{
		// If the label is missing, the assert fails and Create returns before hiding the box, so
		// the box stays in its prefab state.
		m_MsgBoxOK = UAssetFinder.GUI.GetMsgBoxOK();
		m_Label = UAssetFinder.GUI.GetMsgBoxOKLabel(m_MsgBoxOK);
		if(!UDebug.Assert(m_Label != null))
			return;

		this.Show(false, string.Empty);
	}

	public bool  IsShow()
	{
		return UUtil.GetActive(m_MsgBoxOK);
	}

	/// <summary>
	/// Hiding only deactivates the box and leaves the text as it was. Showing activates the box,
	/// replaces the text and starts a scale tween.
	/// </summary>
	public void  Show(bool bShow, string strMsg)
	{
		UUtil.SetActive(m_MsgBoxOK, bShow);
		if(bShow == true)
		{
			m_Label.text = strMsg;
			UUtil.ShowTweenScale(m_MsgBoxOK, 0.1f, new Vector3(1.0f,0.1f,1.0f));
		}
	}

	/// <summary>
	/// Shorthand for Show(false) with an empty message; the message is ignored when hiding.
	/// </summary>
	public void  Hide()
	{
		this.Show(false, string.Empty);
	}
}


public class UGUIMsgBoxYN
{
    private GameObject m_go;
    private UILabel m_Label;

    public UGUIMsgBoxYN()
    {
    }

    /// <summary>
    /// As in UGUIMsgBoxOK, a missing label returns before the box is hidden.
    /// </summary>
    public void Create()
    {
        m_go = UAssetFinder.GUI.GetMsgBoxYN();
        m_Label = UAssetFinder.GUI.GetMsgBoxYNLabel(m_go);
        if (!UDebug.Assert(m_Label != null))
            return;

        this.Hide();
    }

    /// <summary>
    /// The inner braces only group statements. Every call activates the box, sets the text and
    /// starts the scale tween.
    /// </summary>
    public void Show(string strMsg)
    {
        UUtil.SetActive(m_go, true);
        {
            m_Label.text = strMsg;
            UUtil.ShowTweenScale(m_go, 0.1f, new Vector3(1.0f, 0.1f, 1.0f));
        }
    }

    public void Hide()
    {
        UUtil.SetActive(m_go, false);
    }

    /// <summary>
    /// Both answers only close the box; neither method records or reports the choice.
    /// </summary>
    public void AnswerYes()
    {
        this.Hide();
    }

    public void AnswerNo()
    {
        this.Hide();
    }
}

/// <summary>
/// Shows the best voyage stored in play data: a navigator position plus the highest distance and
/// score.
/// </summary>
public class UGUIVoyageLog
{
	private	GameObject			m_go;
	private	UGUINavigator		m_Navigator;
	private UILabel				m_labelHighestScore;
	private UILabel				m_labelSailingDistance;
	
	public UGUIVoyageLog()
	{
	}
	
	/// <summary>
	/// Builds its own UGUINavigator, and its labels come from UAssetFinder.GUIShop. If either label
	/// is missing, Create returns before hiding the panel.
	/// </summary>
	public void  Create()
	{
		m_go	= UAssetFinder.GUI.GetVoyageLog();
		
		m_Navigator = new UGUINavigator();
		m_Navigator.Create();

		m_labelHighestScore	= UAssetFinder.GUIShop.GetLabelHighestScore();
		m_labelSailingDistance	 = UAssetFinder.GUIShop.GetLabelSailingDistance();
		
		if(!UDebug.Assert(m_labelHighestScore != null))
			return;
		if(!UDebug.Assert(m_labelSailingDistance != null))
			return;
		
		this.Show(false);
	}
	
	public void  Show(bool bShow)
	{
		UUtil.SetActive(m_go, bShow);
		if(bShow == true)
		{
			UUtil.ShowTweenScale(m_go, 0.1f, new Vector3(1.0f,0.1f,1.0f));
		}
	}
	
	/// <summary>
	/// Positions the navigator from the highest distance, then fills the distance and score labels.
	/// </summary>
	public void  SetInfo()
	{
		// navigator
		long nHighestDistance	= UGlobal.gPlayData.nHighestDistance;
		GUI_NAVI_MARKER	eMarker = GUI_NAVI_MARKER.EARTH;
		string strPlanet = UGlobal.gUniObjInfoMgr.GetPlanetNameByShipPos(nHighestDistance);
		// A null name, or one not listed in the switch, leaves the marker on EARTH.
		if(strPlanet != null)
		{
			switch(strPlanet)
			{
			case "Earth":	eMarker = GUI_NAVI_MARKER.EARTH;	break;
			case "Moon":	eMarker = GUI_NAVI_MARKER.MOON;	break;
			case "Mars":	eMarker = GUI_NAVI_MARKER.MARS;	break;
			case "Jupiter":	eMarker = GUI_NAVI_MARKER.JUPITER;	break;
			case "Saturn":	eMarker = GUI_NAVI_MARKER.SATURN;	break;
			case "Uranus":	eMarker = GUI_NAVI_MARKER.URANUS;	break;
			case "Neptune":	eMarker = GUI_NAVI_MARKER.NEPTUNE;	break;
			}
		}
		
		// The gap and the local position both come from the same highest distance. SetNaviPos
		// turns their ratio into an x offset past the chosen marker.
		long	nRealGap = UGlobal.gUniObjInfoMgr.GetRealGapByShipPos(new UPosition(nHighestDistance));
		long	nCurLocalPos = UGlobal.gUniObjInfoMgr.GetPlanetPosByShipPos(new UPosition(nHighestDistance));
		m_Navigator.SetNaviPos(eMarker, nRealGap, nCurLocalPos);
		
		// distance
		string	strDistance;
		// The "#,#" format renders 0 as an empty string, so zero is formatted plainly to show "0".
		// Other values get the current culture's group separators, for example 1234567 as
		// "1,234,567".
		if(UGlobal.gPlayData.nHighestDistance == 0L)
		{
			strDistance = UGlobal.gPlayData.nHighestDistance.ToString();
		}
		else
		{
			strDistance = UGlobal.gPlayData.nHighestDistance.ToString("#,#");
		}
		m_labelSailingDistance.text = strDistance;

		// score
		string	strScore;
		// Same zero handling for the score.
		if(UGlobal.gPlayData.nHighestScore == 0)
		{
			int nScore;
			nScore =UGlobal.gPlayData.nHighestScore;
			strScore = nScore.ToString();
		}
		else
		{
			strScore = UGlobal.gPlayData.nHighestScore.ToString("#,#");
		}
		m_labelHighestScore.text	= strScore;
	}
}

public class UGUIShopDroneInfo
{
	private GameObject	m_go;
	private UILabel		m_labelLV;
	private UILabel		m_labelPrice;
	
	public UGUIShopDroneInfo()
	{}
	
	public void  Create()
	{
		m_go = UAssetFinder.GUIShop.GetDroneInfo();
		m_labelLV		= UAssetFinder.GUI.GetLabelEngineLV(m_go);
		m_labelPrice	= UAssetFinder.GUI.GetLabelEnginePrice(m_go);
		// On creation the labels show the current drone level from play data.
		this.Init(UGlobal.gPlayData.nDroneLV);
	}
	
	public void  Clear()
	{}
	
	public void  Update()
	{}
	
	public void  Reset()
	{
		m_labelLV.text		= string.Empty;
		m_labelPrice.text	= string.Empty;
	}
	
	/// <summary>
	/// Clears both labels, then fills them for the given level.
	/// </summary>
	public void  Refresh(int nLV)
	{
		Reset();
		Init(nLV);
	}
	
	/// <summary>
	/// The price shown is for the next level: at level 3 the label shows UDTShop.PriceDrone(4).
	/// </summary>
	private void  Init(int nLV)
	{
		m_labelLV.text		= nLV.ToString();
		int nPrice			= UDTShop.PriceDrone(nLV + 1);
		m_labelPrice.text	= nPrice.ToString();
	}
}

public class UGUIEngineInfo
{
	private GameObject	m_go;
	private UILabel		m_labelLV;
	private UILabel		m_labelPrice;
	
	public UGUIEngineInfo()
	{}
	
	public void  Create()
	{
		m_go = UAssetFinder.GUI.GetEngineInfo();
		m_labelLV		= UAssetFinder.GUI.GetLabelEngineLV(m_go);
		m_labelPrice	= UAssetFinder.GUI.GetLabelEnginePrice(m_go);
		// On creation the labels show the current engine level from play data.
		this.Init(UGlobal.gPlayData.nEngineLV);
	}
	
	public void  Clear()
	{}
	
	public void  Update()
	{}
	
	public void  Reset()
	{
		m_labelLV.text		= string.Empty;
		m_labelPrice.text	= string.Empty;
	}
	
	public void  Refresh(int nLV)
	{
		Reset();
		Init(nLV);
	}
	
	/// <summary>
	/// The price shown is for the next level, nLV + 1, like the drone panel.
	/// </summary>
	private void  Init(int nLV)
	{
		m_labelLV.text		= nLV.ToString();
		int nPrice			= UDTShop.PriceEngine(nLV + 1);
		m_labelPrice.text	= nPrice.ToString();
	}
}

public class UGUIFuelInfo
{
	private GameObject	m_go;
	private UILabel		m_labelFuel;
	private UILabel		m_labelPrice;
	
	public UGUIFuelInfo()
	{}
	
	public void  Create()
	{
		m_go = UAssetFinder.GUI.GetFuelInfo();
		m_labelFuel		= UAssetFinder.GUI.GetLabelFuelAmount(m_go);
		m_labelPrice	= UAssetFinder.GUI.GetLabelFuelPrice(m_go);
		this.Init(UGlobal.gPlayData.nFuel);
	}
	
	public void  Clear()
	{}
	
	public void  Update()
	{}
	
	public void  Reset()
	{
		m_labelFuel.text	= string.Empty;
		m_labelPrice.text	= string.Empty;
	}
	
	public void  Refresh(int nFuel)
	{
		Reset();
		Init(nFuel);
	}
	
	/// <summary>
	/// The price is for filling the tank. With nFuel units present it prices MAX_FUEL_AMOUNT -
	/// nFuel units, so a full tank prices 0 units.
	/// </summary>
	private void  Init(int nFuel)
	{
		m_labelFuel.text	= nFuel.ToString();
		int nPrice			= UDTShop.PriceOfFuel(UConst.MAX_FUEL_AMOUNT - nFuel);
		m_labelPrice.text	= nPrice.ToString();
	}
}

public class UGUIChargeMoney
{
	private GameObject	m_go;
	
	public UGUIChargeMoney()
	{}
	
	/// <summary>
	/// Package labels are written once here, with the loop index used as the UDTShop package index.
	/// Gem packages show a dollar price with two decimals, for example 0.99 as "$0.99". Mineral
	/// packages show their gem price as a plain integer.
	/// </summary>
	public void  Create()
	{
		m_go = UAssetFinder.GUI.GetChargeMoney();
		
		for(int loop = 0; loop < UConst.MAX_GEM_PACKAGE_COUNT; loop++)
		{
			GameObject	goGem = UAssetFinder.GUI.GetChargeGem(m_go, loop);
			UAssetFinder.GUI.GetPackageAmountLabel(goGem).text	= UDTShop.AmountGemPackage(loop).ToString();
			UAssetFinder.GUI.GetPackagePriceLabel(goGem).text	= "$" + UDTShop.DollarPriceOfGemPackage(loop).ToString("0.00");
		}
		
		for(int loop = 0; loop < UConst.MAX_MINERAL_PACKAGE_COUNT; loop++)
		{
			GameObject	goMineral = UAssetFinder.GUI.GetChargeMineral(m_go, loop);
			UAssetFinder.GUI.GetPackageAmountLabel(goMineral).text	= UDTShop.AmountMineralPackage(loop).ToString();
			UAssetFinder.GUI.GetPackagePriceLabel(goMineral).text	= UDTShop.GemPriceOfMineralPackage(loop).ToString();
		}
		
		this.Show(false);
	}
	
	/// <summary>
	/// Activates or deactivates the panel; only showing starts the scale tween.
	/// </summary>
	public void  Show(bool bShow)
	{
		UUtil.SetActive(m_go, bShow);
		if(bShow == true)
		{
			UUtil.ShowTweenScale(m_go, 0.1f, new Vector3(1.0f,0.1f,1.0f));
		}
	}
}

//-----------------------------------------------------------------------------
// UShipTurret
//-----------------------------------------------------------------------------
public class UShipTurret
{
	/// <summary>
	/// READY means the turret is free for a new target. LOCK_ON means it fires at
	/// m_nTargetEntityUID.
	/// </summary>
	private enum STATE
	{
		READY,
		LOCK_ON,
	}
	
	private STATE				m_state;
	
	private UPlayerShipMgr		m_owner;
	private int					m_index;
	private TURRET_TYPE			m_eType;
	private int					m_nTargetEntityUID;
	/// <summary>
	/// Starts at 1, so a turret never given Setup still has a non-zero level.
	/// </summary>
	private	int					m_nLV = 1;
	
	/// <summary>
	/// Missile interval while locked on, constructed with 0.18f.
	/// </summary>
	private UTimeRegulator		m_timerLaunchMissile = new UTimeRegulator(0.18f);
	
	public TURRET_TYPE  eType	{ get { return m_eType; } }
	public int		nLV		{ get { return m_nLV; } }
	
	/// <summary>
	/// Only records the owner and slot index; type and level come from Setup.
	/// </summary>
	public void  Create(UPlayerShipMgr owner, int index)
	{
		m_owner = owner;
		m_index = index;
	}
	
	public void  Destroy()
	{}
	
	public void  Setup(TURRET_TYPE eType, int nLV)
	{
		m_eType = eType;
		m_nLV = nLV;
	}
	
	public void  Update()
	{
		switch(m_state)
		{
		case STATE.READY:		Update_Ready();		break;
		case STATE.LOCK_ON:	Update_LockOn();		break;
		}
	}
	
	private void  Update_Ready() {}
	/// <summary>
	/// Fires only when the timer reports ready. Each shot first checks that the enemy still exists.
	/// A missing target returns the turret to READY, so IsLockable accepts a new one.
	/// </summary>
	private void  Update_LockOn()
	{
		if(!m_timerLaunchMissile.Ready(UUtil.deltaTime))
			return;
		
		UEnemy	refTarget = UGlobal.gEnemyMgr.Find(m_nTargetEntityUID);
		if(refTarget == null)
		{
			m_state		= STATE.READY;		//target is missed
			return;
		}
		
		m_owner.LaunchMissile(m_nTargetEntityUID, m_nLV);
	}
	
	/// <summary>
	/// Replaces any current target without checks. UShipTurretMgr.LockOn calls IsLockable before
	/// using it.
	/// </summary>
	public void  LockOn(int nEntityUID)
	{
		m_nTargetEntityUID = nEntityUID;
		m_state = STATE.LOCK_ON;
	}
	
	/// <summary>
	/// A turret takes a target only if it has a type, a non-zero level and no current target.
	/// </summary>
	public bool  IsLockable()
	{
		if(m_eType == TURRET_TYPE.NONE)		return false;
		if(m_nLV == 0)			return false;
		
		return (m_state == STATE.READY);
	}
}

//-----------------------------------------------------------------------------
// UShipTurret_TracterBeam
//-----------------------------------------------------------------------------
public class UShipTurret_TracterBeam
{
	private enum STATE
	{
		READY,
		LOCK_ON,
	}
	
	private STATE				m_state;
	
	private UPlayerShipMgr		m_owner;
	private int					m_index;
	private TRACTER_BEAM_TYPE	m_eType;
	/// <summary>
	/// Defaults to 0, so a beam never given Setup is neither lockable nor counted by
	/// TractorBeamCount.
	/// </summary>
	private	int					m_nLV;
	private int					m_nTargetEntityUID;

	public TRACTER_BEAM_TYPE  eType	{ get { return m_eType; } }
	public int		nLV		{ get { return m_nLV; } }
	
	public void  Create(UPlayerShipMgr owner, int index)
	{
		m_owner = owner;
		m_index = index;
	}
	
	public void  Destroy()
	{}
	
	public void  Setup(TRACTER_BEAM_TYPE eType, int nLV)
	{
		m_eType = eType;
		m_nLV = nLV;
	}
	
	public void  Update()
	{
		switch(m_state)
		{
		case STATE.READY:	Update_Ready();	break;
		case STATE.LOCK_ON:	Update_LockOn();	break;
		}
	}
	
	private void  Update_Ready() {}
	/// <summary>
	/// Does not pull each frame. It only checks that the money object still exists and drops back
	/// to READY when it is gone.
	/// </summary>
	private void  Update_LockOn()
	{
		UMoney		refTarget = UGlobal.gMoneyMgr.Find(m_nTargetEntityUID);
		if(refTarget == null)
		{
			m_state		= STATE.READY;		//target is missed
			return;
		}
	}
	
	/// <summary>
	/// The pull happens once, at lock time: the power for the level comes from
	/// UDTTurret.TracterBeamPower, is applied with Tract, and the owner launches the beam. If the
	/// money object is already gone, the state falls back to READY and nothing is launched.
	/// </summary>
	public void  LockOn(int nEntityUID)
	{
		m_nTargetEntityUID = nEntityUID;
		m_state = STATE.LOCK_ON;
		
		UMoney		refTarget = UGlobal.gMoneyMgr.Find(m_nTargetEntityUID);
		if(refTarget == null)
		{
			m_state		= STATE.READY;	//target is missed
			return;
		}
		
		float	fPower = UDTTurret.TracterBeamPower(m_nLV);
		refTarget.Tract(fPower);
		
		m_owner.LaunchTractorBeam(m_nTargetEntityUID, m_nLV);
	}
	
	/// <summary>
	/// Frees the beam for a new target by clearing the stored UID and returning to READY.
	/// </summary>
	public void  LockOff(int nEntityUID)
	{
		m_nTargetEntityUID = 0;
		m_state = STATE.READY;
	}
	
	public bool  IsLockable()
	{
		if(m_eType == TRACTER_BEAM_TYPE.NONE)		return false;
		if(m_nLV == 0)			return false;
		
		return (m_state == STATE.READY);
	}
}

//-----------------------------------------------------------------------------
// UShipTurretMgr
//-----------------------------------------------------------------------------
public class UShipTurretMgr
{
	private	UPlayerShipMgr			m_owner;
	private int						m_nIDGen;
	private List<UShipTurret>		m_listTurret = new List<UShipTurret>();
	private List<UShipTurret_TracterBeam>	m_listTractorBeamTurret = new List<UShipTurret_TracterBeam>();
	
	/// <summary>
	/// Pre-increments, so the first ID handed out is 1.
	/// </summary>
	public int  NewID { get { return ++m_nIDGen; } }
	
	/// <summary>
	/// Counts turrets whose level is above 0. UShipTurret starts at level 1, so turrets never set
	/// up are counted as well.
	/// </summary>
	public int  TurretCount
	{
		get
		{
			int		nCount = 0;
			foreach(UShipTurret refTurret in m_listTurret)
			{
				if(refTurret.nLV > 0)
					nCount++;
			}
			return nCount;
		}
	}

	public int  TractorBeamCount
	{
		get
		{
			int		nCount = 0;
			foreach(UShipTurret_TracterBeam refTurret in m_listTractorBeamTurret)
			{
				if(refTurret.nLV > 0)
					nCount++;
			}
			return nCount;
		}
	}
	
	/// <summary>
	/// Builds MAX_TURRET_COUNT turrets of each kind, each given its list position as its index.
	/// These positions are the slot indexes used by the GUI and UMsgRouter.
	/// </summary>
	public void  Create(UPlayerShipMgr owner)
	{
		m_owner = owner;
		
		for(int loop = 0; loop < UConst.MAX_TURRET_COUNT; loop++)
		{
			UShipTurret		refTurret = new UShipTurret();
			refTurret.Create(m_owner, loop);
			m_listTurret.Add(refTurret);
		}

		for(int loop = 0; loop < UConst.MAX_TURRET_COUNT; loop++)
		{
			UShipTurret_TracterBeam		refTurret = new UShipTurret_TracterBeam();
			refTurret.Create(m_owner, loop);
			m_listTractorBeamTurret.Add(refTurret);
		}
	}
	
	/// <summary>
	/// Empties both lists. Afterwards FindByIndex returns null and Update and LockOn do nothing
	/// until Create rebuilds them.
	/// </summary>
	public void  Clear()
	{
		foreach(UShipTurret refTurret in m_listTurret)
			refTurret.Destroy();
		
		m_listTurret.Clear();

		foreach(UShipTurret_TracterBeam refTurret in m_listTractorBeamTurret)
			refTurret.Destroy();
		
		m_listTractorBeamTurret.Clear();
	}
	
	public void  Update()
	{
		foreach(UShipTurret refTurret in m_listTurret)
			refTurret.Update();

		foreach(UShipTurret_TracterBeam refTurret in m_listTractorBeamTurret)
			refTurret.Update();
	}
	
	/// <summary>
	/// Indexes at or past the list count are ignored, so this has no effect before Create or after
	/// Clear.
	/// </summary>
	public void  AddTurrets(int index, TURRET_TYPE eType, int nLV)
	{
		if(index >= m_listTurret.Count)
			return;
		
		m_listTurret[index].Setup(eType, nLV);
	}
	
	public bool  Lockable()
	{
		foreach(UShipTurret refTurret in m_listTurret)
		{
			if(refTurret.IsLockable())
				return true;
		}
		return false;
	}
	
	/// <summary>
	/// Gives the target to the first lockable turret in list order, tells the GUI through
	/// UMsgRouter and returns that index. If no turret is lockable it returns 0, the same value as
	/// a lock on turret 0; Lockable tells the two cases apart.
	/// </summary>
	public int  LockOn(int nEntityUID)
	{
		int		index = 0;
		foreach(UShipTurret refTurret in m_listTurret)
		{
			if(refTurret.IsLockable() == false)
			{
				index++;
				continue;
			}
			
			refTurret.LockOn(nEntityUID);
			
			UMsgRouter.TurretTargetEnemyShow(index);
			
			return index;
		}
		return 0;
	}
	
	public UShipTurret  FindByIndex(int index)
	{
		if(index >= m_listTurret.Count)
			return null;
		
		return m_listTurret[index];
	}

	public void  AddTracktorBeam(int index, TRACTER_BEAM_TYPE eType, int nLV)
	{
		if(index >= m_listTractorBeamTurret.Count)
			return;
		
		m_listTractorBeamTurret[index].Setup(eType, nLV);
	}

	public bool  LockableTractorBeam()
	{
		foreach(UShipTurret_TracterBeam refTurret in m_listTractorBeamTurret)
		{
			if(refTurret.IsLockable())
				return true;
		}

		return false;
	}
	
	/// <summary>
	/// Tractor-beam counterpart of LockOn: the first lockable beam gets the money target, the
	/// mineral marker is shown for it, and 0 is returned when none is free.
	/// </summary>
	public int  LockOnMoney(int nEntityUID)
	{
		int		index = 0;
		foreach(UShipTurret_TracterBeam refTurret in m_listTractorBeamTurret)
		{
			if(refTurret.IsLockable() == false)
			{
				index++;
				continue;
			}
			
			refTurret.LockOn(nEntityUID);
			
			UMsgRouter.TurretTargetMineralShow(index);
			
			return index;
		}
		return 0;
	}

	public UShipTurret_TracterBeam  FindTracterBeamByIndex(int index)
	{
		if(index >= m_listTractorBeamTurret.Count)
			return null;
		
		return m_listTractorBeamTurret[index];
	}
	
	/// <summary>
	/// Damage removes every turret and tractor beam by clearing both lists.
	/// </summary>
	public void  OnDamaged()
	{
		Clear();
	}
}
