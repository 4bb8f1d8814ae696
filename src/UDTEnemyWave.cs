/*
 * Holds a fixed, lazily built table of distance bands that sets enemy difficulty along the voyage.
 * Create fills the static list once. AddWave chains each band's start to the previous band's end
 * through m_CreationMeter, so the bands run contiguously from 0. Every public lookup calls Create
 * first and then scans for the band whose half-open range [nMeterMin, nMeterMax) holds the
 * distance, returning that band's enemy type, spawn interval or speed. A distance past the last
 * band, or below zero, matches no band and gets a fallback equal to the last band's value.
 */
using System.Collections.Generic;

public class UDTEnemyWave
{
	/// <summary>
	/// Bands are kept in ascending distance order, and because the ranges never overlap, at most
	/// one band matches a distance.
	/// </summary>
	private static List<WAVE_NODE> listWaves = new List<WAVE_NODE>();
	/// <summary>
	/// Set before any band is added and never reset, so repeated Create calls do nothing and the
	/// table cannot be rebuilt during a run.
	/// </summary>
	private static bool m_bCrated = false;

	/// <summary>
	/// Running end of the last band added; AddWave reads it as the next band's start and then
	/// advances it.
	/// </summary>
	private static long m_CreationMeter = 0;

	public static void Create()
	{
		if (m_bCrated == true)
		{
			return;
		}

		m_bCrated = true;
		m_CreationMeter = 0;

		// Thirty bands follow, 28 of the full gap and 2 of half the gap, so the table covers 0 to
		// 4,350,000,000.
		long nDistGap = 150000000;	// 150,000km
		float fSpawnTime = 3.0f;
		// Passed into AddWave's fSpd and stored as fSpeed. It drops by 20 with each tier, going
		// -170, -190, -210, -230, then -250, while fSpawnTime shrinks 3.0, 2.8, 2.5, 2.3, then
		// 2.0.
		float fStart_Y = -170.0f;

		AddWave(nDistGap, fSpawnTime, fStart_Y, 
			ENEMY_TYPE.GRADE1, 
			ENEMY_TYPE.GRADE1, 
			ENEMY_TYPE.GRADE1,
			ENEMY_TYPE.GRADE1,
			ENEMY_TYPE.GRADE1);
		AddWave(nDistGap, fSpawnTime, fStart_Y, 
			ENEMY_TYPE.GRADE1, 
			ENEMY_TYPE.GRADE1, 
			ENEMY_TYPE.GRADE1,
			ENEMY_TYPE.GRADE1,
			ENEMY_TYPE.GRADE2);
		AddWave(nDistGap, fSpawnTime, fStart_Y, 
			ENEMY_TYPE.GRADE1, 
			ENEMY_TYPE.GRADE1, 
			ENEMY_TYPE.GRADE1,
			ENEMY_TYPE.GRADE2,
			ENEMY_TYPE.GRADE2);
		// Half-length bands: the fourth runs from 450,000,000 to 525,000,000 and the fifth to
		// 600,000,000. The sixth therefore starts at 600,000,000 and the 2.8 tier at 750,000,000.
		AddWave(nDistGap / 2, fSpawnTime, fStart_Y, 
			ENEMY_TYPE.GRADE1, 
			ENEMY_TYPE.GRADE1, 
			ENEMY_TYPE.GRADE2,
			ENEMY_TYPE.GRADE2,
			ENEMY_TYPE.GRADE2);
		AddWave(nDistGap / 2, fSpawnTime, fStart_Y, 
			ENEMY_TYPE.GRADE1, 
			ENEMY_TYPE.GRADE2, 
			ENEMY_TYPE.GRADE2,
			ENEMY_TYPE.GRADE2,
			ENEMY_TYPE.GRADE2);
		AddWave(nDistGap, fSpawnTime, fStart_Y, 
			ENEMY_TYPE.GRADE2, 
			ENEMY_TYPE.GRADE2, 
			ENEMY_TYPE.GRADE2,
			ENEMY_TYPE.GRADE2,
			ENEMY_TYPE.GRADE2);
		fSpawnTime = 2.8f;
		fStart_Y -= 20;
		AddWave(nDistGap, fSpawnTime, fStart_Y, 
			ENEMY_TYPE.GRADE1, 
			ENEMY_TYPE.GRADE2, 
			ENEMY_TYPE.GRADE2,
			ENEMY_TYPE.GRADE2,
			ENEMY_TYPE.GRADE3);
		AddWave(nDistGap, fSpawnTime, fStart_Y, 
			ENEMY_TYPE.GRADE1, 
			ENEMY_TYPE.GRADE2, 
			ENEMY_TYPE.GRADE2,
			ENEMY_TYPE.GRADE3,
			ENEMY_TYPE.GRADE3);
		AddWave(nDistGap, fSpawnTime, fStart_Y, 
			ENEMY_TYPE.GRADE1, 
			ENEMY_TYPE.GRADE2, 
			ENEMY_TYPE.GRADE3,
			ENEMY_TYPE.GRADE3,
			ENEMY_TYPE.GRADE3);
		AddWave(nDistGap, fSpawnTime, fStart_Y, 
			ENEMY_TYPE.GRADE2, 
			ENEMY_TYPE.GRADE2, 
			ENEMY_TYPE.GRADE3,
			ENEMY_TYPE.GRADE3,
			ENEMY_TYPE.GRADE3);
		AddWave(nDistGap, fSpawnTime, fStart_Y, 
			ENEMY_TYPE.GRADE2, 
			ENEMY_TYPE.GRADE3, 
			ENEMY_TYPE.GRADE3,
			ENEMY_TYPE.GRADE3,
			ENEMY_TYPE.GRADE3);
		AddWave(nDistGap, fSpawnTime, fStart_Y, 
			ENEMY_TYPE.GRADE3, 
			ENEMY_TYPE.GRADE3, 
			ENEMY_TYPE.GRADE3,
			ENEMY_TYPE.GRADE3,
			ENEMY_TYPE.GRADE3);
		fSpawnTime = 2.5f;
		fStart_Y -= 20;
		AddWave(nDistGap, fSpawnTime, fStart_Y, 
			ENEMY_TYPE.GRADE1, 
			ENEMY_TYPE.GRADE2, 
			ENEMY_TYPE.GRADE3,
			ENEMY_TYPE.GRADE3,
			ENEMY_TYPE.GRADE4);
		AddWave(nDistGap, fSpawnTime, fStart_Y, 
			ENEMY_TYPE.GRADE1, 
			ENEMY_TYPE.GRADE2, 
			ENEMY_TYPE.GRADE3,
			ENEMY_TYPE.GRADE4,
			ENEMY_TYPE.GRADE4);
		AddWave(nDistGap, fSpawnTime, fStart_Y, 
			ENEMY_TYPE.GRADE2, 
			ENEMY_TYPE.GRADE3, 
			ENEMY_TYPE.GRADE4,
			ENEMY_TYPE.GRADE4,
			ENEMY_TYPE.GRADE4);
		AddWave(nDistGap, fSpawnTime, fStart_Y, 
			ENEMY_TYPE.GRADE3, 
			ENEMY_TYPE.GRADE4, 
			ENEMY_TYPE.GRADE4,
			ENEMY_TYPE.GRADE4,
			ENEMY_TYPE.GRADE4);
		AddWave(nDistGap, fSpawnTime, fStart_Y, 
			ENEMY_TYPE.GRADE4, 
			ENEMY_TYPE.GRADE4, 
			ENEMY_TYPE.GRADE4,
			ENEMY_TYPE.GRADE4,
			ENEMY_TYPE.GRADE4);
		fSpawnTime = 2.3f;
		fStart_Y -= 20;
		AddWave(nDistGap, fSpawnTime, fStart_Y, 
			ENEMY_TYPE.GRADE1, 
			ENEMY_TYPE.GRADE2, 
			ENEMY_TYPE.GRADE3,
			ENEMY_TYPE.GRADE4,
			ENEMY_TYPE.GRADE5);
		AddWave(nDistGap, fSpawnTime, fStart_Y, 
			ENEMY_TYPE.GRADE2, 
			ENEMY_TYPE.GRADE3, 
			ENEMY_TYPE.GRADE4,
			ENEMY_TYPE.GRADE5,
			ENEMY_TYPE.GRADE5);
		AddWave(nDistGap, fSpawnTime, fStart_Y, 
			ENEMY_TYPE.GRADE3, 
			ENEMY_TYPE.GRADE4, 
			ENEMY_TYPE.GRADE5,
			ENEMY_TYPE.GRADE5,
			ENEMY_TYPE.GRADE5);
		AddWave(nDistGap, fSpawnTime, fStart_Y, 
			ENEMY_TYPE.GRADE4, 
			ENEMY_TYPE.GRADE5, 
			ENEMY_TYPE.GRADE5,
			ENEMY_TYPE.GRADE5,
			ENEMY_TYPE.GRADE5);
		AddWave(nDistGap, fSpawnTime, fStart_Y, 
			ENEMY_TYPE.GRADE5, 
			ENEMY_TYPE.GRADE5, 
			ENEMY_TYPE.GRADE5,
			ENEMY_TYPE.GRADE5,
			ENEMY_TYPE.GRADE5);
		fSpawnTime = 2.0f;
		fStart_Y -= 20;

		AddWave(nDistGap, fSpawnTime, fStart_Y, 
			ENEMY_TYPE.GRADE2, 
			ENEMY_TYPE.GRADE3, 
			ENEMY_TYPE.GRADE4,
			ENEMY_TYPE.GRADE5,
			ENEMY_TYPE.GRADE6);
		AddWave(nDistGap, fSpawnTime, fStart_Y, 
			ENEMY_TYPE.GRADE3, 
			ENEMY_TYPE.GRADE4, 
			ENEMY_TYPE.GRADE5,
			ENEMY_TYPE.GRADE6,
			ENEMY_TYPE.GRADE6);
		AddWave(nDistGap, fSpawnTime, fStart_Y, 
			ENEMY_TYPE.GRADE4, 
			ENEMY_TYPE.GRADE5, 
			ENEMY_TYPE.GRADE6,
			ENEMY_TYPE.GRADE6,
			ENEMY_TYPE.GRADE6);
		AddWave(nDistGap, fSpawnTime, fStart_Y, 
			ENEMY_TYPE.GRADE5, 
			ENEMY_TYPE.GRADE6, 
			ENEMY_TYPE.GRADE6,
			ENEMY_TYPE.GRADE6,
			ENEMY_TYPE.GRADE6);
		AddWave(nDistGap, fSpawnTime, fStart_Y, 
			ENEMY_TYPE.GRADE6, 
			ENEMY_TYPE.GRADE6, 
			ENEMY_TYPE.GRADE6,
			ENEMY_TYPE.GRADE6,
			ENEMY_TYPE.GRADE6);
		AddWave(nDistGap, fSpawnTime, fStart_Y, 
			ENEMY_TYPE.GRADE6, 
			ENEMY_TYPE.GRADE6, 
			ENEMY_TYPE.GRADE6,
			ENEMY_TYPE.GRADE6,
			ENEMY_TYPE.GRADE6);
		AddWave(nDistGap, fSpawnTime, fStart_Y, 
			ENEMY_TYPE.GRADE6, 
			ENEMY_TYPE.GRADE6, 
			ENEMY_TYPE.GRADE6,
			ENEMY_TYPE.GRADE6,
			ENEMY_TYPE.GRADE6);
		AddWave(nDistGap, fSpawnTime, fStart_Y, 
			ENEMY_TYPE.GRADE6, 
			ENEMY_TYPE.GRADE6, 
			ENEMY_TYPE.GRADE6,
			ENEMY_TYPE.GRADE6,
			ENEMY_TYPE.GRADE6);
	}

