/*
 * Shop prices. Upgrade prices are tables indexed by the level being bought (index 0 is unused); a
 * level past the end of a table costs the same as the last one, so the price label of a full slot
 * still shows a number. Fuel costs MINERAL_PER_FUEL minerals a unit. Mineral packages are bought
 * with gems, gem packages with dollars through the store.
 */
using System;

public class UDTShop
{
	private const int	MINERAL_PER_FUEL	= 1;

	private static int[]	s_arrPriceTurret	= { 0, 50, 100, 200, 350, 550, 800, 1100, 1500, 2000, 2600, 3300, 4100, 5000, 6000, 7200 };
	private static int[]	s_arrPriceBeam		= { 0, 50, 100, 200, 350, 550, 800, 1100, 1500, 2000, 2600 };
	private static int[]	s_arrPriceEngine	= { 0, 100, 150, 300, 500, 800, 1200, 1700, 2300, 3000, 4000 };
	private static int[]	s_arrPriceDrone		= { 0, 200, 300, 450, 650, 900, 1200, 1600, 2100, 2700, 3400, 4200, 5100, 6100, 7200, 8400 };

	private static int[]	s_arrGemPriceOfMineralPackage	= { 10, 50, 100 };
	private static int[]	s_arrAmountMineralPackage		= { 1000, 6000, 15000 };
	private static float[]	s_arrDollarPriceOfGemPackage	= { 0.99f, 4.99f, 9.99f };
	private static int[]	s_arrAmountGemPackage			= { 10, 55, 120 };

	public static int PriceTurret(int nLV)	{ return PriceOfLevel(s_arrPriceTurret, nLV); }
	public static int PriceBeam(int nLV)	{ return PriceOfLevel(s_arrPriceBeam, nLV); }
	public static int PriceEngine(int nLV)	{ return PriceOfLevel(s_arrPriceEngine, nLV); }
	public static int PriceDrone(int nLV)	{ return PriceOfLevel(s_arrPriceDrone, nLV); }

	/// <summary>
	/// The fuel that nMineral minerals buy; 0 when they buy none.
	/// </summary>
	public static int BuyableFuelByMineral(int nMineral)
	{
		return nMineral / MINERAL_PER_FUEL;
	}

	/// <summary>
	/// The minerals that nFuel units of fuel cost.
	/// </summary>
	public static int PriceOfFuel(int nFuel)
	{
		return nFuel * MINERAL_PER_FUEL;
	}

	public static int GemPriceOfMineralPackage(int index)	{ return s_arrGemPriceOfMineralPackage[index]; }
	public static int AmountMineralPackage(int index)		{ return s_arrAmountMineralPackage[index]; }
	public static float DollarPriceOfGemPackage(int index)	{ return s_arrDollarPriceOfGemPackage[index]; }
	public static int AmountGemPackage(int index)			{ return s_arrAmountGemPackage[index]; }

	private static int PriceOfLevel(int[] arrPrice, int nLV)
	{
		if(nLV >= arrPrice.Length)
			nLV = arrPrice.Length - 1;

		return arrPrice[nLV];
	}
}
