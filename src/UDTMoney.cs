/*
 * Decides which money drop an enemy yields and what that drop is worth. GetMoneyType draws one
 * number from UUtil.Random(100) and compares it against cumulative thresholds for each enemy
 * grade; higher enemy grades leave less room for MONEY_TYPE.GRADE1 and more for the higher money
 * grades. GetSpriteName and GetAmount then map the chosen money type to its sprite name and value.
 * Any unhandled enum value trips UDebug.Assert and falls back to the first grade's result.
 */
using System;

public class UDTMoney
{
	public static MONEY_TYPE GetMoneyType(ENEMY_TYPE eEnemyType)
	{
		// One draw serves the whole switch, and the lower-bound checks below are already implied
		// by the earlier returns.
		int nRandom = UUtil.Random(100);

		switch(eEnemyType)
		{
		case ENEMY_TYPE.GRADE1:
			{
				if (nRandom < 95)
				{
					return (MONEY_TYPE.GRADE1); // 모니터
				}
				return (MONEY_TYPE.GRADE2); // 광물
			}
		case ENEMY_TYPE.GRADE2:
			{
				if (nRandom < 90)
				{
					return (MONEY_TYPE.GRADE1); // 모니터
				}
				if (90 <= nRandom && nRandom < 95)
				{
					return (MONEY_TYPE.GRADE2); // 광물
				}

				return (MONEY_TYPE.GRADE3); // 광물
			}
		case ENEMY_TYPE.GRADE3:
			{
				if (nRandom < 85) 
				{
					return (MONEY_TYPE.GRADE1); // 모니터
				}
				
				if (85 <= nRandom && nRandom < 90)
				{
					return (MONEY_TYPE.GRADE2); // 광물
				}

				if (90 <= nRandom && nRandom < 95)
				{
					return (MONEY_TYPE.GRADE3); // 광물
				}

				return (MONEY_TYPE.GRADE4); // 광물
			}
		case ENEMY_TYPE.GRADE4:
			{
				if (nRandom < 80)
				{
					return (MONEY_TYPE.GRADE1); // 모니터
				}

				if (80 <= nRandom && nRandom < 85)
				{
					return (MONEY_TYPE.GRADE2); // 광물
				}

				if (85 <= nRandom && nRandom < 90)
				{
					return (MONEY_TYPE.GRADE3); // 광물
				}
				if (90 <= nRandom && nRandom < 95)
				{
					return (MONEY_TYPE.GRADE4); // 광물
				}
				return (MONEY_TYPE.GRADE5); // 광물
			}
		case ENEMY_TYPE.GRADE5:
			{
				// For example, a roll of 85 passes the 76 and 82 tests and lands in [82, 88),
				// giving GRADE3.
				if (nRandom < 76) 
				{
					return (MONEY_TYPE.GRADE1); // 모니터
				}
				
				if (76 <= nRandom && nRandom < 82)
				{
					return (MONEY_TYPE.GRADE2); // 광물
				}

				if (82 <= nRandom && nRandom < 88)
				{
					return (MONEY_TYPE.GRADE3); // 광물
				}
				if (88 <= nRandom && nRandom < 94)
				{
					return (MONEY_TYPE.GRADE4); // 광물
				}
				return (MONEY_TYPE.GRADE5); // 광물
			}
		case ENEMY_TYPE.GRADE6:
			{
				if (nRandom < 72) 
				{
					return (MONEY_TYPE.GRADE1); // 모니터
				}
				
				if (72 <= nRandom && nRandom < 79)
				{
					return (MONEY_TYPE.GRADE2); // 광물
				}

				if (79 <= nRandom && nRandom < 86)
				{
					return (MONEY_TYPE.GRADE3); // 광물
				}
				if (86 <= nRandom && nRandom < 93)
				{
					return (MONEY_TYPE.GRADE4); // 광물
				}
				return (MONEY_TYPE.GRADE5); // 광물
			}
		}

		UDebug.Assert(false);

		return (MONEY_TYPE.GRADE1);
	}

	public static string GetSpriteName(MONEY_TYPE eType)
	{
		switch (eType)
		{
			case MONEY_TYPE.GRADE1:		return "Money1";
			case MONEY_TYPE.GRADE2:		return "Money2";
			case MONEY_TYPE.GRADE3:		return "Money3";
			case MONEY_TYPE.GRADE4:		return "Money4";
			case MONEY_TYPE.GRADE5:		return "Money5";
		}

		UDebug.Assert(false);
		return "Money1";
	}

	/// <summary>
	/// Higher money grades, which GetMoneyType returns only above its thresholds, are worth more;
	/// GRADE3 is 20, twice the value of GRADE2.
	/// </summary>
	public static int GetAmount(MONEY_TYPE eType)
	{
		switch (eType)
		{
			case MONEY_TYPE.GRADE1:		return 	1;		//   1 
			case MONEY_TYPE.GRADE2:		return 	10;		//  10
			case MONEY_TYPE.GRADE3:		return 	20;		//  20
			case MONEY_TYPE.GRADE4:		return 	30;		// 30
			case MONEY_TYPE.GRADE5:		return 	40;		// 40
		}

		UDebug.Assert(false);
		return 1;
	}
}
