/*
 * Applies and reverts an edit to a frame with four unfilled corners. Execute first records the old
 * wall height and end points in the frame's Pre fields. It then writes the wall height, P1MM,
 * P2MM, the bar join type, each corner's WidthM, HeightM and type, and the horizontal and vertical
 * bar info modes, all from CurrentData. Undo does the same with the two snapshots swapped. After
 * the writes, both go through the DesignCanvas on VirtualCCHelper.RootGroupObject: clear this
 * parameter's canvas entries, ReCal, add them back, then ReUC. The target frame is fetched from
 * VirtualCCHelper.ReleationMap by TargetID when the cached one is null or its AttachObject is
 * null.
 */
using UnityEngine;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;

class UpdateCmd_FrameUC : ICmd {
    [SerializeField]//实现序列化
    private int id;
    [SerializeField]
    private UIFrameUCParameter _paramterObj;
    /// <summary>
    /// Public, so JsonUtility writes it into SaveToString's output next to id and the parameter.
    /// </summary>
    public int cmdID = 519;
    public UpdateCmd_FrameUC(int _id, BaseParameter paramterObj) {
        id = _id;
        // A non-UIFrameUCParameter argument leaves _paramterObj null, after which Execute and Undo
        // cannot read type.
        _paramterObj = paramterObj as UIFrameUCParameter;
    }

