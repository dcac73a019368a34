/*
 * Applies and reverts one edit to a corner bar group as an undoable command. The parameter object
 * carries the target id, an optional cached target and two snapshots, CurrentData and PreData.
 * Execute writes the current snapshot onto the target and Undo writes the previous one, and each
 * ends with ReCal so the group recomputes from the new values. Before writing, both fetch the
 * target from VirtualCCHelper.ReleationMap by TargetID when the cached reference is missing or its
 * AttachObject is null. SaveToString turns the whole command into JSON with JsonUtility.
 */
using UnityEngine;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;

class UpdateCmd_CornerBarGroup : ICmd {
    [SerializeField]//实现序列化
    private int id;
    [SerializeField]
    private UICornerBarGroupParameter _paramterObj;
    /// <summary>
    /// Public, so JsonUtility writes it into SaveToString's output next to id and the parameter.
    /// </summary>
    public int cmdID = 517;
    /// <summary>
    /// The as cast leaves _paramterObj null when the argument is not a UICornerBarGroupParameter,
    /// so callers must pass that type for Execute and Undo to run.
    /// </summary>
    public UpdateCmd_CornerBarGroup(int _id, BaseParameter paramterObj) {
        id = _id;
        _paramterObj = paramterObj as UICornerBarGroupParameter;
    }

    public void Execute() {
        //这里去进行真正的赋值变更操作，具体变更什么要看2个参数类和virtualcchelper类的实现了
        if (_paramterObj.type == CommandType.Update_CornerBarGroup) {
            //检查传入的目标对象是否存在
            UICornerBarGroupParameter para = _paramterObj;
            if (para.TargetCornerBarGroup == null)
            {
                para.TargetCornerBarGroup = VirtualCCHelper.ReleationMap[para.TargetID] as CornerBarGroup;//通过id找到目标对象并赋值
            }
            if (para.TargetCornerBarGroup.AttachObject == null)
            {
                para.TargetCornerBarGroup = VirtualCCHelper.ReleationMap[para.TargetID] as CornerBarGroup;//通过id找到目标对象并赋值，涉及删除操作后，按原对象指针引用的Attach会被置空
            }
            // The snapshot's Angle goes into CornerAngle, and ReCal follows all three writes so it
            // sees them together.
            para.TargetCornerBarGroup.P1MM = para.CurrentData.P1MM;
            para.TargetCornerBarGroup.P2MM = para.CurrentData.P2MM;
            para.TargetCornerBarGroup.CornerAngle = para.CurrentData.Angle;
            para.TargetCornerBarGroup.ReCal();
        }
    }
    public void Undo() {
        //撤销执行这个操作，将值设置为执行前的数据以达到撤销效果
        if (_paramterObj.type == CommandType.Update_CornerBarGroup) {
            //检查传入的目标对象是否存在
            UICornerBarGroupParameter para = _paramterObj;
            if (para.TargetCornerBarGroup == null)
            {
                para.TargetCornerBarGroup = VirtualCCHelper.ReleationMap[para.TargetID] as CornerBarGroup;//通过id找到目标对象并赋值
            }
            if (para.TargetCornerBarGroup.AttachObject == null)
            {
                para.TargetCornerBarGroup = VirtualCCHelper.ReleationMap[para.TargetID] as CornerBarGroup;//通过id找到目标对象并赋值，涉及删除操作后，按原对象指针引用的Attach会被置空
            }
            // Undo mirrors Execute with PreData, so running Execute and then Undo takes P1MM from
            // 300 to 450 and back to 300.
            para.TargetCornerBarGroup.P1MM = para.PreData.P1MM;
            para.TargetCornerBarGroup.P2MM = para.PreData.P2MM;
            para.TargetCornerBarGroup.CornerAngle = para.PreData.Angle;
            para.TargetCornerBarGroup.ReCal();
        }
    }

    public virtual string SaveToString() {
        //这是序列化操作
        return JsonUtility.ToJson(this);
    }

    public virtual int GetCmdID() {
        return cmdID;
    }

    public virtual int GetTargetID() {
        return _paramterObj.TargetID;
    }

    public virtual CCBase GetCCBase()
    {
        // Returns the cached target, which stays null until Execute or Undo fills it if the
        // parameter arrived without one.
        return _paramterObj.TargetCornerBarGroup;
    }
}
