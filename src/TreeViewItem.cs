using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A node of the CC gallery tree: its catalogue id, and the ids of its branch for the design filter.
/// </summary>
public class TreeViewItem : MonoBehaviour
{
    public int CcID;

    public List<int> GetCurrentIds()
    {
        return TreeViewModel.GetInstance().GetIds(CcID);
    }
}