	/// <summary>
	/// nIndex picks one of the five slots in the matching band's array, so it must be 0 to 4 or the
	/// lookup throws IndexOutOfRangeException. For example, distance 400,000,000 falls in the third
	/// band [300,000,000, 450,000,000), where slot 4 is GRADE2.
	/// </summary>
	public static ENEMY_TYPE GetEnemyType(long nDistance, int nIndex)
	{
		Create();

		for (int i = 0; i < listWaves.Count; ++i)
		{
			WAVE_NODE WaveInfo = listWaves[i];

			if (WaveInfo.nMeterMin <= nDistance && nDistance < WaveInfo.nMeterMax)
			{
				return WaveInfo.listEnemy[nIndex];
			}
		}

		// 한계가 없이 끝없이 여행 한다면 마지막 노드의 데이터가 무한 반복되게 함.
		return ENEMY_TYPE.GRADE6;
	}

	/// <summary>
	/// Uses the same scan as GetEnemyType; for example, 800,000,000 lies in the seventh band and
	/// gives 2.8.
	/// </summary>
	public static float GetSpawnTime(long nDistance)
	{
		Create();

		for (int i = 0; i < listWaves.Count; ++i)
		{
			WAVE_NODE WaveInfo = listWaves[i];

			if (WaveInfo.nMeterMin <= nDistance && nDistance < WaveInfo.nMeterMax)
			{
				return WaveInfo.fSpawnTime;
			}
		}

		// default
		return 2.0f;
	}

