/*
 * Sets a SecurityFrame's SecurityFrameCount to a new value and back. Execute and Undo fetch the
 * frame from VirtualCCHelper.ReleationMap by TargetID when the parameter lacks one or its frame
 * has no AttachObject. They then clear the frame's variables on the root DesignCanvas, write the
 * count, call ReCal and add the bar variables again.
 */
using UnityEngine;
using Assets.Scripts.Comm;

class UpdateCmd_SecurityFrame : ICmd
{
    [SerializeField]
    int id;
    [SerializeField]
    UISecurityFrameParameter _paramterObj;

    public int cmdID = 524;

    public UpdateCmd_SecurityFrame(int _id, BaseParameter paramterObj)
    {
        id = _id;
        // The cast yields null for any other parameter type, and every method here reads this
        // field unchecked.
        _paramterObj = paramterObj as UISecurityFrameParameter;
    }

    public void Execute()
    {
        if (_paramterObj.type == CommandType.Update_SecurityFrame)
        {
            if (_paramterObj.SecurityFrame == null)
            {
                _paramterObj.SecurityFrame = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as SecurityFrame;
            }
            if (_paramterObj.SecurityFrame.AttachObject == null)
            {
                _paramterObj.SecurityFrame = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as SecurityFrame;
            }
            // Clearing runs while the frame still has its old count, and adding runs after ReCal
            // has applied the new one.
            VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().CleanSecurityFrameVariable(_paramterObj.SecurityFrame);
            _paramterObj.SecurityFrame.SecurityFrameCount = _paramterObj.CurrentData._count;
            _paramterObj.SecurityFrame.ReCal();
            VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().AddSecurityFrameBarVariable(_paramterObj.SecurityFrame);
        }
    }
    public void Undo()
    {

        // Undo runs the same steps as Execute with the count from PreData.
        if (_paramterObj.type == CommandType.Update_SecurityFrame)
        {
            if (_paramterObj.SecurityFrame == null)
            {
                _paramterObj.SecurityFrame = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as SecurityFrame;
            }
            if (_paramterObj.SecurityFrame.AttachObject == null)
            {
                _paramterObj.SecurityFrame = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as SecurityFrame;
            }
            VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().CleanSecurityFrameVariable(_paramterObj.SecurityFrame);
            // For PreData._count 3 and CurrentData._count 5, Execute leaves 5 and Undo leaves 3.
            _paramterObj.SecurityFrame.SecurityFrameCount = _paramterObj.PreData._count;
            _paramterObj.SecurityFrame.ReCal();
            VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().AddSecurityFrameBarVariable(_paramterObj.SecurityFrame);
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
        // Returns null even after Execute has resolved SecurityFrame.
        return null;
    }
}
