/*
 * Sloped-top frame record: BaseJsonFrame data plus a quadrangle bar join type, a width, and
 * separate left and right heights in millimetres, so the two sides can differ. The constructor
 * passes the shared data to the base and then stores these four values without checks. Like the
 * other shaped frames, it takes barJoinType before productID and frameType after the shape values.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Comm;

// 斜顶框
[System.Serializable]
public class JsonFrameBEW : BaseJsonFrame
{
    /// <summary>
    /// Stored apart from the inherited BarJoinType, and both are kept.
    /// </summary>
    public QuaDrangleBarJoinType QuaDrangleBarJoinType;
    public float BEWWidthMM;
    public float LeftHeightMM;
    public float RightHeightMM;

    public JsonFrameBEW(string _guid, Vector2 _p1, Vector2 _p2, BarJoinType barJoinType, int productID, QuaDrangleBarJoinType quaDrangleBarJoinType, float bewWidthMM, float leftHeightMM, float rightHeightMM, FrameType frameType,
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
        QuaDrangleBarJoinType = quaDrangleBarJoinType;
        BEWWidthMM = bewWidthMM;
        LeftHeightMM = leftHeightMM;
        RightHeightMM = rightHeightMM;
    }
}
