/*
 * Routes each UMessage by its id to a single registered handler. The constructor instantiates four
 * handler groups and gives each one this manager. ProcEvent returns false for an unknown id and
 * otherwise returns the handler's result. AddHandler allows one handler per id; a duplicate is
 * logged and ignored.
 */
using System;
using System.Collections.Generic;

public delegate bool EventHandler(UMessage msg);

public class UMsgHandlerMgr
{
    Dictionary<UMsgID, EventHandler> m_dicHandler = new Dictionary<UMsgID, EventHandler>();

    public UMsgHandlerMgr()
    {
		new UMsgHandler_Title(this);
		new UMsgHandler_Credit(this);
        new UMsgHandler_Shop(this);
        new UMsgHandler_Comm(this);
    }

    public void Clear()
    {
        m_dicHandler.Clear();
    }

    public bool ProcEvent(UMessage msg)
    {
        if( false == m_dicHandler.ContainsKey( msg.id ) )
            return false;

        return m_dicHandler[msg.id](msg);
    }

    public void AddHandler(UMsgID eMsgID, EventHandler handler)
    {
        if (m_dicHandler.ContainsKey(eMsgID))
        {
            UDebug.LogError("Error! Already exist MsgID(" + eMsgID.ToString());
            return;
        }

        m_dicHandler.Add(eMsgID, handler);
    }
}
