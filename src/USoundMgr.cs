/*
 * Plays one-shot sound effects and planet voice lines through static methods. Each method loads
 * its clip from UAssetFinder.Sound on the first call and caches it in a static field, so later
 * calls reuse that clip. Playback goes through AudioSource.PlayClipAtPoint at the world origin.
 * The hit-explosion and lock-on sounds play at volume 0.5 and the mineral pickup at 0.4; the rest
 * use the default volume.
 */
using UnityEngine;

public class USoundMgr
{

	/// <summary>
	/// The clip caches are static and start null; a field stays null until its Play method first
	/// runs, and once loaded it lasts as long as the class itself.
	/// </summary>
	static AudioClip clipNotEnoughMinerals = null;
	static AudioClip clipNotEnoughGems = null;
	static AudioClip clipUpgrade = null;
	static AudioClip clipFuelIsFull = null;
	static AudioClip clipSupply = null;
	static AudioClip clipEngineIgnition = null;
    
    /// <summary>
    /// These four clips are played with an explicit, reduced volume scale.
    /// </summary>
    static AudioClip clipHitExplosionEnemy = null;
    static AudioClip clipHitExplosionPlayer = null;
    static AudioClip clipLockOn = null;
    static AudioClip clipTakeMineral = null;
    
    /// <summary>
    /// The voice-line clips, one field and one Play method per planet, with no lookup by index.
    /// </summary>
    static AudioClip clipThis0Earth = null;
    static AudioClip clipThis1Moon = null;
    static AudioClip clipThis2Mars = null;
    static AudioClip clipThis3Jupiter = null;
    static AudioClip clipThis4Saturn = null;
    static AudioClip clipThis5Uranus = null;
    static AudioClip clipThis6Neptune = null;
	
	public static void PlayNotEnoughMinerals()
	{
		// Null doubles as "not loaded yet", so if the loader returns null, the next call simply
		// tries the load again.
		if( clipNotEnoughMinerals == null )
		{
			clipNotEnoughMinerals = UAssetFinder.Sound.LoadSoundNotEnoughMinerals();
		}
			
		// PlayClipAtPoint creates a temporary audio source at the origin and destroys it when the
		// clip ends, so calls that overlap play overlapping copies.
		AudioSource.PlayClipAtPoint( clipNotEnoughMinerals, Vector3.zero );
	}
	
	public static void PlayNotEnoughGems()
	{
		if( clipNotEnoughGems == null )
		{
			clipNotEnoughGems = UAssetFinder.Sound.LoadSoundNotEnoughGems();
		}
			
		AudioSource.PlayClipAtPoint( clipNotEnoughGems, Vector3.zero );
	}
	
	public static void PlayUpgrade()
	{
		if( clipUpgrade == null )
		{
			clipUpgrade = UAssetFinder.Sound.LoadSoundUpgrade();
		}
			
		AudioSource.PlayClipAtPoint( clipUpgrade, Vector3.zero );	
	}
	
	public static void PlayFuelIsFull()
	{
		if( clipFuelIsFull == null )
		{
			clipFuelIsFull = UAssetFinder.Sound.LoadSoundFuelIsFull();
		}
			
		AudioSource.PlayClipAtPoint( clipFuelIsFull, Vector3.zero );	
	}
	
	public static void PlaySupply()
	{
		if( clipSupply == null )
		{
			clipSupply = UAssetFinder.Sound.LoadSoundSupply();
		}
			
		AudioSource.PlayClipAtPoint( clipSupply, Vector3.zero );	
	}
	
	public static void PlayEngineIgnition()
	{
		if( clipEngineIgnition == null )
		{
			// The clip for this method comes from the LoadSE_Inferno_AMBIENT loader.
			clipEngineIgnition = UAssetFinder.Sound.LoadSE_Inferno_AMBIENT();
		}
			
		AudioSource.PlayClipAtPoint( clipEngineIgnition, Vector3.zero );	
	}

    public static void PlayHitExplosionEnemy()
    {
        if ( clipHitExplosionEnemy == null )
        {
            clipHitExplosionEnemy = UAssetFinder.Sound.LoadSE_HitExplosionEnemy();
        }

        // The third argument scales the volume to half.
        AudioSource.PlayClipAtPoint( clipHitExplosionEnemy, Vector3.zero, 0.5f );
    }

    public static void PlayHitExplosionPlayer()
    {
        if (clipHitExplosionPlayer == null)
        {
            clipHitExplosionPlayer = UAssetFinder.Sound.LoadSE_HitExplosionPlayer();
        }

        // Half volume, the same as the enemy hit sound.
        AudioSource.PlayClipAtPoint(clipHitExplosionPlayer, Vector3.zero, 0.5f );
    }

    public static void PlayLockOn()
    {
        if( clipLockOn == null )
        {
            clipLockOn = UAssetFinder.Sound.LoadSE_LockOn();
        }

        AudioSource.PlayClipAtPoint( clipLockOn, Vector3.zero, 0.5f );
    }
  
    public static void PlayTakeMineral()
    {
        if( clipTakeMineral == null )
        {
            clipTakeMineral = UAssetFinder.Sound.LoadSE_TakeMineral();
        }

        // At 0.4 this is the quietest sound here, below the 0.5 used for hits and lock-on.
        AudioSource.PlayClipAtPoint( clipTakeMineral, Vector3.zero, 0.4f );
    }

    public static void PlayThisPlanetIsEarth()
    {
        if( clipThis0Earth == null )
        {
            clipThis0Earth = UAssetFinder.Sound.LoadVocThisEarth();
        }

        // The planet voice lines play at the default full volume.
        AudioSource.PlayClipAtPoint( clipThis0Earth, Vector3.zero );
    }

    public static void PlayThisPlanetIsMoon()
    {
        if( clipThis1Moon == null )
        {
            clipThis1Moon = UAssetFinder.Sound.LoadVocThisMoon();
        }

        AudioSource.PlayClipAtPoint( clipThis1Moon, Vector3.zero );
    }

    public static void PlayThisPlanetIsMars()
    {
        if( clipThis2Mars == null )
        {
            clipThis2Mars = UAssetFinder.Sound.LoadVocThisMars();
        }

        AudioSource.PlayClipAtPoint( clipThis2Mars, Vector3.zero );
    }

    public static void PlayThisPlanetIsJupiter()
    {
        if( clipThis3Jupiter == null )
        {
            clipThis3Jupiter = UAssetFinder.Sound.LoadVocThisJupiter();
        }

        AudioSource.PlayClipAtPoint( clipThis3Jupiter, Vector3.zero );
    }

    public static void PlayThisPlanetIsSaturn()
    {
        if( clipThis4Saturn == null )
        {
            clipThis4Saturn = UAssetFinder.Sound.LoadVocThisSaturn();
        }

        AudioSource.PlayClipAtPoint( clipThis4Saturn, Vector3.zero );
    }

    public static void PlayThisPlanetIsUranus()
    {
        if( clipThis5Uranus == null )
        {
            clipThis5Uranus = UAssetFinder.Sound.LoadVocThisUranus();
        }

        AudioSource.PlayClipAtPoint( clipThis5Uranus, Vector3.zero );
    }

    public static void PlayThisPlanetIsNeptune()
    {
        if( clipThis6Neptune == null )
        {
            clipThis6Neptune = UAssetFinder.Sound.LoadVocThisNeptune();
        }

        AudioSource.PlayClipAtPoint( clipThis6Neptune, Vector3.zero );
    }
}
