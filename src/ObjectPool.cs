/*
 * Generic pool of reference objects. The constructor fills a stack with maxcount new instances,
 * and Spawn pops one or, if allowed, creates one when the stack is empty. Recycle pushes objects
 * back until the stack holds m_MaxCount. m_NoRecycleCount rises in Spawn unless it returns default
 * early, and falls on each non-null Recycle, even a rejected one.
 */
using System.Collections;
using System.Collections.Generic;
public class ObjectPool<T> where T : class, new()
{
    protected int m_NoRecycleCount;
    protected Stack<T> m_Pool = new Stack<T>();
    protected int m_MaxCount = 100;
    public ObjectPool(int maxcount)
    {
        m_MaxCount = maxcount;
        for (int i = 0; i < maxcount; i++)
        {
            m_Pool.Push(new T());
        }
    }

    public T Spawn(bool creatIfPoolEmpty)
    {
        if (m_Pool.Count > 0)
        {
            T v = m_Pool.Pop();
            if (v == null && creatIfPoolEmpty)
            {
                v = new T();
            }
            m_NoRecycleCount++;
            return v;
        }
        else if (creatIfPoolEmpty)
        {
            T v = new T();
            m_NoRecycleCount++;
            return v;
        }
        return default(T);
    }
    public bool Recycle(T obj)
    {
        if (obj == null)
        {
            return false;
        }
        m_NoRecycleCount--;
        if (m_Pool.Count >= m_MaxCount && m_MaxCount > 0)
        {
            return false;
        }
        m_Pool.Push(obj);
        return true;
    }
}
