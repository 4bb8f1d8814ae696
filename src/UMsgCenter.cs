/*
 * A global first-in, first-out queue of messages. PostMsg takes a message from UMsgPool and fills
 * its ID, optional sender and receiver, and any parameters, then enqueues it. PopMsg dequeues in
 * posting order or returns null when the queue is empty. Recycle clears a message and returns it
 * to the pool for reuse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


//
//
//
public class UMsgCenter
{
  private Queue m_MsgQ = new Queue();

  private static UMsgCenter m_instance = null;
  private static UMsgCenter inst
  {
    get
    {
      if (m_instance == null)
      {
        m_instance = new UMsgCenter();
      }
      return m_instance;
    }
  }

  public UMsgCenter()
  {
  }

  public static void Init()
  {	
  }

  //
  // 메시지 관리
  //
  public static void PostMsg( UMsgID nMsgID, int nSender, int nReceiver )
  {
    UMessage msg = UMsgPool.PopToUse();
    if (msg == null)
    { 
      return;
    }
    
    msg.Init( nMsgID, nSender, nReceiver );
    inst.m_MsgQ.Enqueue( msg );
  }

  public static void PostMsg( UMsgID nMsgID )
  {
    // With null there are no parameters, and sender and receiver stay at the pool's cleared value
    // of 0.
    PostMsg( nMsgID, null );
  }
  public static void PostMsg( UMsgID nMsgID, ArrayList arrParam )
  {
    UMessage msg = UMsgPool.PopToUse();
    if( msg == null ) 
		{ 
			return; 
		}

    msg.Init( nMsgID );
    if (arrParam != null)
    {
      // Parameters are copied one by one, so the caller's list is not kept by the message.
      for (int n = 0; n < arrParam.Count; n++)
      {
        msg.PushParam(arrParam[n]);
      }
    }
    
    inst.m_MsgQ.Enqueue( msg );
  }

  public static void PostMsg( UMsgID nMsgID, int nSender, int nReceiver, ArrayList arrParam )
  {
    UMessage msg = UMsgPool.PopToUse();
    if( msg == null )
		{
			return;
		}

    msg.Init( nMsgID, nSender, nReceiver );
    if( arrParam != null )
    {
      for (int n = 0; n < arrParam.Count; n++)
      {
        msg.PushParam(arrParam[n]);
      }
    }

    inst.m_MsgQ.Enqueue( msg );
  }

  public static UMessage PopMsg()
  {
    if (inst.m_MsgQ.Count == 0) return null;
    return ( inst.m_MsgQ.Dequeue() as UMessage );
  }

  public static void Recycle( UMessage msg )
  { 
		UMsgPool.PushToRecycle( msg ); 
  }
}
