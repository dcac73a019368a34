/*
 * Applies and reverts an edit to one FrameTF's P1MM, P2MM, Width1MM and DivideCount, held as
 * PreData and CurrentData snapshots in a UIFrameTFParameter. Execute and Undo first fetch the
 * frame from VirtualCCHelper.ReleationMap by TargetID when the parameter holds none or its frame
 * has no AttachObject. They then write one snapshot into the frame and call ReCal.
 */
using UnityEngine;
using Assets.Scripts.Comm;
class UpdateCmd_FrameTF : ICmd
{
    [SerializeField]
    int id;
    [SerializeField]
    UIFrameTFParameter _paramterObj;

    public int cmdID = 521;

    public UpdateCmd_FrameTF(int _id, BaseParameter paramterObj)
    {
        id = _id;
        // The cast yields null for any other parameter type, and every method below reads this
        // field unchecked, so callers must pass a UIFrameTFParameter.
        _paramterObj = paramterObj as UIFrameTFParameter;
    }

    public void Execute()
    {
        if (_paramterObj.type == CommandType.Update_FrameTF)
        {
            UIFrameTFParameter frameParameter = _paramterObj;
            if (frameParameter.Frame == null)
            {
                frameParameter.Frame = VirtualCCHelper.ReleationMap[frameParameter.TargetID] as FrameTF;
            }
            // A cached frame whose AttachObject is null is replaced by whatever TargetID now maps
            // to.
            if (frameParameter.Frame.AttachObject == null)
            {
                frameParameter.Frame = VirtualCCHelper.ReleationMap[frameParameter.TargetID] as FrameTF;
            }
            // The Pre fields take PreData rather than the frame's own values, so the frame carries
            // both ends of the edit; Undo writes the same snapshots the other way round.
            frameParameter.Frame.P1MMPre = frameParameter.PreData.P1MM;
            frameParameter.Frame.P2MMPre = frameParameter.PreData.P2MM;
            frameParameter.Frame.P1MM = frameParameter.CurrentData.P1MM;
            frameParameter.Frame.P2MM = frameParameter.CurrentData.P2MM;
            frameParameter.Frame.Width1MM = frameParameter.CurrentData.Width1MM;
            frameParameter.Frame.DivideCount = frameParameter.CurrentData.DivideCount;
            // The canvas variables for this parameter are cleared before ReCal and added again
            // after it.
            VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().CleanFrameTFVariable(frameParameter);
            frameParameter.Frame.ReCal();
            VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().AddFrameTFVariable(frameParameter);
        }
    }
    public void Undo()
    {

        if (_paramterObj.type == CommandType.Update_FrameTF)
        {
            UIFrameTFParameter frameParameter = _paramterObj;
            if (frameParameter.Frame == null)
            {
                frameParameter.Frame = VirtualCCHelper.ReleationMap[frameParameter.TargetID] as FrameTF;
            }
            if (frameParameter.Frame.AttachObject == null)
            {
                frameParameter.Frame = VirtualCCHelper.ReleationMap[frameParameter.TargetID] as FrameTF;
            }
            // Mirror of Execute: with P1MM 10 in PreData and 20 in CurrentData, Undo leaves
            // P1MMPre 20 and P1MM 10.
            frameParameter.Frame.P1MMPre = frameParameter.CurrentData.P1MM;
            frameParameter.Frame.P2MMPre = frameParameter.CurrentData.P2MM;
            frameParameter.Frame.P1MM = frameParameter.PreData.P1MM;
            frameParameter.Frame.P2MM = frameParameter.PreData.P2MM;
            frameParameter.Frame.Width1MM = frameParameter.PreData.Width1MM;
            frameParameter.Frame.DivideCount = frameParameter.PreData.DivideCount;
            frameParameter.Frame.ReCal();

        }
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
    public virtual Assets.Scripts.Interface.CCBase GetCCBase()
    {
        return _paramterObj.Frame;
    }
}
