/*
 * Applies and reverts an edit to an A frame: its end points P1MM and P2MM, the arc count, the
 * second-arc flag, and the second-arc width and height. Execute puts the old end points into
 * P1MMPre and P2MMPre and the new ones from CurrentData into P1MM and P2MM. Undo swaps the roles,
 * so the frame's Pre values hold the state being left. Each run then goes through the DesignCanvas
 * on VirtualCCHelper.RootGroupObject in a fixed order: clear this parameter's canvas entries,
 * ReCal the frame, add the entries back, then ReCalArcOutIn. The target is fetched from
 * VirtualCCHelper.ReleationMap when the cached frame is null or detached.
 */
using UnityEngine;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;

class UpdateCmd_FrameA : ICmd {
    [SerializeField]//实现序列化
    private int id;
    [SerializeField]
    private UIFrameAParameter _paramterObj;
    public int cmdID = 518;
    public UpdateCmd_FrameA(int _id, BaseParameter paramterObj) {
        id = _id;
        // A non-UIFrameAParameter argument leaves _paramterObj null.
        _paramterObj = paramterObj as UIFrameAParameter;
    }

    public void Execute() {
        //这里去进行真正的赋值变更操作，具体变更什么要看2个参数类和virtualcchelper类的实现了
        if (_paramterObj.type == CommandType.Update_FrameA) {
            //检查传入的目标对象是否存在
            UIFrameAParameter para = _paramterObj;
            if (para.Frame == null)
            {
                para.Frame = VirtualCCHelper.ReleationMap[para.TargetID] as FrameA;//通过id找到目标对象并赋值
            }
            if (para.Frame.AttachObject == null)
            {
                para.Frame = VirtualCCHelper.ReleationMap[para.TargetID] as FrameA;//通过id找到目标对象并赋值，涉及删除操作后，按原对象指针引用的Attach会被置空
            }
            // The Pre values come from PreData here; for example, P1MM moving from 1200 to 1500
            // gives P1MMPre 1200 and P1MM 1500.
            para.Frame.P1MMPre = para.PreData.P1MM;
            para.Frame.P2MMPre = para.PreData.P2MM;
            para.Frame.P1MM = para.CurrentData.P1MM;
            para.Frame.P2MM = para.CurrentData.P2MM;
            para.Frame.ArcCount = para.CurrentData.ArcCount;
            para.Frame.SecondArc = para.CurrentData.SecondArc;
            para.Frame.SArcWidthMM = para.CurrentData.SArcWidthMM;
            para.Frame.SArcHeightMM = para.CurrentData.SArcHeightMM;
            // Clean runs after the new values are written but before ReCal, and Add runs after
            // ReCal; ReCalArcOutIn comes last, once the canvas has its entries back.
            VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().CleanFrameAVariable(para);
            para.Frame.ReCal();
            VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().AddFrameAVariable(para);
            para.Frame.ReCalArcOutIn();
        }
    }
    public void Undo() {
        //撤销执行这个操作，将值设置为执行前的数据以达到撤销效果
        if (_paramterObj.type == CommandType.Update_FrameA) {
            //检查传入的目标对象是否存在
            UIFrameAParameter para = _paramterObj;
            if (para.Frame == null)
            {
                para.Frame = VirtualCCHelper.ReleationMap[para.TargetID] as FrameA;//通过id找到目标对象并赋值
            }
            if (para.Frame.AttachObject == null)
            {
                para.Frame = VirtualCCHelper.ReleationMap[para.TargetID] as FrameA;//通过id找到目标对象并赋值，涉及删除操作后，按原对象指针引用的Attach会被置空
            }
            // Undo reverses the Pre pairing: with the same example, P1MMPre becomes 1500 and P1MM
            // returns to 1200.
            para.Frame.P1MMPre = para.CurrentData.P1MM;
            para.Frame.P2MMPre = para.CurrentData.P2MM;
            para.Frame.P1MM = para.PreData.P1MM;
            para.Frame.P2MM = para.PreData.P2MM;
            para.Frame.ArcCount = para.PreData.ArcCount;
            para.Frame.SecondArc = para.PreData.SecondArc;
            para.Frame.SArcWidthMM = para.PreData.SArcWidthMM;
            para.Frame.SArcHeightMM = para.PreData.SArcHeightMM;
            // This is the same Clean, ReCal, Add, ReCalArcOutIn sequence as in Execute.
            VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().CleanFrameAVariable(para);
            para.Frame.ReCal();
            VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().AddFrameAVariable(para);
            para.Frame.ReCalArcOutIn();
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
        // Returns the cached frame, which is null until Execute or Undo fills it if the parameter
        // came without one.
        return _paramterObj.Frame;
    }
}
