/*
 * Static helpers: score is distance divided by 1,000,000 with truncation, and a rate is fOriginal
 * times fRatio over fMaxVal.
 */
using UnityEngine;

public class UFormula
{	
	public UFormula()
    {
    }

    public static long CalcScoreByDistance(long nDistance)
    {
        return nDistance / 1000000;
    }

    public static float CalcRateByMaxVal(float fOriginal, float fMaxVal, float fRatio)
    {
        return (fOriginal * fRatio) / fMaxVal;
    }
}