	/// <summary>
	/// Returns the band's fSpeed, which is the fStart_Y value in force when that band was added;
	/// 800,000,000 gives -190.
	/// </summary>
	public static float GetSpeed(long nDistance)
	{
		Create();

		for (int i = 0; i < listWaves.Count; ++i)
		{
			WAVE_NODE WaveInfo = listWaves[i];

			if (WaveInfo.nMeterMin <= nDistance && nDistance < WaveInfo.nMeterMax)
			{
				return WaveInfo.fSpeed;
			}
		}

		// default
		return -250.0f;
	}

	/// <summary>
	/// Appends one band starting at m_CreationMeter and spanning nDistGap, so the call order fixes
	/// each band's position. The five enemy types are stored in a new array per band.
	/// </summary>
	private static void AddWave(
		long nDistGap, 
		float fSpawnTime, 
		float fSpd,
		ENEMY_TYPE e1, 
		ENEMY_TYPE e2, 
		ENEMY_TYPE e3,
		ENEMY_TYPE e4,
		ENEMY_TYPE e5)
	{
		WAVE_NODE WaveInfo;

		WaveInfo							= new WAVE_NODE();
		WaveInfo.nMeterMin					= m_CreationMeter;
		WaveInfo.nMeterMax					= m_CreationMeter + nDistGap;
		WaveInfo.fSpawnTime					= fSpawnTime;
		WaveInfo.fSpeed						= fSpd;
		WaveInfo.listEnemy					= new ENEMY_TYPE[] { e1, e2, e3, e4, e5 };

		listWaves.Add(WaveInfo);

		m_CreationMeter += nDistGap;
	}
}
