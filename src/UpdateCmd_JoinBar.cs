/*
 * Applies and reverts an edit to a join bar's two end points. Execute writes P1MM and P2MM from
 * CurrentData onto the target and calls ReCal. Undo writes them from PreData and calls ReCal. The
 * target is fetched from VirtualCCHelper.ReleationMap by TargetID when the cached reference is
 * null or its AttachObject is null, and it stays cached on the parameter afterwards.
 */
using UnityEngine;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;

class UpdateCmd_JoinBar : ICmd {
    [SerializeField]//实现序列化
    private int id;
    [SerializeField]
    private UIJoinBarParameter _paramterObj;
    /// <summary>
    /// Public, so JsonUtility serializes it together with id and the parameter.
    /// </summary>
    public int cmdID = 516;
    public UpdateCmd_JoinBar(int _id, BaseParameter paramterObj) {
        id = _id;
        // Passing any other parameter type makes this null.
        _paramterObj = paramterObj as UIJoinBarParameter;
    }

    public void Execute() {
        //这里去进行真正的赋值变更操作，具体变更什么要看2个参数类和virtualcchelper类的实现了
        if (_paramterObj.type == CommandType.Update_JoinBar) {
            //检查传入的目标对象是否存在
            UIJoinBarParameter para = _paramterObj;
            if (para.TargetJoinBar == null)
            {
                para.TargetJoinBar = VirtualCCHelper.ReleationMap[para.TargetID] as JoinBar;//通过id找到目标对象并赋值
            }
            // A cached bar whose AttachObject was cleared is replaced by the map's current entry
            // for TargetID.
            if (para.TargetJoinBar.AttachObject == null)
            {
                para.TargetJoinBar = VirtualCCHelper.ReleationMap[para.TargetID] as JoinBar;//通过id找到目标对象并赋值，涉及删除操作后，按原对象指针引用的Attach会被置空
            }
            // Only the two end points change here, and ReCal recomputes once both are set.
            para.TargetJoinBar.P1MM = para.CurrentData.P1MM;
            para.TargetJoinBar.P2MM = para.CurrentData.P2MM;
            para.TargetJoinBar.ReCal();
        }
    }
    public void Undo() {
        //撤销执行这个操作，将值设置为执行前的数据以达到撤销效果
        if (_paramterObj.type == CommandType.Update_JoinBar) {
            //检查传入的目标对象是否存在
            UIJoinBarParameter para = _paramterObj;
            if (para.TargetJoinBar == null)
            {
                para.TargetJoinBar = VirtualCCHelper.ReleationMap[para.TargetID] as JoinBar;//通过id找到目标对象并赋值
            }
            if (para.TargetJoinBar.AttachObject == null)
            {
                para.TargetJoinBar = VirtualCCHelper.ReleationMap[para.TargetID] as JoinBar;//通过id找到目标对象并赋值，涉及删除操作后，按原对象指针引用的Attach会被置空
            }
            // Undo writes the same two fields from PreData, so Execute followed by Undo restores
            // the original end points.
            para.TargetJoinBar.P1MM = para.PreData.P1MM;
            para.TargetJoinBar.P2MM = para.PreData.P2MM;
            para.TargetJoinBar.ReCal();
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
        // Returns the cached target, which is null until Execute or Undo fills it when the
        // parameter arrived without one.
        return _paramterObj.TargetJoinBar;
    }
}
