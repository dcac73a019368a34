/*
 * Undoable command for a FrameCAS: wall height, join type, arc height, uniform count, the two arc
 * distances and the bar modes. Apply serves both directions with the snapshots swapped, so Undo
 * restores exactly the fields that Execute changed. When the cached frame is null or detached, it
 * is fetched again through VirtualCCHelper.ReleationMap by TargetID.
 */
using UnityEngine;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;

/// <summary>
/// FrameCAS update (514) in the pattern of UpdateCmd_Frame: Execute applies CurrentData, Undo restores
/// PreData, the frame's points before the edit kept as its Pre values so that the neighbour update can compare.
/// </summary>
class UpdateCmd_FrameCAS : ICmd
{
    [SerializeField]
    private int id = -1;
    [SerializeField]
    private UIFrameCASParameter _paramterObj;

    public int cmdID = 514;
    public UpdateCmd_FrameCAS(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as UIFrameCASParameter;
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
    private void Apply(UIFrameCASParaDetile pre, UIFrameCASParaDetile cur)
    {
        // Parameter objects of any other command type make both directions do nothing.
        if (_paramterObj.type != CommandType.Update_FrameCAS) return;
        var param = _paramterObj;
        if (param.FrameCAS == null || param.FrameCAS.AttachObject == null)
        {
            param.FrameCAS = VirtualCCHelper.ReleationMap[param.TargetID] as FrameCAS;
        }
        // The Pre values record the state being left: wall height from the outgoing snapshot, P1MM
        // and P2MM from the frame as it stands before ReCal.
        param.FrameCAS.WallHeightMMPre = pre.WallHeightMM;
        param.FrameCAS.P1MMPre = param.FrameCAS.P1MM;
        param.FrameCAS.P2MMPre = param.FrameCAS.P2MM;
        param.FrameCAS.WallHeightMM = cur.WallHeightMM;
        param.FrameCAS.FrameBarJoinType = cur.BarJonType;
        param.FrameCAS.ArcHeightMM = cur.ArcHeightMM;
        param.FrameCAS.UniformCount = cur.UniformCount;
        param.FrameCAS.ArcInSDisMM = cur.ArcInSDisMM;
        param.FrameCAS.ArcInSFrameDisMM = cur.ArcInSFrameDisMM;
        param.FrameCAS.HBarInfoMode = cur.hBarInfoModeEnum;
        param.FrameCAS.VBarInfoMode = cur.vBarInfoModeEnum;
        // ReCal comes after every assignment so it rebuilds from the complete new state.
        param.FrameCAS.ReCal();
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
        return _paramterObj.FrameCAS;
    }
}
