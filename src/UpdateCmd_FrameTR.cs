/*
 * Undoable command for a FrameTR's wall height, join type, triangle height and bar modes. Apply
 * handles both directions with the snapshots swapped, so Execute and Undo touch exactly the same
 * fields. A null or detached cached frame is looked up again in VirtualCCHelper.ReleationMap by
 * TargetID.
 */
using UnityEngine;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;

/// <summary>
/// FrameTR update (511) in the pattern of UpdateCmd_Frame: Execute applies CurrentData, Undo restores
/// PreData, the frame's points before the edit kept as its Pre values so that the neighbour update can compare.
/// </summary>
class UpdateCmd_FrameTR : ICmd
{
    [SerializeField]
    private int id = -1;
    [SerializeField]
    private UIFrameTRParameter _paramterObj;

    public int cmdID = 511;
    public UpdateCmd_FrameTR(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as UIFrameTRParameter;
    }
    public void Execute()
    {
        Apply(_paramterObj.PreData, _paramterObj.CurrentData);
    }
    //撤销操作
    public void Undo()
    {
        Apply(_paramterObj.CurrentData, _paramterObj.PreData);
    }
    private void Apply(UIFrameTRParaDetile pre, UIFrameTRParaDetile cur)
    {
        // Any other command type makes both Execute and Undo return without changes.
        if (_paramterObj.type != CommandType.Update_FrameTR) return;
        var param = _paramterObj;
        if (param.FrameTR == null || param.FrameTR.AttachObject == null)
        {
            param.FrameTR = VirtualCCHelper.ReleationMap[param.TargetID] as FrameTR;
        }
        // The Pre fields hold the state being left: wall height from the outgoing snapshot, points
        // from the frame before ReCal recomputes it.
        param.FrameTR.WallHeightMMPre = pre.WallHeightMM;
        param.FrameTR.P1MMPre = param.FrameTR.P1MM;
        param.FrameTR.P2MMPre = param.FrameTR.P2MM;
        param.FrameTR.WallHeightMM = cur.WallHeightMM;
        param.FrameTR.FrameBarJoinType = cur.BarJonType;
        param.FrameTR.TriagnelHeightMM = cur.TriagnelHeightMM;
        param.FrameTR.HBarInfoMode = cur.hBarInfoModeEnum;
        param.FrameTR.VBarInfoMode = cur.vBarInfoModeEnum;
        param.FrameTR.ReCal();
    }
    public virtual string SaveToString()
    {
        return JsonUtility.ToJson(this);
    }
    public virtual int GetCmdID()
    {
        return cmdID;
    }
    public virtual int GetTargetID()
    {
        return _paramterObj.TargetID;
    }
    public virtual CCBase GetCCBase()
    {
        return _paramterObj.FrameTR;
    }
}
