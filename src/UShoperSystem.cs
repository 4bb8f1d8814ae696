/*
 * Static shop rules over the global play data. Each Buyable method checks level caps and price,
 * and on most refusals shows a message box and plays a sound. The matching Upgrade or Buy method
 * repeats the checks silently, raises the level, deducts minerals and saves. Buying fuel converts
 * minerals to fuel capped by tank space, and mineral and gem packages are chosen by index.
 */
using UnityEngine;

public class UShoperSystem
{
	/// <summary>
	/// Check buyable turret
	/// </summary>
	/// <param name="index"></param>
	/// <returns></returns>
	public static bool BuyableTurret(int index, int nCurMoney)
	{	
		// A count above the cap returns false without a message.
		if(UGlobal.gPlayData.GetTurretCount() > UConst.MAX_TURRET_COUNT)
		{
			return false;
		}
		
		int curLV = UGlobal.gPlayData.GetTurretLV(index);
		// Turret levels are capped by MAX_MISSILE_LV, and at or above it the purchase is refused.
		if(curLV >= UConst.MAX_MISSILE_LV)
		{
			UMsgRouter.ShopShowMsgBoxOK("Turret Level is Full");
			return false;
		}
		
		// The price is that of the next level, curLV + 1.
		int nPrice = UDTShop.PriceTurret(curLV + 1);
		if(nCurMoney < nPrice)
		{
			UMsgRouter.ShopShowMsgBoxOK("Not Enough Minerals");
            USoundMgr.PlayNotEnoughMinerals();
            return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Check buyable beam
	/// </summary>
	/// <param name="index"></param>
	/// <returns></returns>
	public static bool BuyableTractorBeam(int index, int nCurMoney)
	{
		// Beam count is compared with the turret count cap, and a count above it returns false
		// silently.
		if(UGlobal.gPlayData.GetTractorBeamCount() > UConst.MAX_TURRET_COUNT)
		{
			return false;
		}
		
		int curLV = UGlobal.gPlayData.GetTractorBeamLV(index);
		if(curLV >= UConst.MAX_TRACTOR_BEAM_LV)
		{
			UMsgRouter.ShopShowMsgBoxOK("Turret Level is Full");
			return false;
		}
		
		int nPrice = UDTShop.PriceBeam(curLV + 1);
        if (nCurMoney < nPrice)
		{
            UMsgRouter.ShopShowMsgBoxOK("Not Enough Minerals");
            USoundMgr.PlayNotEnoughMinerals();
            return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Check buyable engine
	/// </summary>
	/// <returns></returns>
	public static bool BuyableEngine(int nCurMoney)
	{
		int curLV = UGlobal.gPlayData.nEngineLV;
		// The engine has one level, not a level per index like turrets and beams.
		if(curLV >= UConst.MAX_ENGINE_LV)
		{
			UMsgRouter.ShopShowMsgBoxOK("Engine Level is Full");
			return false;
		}
		
		int nPrice = UDTShop.PriceEngine(curLV + 1);
		if(nCurMoney < nPrice)
		{
            UMsgRouter.ShopShowMsgBoxOK("Not Enough Minerals");
            USoundMgr.PlayNotEnoughMinerals();
            return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Upgrade turret
	/// </summary>
	/// <param name="index"></param>
	/// <returns></returns>
	public static void UpgradeTurret(int index, int nMoney, int nLV, bool bCheat)
	{
		// Adds nLV levels clamped to the cap but charges only the next level's price. If the cap
		// were 5, a turret at level 3 with nLV 2 becomes level 5 for PriceTurret(4). With bCheat,
		// the money check, the deduction and the save are all skipped.
		int curLV = UGlobal.gPlayData.GetTurretLV(index);
		if(curLV >= UConst.MAX_MISSILE_LV)
		{
			return;
		}
		
		int nPrice = UDTShop.PriceTurret(curLV + 1);
		if (bCheat == false && nMoney < nPrice)
		{
			return;
		}
		
		curLV += nLV;
		if (curLV >= UConst.MAX_MISSILE_LV)
		{
			curLV = UConst.MAX_MISSILE_LV;
		}
		
		UGlobal.gPlayData.SetTurretLV(index, curLV);
		
		if(bCheat)
		{
			return;
		}
		
		// Minerals are deducted only after the level is written, then the save runs.
		UGlobal.gPlayData.DecreaseMineral(nPrice);
		
		USaveLoadMgr.Save();
	}
	
	/// <summary>
	/// Upgrade beam
	/// </summary>
	/// <param name="index"></param>
	/// <returns></returns>
	public static void UpgradeTractorBeam(int index, int nMoney, int nLV, bool bCheat)
	{
		// Same flow as UpgradeTurret, using the tractor beam level cap and beam prices.
		int curLV = UGlobal.gPlayData.GetTractorBeamLV(index);
		if(curLV >= UConst.MAX_TRACTOR_BEAM_LV)
		{
			return;
		}
		
		int nPrice = UDTShop.PriceBeam(curLV + 1);
		if(bCheat == false && nMoney < nPrice)
		{
			return;
		}
		
		curLV += nLV;
		if (curLV >= UConst.MAX_TRACTOR_BEAM_LV)
		{
			curLV = UConst.MAX_TRACTOR_BEAM_LV;
		}
		
		UGlobal.gPlayData.SetTractorBeamLV(index, curLV);
		
		if(bCheat)
		{
			return;
		}
		
		UGlobal.gPlayData.DecreaseMineral(nPrice);
		
		USaveLoadMgr.Save();
	}
	
	/// <summary>
	/// Upgrade engine
	/// </summary>
	/// <returns></returns>
	public static void UpgradeEngine(int nMoney, int nLV, bool bCheat)
	{
		// Same flow as UpgradeTurret, applied to the single engine level.
		int curLV = UGlobal.gPlayData.nEngineLV;
		if(curLV >= UConst.MAX_ENGINE_LV)
		{
			return;
		}
		
		int nPrice = UDTShop.PriceEngine(curLV + 1);
		if(bCheat == false && nMoney < nPrice)
		{
			return;
		}
		
		curLV += nLV;
		if (curLV >= UConst.MAX_ENGINE_LV)
		{
			curLV = UConst.MAX_ENGINE_LV;
		}
		
		UGlobal.gPlayData.SetEngineLV(curLV);
		if(bCheat)
		{
			return;
		}
		
		UGlobal.gPlayData.DecreaseMineral(nPrice);
		
		USaveLoadMgr.Save();
	}
	
	public static void BuyFuel()
    {
        // A full tank is refused with a message and a sound before any minerals are looked at.
        if(UGlobal.gPlayData.nFuel >= UConst.MAX_FUEL_AMOUNT)
        {
            UMsgRouter.ShopShowMsgBoxOK("Fuel is full");
            USoundMgr.PlayFuelIsFull();
            return;
        }

		// Converts the whole mineral balance to a fuel amount, and 0 means nothing is affordable.
		int nBuyableFuel = UDTShop.BuyableFuelByMineral(UGlobal.gPlayData.nMineral);
		if(nBuyableFuel == 0)
		{
			UMsgRouter.ShopShowMsgBoxOK("Not Enough Minerals");
            USoundMgr.PlayNotEnoughMinerals();
            return;
		}
		
		// Clamps to the space left in the tank: if the cap were 500, fuel at 480 with 50 buyable
		// buys only 20. The price below is recomputed from that clamped amount.
		int fuelDiff = UConst.MAX_FUEL_AMOUNT - UGlobal.gPlayData.nFuel;
		if(nBuyableFuel > fuelDiff)
		{
			nBuyableFuel = fuelDiff;			
		}
		
		int nMineral = UDTShop.PriceOfFuel(nBuyableFuel);
		UGlobal.gPlayData.IncreaseFuel(nBuyableFuel);
		UGlobal.gPlayData.DecreaseMineral(nMineral);
        // Refreshes the shop's fuel display with the new amount before saving.
        UGlobal.gGUIMgrShop.FuelInfo.Refresh(UGlobal.gPlayData.nFuel);

        UMsgRouter.ShopShowNotiRibbon("Supply");

        USoundMgr.PlaySupply();
        USaveLoadMgr.Save();
    }

    // Buy fuel with up to 100 minerals
    public static void BuyFuel100()
    {
        if (UGlobal.gPlayData.nFuel >= UConst.MAX_FUEL_AMOUNT)
        {
            UMsgRouter.ShopShowMsgBoxOK("Fuel is full");
            USoundMgr.PlayFuelIsFull();
            return;
        }

        int miner = UGlobal.gPlayData.nMineral;
        // Offers at most 100 minerals for conversion, and the rest of the flow matches BuyFuel.
        if (miner > 100) miner = 100;

        int nBuyableFuel = UDTShop.BuyableFuelByMineral(miner);


        if (nBuyableFuel == 0)
        {
            UMsgRouter.ShopShowMsgBoxOK("Not Enough Minerals");
            USoundMgr.PlayNotEnoughMinerals();
            return;
        }


        int fuelDiff = UConst.MAX_FUEL_AMOUNT - UGlobal.gPlayData.nFuel;
        if (nBuyableFuel > fuelDiff)
        {
            nBuyableFuel = fuelDiff;
        }

        int nMineral = UDTShop.PriceOfFuel(nBuyableFuel);
        UGlobal.gPlayData.IncreaseFuel(nBuyableFuel);
        UGlobal.gPlayData.DecreaseMineral(nMineral);
        UGlobal.gGUIMgrShop.FuelInfo.Refresh(UGlobal.gPlayData.nFuel);

        UMsgRouter.ShopShowNotiRibbon("Supply");

        USoundMgr.PlaySupply();
        USaveLoadMgr.Save();
    }

    public static bool BuyableDrone(int nCurMoney)
	{
		int curlv = UGlobal.gPlayData.nDroneLV;
		// Drone level is one global value, and refusals show a message like the other checks.
		if(curlv >= UConst.MAX_DRONE_LV)
		{
			UMsgRouter.ShopShowMsgBoxOK("Drone Level is Full");
			return false;
		}

		int nPrice = UDTShop.PriceDrone(curlv+1);
        if(nCurMoney < nPrice)
        {
            UMsgRouter.ShopShowMsgBoxOK("Not Enough Minerals");
            USoundMgr.PlayNotEnoughMinerals();
            return false;
        }

		return true;
    }
	
    public static void BuyDrone(int nMoney, int nLV)
    {
        // Unlike the upgrade methods, this has no cheat path. It adds nLV levels clamped to the
        // cap and charges the next level's price.
        int nCurLv = UGlobal.gPlayData.nDroneLV;
        if(nCurLv >= UConst.MAX_DRONE_LV)
        {
            return;
        }
            int nPrice = UDTShop.PriceDrone(nCurLv + 1);
            if(nMoney < nPrice)
        {
            return;
        }

        nCurLv += nLV;
        if (nCurLv >= UConst.MAX_DRONE_LV)
        {
            nCurLv = UConst.MAX_DRONE_LV;
        }

        UGlobal.gPlayData.SetDroneLV(nCurLv);
        UGlobal.gPlayData.DecreaseMineral(nPrice);
        USaveLoadMgr.Save();
    }

	/// <summary>
	/// 미네랄 구입
	/// </summary>
	/// <param name="index"></param>
	/// <returns></returns>
	public static void BuyMineral(int index)
	{
		// Only package indices below 3 go on.
		if(index >= 3)
		{
			return;
		}

		int nPrice = UDTShop.GemPriceOfMineralPackage(index);
		if(nPrice > UGlobal.gPlayData.nGem)
		{
			UMsgRouter.ShopShowMsgBoxOK("Not Enough Gems");
            USoundMgr.PlayNotEnoughGems();
            // On a gem shortfall, also opens the charge-money view with false.
            UMsgRouter.ShopShowChargeMoney(false);
            return;
		}
		int nAmount = UDTShop.AmountMineralPackage(index);
		UGlobal.gPlayData.IncreaseMineral(nAmount);
		UGlobal.gPlayData.DecreaseGem(nPrice);

		USoundMgr.PlayTakeMineral();
		USaveLoadMgr.Save();
		UMsgRouter.ShopShowMsgBoxOK("Bought Minerals");
	}
	
	/// <summary>
	/// 젬 구입
	/// </summary>
	/// <param name="index"></param>
	public static void BuyGem(int index)
	{
		if(index >= 3)
		{
			return;
		}

		// Credits the package's gem amount and saves, and no balance is checked or deducted here.
		float fDollarPrice = UDTShop.DollarPriceOfGemPackage(index);
        int nAmount = UDTShop.AmountGemPackage(index);
		UGlobal.gPlayData.IncreaseGem(nAmount);
		USoundMgr.PlayTakeMineral();
		USaveLoadMgr.Save();
	}
}
