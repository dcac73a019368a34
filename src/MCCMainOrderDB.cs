/*
 * Serializable wrapper for the local list of main orders; the list starts empty.
 */
using System.Collections.Generic;

// 本地整单列表
[System.Serializable]
public class MCCMainOrderDB
{
    public List<MCCMainOrderItem> LocalMainOrderList;

    public MCCMainOrderDB()
    {
        LocalMainOrderList = new List<MCCMainOrderItem>();
    }
}
