/*
 * Arc-top frame record: BaseJsonFrame data plus width, height and arc height in millimetres. Its
 * fields and constructor match JsonFrameCA one for one, so the two serialize to the same shape and
 * only a stored type name, such as JsonFrameStruct.typeName, tells them apart.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Comm;

// 弧顶框
[System.Serializable]
public class JsonFrameSA : BaseJsonFrame
{
    public float WidthMM;
    public float HeightMM;
    /// <summary>
    /// Kept beside the inherited corners p1 and p2; nothing here checks that they agree.
    /// </summary>
    public float ArcHeightMM;

    public JsonFrameSA(string _guid, Vector2 _p1, Vector2 _p2, BarJoinType barJoinType, int productID, float widthMM, float heightMM, float arcHeightMM, FrameType frameType,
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
        List<JsonSecurityFrame> jsonSecurityFramesList)
        : base(_guid, _p1, _p2, frameType, productID, barJoinType, jsonLeaveList, jsonBarList, jsonGlassList, jsonFlyScreenList, jsonScreenLeaveList, jsonDoubleLeavesList, jsonDoubleScreenLeavesList, jsonGlassSashsList, jsonScreenSashsList, jsonFoldLeafList, jsonSecurityFramesList)
    {
        WidthMM = widthMM;
        HeightMM = heightMM;
        ArcHeightMM = arcHeightMM;
    }
}
