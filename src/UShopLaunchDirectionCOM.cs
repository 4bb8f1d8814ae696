/*
 * Plays the shop-scene launch. Launch only works from IDLE; it plays the ignition sound, shows a
 * ribbon and starts a coroutine. The coroutine turns on the engine object, waits half a second and
 * then switches to MOVE_SHIP. In MOVE_SHIP, Update slides the player ship right at 300 units per
 * second until the launch timer is ready, then enters LEAVE and asks the router to change to the
 * play scene. LAUNCHED only marks the wait while the coroutine runs.
 */
using UnityEngine;
using System.Collections;

public class UShopLaunchDirectionCOM : MonoBehaviour
{
  enum STATE
  {
    IDLE,
    LAUNCHED,
    MOVE_SHIP,
    LEAVE
  }

  STATE             m_state;

  GameObject				m_goPlayerShip;
  GameObject        m_goPlayerShipEngine;
  UTimeRegulator		m_timerLaunch = new UTimeRegulator(2f);

  //==================================================================//
  //==================================================================//
  //
  // 임시 객체 생성 및 해제
  //
  void Awake()
  {
    // The engine object stays hidden until launch.
    m_goPlayerShipEngine = UAssetFinder.GetShopPlayerShipEngine();
    UUtil.SetActive(m_goPlayerShipEngine, false);

    m_state = STATE.IDLE;
  }

  //
  // 임시 객체 업데이트
  //
  void Update()
  {
    switch (m_state)
    {
      case STATE.MOVE_SHIP: Update_MoveShip(); break;
    }
  }

  IEnumerator Update_Launched()
  {
    UUtil.SetActive(m_goPlayerShipEngine, true);
    yield return new WaitForSeconds(0.5f);

    m_state = STATE.MOVE_SHIP;
    m_goPlayerShip = UAssetFinder.GetPlayerShip();
    // The timer restarts here, so its countdown begins when the ship starts moving rather than at
    // Launch.
    m_timerLaunch.Restart();
  }

  void Update_MoveShip()
  {
    m_goPlayerShip.transform.Translate(300 * UUtil.deltaTime, 0, 0);

    if (m_timerLaunch.Ready(UUtil.deltaTime))
    {
      m_state = STATE.LEAVE;
      UMsgRouter.ShopSceneChangePlay();
    }
  }

  public void Launch()
  {
    // Only the first call takes effect; later calls see a non-IDLE state and return.
    if (m_state != STATE.IDLE) return;
    if (m_state == STATE.LAUNCHED) return;

    m_state = STATE.LAUNCHED;

    USoundMgr.PlayEngineIgnition();
    UMsgRouter.ShopShowNotiRibbon("All Engine Running");
    StartCoroutine(Update_Launched());
  }
}
