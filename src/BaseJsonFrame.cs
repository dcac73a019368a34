/*
 * Common serializable record for one frame in a drawing. It holds two corner points, frame and
 * product settings, lists of every part type the frame contains, and the GUIDs of neighbouring
 * frames on each side. The parameterless constructor gives every list an empty instance. The full
 * constructor chains to it, then replaces the part lists with the caller's references, while the
 * four neighbour lists stay empty for the caller to fill. The frame subclasses all pass through
 * that constructor and add only their shape fields.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Comm;

// CCData中一个框体的公共数据：位置（MM）、各部件和四周相邻框体的Guid
[System.Serializable]
public class BaseJsonFrame
{
    public string guid;
    public Vector2 p1;
    public Vector2 p2;
    public FrameType FrameType;
    public int ProductID;
    public BarJoinType BarJoinType;
    public List<JsonLeaves> Leaves;
    public List<JsonBar> Mullions;
    public List<JsonGlass> Glasses;
    public List<JsonFlyScreen> FlyScreens;
    public List<JsonScreenLeave> ScreenLeaves;
    public List<JsonDoubleLeaves> DoubleLeaves;
    public List<JsonDoubleScreenLeaves> DoubleScreenLeaves;
    public List<JsonGlassSashs> Sashs;
    public List<JsonScreenSashs> ScreenSashs;
    public List<JsonFoldLeaf> FoldLeafs;
    public List<JsonSecurityFrame> SecurityFrames;
    public List<string> LeftGuidGroup;
    public List<string> RightGuidGroup;
    public List<string> UpGuidGroup;
    public List<string> DownGuidGroup;

    /// <summary>
    /// An instance built without arguments starts with non-null, empty lists.
    /// </summary>
    public BaseJsonFrame()
    {
        Leaves = new List<JsonLeaves>();
        Mullions = new List<JsonBar>();
        Glasses = new List<JsonGlass>();
        FlyScreens = new List<JsonFlyScreen>();
        ScreenLeaves = new List<JsonScreenLeave>();
        DoubleLeaves = new List<JsonDoubleLeaves>();
        DoubleScreenLeaves = new List<JsonDoubleScreenLeaves>();
        Sashs = new List<JsonGlassSashs>();
        ScreenSashs = new List<JsonScreenSashs>();
        FoldLeafs = new List<JsonFoldLeaf>();
        SecurityFrames = new List<JsonSecurityFrame>();
        LeftGuidGroup = new List<string>();
        RightGuidGroup = new List<string>();
        UpGuidGroup = new List<string>();
        DownGuidGroup = new List<string>();
    }

    public BaseJsonFrame(string _guid, Vector2 _p1, Vector2 _p2, FrameType frameType, int productID, BarJoinType barJoinType,
        List<JsonLeaves> jsonLeaveList,
        List<JsonBar> jsonBarList,
        List<JsonGlass> jsonGlassList,
        List<JsonFlyScreen> jsonFlyScreenList,
        List<JsonScreenLeave> jsonScreenLeaveList,
        List<JsonDoubleLeaves> jsonDoubleLeavesList,
        List<JsonDoubleScreenLeaves> jsonDoubleScreenLeavesList,
        List<JsonGlassSashs> jsonGlassSashsList,
        List<JsonScreenSashs> jsonScreenSashsList,
        List<JsonFoldLeaf> jsonFoldLeafList,
        List<JsonSecurityFrame> jsonSecurityFramesList) : this()
    {
        guid = _guid;
        p1 = _p1;
        p2 = _p2;
        FrameType = frameType;
        ProductID = productID;
        BarJoinType = barJoinType;
        // The lists are assigned by reference, so the caller's list is shared, and a null argument
        // leaves that list null rather than empty.
        Leaves = jsonLeaveList;
        Mullions = jsonBarList;
        Glasses = jsonGlassList;
        FlyScreens = jsonFlyScreenList;
        ScreenLeaves = jsonScreenLeaveList;
        DoubleLeaves = jsonDoubleLeavesList;
        DoubleScreenLeaves = jsonDoubleScreenLeavesList;
        Sashs = jsonGlassSashsList;
        ScreenSashs = jsonScreenSashsList;
        FoldLeafs = jsonFoldLeafList;
        SecurityFrames = jsonSecurityFramesList;
    }
}
