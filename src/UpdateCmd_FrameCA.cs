/*
 * Undoable command for a FrameCA's wall height, join type, arc height and bar modes. Execute and
 * Undo share Apply and differ only in which snapshot is the target, so both write the same fields.
 * When the cached frame is missing or detached, it is found again in VirtualCCHelper.ReleationMap
 * by TargetID.
 */
using UnityEngine;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;

/// <summary>
/// FrameCA update (513) in the pattern of UpdateCmd_Frame: Execute applies CurrentData, Undo restores
/// PreData, the frame's points before the edit kept as its Pre values so that the neighbour update can compare.
/// </summary>
class UpdateCmd_FrameCA : ICmd
{
    [SerializeField]
    private int id = -1;
    [SerializeField]
    private UIFrameCAParameter _paramterObj;

    public int cmdID = 513;
    public UpdateCmd_FrameCA(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as UIFrameCAParameter;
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
    private void Apply(UIFrameCAParaDetile pre, UIFrameCAParaDetile cur)
    {
        // Any other command type in the parameter object turns Execute and Undo into no-ops.
        if (_paramterObj.type != CommandType.Update_FrameCA) return;
        var param = _paramterObj;
        if (param.FrameCA == null || param.FrameCA.AttachObject == null)
        {
            param.FrameCA = VirtualCCHelper.ReleationMap[param.TargetID] as FrameCA;
        }
        // The current P1MM and P2MM are saved as Pre before ReCal runs. The Pre wall height comes
        // from the snapshot being left, which on Undo is CurrentData.
        param.FrameCA.WallHeightMMPre = pre.WallHeightMM;
        param.FrameCA.P1MMPre = param.FrameCA.P1MM;
        param.FrameCA.P2MMPre = param.FrameCA.P2MM;
        param.FrameCA.WallHeightMM = cur.WallHeightMM;
        param.FrameCA.FrameBarJoinType = cur.BarJonType;
        param.FrameCA.ArcHeightMM = cur.ArcHeightMM;
        param.FrameCA.HBarInfoMode = cur.hBarInfoModeEnum;
        param.FrameCA.VBarInfoMode = cur.vBarInfoModeEnum;
        param.FrameCA.ReCal();
    }
    public virtual string SaveToString()
    {
        // Only cmdID and the fields marked SerializeField end up in the JSON.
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
        return _paramterObj.FrameCA;
    }
}
