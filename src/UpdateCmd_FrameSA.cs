/*
 * Undoable command for a FrameSA's wall height, join type, arc height and bar modes. Both Execute
 * and Undo go through Apply with the snapshots swapped, so the same fields change either way. A
 * cached frame that is null or detached is replaced by the object that
 * VirtualCCHelper.ReleationMap holds for TargetID.
 */
using UnityEngine;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;

/// <summary>
/// FrameSA update (512) in the pattern of UpdateCmd_Frame: Execute applies CurrentData, Undo restores
/// PreData, the frame's points before the edit kept as its Pre values so that the neighbour update can compare.
/// </summary>
class UpdateCmd_FrameSA : ICmd
{
    [SerializeField]
    private int id = -1;
    [SerializeField]
    private UIFrameSAParameter _paramterObj;

    public int cmdID = 512;
    public UpdateCmd_FrameSA(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as UIFrameSAParameter;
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
    private void Apply(UIFrameSAParaDetile pre, UIFrameSAParaDetile cur)
    {
        // With any other command type the command leaves the frame untouched in both directions.
        if (_paramterObj.type != CommandType.Update_FrameSA) return;
        var param = _paramterObj;
        if (param.FrameSA == null || param.FrameSA.AttachObject == null)
        {
            param.FrameSA = VirtualCCHelper.ReleationMap[param.TargetID] as FrameSA;
        }
        // The old points are copied to P1MMPre and P2MMPre before anything changes. The Pre wall
        // height is taken from the snapshot being left, which on Undo is CurrentData.
        param.FrameSA.WallHeightMMPre = pre.WallHeightMM;
        param.FrameSA.P1MMPre = param.FrameSA.P1MM;
        param.FrameSA.P2MMPre = param.FrameSA.P2MM;
        param.FrameSA.WallHeightMM = cur.WallHeightMM;
        param.FrameSA.FrameBarJoinType = cur.BarJonType;
        param.FrameSA.ArcHeightMM = cur.ArcHeightMM;
        param.FrameSA.HBarInfoMode = cur.hBarInfoModeEnum;
        param.FrameSA.VBarInfoMode = cur.vBarInfoModeEnum;
        param.FrameSA.ReCal();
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
        return _paramterObj.FrameSA;
    }
}
