/*
 * Moves the left and right X offsets of one frame between two values held in a
 * UICCBaseOffsetParameter: Execute applies CurrentData and Undo restores PreData. Both fetch
 * ccBase from VirtualCCHelper.ReleationMap by TargetID when it is null or has no AttachObject.
 * They then pick a branch by the exact TypeName string, with one branch each for FrameBEW,
 * FrameTR, FrameSA, FrameCA, FrameCAS, FrameA, FrameUC and Frame. Every branch copies the frame's
 * own shape values into their Pre fields, writes the offsets and their Pre pair, and calls ReCal.
 * The FrameCAS, FrameA and FrameUC branches also clear and re-add their canvas variables around
 * ReCal and then run one more recalculation.
 */
using UnityEngine;
using Assets.Scripts.Comm;

class UpdateCmd_Offset : ICmd
{
    [SerializeField]
    int id;
    [SerializeField]
    UICCBaseOffsetParameter _paramterObj;

    public int cmdID = 522;

    public UpdateCmd_Offset(int _id, BaseParameter paramterObj)
    {
        id = _id;
        // The cast yields null for any other parameter type, and every method here reads this
        // field without a check.
        _paramterObj = paramterObj as UICCBaseOffsetParameter;
    }

    public void Execute()
    {
        // For any other command type, Execute does nothing.
        if (_paramterObj.type == CommandType.Update_Offset)
        {
            UICCBaseOffsetParameter frameParameter = _paramterObj;
            if (frameParameter.ccBase == null)
            {
                // The lookup casts to Frame; an entry that is not a Frame leaves ccBase null, and
                // the AttachObject test below then dereferences it.
                frameParameter.ccBase = VirtualCCHelper.ReleationMap[frameParameter.TargetID] as Frame;
            }
            if (frameParameter.ccBase.AttachObject == null)
            {
                // A cached ccBase whose AttachObject is null is replaced by what TargetID now maps
                // to.
                frameParameter.ccBase = VirtualCCHelper.ReleationMap[frameParameter.TargetID] as Frame;
            }
            // The branches are separate if statements compared against exact TypeName strings; a
            // TypeName matching none of them leaves the frame unchanged.
            if (frameParameter.ccBase.TypeName == "FrameBEW")
            {
                FrameBEW frame = frameParameter.ccBase as FrameBEW;
                // FrameBEW's snapshot uses its M-named fields BEWWidthM, LeftHeightM, RightHeightM
                // and WallHeightM along with P1MM and P2MM. This command never changes those
                // values, so each Pre field is set equal to its current value, and only the offset
                // pair differs between Pre and current.
                frame.BEWWidthMPre = frame.BEWWidthM;
                frame.LeftHeightMPre = frame.LeftHeightM;
                frame.RightHeightMPre = frame.RightHeightM;
                frame.WallHeightMPre = frame.WallHeightM;
                frame.P1MMPre = frame.P1MM;
                frame.P2MMPre = frame.P2MM;

                // Worked case: PreData.leftXOffsetMM 100 and CurrentData.leftXOffsetMM 150 leave
                // LeftXOffsetMMPre 100 and LeftXOffsetMM 150; Undo later writes 150 and 100.
                frame.LeftXOffsetMMPre = frameParameter.PreData.leftXOffsetMM;
                frame.RightXOffsetMMPre = frameParameter.PreData.rightXOffsetMM;
                frame.LeftXOffsetMM = frameParameter.CurrentData.leftXOffsetMM;
                frame.RightXOffsetMM = frameParameter.CurrentData.rightXOffsetMM;
                // ReCal comes last so it reads the full set of values written above.
                frame.ReCal();
            }
            if (frameParameter.ccBase.TypeName == "FrameTR")
            {

                FrameTR frame = frameParameter.ccBase as FrameTR;
                frame.WallHeightMMPre = frame.WallHeightMM;
                frame.P1MMPre = frame.P1MM;
                frame.P2MMPre = frame.P2MM;
                // FrameTR's shape snapshot is WallHeightMM, P1MM, P2MM and TriagnelHeightMM.
                frame.TriagnelHeightMMPre = frame.TriagnelHeightMM;

                frame.LeftXOffsetMMPre = frameParameter.PreData.leftXOffsetMM;
                frame.RightXOffsetMMPre = frameParameter.PreData.rightXOffsetMM;
                frame.LeftXOffsetMM = frameParameter.CurrentData.leftXOffsetMM;
                frame.RightXOffsetMM = frameParameter.CurrentData.rightXOffsetMM;
                frame.ReCal();
            }
            if (frameParameter.ccBase.TypeName == "FrameSA")
            {
                FrameSA frame = frameParameter.ccBase as FrameSA;
                frame.WallHeightMMPre = frame.WallHeightMM;
                frame.P1MMPre = frame.P1MM;
                frame.P2MMPre = frame.P2MM;
                // FrameSA, like FrameCA below, also snapshots ArcHeightMM; a frame with
                // ArcHeightMM 300 gets ArcHeightMMPre 300.
                frame.ArcHeightMMPre = frame.ArcHeightMM;

                frame.LeftXOffsetMMPre = frameParameter.PreData.leftXOffsetMM;
                frame.RightXOffsetMMPre = frameParameter.PreData.rightXOffsetMM;
                frame.LeftXOffsetMM = frameParameter.CurrentData.leftXOffsetMM;
                frame.RightXOffsetMM = frameParameter.CurrentData.rightXOffsetMM;
                frame.ReCal();
            }
            // FrameCA is handled with exactly the same steps as FrameSA.
            if (frameParameter.ccBase.TypeName == "FrameCA")
            {
                FrameCA frame = frameParameter.ccBase as FrameCA;
                frame.WallHeightMMPre = frame.WallHeightMM;
                frame.P1MMPre = frame.P1MM;
                frame.P2MMPre = frame.P2MM;
                frame.ArcHeightMMPre = frame.ArcHeightMM;

                frame.LeftXOffsetMMPre = frameParameter.PreData.leftXOffsetMM;
                frame.RightXOffsetMMPre = frameParameter.PreData.rightXOffsetMM;
                frame.LeftXOffsetMM = frameParameter.CurrentData.leftXOffsetMM;
                frame.RightXOffsetMM = frameParameter.CurrentData.rightXOffsetMM;
                frame.ReCal();
            }
            if (frameParameter.ccBase.TypeName == "FrameCAS")
            {
                FrameCAS frame = frameParameter.ccBase as FrameCAS;
                frame.WallHeightMMPre = frame.WallHeightMM;
                frame.P1MMPre = frame.P1MM;
                frame.P2MMPre = frame.P2MM;
                frame.ArcHeightMMPre = frame.ArcHeightMM;
                // FrameCAS additionally snapshots UniformCount, ArcInSDisMM and ArcInSFrameDisMM
                // before the offsets change.
                frame.UniformCountPre = frame.UniformCount;
                frame.ArcInSDisMMPre = frame.ArcInSDisMM;
                frame.ArcInSFrameDisMMPre = frame.ArcInSFrameDisMM;

                frame.LeftXOffsetMMPre = frameParameter.PreData.leftXOffsetMM;
                frame.RightXOffsetMMPre = frameParameter.PreData.rightXOffsetMM;
                frame.LeftXOffsetMM = frameParameter.CurrentData.leftXOffsetMM;
                frame.RightXOffsetMM = frameParameter.CurrentData.rightXOffsetMM;

                // The order is: clear the frame's canvas variables, ReCal, add them again, then
                // ReCalArcOutIn.
                VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().CleanFrameCASVariable(frame);
                frame.ReCal();
                VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().AddFrameCASVariable(frame);
                // ReCalArcOutIn runs only after the variables are back on the canvas.
                frame.ReCalArcOutIn();
            }
            // FrameA snapshots only P1MM and P2MM, with no wall height.
            if (frameParameter.ccBase.TypeName == "FrameA")
            {
                FrameA frame = frameParameter.ccBase as FrameA;
                frame.P1MMPre = frame.P1MM;
                frame.P2MMPre = frame.P2MM;


                frame.LeftXOffsetMMPre = frameParameter.PreData.leftXOffsetMM;
                frame.RightXOffsetMMPre = frameParameter.PreData.rightXOffsetMM;
                frame.LeftXOffsetMM = frameParameter.CurrentData.leftXOffsetMM;
                frame.RightXOffsetMM = frameParameter.CurrentData.rightXOffsetMM;

                // FrameA uses the same clear, ReCal, add, ReCalArcOutIn order as FrameCAS, through
                // its own canvas methods.
                VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().CleanFrameAVariable(frame);
                frame.ReCal();
                VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().AddFrameAVariable(frame);
                frame.ReCalArcOutIn();
            }
            // FrameUC snapshots the wall height and P1MM/P2MM but no arc height.
            if (frameParameter.ccBase.TypeName == "FrameUC")
            {
                FrameUC frame = frameParameter.ccBase as FrameUC;
                frame.WallHeightMMPre = frame.WallHeightMM;
                frame.P1MMPre = frame.P1MM;
                frame.P2MMPre = frame.P2MM;


                frame.LeftXOffsetMMPre = frameParameter.PreData.leftXOffsetMM;
                frame.RightXOffsetMMPre = frameParameter.PreData.rightXOffsetMM;
                frame.LeftXOffsetMM = frameParameter.CurrentData.leftXOffsetMM;
                frame.RightXOffsetMM = frameParameter.CurrentData.rightXOffsetMM;

                VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().CleanFrameUCVariable(frame);
                frame.ReCal();
                VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().AddFrameUCVariable(frame);
                // FrameUC ends with ReUC in the place where FrameCAS and FrameA call
                // ReCalArcOutIn.
                frame.ReUC();
            }
            // Like FrameBEW, FrameTR, FrameSA and FrameCA, the plain Frame branch makes no canvas
            // calls.
            if (frameParameter.ccBase.TypeName == "Frame")
            {
                Frame frame = frameParameter.ccBase as Frame;
                frame.WallHeightMMPre = frame.WallHeightMM;
                frame.P1MMPre = frame.P1MM;
                frame.P2MMPre = frame.P2MM;

                frame.LeftXOffsetMMPre = frameParameter.PreData.leftXOffsetMM;
                frame.RightXOffsetMMPre = frameParameter.PreData.rightXOffsetMM;
                frame.LeftXOffsetMM = frameParameter.CurrentData.leftXOffsetMM;
                frame.RightXOffsetMM = frameParameter.CurrentData.rightXOffsetMM;
                frame.ReCal();
            }
        }
    }
    public void Undo()
    {

        // Undo mirrors Execute branch for branch. Only the offset pair is written the other way
        // round: CurrentData goes into the Pre fields and PreData into the offsets.
        if (_paramterObj.type == CommandType.Update_Offset)
        {
            UICCBaseOffsetParameter frameParameter = _paramterObj;
            if (frameParameter.ccBase == null)
            {
                // Undo repeats the lookup, so it does not depend on Execute having filled ccBase.
                frameParameter.ccBase = VirtualCCHelper.ReleationMap[frameParameter.TargetID] as Frame;
            }
            if (frameParameter.ccBase.AttachObject == null)
            {
                frameParameter.ccBase = VirtualCCHelper.ReleationMap[frameParameter.TargetID] as Frame;
            }
            // The branch order and TypeName strings match Execute, so each frame type is undone
            // through the same steps it was applied with.
            if (frameParameter.ccBase.TypeName == "FrameBEW")
            {
                FrameBEW frame = frameParameter.ccBase as FrameBEW;
                // As in Execute, the shape Pre fields copy the frame's present values, so after
                // Undo they still match the current shape.
                frame.BEWWidthMPre = frame.BEWWidthM;
                frame.LeftHeightMPre = frame.LeftHeightM;
                frame.RightHeightMPre = frame.RightHeightM;
                frame.WallHeightMPre = frame.WallHeightM;
                frame.P1MMPre = frame.P1MM;
                frame.P2MMPre = frame.P2MM;

                // The swapped Pre pair records the offsets being undone.
                frame.LeftXOffsetMMPre = frameParameter.CurrentData.leftXOffsetMM;
                frame.RightXOffsetMMPre = frameParameter.CurrentData.rightXOffsetMM;
                frame.LeftXOffsetMM = frameParameter.PreData.leftXOffsetMM;
                frame.RightXOffsetMM = frameParameter.PreData.rightXOffsetMM;
                frame.ReCal();
            }
            if (frameParameter.ccBase.TypeName == "FrameTR")
            {

                FrameTR frame = frameParameter.ccBase as FrameTR;
                frame.WallHeightMMPre = frame.WallHeightMM;
                frame.P1MMPre = frame.P1MM;
                frame.P2MMPre = frame.P2MM;
                frame.TriagnelHeightMMPre = frame.TriagnelHeightMM;

                frame.LeftXOffsetMMPre = frameParameter.CurrentData.leftXOffsetMM;
                frame.RightXOffsetMMPre = frameParameter.CurrentData.rightXOffsetMM;
                frame.LeftXOffsetMM = frameParameter.PreData.leftXOffsetMM;
                frame.RightXOffsetMM = frameParameter.PreData.rightXOffsetMM;
                frame.ReCal();
            }
            if (frameParameter.ccBase.TypeName == "FrameSA")
            {
                FrameSA frame = frameParameter.ccBase as FrameSA;
                frame.WallHeightMMPre = frame.WallHeightMM;
                frame.P1MMPre = frame.P1MM;
                frame.P2MMPre = frame.P2MM;
                frame.ArcHeightMMPre = frame.ArcHeightMM;

                frame.LeftXOffsetMMPre = frameParameter.CurrentData.leftXOffsetMM;
                frame.RightXOffsetMMPre = frameParameter.CurrentData.rightXOffsetMM;
                frame.LeftXOffsetMM = frameParameter.PreData.leftXOffsetMM;
                frame.RightXOffsetMM = frameParameter.PreData.rightXOffsetMM;
                frame.ReCal();
            }
            if (frameParameter.ccBase.TypeName == "FrameCA")
            {
                FrameCA frame = frameParameter.ccBase as FrameCA;
                frame.WallHeightMMPre = frame.WallHeightMM;
                frame.P1MMPre = frame.P1MM;
                frame.P2MMPre = frame.P2MM;
                frame.ArcHeightMMPre = frame.ArcHeightMM;

                frame.LeftXOffsetMMPre = frameParameter.CurrentData.leftXOffsetMM;
                frame.RightXOffsetMMPre = frameParameter.CurrentData.rightXOffsetMM;
                frame.LeftXOffsetMM = frameParameter.PreData.leftXOffsetMM;
                frame.RightXOffsetMM = frameParameter.PreData.rightXOffsetMM;
                frame.ReCal();
            }
            if (frameParameter.ccBase.TypeName == "FrameCAS")
            {
                FrameCAS frame = frameParameter.ccBase as FrameCAS;
                frame.WallHeightMMPre = frame.WallHeightMM;
                frame.P1MMPre = frame.P1MM;
                frame.P2MMPre = frame.P2MM;
                frame.ArcHeightMMPre = frame.ArcHeightMM;
                frame.UniformCountPre = frame.UniformCount;
                frame.ArcInSDisMMPre = frame.ArcInSDisMM;
                frame.ArcInSFrameDisMMPre = frame.ArcInSFrameDisMM;

                frame.LeftXOffsetMMPre = frameParameter.CurrentData.leftXOffsetMM;
                frame.RightXOffsetMMPre = frameParameter.CurrentData.rightXOffsetMM;
                frame.LeftXOffsetMM = frameParameter.PreData.leftXOffsetMM;
                frame.RightXOffsetMM = frameParameter.PreData.rightXOffsetMM;
                // The FrameCAS branch keeps Execute's clear, ReCal, add, ReCalArcOutIn order.
                VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().CleanFrameCASVariable(frame);
                frame.ReCal();
                VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().AddFrameCASVariable(frame);
                frame.ReCalArcOutIn();
            }
            // As in Execute, FrameA's Pre snapshot covers only P1MM and P2MM.
            if (frameParameter.ccBase.TypeName == "FrameA")
            {
                FrameA frame = frameParameter.ccBase as FrameA;
                frame.P1MMPre = frame.P1MM;
                frame.P2MMPre = frame.P2MM;

                frame.LeftXOffsetMMPre = frameParameter.CurrentData.leftXOffsetMM;
                frame.RightXOffsetMMPre = frameParameter.CurrentData.rightXOffsetMM;
                frame.LeftXOffsetMM = frameParameter.PreData.leftXOffsetMM;
                frame.RightXOffsetMM = frameParameter.PreData.rightXOffsetMM;

                VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().CleanFrameAVariable(frame);
                frame.ReCal();
                VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().AddFrameAVariable(frame);
                frame.ReCalArcOutIn();
            }
            if (frameParameter.ccBase.TypeName == "FrameUC")
            {
                FrameUC frame = frameParameter.ccBase as FrameUC;
                frame.WallHeightMMPre = frame.WallHeightMM;
                frame.P1MMPre = frame.P1MM;
                frame.P2MMPre = frame.P2MM;

                frame.LeftXOffsetMMPre = frameParameter.CurrentData.leftXOffsetMM;
                frame.RightXOffsetMMPre = frameParameter.CurrentData.rightXOffsetMM;
                frame.LeftXOffsetMM = frameParameter.PreData.leftXOffsetMM;
                frame.RightXOffsetMM = frameParameter.PreData.rightXOffsetMM;

                // FrameUC again ends with ReUC after its variables are re-added.
                VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().CleanFrameUCVariable(frame);
                frame.ReCal();
                VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().AddFrameUCVariable(frame);
                frame.ReUC();
            }
            if (frameParameter.ccBase.TypeName == "Frame")
            {
                Frame frame = frameParameter.ccBase as Frame;
                frame.WallHeightMMPre = frame.WallHeightMM;
                frame.P1MMPre = frame.P1MM;
                frame.P2MMPre = frame.P2MM;

                frame.LeftXOffsetMMPre = frameParameter.CurrentData.leftXOffsetMM;
                frame.RightXOffsetMMPre = frameParameter.CurrentData.rightXOffsetMM;
                frame.LeftXOffsetMM = frameParameter.PreData.leftXOffsetMM;
                frame.RightXOffsetMM = frameParameter.PreData.rightXOffsetMM;
                frame.ReCal();
            }
        }
    }

    /// <summary>
    /// JsonUtility covers the public cmdID and the fields marked SerializeField.
    /// </summary>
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
    /// <summary>
    /// Returns ccBase as the parameter holds it; Execute or Undo fill it in when it is null.
    /// </summary>
    public virtual Assets.Scripts.Interface.CCBase GetCCBase()
    {
        return _paramterObj.ccBase;
    }
}
