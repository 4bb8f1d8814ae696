/*
 * A reusable message holding an ID, sender and receiver numbers, and an ordered list of untyped
 * parameters. It is filled through Init and PushParam and reset by Clear before it goes back to
 * the pool.
 */
using UnityEngine;
using System.Collections;
using System;

//
//
//
public class UMessage
{
  private UMsgID m_id;
  public UMsgID id { get { return m_id; } }

  private int m_Sender;
  public int Sender { get { return m_Sender; } }

  private int m_Receiver;
  public int Receiver { get { return m_Receiver; } }

  private ArrayList m_arrParam = new ArrayList();

  public UMessage()
  {
  }
  
  public void Init( UMsgID id )
  {
    m_id = id;
  }

  public void Init(UMsgID id, int nSender, int mReceiver)
  {
    m_id = id;
    m_Sender = nSender;
    m_Receiver = mReceiver;
  }

  public void Clear()
  {
    // Clear uses SYS_SCENE_PAUSE as the default ID.
    m_id = UMsgID.SYS_SCENE_PAUSE;
    m_Sender = 0;
    m_Receiver = 0;
    m_arrParam.Clear();
  }

  public void PushParam( object param )
  {
    m_arrParam.Add( param );
  }

  public object GetParam( int nIndex )
  {
		// An index past the end returns null, while a negative index still throws from ArrayList.
		if( m_arrParam.Count <= nIndex ) return null;

		return m_arrParam[ nIndex ];
  }

	public bool GetParam<T>( int nIndex, ref T data )
	{
    if (m_arrParam.Count <= nIndex) return false;

    // Direct cast, so a stored value of another type throws InvalidCastException.
    data = (T)m_arrParam[nIndex];
    return true;
  }
}
