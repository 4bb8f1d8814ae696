/*
 * Player ship values by engine level: the forward speed, in position units per second, and the
 * up/down speed, in screen units per second. Both rise by a fixed step per level above 1.
 */
using System;

public class UDTPlayerShip
{
	private const long	SPEED_LV1			= 15000000;		// 15 * 1000 * 1000, UPlayerShipMgr.SPEED
	private const long	SPEED_DELTA			= 3000000;		// per level above 1
	private const float	VSPEED_LV1			= 200f;
	private const float	VSPEED_DELTA		= 20f;			// per level above 1

	public static long GetSpeed(int nLV)
	{
		return SPEED_LV1 + SPEED_DELTA * (nLV - 1);
	}

	public static float GetVSpeed(int nLV)
	{
		return VSPEED_LV1 + VSPEED_DELTA * (nLV - 1);
	}
}
