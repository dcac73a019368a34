/*
 * Serializable record of a frame whose corners can be cut away as rectangles. Shared frame data
 * goes to BaseJsonFrame in that class's own argument order, and the corner list is the only
 * addition.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Comm;

// 转角缺角框，UnfilledCorners按角的编号保存矩形缺角
[System.Serializable]
public class JsonFrameUC : BaseJsonFrame
{
    public List<JsonUnfilledCornerStruct> UnfilledCorners;

    public JsonFrameUC(string _guid, Vector2 _p1, Vector2 _p2, FrameType frameType, int productID, BarJoinType barJoinType,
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
        List<JsonUnfilledCornerStruct> jsonUnfilledCornerStructList,
        List<JsonSecurityFrame> jsonSecurityFramesList)
        : base(_guid, _p1, _p2, frameType, productID, barJoinType, jsonLeaveList, jsonBarList, jsonGlassList, jsonFlyScreenList, jsonScreenLeaveList, jsonDoubleLeavesList, jsonDoubleScreenLeavesList, jsonGlassSashsList, jsonScreenSashsList, jsonFoldLeafList, jsonSecurityFramesList)
    {
        // The list is kept by reference, so entries added to the caller's list later also appear
        // here, and a null argument leaves the field null.
        UnfilledCorners = jsonUnfilledCornerStructList;
    }
}
