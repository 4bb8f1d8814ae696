/*
 * Turret and tractor beam values by level: missile damage and sprite, the icon of a turret panel
 * slot (an empty slot for NONE or level 0), and the tractor beam's pulling speed in screen units
 * per second.
 */
using System;

public class UDTTurret
{
	private const float		DAMAGE_LV1			= 10f;
	private const float		DAMAGE_DELTA		= 5f;		// per level above 1
	private const string	SPRITE_EMPTY_SLOT	= "SlotEmpty";

	public static float Damage(int nLV)
	{
		return DAMAGE_LV1 + DAMAGE_DELTA * (nLV - 1);
	}

	public static string GetSpriteName(int nLV)
	{
		return "Missile" + nLV.ToString("D2");
	}

	public static string GetGUIIcon(TURRET_TYPE eType, int nLV)
	{
		if (eType == TURRET_TYPE.NONE || nLV == 0)
		{
			return SPRITE_EMPTY_SLOT;
		}

		switch (eType)
		{
			case TURRET_TYPE.NORMAL:			return "TurretNormal";
			case TURRET_TYPE.MACHINE_GUN:		return "TurretMachineGun";
			case TURRET_TYPE.GRENADE_LAUNCHER:	return "TurretGrenadeLauncher";
		}

		return SPRITE_EMPTY_SLOT;
	}

	public static string GetGUIIcon(TRACTER_BEAM_TYPE eType, int nLV)
	{
		if (eType == TRACTER_BEAM_TYPE.NONE || nLV == 0)
		{
			return SPRITE_EMPTY_SLOT;
		}

		return "TractorBeamNormal";
	}

	/// <summary>
	/// Level 1 pulls at DEFAULT_TRACTION_POWER; each level above 1 adds DELTA_TRACTION_POWER.
	/// </summary>
	public static float TracterBeamPower(int nLV)
	{
		return UConst.DEFAULT_TRACTION_POWER + UConst.DELTA_TRACTION_POWER * (nLV - 1);
	}
}
