/*
 * Top-level drawing record holding the frame list and the join bars that connect frames; both
 * lists are stored exactly as passed.
 */
using System.Collections.Generic;

// 保存为CCData的图纸数据
[System.Serializable]
public class JsonMobileCCData
{
    public List<JsonFrameStruct> FrameList;
    public List<JsonJoinBar> JoinBarList;

    public JsonMobileCCData(List<JsonFrameStruct> frameList, List<JsonJoinBar> joinBarList)
    {
        FrameList = frameList;
        JoinBarList = joinBarList;
    }
}
