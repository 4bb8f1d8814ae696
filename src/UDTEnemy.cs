/*
 * Asteroid values by type: the score for destroying it, its hit points and its look (the index of
 * its material, 0 to 8 for GRADE1 to GRADE9). GRADE7 is the big asteroid, GRADE8 the copper one
 * and GRADE9 the fire ball.
 */
using System;

public class UDTEnemy
{
	public static int GetScore(ENEMY_TYPE eType)
	{
		switch (eType)
		{
			case ENEMY_TYPE.GRADE1:		return 10;
			case ENEMY_TYPE.GRADE2:		return 20;
			case ENEMY_TYPE.GRADE3:		return 30;
			case ENEMY_TYPE.GRADE4:		return 40;
			case ENEMY_TYPE.GRADE5:		return 50;
			case ENEMY_TYPE.GRADE6:		return 60;
			case ENEMY_TYPE.GRADE7:		return 300;
			case ENEMY_TYPE.GRADE8:		return 200;
			case ENEMY_TYPE.GRADE9:		return 150;
		}

		UDebug.Assert(false);
		return 0;
	}

	public static float GetHP(ENEMY_TYPE eType)
	{
		switch (eType)
		{
			case ENEMY_TYPE.GRADE1:		return 20f;
			case ENEMY_TYPE.GRADE2:		return 40f;
			case ENEMY_TYPE.GRADE3:		return 70f;
			case ENEMY_TYPE.GRADE4:		return 100f;
			case ENEMY_TYPE.GRADE5:		return 140f;
			case ENEMY_TYPE.GRADE6:		return 180f;
			case ENEMY_TYPE.GRADE7:		return 600f;
			case ENEMY_TYPE.GRADE8:		return 400f;
			case ENEMY_TYPE.GRADE9:		return 250f;
		}

		UDebug.Assert(false);
		return 1f;
	}

	public static int GetMaterialIndex(ENEMY_TYPE eType)
	{
		return (int)eType - (int)ENEMY_TYPE.GRADE1;
	}
}
