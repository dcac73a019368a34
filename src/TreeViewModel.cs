using System;
using SpringGUI;

/// <summary>
/// The catalogue tree of VirtualCCHelper.DesignCatelogDataList that the CC gallery's UITree shows.
/// </summary>
public class TreeViewModel
{
    public UITreeData RootNode;

    public static TreeViewModel GetInstance()
    {
        throw new NotImplementedException();
    }
}
