/*
 * A stack of reusable objects. Allocate fills it up to the given size. Pop hands out a pooled
 * object, or makes a new one when the stack is empty. Push takes an object back with no size
 * limit. Destroy frees only the objects currently in the stack, so popped objects that were never
 * pushed back are not freed.
 */
using System;
using System.Collections.Generic;

///<summary>
/// Keeps objects made by the create function for reuse; the delete function frees them.
/// </summary>
public class UObjectPool<T>
{
    int m_nSize;
    Func<T> m_funcCreate;
    Action<T> m_funcDelete;
    Stack<T> m_stackPool = new Stack<T>();

    public UObjectPool(int nSize, Func<T> funcCreate, Action<T> funcDelete)
    {
        m_nSize = nSize;
        m_funcCreate = funcCreate;
        m_funcDelete = funcDelete;
    }

    public void Allocate()
    {
        while (m_stackPool.Count < m_nSize)
        {
            m_stackPool.Push(m_funcCreate());
        }
    }

    public T Pop()
    {
        if (m_stackPool.Count == 0)
        {
            return m_funcCreate();
        }
        return m_stackPool.Pop();
    }

    public void Push(T obj)
    {
        m_stackPool.Push(obj);
    }

    public void Destroy()
    {
        foreach (T obj in m_stackPool)
        {
            m_funcDelete(obj);
        }
        m_stackPool.Clear();
    }
}
