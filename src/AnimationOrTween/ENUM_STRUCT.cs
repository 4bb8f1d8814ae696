using UnityEngine;

namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1, Toggle = 0, Forward = 1,
	}

	public enum EnableCondition
	{
		DoNothing = 0, EnableThenPlay = 1,
	}

	public enum DisableCondition
	{
		DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1,
	}
}
public struct WAVE_NODE
{
	public long nMeterMin;
	public long nMeterMax;
	public float fSpawnTime;
	public float fSpeed;
	public ENEMY_TYPE[] listEnemy;
}

public struct DATA_TURRET_INFO
{
	public TURRET_TYPE eType;
	public int nLV;
}

public struct DATA_TRACTOR_BEAM_INFO
{
	public TRACTER_BEAM_TYPE eType;
	public int nLV;
}

public struct GUITURRET_INFO
{
	public UISprite spriteIcon;
	public UILabel labelLV;
	public GameObject target;
}

namespace tk2dRuntime
{
	/// <summary>
	/// Implemented by anything that uses a collection, and can force a build of that collection (ie. unloaded content)
	/// </summary>
	public interface ISpriteCollectionForceBuild
	{
		bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
		void ForceBuild();
	}
}
