/*
 * Keeps a stack of spare UMessage objects, filled with 64 at creation. PopToUse adds another 64
 * whenever the stack is empty, so it never returns null. PushToRecycle clears a message before
 * stacking it. The stack has no upper limit, so every recycled message is kept.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


//
//
//
public class UMsgPool
{
  private const int MAX_MSG_POOL_SIZE = 64;
  private Stack m_arrMsgPool = new Stack();

  private static UMsgPool m_instance = null;
  private static UMsgPool inst
  {
    get
    {
      if (m_instance == null)
      {
        m_instance = new UMsgPool();
      }
      return m_instance;
    }
  }

  public UMsgPool()
  {
    Alloc();
  }

  // 메시지 풀 Pop
  public static UMessage PopToUse()
  {
    if( inst.m_arrMsgPool.Count == 0 )
    { 
      inst.Alloc();
    }

    return ( inst.m_arrMsgPool.Pop() as UMessage );
  }

  // 메시지 풀 Push
  public static void PushToRecycle(UMessage msg)
  {
    msg.Clear();
    inst.m_arrMsgPool.Push( msg );
  }
  
  // for debugging
  public static int MsgCount { get { return inst.m_arrMsgPool.Count; } }

  //
  //
  void Alloc()
  {
    for ( int n = 0; n < MAX_MSG_POOL_SIZE; n++ )
    { 
      m_arrMsgPool.Push( new UMessage() );
    }
  }
}
