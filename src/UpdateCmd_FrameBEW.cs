/*
 * Undoable command that edits a FrameBEW's wall height, widths, side heights, join types and bar
 * modes. Execute and Undo both call Apply with the two snapshots swapped, so both always write the
 * same set of fields. When the cached frame is missing or detached, it is looked up again in
 * VirtualCCHelper.ReleationMap by TargetID, and ReCal runs last so it sees every new value.
 */
using UnityEngine;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;

/// <summary>
/// FrameBEW update (510) in the pattern of UpdateCmd_Frame: Execute applies CurrentData, Undo restores
/// PreData, the frame's points before the edit kept as its Pre values so that the neighbour update can compare.
/// </summary>
class UpdateCmd_FrameBEW : ICmd
{
    [SerializeField]
    private int id = -1;
    [SerializeField]
    private UIFrameBEWParameter _paramterObj;

    public int cmdID = 510;
    public UpdateCmd_FrameBEW(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as UIFrameBEWParameter;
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
    private void Apply(UIFrameBEWParaDetile pre, UIFrameBEWParaDetile cur)
    {
        // A parameter object of any other command type turns both Execute and Undo into no-ops.
        if (_paramterObj.type != CommandType.Update_FrameBEW) return;
        var param = _paramterObj;
        if (param.FrameBEW == null || param.FrameBEW.AttachObject == null)
        {
            param.FrameBEW = VirtualCCHelper.ReleationMap[param.TargetID] as FrameBEW;
        }
        // The Pre wall height comes from the snapshot being left, which on Undo is CurrentData.
        // P1MM and P2MM are copied to Pre from the frame itself before ReCal can move them.
        param.FrameBEW.WallHeightMMPre = pre.WallHeightMM;
        param.FrameBEW.P1MMPre = param.FrameBEW.P1MM;
        param.FrameBEW.P2MMPre = param.FrameBEW.P2MM;
        param.FrameBEW.WallHeightMM = cur.WallHeightMM;
        param.FrameBEW.FrameBarJoinType = cur.BarJonType;
        param.FrameBEW.BEWWidthMM = cur.BEWWidthMM;
        param.FrameBEW.LeftHeightMM = cur.LeftHeightMM;
        param.FrameBEW.RightHeightMM = cur.RightHeightMM;
        param.FrameBEW.QuaDrangleBarJoinType = cur.QuaDrangleBarJoinType;
        param.FrameBEW.HBarInfoMode = cur.hBarInfoModeEnum;
        param.FrameBEW.VBarInfoMode = cur.vBarInfoModeEnum;
        param.FrameBEW.ReCal();
    }
    public virtual string SaveToString()
    {
        // JsonUtility writes the public cmdID and the two private fields marked SerializeField.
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
        return _paramterObj.FrameBEW;
    }
}
