/*
 * Builds and refreshes the shop screen from the saved play data in UGlobal.gPlayData. Create makes
 * each panel and seeds it with the current levels and fuel. Update, called each frame, refreshes
 * the panels, the mineral and gem counters and the next-level turret and beam prices.
 * ShowProcessing toggles a busy overlay, which UPaymentManager's purchase callbacks hide when a
 * store response arrives.
 */
using UnityEngine;

public class UGUIMgrShop
{
    UGUITurretInfo m_TurretInfo;
    UGUIEngineInfo m_EngineInfo;
    UGUIFuelInfo m_FuelInfo;
    UGUIMsgBoxOK m_MsgBoxOK;
    UGUIMsgBoxYN m_MsgBoxYN;
    UGUINotiRibbon m_NotiRibbon;
    UGUIVoyageLog m_VoyageLog;
    UGUIChargeMoney m_ChargeMoney;
    UGUIShopDroneInfo m_DroneInfo;
    
    GameObject m_goProcessing;

    UILabel m_labelMineral;
    UILabel m_labelGem;

    /// <summary>
    /// UpdateTurretPriceLabel fills these, with one slot per turret index, on every call.
    /// </summary>
    UILabel[] m_listLabelPriceTurret = new UILabel[UConst.MAX_TURRET_COUNT];
    UILabel[] m_listLabelPriceBeam = new UILabel[UConst.MAX_TURRET_COUNT];


    public UGUITurretInfo TurretInfo { get { return m_TurretInfo; } }
    public UGUIEngineInfo EngineInfo { get { return m_EngineInfo; } }
    public UGUIFuelInfo FuelInfo { get { return m_FuelInfo; } }
    public UGUIMsgBoxOK MsgBoxOK { get { return m_MsgBoxOK; } }
    public UGUIMsgBoxYN MsgBoxYN { get { return m_MsgBoxYN; } }
    public UGUINotiRibbon NotiRibbon { get { return m_NotiRibbon; } }
    public UGUIVoyageLog VoyageLog { get { return m_VoyageLog; } }
    public UGUIChargeMoney ChargeMoney { get { return m_ChargeMoney; } }
    public UGUIShopDroneInfo DroneInfo { get { return m_DroneInfo; } }


    /// <summary>
    /// The Refresh calls seed each panel with the stored levels and fuel, and Update keeps them
    /// current after that.
    /// </summary>
    public void Create()
	{
		m_TurretInfo = new UGUITurretInfo();
		m_TurretInfo.Create();
		m_TurretInfo.Refresh(UGlobal.gPlayData.listTurretInfo, UGlobal.gPlayData.listTractorBeamInfo );
       
		m_EngineInfo = new UGUIEngineInfo();
		m_EngineInfo.Create();
		m_EngineInfo.Refresh( UGlobal.gPlayData.nEngineLV );

		m_FuelInfo = new UGUIFuelInfo();
		m_FuelInfo.Create();
		m_FuelInfo.Refresh( UGlobal.gPlayData.nFuel );

		m_DroneInfo = new UGUIShopDroneInfo();
		m_DroneInfo.Create();
		m_DroneInfo.Refresh( UGlobal.gPlayData.nDroneLV );

		m_MsgBoxOK = new UGUIMsgBoxOK();
		m_MsgBoxOK.Create();

		m_MsgBoxYN = new UGUIMsgBoxYN();
		m_MsgBoxYN.Create();

		m_NotiRibbon = new UGUINotiRibbon();
        m_NotiRibbon.Create();

		m_VoyageLog = new UGUIVoyageLog();
		m_VoyageLog.Create();


		m_ChargeMoney = new UGUIChargeMoney();
        m_ChargeMoney.Create();




		m_goProcessing = UAssetFinder.GUIShop.GetProcessing();
		// The processing overlay stays hidden until a purchase is underway.
		ShowProcessing( false );


		m_labelMineral = UAssetFinder.GUIShop.GetLabelMineral();
		m_labelGem = UAssetFinder.GUIShop.GetLabelGem();

        // Checks that both currency labels were found; they are the last steps of Create, so an
        // early return skips nothing else.
        if( ! UDebug.Assert( m_labelMineral != null ) )
            return;

        if( ! UDebug.Assert( m_labelGem != null ) )
            return;
    }

    public void Clear()
    {
        m_TurretInfo.Clear();
        m_EngineInfo.Clear();
        m_FuelInfo.Clear();
		m_DroneInfo.Clear();
    }

    public void Update()
    {
        m_TurretInfo.Update();
		m_EngineInfo.Update();
		m_FuelInfo.Update();
		m_DroneInfo.Update();

        string str;
        // Zero is handled on its own because the "#,#" custom format prints nothing for 0; a
        // nonzero value such as 1234567 becomes "1,234,567".
        if( UGlobal.gPlayData.nMineral == 0 )
            str = UGlobal.gPlayData.nMineral.ToString();
        else
            str = UGlobal.gPlayData.nMineral.ToString("#,#");

        m_labelMineral.text = str;


		if (UGlobal.gPlayData.nGem == 0)
			str = UGlobal.gPlayData.nGem.ToString();
		else
			str = UGlobal.gPlayData.nGem.ToString("#,#");

		m_labelGem.text = str;


        UpdateTurretPriceLabel();

		m_NotiRibbon.Update();
	}

    /// <summary>
    /// Looks up the price labels again on every call and caches them in the arrays. Each price is
    /// for the next level: a turret at level 2 shows PriceTurret(3).
    /// </summary>
    void UpdateTurretPriceLabel()
    {
		GameObject goTurretInfoBase = UAssetFinder.GUI.GetTurretInfoBase();

		for( int i = 0; i < UConst.MAX_TURRET_COUNT; ++i )
		{
			GameObject goTurretInfo = UAssetFinder.GUI.GetTurretInfo(goTurretInfoBase, i);
			UILabel labelPrice = UAssetFinder.GUIShop.GetTurretLabelPrice(goTurretInfo);

			m_listLabelPriceTurret[i] = labelPrice;

			labelPrice.text = string.Empty;

			int nNowLV = UGlobal.gPlayData.GetTurretLV(i);
            int nPrice = UDTShop.PriceTurret(nNowLV + 1);
			labelPrice.text = nPrice.ToString();
		}

        // Does the same for the tractor beams, using the beam level and PriceBeam.
        for (int i = 0; i < UConst.MAX_TURRET_COUNT; ++i)
        {
			GameObject goBeamInfo = UAssetFinder.GUI.GetTurretTrackerBeamInfo(goTurretInfoBase, i);
			UILabel labelPrice = UAssetFinder.GUIShop.GetTurretLabelPrice(goBeamInfo);

			m_listLabelPriceBeam[i] = labelPrice;

			labelPrice.text = string.Empty;

			int nNowLV = UGlobal.gPlayData.GetTractorBeamLV(i);
            int nPrice = UDTShop.PriceBeam(nNowLV + 1);
			labelPrice.text = nPrice.ToString();
        }
    }

    /// <summary>
    /// SetInfo runs after Show whether the log is being shown or hidden.
    /// </summary>
    public void ShowVoyageLog(bool bShow)
    {
        m_VoyageLog.Show( bShow );
		m_VoyageLog.SetInfo();
    }

	public void ShowProcessing(bool bShow)
	{
		UUtil.SetActive(m_goProcessing, bShow);
	}
}