    public void Execute() {
        //这里去进行真正的赋值变更操作，具体变更什么要看2个参数类和virtualcchelper类的实现了
        if (_paramterObj.type == CommandType.Update_FrameUC) {
            //检查传入的目标对象是否存在
            UIFrameUCParameter para = _paramterObj;
            if (para.Frame == null)
            {
                para.Frame = VirtualCCHelper.ReleationMap[para.TargetID] as FrameUC;//通过id找到目标对象并赋值
            }
            if (para.Frame.AttachObject == null)
            {
                para.Frame = VirtualCCHelper.ReleationMap[para.TargetID] as FrameUC;//通过id找到目标对象并赋值，涉及删除操作后，按原对象指针引用的Attach会被置空
            }
            // The three Pre fields are written before any current value, so each holds the value
            // being replaced; for example, a wall height changing from 2800 to 3000 leaves
            // WallHeightMMPre at 2800.
            para.Frame.WallHeightMMPre = para.PreData.WallHeightMM;
            para.Frame.P1MMPre = para.PreData.P1MM;
            para.Frame.P2MMPre = para.PreData.P2MM;
            para.Frame.WallHeightMM = para.CurrentData.WallHeightMM;
            para.Frame.P1MM = para.CurrentData.P1MM;
            para.Frame.P2MM = para.CurrentData.P2MM;
            // The snapshot field BarJonType feeds FrameBarJoinType.
            para.Frame.FrameBarJoinType = para.CurrentData.BarJonType;
            // Corner mapping: uCorner0 takes LeftDownUnfilledCorner, uCorner1 takes
            // LeftUpUnfilledCorner, uCorner2 takes RightDownUnfilledCorner and uCorner3 takes
            // RightUpUnfilledCorner. Keep each index paired with the same snapshot field in Undo.
            para.Frame.uCorner0.WidthM = para.CurrentData.LeftDownUnfilledCorner.widthM;
            para.Frame.uCorner0.HeightM = para.CurrentData.LeftDownUnfilledCorner.heightM;
            para.Frame.uCorner0.unfilledCornerType = para.CurrentData.LeftDownUnfilledCorner.unfilledCornerType;
            para.Frame.uCorner1.WidthM = para.CurrentData.LeftUpUnfilledCorner.widthM;
            para.Frame.uCorner1.HeightM = para.CurrentData.LeftUpUnfilledCorner.heightM;
            para.Frame.uCorner1.unfilledCornerType = para.CurrentData.LeftUpUnfilledCorner.unfilledCornerType;
            para.Frame.uCorner2.WidthM = para.CurrentData.RightDownUnfilledCorner.widthM;
            para.Frame.uCorner2.HeightM = para.CurrentData.RightDownUnfilledCorner.heightM;
            para.Frame.uCorner2.unfilledCornerType = para.CurrentData.RightDownUnfilledCorner.unfilledCornerType;
            para.Frame.uCorner3.WidthM = para.CurrentData.RightUpUnfilledCorner.widthM;
            para.Frame.uCorner3.HeightM = para.CurrentData.RightUpUnfilledCorner.heightM;
            para.Frame.uCorner3.unfilledCornerType = para.CurrentData.RightUpUnfilledCorner.unfilledCornerType;
            // The snapshot's hBarInfoModeEnum and vBarInfoModeEnum become HBarInfoMode and
            // VBarInfoMode.
            para.Frame.HBarInfoMode = para.CurrentData.hBarInfoModeEnum;
            para.Frame.VBarInfoMode = para.CurrentData.vBarInfoModeEnum;
            // Clean runs after every field is written but before ReCal, Add runs after ReCal, and
            // ReUC runs last once the canvas entries are back. Reordering these changes which
            // frame state each call sees.
            VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().CleanFrameUCVariable(para);
            para.Frame.ReCal();
            VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().AddFrameUCVariable(para);
            para.Frame.ReUC();
        }
    }
    public void Undo() {
        //撤销执行这个操作，将值设置为执行前的数据以达到撤销效果
        if (_paramterObj.type == CommandType.Update_FrameUC) {
            //检查传入的目标对象是否存在
            UIFrameUCParameter para = _paramterObj;
            if (para.Frame == null)
            {
                para.Frame = VirtualCCHelper.ReleationMap[para.TargetID] as FrameUC;//通过id找到目标对象并赋值
            }
            if (para.Frame.AttachObject == null)
            {
                para.Frame = VirtualCCHelper.ReleationMap[para.TargetID] as FrameUC;//通过id找到目标对象并赋值，涉及删除操作后，按原对象指针引用的Attach会被置空
            }
            // Undo fills the Pre fields from CurrentData, so with the example above
            // WallHeightMMPre becomes 3000 while WallHeightMM returns to 2800.
            para.Frame.WallHeightMMPre = para.CurrentData.WallHeightMM;
            para.Frame.P1MMPre = para.CurrentData.P1MM;
            para.Frame.P2MMPre = para.CurrentData.P2MM;
            para.Frame.WallHeightMM = para.PreData.WallHeightMM;
            para.Frame.P1MM = para.PreData.P1MM;
            para.Frame.P2MM = para.PreData.P2MM;
            para.Frame.FrameBarJoinType = para.PreData.BarJonType;
            // This is the same corner-to-index mapping as in Execute, now read from PreData.
            para.Frame.uCorner0.WidthM = para.PreData.LeftDownUnfilledCorner.widthM;
            para.Frame.uCorner0.HeightM = para.PreData.LeftDownUnfilledCorner.heightM;
            para.Frame.uCorner0.unfilledCornerType = para.PreData.LeftDownUnfilledCorner.unfilledCornerType;
            para.Frame.uCorner1.WidthM = para.PreData.LeftUpUnfilledCorner.widthM;
            para.Frame.uCorner1.HeightM = para.PreData.LeftUpUnfilledCorner.heightM;
            para.Frame.uCorner1.unfilledCornerType = para.PreData.LeftUpUnfilledCorner.unfilledCornerType;
            para.Frame.uCorner2.WidthM = para.PreData.RightDownUnfilledCorner.widthM;
            para.Frame.uCorner2.HeightM = para.PreData.RightDownUnfilledCorner.heightM;
            para.Frame.uCorner2.unfilledCornerType = para.PreData.RightDownUnfilledCorner.unfilledCornerType;
            para.Frame.uCorner3.WidthM = para.PreData.RightUpUnfilledCorner.widthM;
            para.Frame.uCorner3.HeightM = para.PreData.RightUpUnfilledCorner.heightM;
            para.Frame.uCorner3.unfilledCornerType = para.PreData.RightUpUnfilledCorner.unfilledCornerType;
            para.Frame.HBarInfoMode = para.PreData.hBarInfoModeEnum;
            para.Frame.VBarInfoMode = para.PreData.vBarInfoModeEnum;
            // This is the same Clean, ReCal, Add, ReUC sequence as in Execute.
            VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().CleanFrameUCVariable(para);
            para.Frame.ReCal();
            VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().AddFrameUCVariable(para);
            para.Frame.ReUC();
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
        // arrived without one.
        return _paramterObj.Frame;
    }
}
