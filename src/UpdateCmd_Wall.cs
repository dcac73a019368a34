/*
 * Sets the four attach values (up, down, left, right) of one Wall from a snapshot and recalculates
 * the wall: Execute takes them from the parameter's CurrentData and Undo from PreData. Both first
 * fetch the wall from VirtualCCHelper.ReleationMap by TargetID when the parameter holds none or
 * its wall has no AttachObject. Neither touches DesignCanvas variables.
 */
using UnityEngine;
using Assets.Scripts.Comm;
class UpdateCmd_Wall : ICmd
{
    [SerializeField]
    int id;
    [SerializeField]
    UIWallParameter _paramterObj;

    public int cmdID = 523;

    public UpdateCmd_Wall(int _id, BaseParameter paramterObj)
    {
        id = _id;
        // The cast yields null for any other parameter type, and every method here reads this
        // field unchecked.
        _paramterObj = paramterObj as UIWallParameter;
    }

    public void Execute()
    {
        if (_paramterObj.type == CommandType.Update_Wall)
        {
            UIWallParameter wallParameter = _paramterObj;
            if (wallParameter.Wall == null)
            {
                wallParameter.Wall = VirtualCCHelper.ReleationMap[wallParameter.TargetID] as Wall;
            }
            if (wallParameter.Wall.AttachObject == null)
            {
                wallParameter.Wall = VirtualCCHelper.ReleationMap[wallParameter.TargetID] as Wall;
            }
            // All four values are written before the single ReCal, so it runs on the complete new
            // set.
            wallParameter.Wall.UpAttach = wallParameter.CurrentData._upAttach;
            wallParameter.Wall.DownAttach = wallParameter.CurrentData._downAttach;
            wallParameter.Wall.LeftAttach = wallParameter.CurrentData._leftAttach;
            wallParameter.Wall.RightAttach = wallParameter.CurrentData._rightAttach;
            wallParameter.Wall.ReCal();
        }
    }
    public void Undo()
    {

        if (_paramterObj.type == CommandType.Update_Wall)
        {
            UIWallParameter wallParameter = _paramterObj;
            if (wallParameter.Wall == null)
            {
                wallParameter.Wall = VirtualCCHelper.ReleationMap[wallParameter.TargetID] as Wall;
            }
            if (wallParameter.Wall.AttachObject == null)
            {
                wallParameter.Wall = VirtualCCHelper.ReleationMap[wallParameter.TargetID] as Wall;
            }
            // Undo writes the same four fields from PreData in the same order, followed by one
            // ReCal.
            wallParameter.Wall.UpAttach = wallParameter.PreData._upAttach;
            wallParameter.Wall.DownAttach = wallParameter.PreData._downAttach;
            wallParameter.Wall.LeftAttach = wallParameter.PreData._leftAttach;
            wallParameter.Wall.RightAttach = wallParameter.PreData._rightAttach;
            wallParameter.Wall.ReCal();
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
        // Returns the wall the parameter holds; Execute or Undo fill it in when it is null.
        return _paramterObj.Wall;
    }
}
