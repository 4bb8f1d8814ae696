/*
 * Adds up frame deltas and reports when a set duration is reached. Ready zeroes the count when it
 * fires, so it repeats; ReadyNoReset stays true until Restart or SetTime zeroes it. SetToReady
 * makes the next check fire.
 */
using UnityEngine;

public class UTimeRegulator
{
	float m_nReadyTime;
	float m_nElapsedTime;
	
	public float ReadyTime { get { return m_nReadyTime; } }
	public float ElapsedTime { get { return m_nElapsedTime; } }

	public UTimeRegulator ()
	{
		m_nReadyTime = 0;
	}
	
	public UTimeRegulator ( float time )
	{
		m_nReadyTime = time;
	}
	
	public void SetTime( float time )
	{
		m_nReadyTime = time;
		m_nElapsedTime = 0;
	}
	
	/// <summary>
	/// For example, with a ready time of 3 and deltas of 1, the calls return false, false, then
	/// true, and any overshoot past the ready time is discarded.
	/// </summary>
	public bool Ready ( float delta )
	{
		m_nElapsedTime += delta;
		if( m_nElapsedTime < m_nReadyTime )
		{
			return false;
		}
		
		m_nElapsedTime = 0;
		return true;
	}


    public bool ReadyNoReset( float delta )
    {
        m_nElapsedTime += delta;
        if( m_nElapsedTime < m_nReadyTime )
        {
            return false;
        }
        
        return true;
    }

    public void SetToReady()
    {
        m_nElapsedTime = m_nReadyTime;
    }
	
	public void Restart()
	{
		m_nElapsedTime = 0;
	}
	
}
