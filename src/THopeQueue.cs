/*
 * Keeps TPull objects in a first-in, first-out list that several threads can share. AddPull
 * appends and GetPull takes the oldest entry, both under the same CS lock.
 */
using System;
using System.Collections.Generic;


public class TPull
{
    public TPull()
    {
    }
}
public class TPullList
{
    private System.Object CS;
    private List<TPull> PullList = new List<TPull>();
    //-- public interface ---------------------------------------------------------

    public TPullList()
    {
        CS = new System.Object();
    }

    public void AddPull(TPull APull)
    {
        lock (CS)
        {
            PullList.Add(APull);
        }
    }
    public bool GetPull(out TPull APull)
    {
        APull = null;
        lock (CS)
        {
            if (PullList.Count != 0)
            {
                APull = PullList[0];
                PullList.RemoveAt(0);
            }
        }
        // A queued null entry is removed from the list but reported as false, the same as an empty
        // list.
        return (APull!=null);
    }
}
