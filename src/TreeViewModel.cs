using System.Collections.Generic;
using Assets.Scripts.Comm;
using SpringGUI;

/// <summary>
/// The catalogue tree of VirtualCCHelper.DesignCatelogDataList that the CC gallery's UITree shows:
/// a catalogue hangs under the one named by its parent_id, those with no known parent under the root.
/// </summary>
public class TreeViewModel
{
    private static TreeViewModel instance;
    private List<DesignCatelogDataForMob> source;

    public UITreeData RootNode;
    public List<TreeViewData> TreeDatas = new List<TreeViewData>();

    /// <summary>
    /// The tree of the current catalogue list, rebuilt when the list was reloaded.
    /// </summary>
    public static TreeViewModel GetInstance()
    {
        if (instance == null || instance.source != VirtualCCHelper.DesignCatelogDataList)
        {
            instance = new TreeViewModel(VirtualCCHelper.DesignCatelogDataList);
        }
        return instance;
    }

    private TreeViewModel(List<DesignCatelogDataForMob> catelogs)
    {
        source = catelogs;
        RootNode = new UITreeData("CC图库");
        if (catelogs == null)
        {
            return;
        }
        Dictionary<int, UITreeData> nodes = new Dictionary<int, UITreeData>();
        foreach (DesignCatelogDataForMob catelog in catelogs)
        {
            nodes[catelog.id] = new UITreeData(catelog.name);
            TreeDatas.Add(new TreeViewData { Name = catelog.name, ParentID = catelog.parent_id, ccID = catelog.id });
        }
        foreach (TreeViewData data in TreeDatas)
        {
            UITreeData parent;
            if (data.ParentID == data.ccID || !nodes.TryGetValue(data.ParentID, out parent))
            {
                parent = RootNode;
            }
            parent.AddChild(nodes[data.ccID]);
        }
        foreach (TreeViewData data in TreeDatas)
        {
            data.childNodeCount = nodes[data.ccID].ChildNodes.Count;
        }
    }

    /// <summary>
    /// The id and the ids of every catalogue below it.
    /// </summary>
    public List<int> GetIds(int ccID)
    {
        List<int> ids = new List<int> { ccID };
        for (int i = 0; i < ids.Count; i++)
        {
            foreach (TreeViewData data in TreeDatas)
            {
                if (data.ParentID == ids[i] && !ids.Contains(data.ccID))
                {
                    ids.Add(data.ccID);
                }
            }
        }
        return ids;
    }
}
