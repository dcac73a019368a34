/*
 * Defines the records passed between the UI and the component code: a configuration record of load
 * switches and defaults, command parameters derived from BaseParameter that each carry a
 * CommandType, and UI edit records. The creation parameters for frames, join bars and corner bars
 * set their own CommandType in the constructor and carry millimetre positions. The click-driven
 * parameters carry an owner ID, an owning Frame, and mouse and world positions. The UI records
 * pair PreData and CurrentData snapshots with a target object and a TargetID. Every type except
 * ParaConfigStruct is marked Serializable.
 */
using Assets.Scripts.Interface;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    public class ParaConfigStruct
    {
        /// <summary>
        /// Fixes the defaults: walls, locks, generated textures and DXF are off, the sky box is on,
        /// and leaves open InwardLeft. PressingLine is not assigned here, so it starts false.
        /// </summary>
        public ParaConfigStruct()
        {
            LoadWall = false;
            LoadLock = false;
            LoadGenTex = false;

            LoadSkyBox = true;
            LeafDefaultOpenWay = LeafOpenWay.InwardLeft;

            LoadDXF = false;

            BarAdsorptiveValue = 0.2f;
        }

        public bool LoadWall;
        public bool LoadLock;
        public bool LoadGenTex;

        public bool LoadSkyBox;
        public LeafOpenWay LeafDefaultOpenWay;

        public bool LoadDXF;

        /// <summary>
        /// 压杆起决定性作用的压杆吸附范围
        /// </summary>
        public bool PressingLine;
        /// <summary>
        /// Set to 0.2 by the constructor. Nothing in this record converts or clamps it.
        /// </summary>
        public float BarAdsorptiveValue;
    }

    /// <summary>
    /// 基础传参类
    /// </summary>
    [Serializable]
    public class BaseParameter
    {
        /// <summary>
        /// Subclasses either pass this to the base constructor or assign it in their own
        /// constructor body.
        /// </summary>
        public CommandType type;
        public BaseParameter(CommandType _type)
        {
            type = _type;
        }
        /// <summary>
        /// Runs for every subclass constructor that does not chain to base(_type). FrameParameter,
        /// JoinBarParameter and CornerBarParameter then assign type themselves, while the
        /// parameterless UI and click records leave it at the enum's default value.
        /// </summary>
        public BaseParameter()
        {
        }
    }

    /// <summary>
    /// 框架生成类
    /// </summary>
    [Serializable]
    public class FrameParameter : BaseParameter
    {
        [SerializeField] public Vector2 P1MM;
        [SerializeField] public float WidthMM;
        [SerializeField] public float HeightMM;
        [SerializeField] public FrameJoinType FrmJoinType;
        [SerializeField] public FrameJoinPos FrmJoinPos;
        [SerializeField] public FrameType FrameType;
        [SerializeField] public DoorWindowType DoorWindowType;
        /// <summary>
        /// Stays -1 unless the third constructor supplies a value.
        /// </summary>
        [SerializeField] public int ProductID;
        [SerializeField] public int DependOnID;

        /// <summary>
        /// Copies the arguments, fixes type to Create_Frame and ProductID to -1. DependOnID keeps
        /// the int default of 0, because only the third constructor assigns it.
        /// </summary>
        public FrameParameter(Vector2 pt, float widthMM, float heightMM, FrameJoinType joinType,
                              FrameJoinPos joinPos, FrameType frameType, DoorWindowType doorWindowType)
        {
            type = CommandType.Create_Frame;
            P1MM = pt;
            WidthMM = widthMM;
            HeightMM = heightMM;
            FrmJoinType = joinType;
            FrmJoinPos = joinPos;
            FrameType = frameType;
            DoorWindowType = doorWindowType;
            ProductID = -1;
        }
        /// <summary>
        /// Same as the float overload, but narrows the double sizes to float. For example, a width
        /// of 1234.5678901 is stored to float precision, which is about seven significant digits.
        /// </summary>
        public FrameParameter(Vector2 pt, double widthMM, double heightMM, FrameJoinType joinType,
            FrameJoinPos joinPos, FrameType frameType, DoorWindowType doorWindowType)
        {
            type = CommandType.Create_Frame;
            P1MM = pt;
            WidthMM = (float)widthMM;
            HeightMM = (float)heightMM;
            FrmJoinType = joinType;
            FrmJoinPos = joinPos;
            FrameType = frameType;
            DoorWindowType = doorWindowType;
            ProductID = -1;
        }

        /// <summary>
        /// The only constructor that assigns DependOnID, which defaults to -1 when the caller omits
        /// it. productID is stored as given.
        /// </summary>
        public FrameParameter(Vector2 pt, float widthMM, float heightMM, FrameJoinType joinType,
                              FrameJoinPos joinPos, FrameType frameType, DoorWindowType doorWindowType, int productID, int dependOnID = -1)
        {
            type = CommandType.Create_Frame;
            P1MM = pt;
            WidthMM = widthMM;
            HeightMM = heightMM;
            FrmJoinType = joinType;
            FrmJoinPos = joinPos;
            FrameType = frameType;
            DoorWindowType = doorWindowType;
            ProductID = productID;
            DependOnID = dependOnID;
        }
    }

    #region  统一控制类的传参类
    /// <summary>
    /// BarControl类方法的传参类
    /// </summary>
    [Serializable]
    public class BarParameter : BaseParameter
    {
        [SerializeField] public int OwnID;
        public Frame OwnFrame;
        [SerializeField] public Vector3 MousePos;
        [SerializeField] public Vector3 WorldPos;
        [SerializeField] public BarPosition BarPosition;

        public BarParameter()
        {

        }
        /// <summary>
        /// Chains to BaseParameter(_type) so the command kind is set, then copies the five
        /// remaining arguments into the fields.
        /// </summary>
        public BarParameter(CommandType _type, int _ownID, Frame _ownFram, Vector3 _mousePos, Vector3 _worldPos, BarPosition _barPosition) : base(_type)
        {
            OwnID = _ownID;
            OwnFrame = _ownFram;
            MousePos = _mousePos;
            WorldPos = _worldPos;
            BarPosition = _barPosition;
        }
        /// <summary>
        /// Copy constructor: takes the command kind from the source, then copies each field. The
        /// Vector3 values are structs, so the copy gets its own positions, and OwnFrame receives
        /// whatever reference the source holds.
        /// </summary>
        public BarParameter(BarParameter _barParameter) : base(_barParameter.type)
        {
            OwnID = _barParameter.OwnID;
            OwnFrame = _barParameter.OwnFrame;
            MousePos = _barParameter.MousePos;
            WorldPos = _barParameter.WorldPos;
            BarPosition = _barParameter.BarPosition;
        }
    }

    /// <summary>
    /// 这是一个玻璃类的传参类
    /// </summary>
    [Serializable]
    public class GlassParameter : BaseParameter
    {

        /// <summary>
        /// Same layout as BarParameter without BarPosition.
        /// </summary>
        [SerializeField] public int OwnID;
        public Frame OwnFrame;
        [SerializeField] public Vector3 MousePos;
        [SerializeField] public Vector3 WorldPos;

        public GlassParameter()
        {

        }
        public GlassParameter(CommandType _type, int _ownID, Frame _ownFram, Vector3 _mousePos, Vector3 _worldPos) : base(_type)
        {
            OwnID = _ownID;
            OwnFrame = _ownFram;
            MousePos = _mousePos;
            WorldPos = _worldPos;
        }
        /// <summary>
        /// Mirrors BarParameter's copy constructor: the command kind comes from the source, then
        /// the four fields are copied one by one.
        /// </summary>
        public GlassParameter(GlassParameter glassParameter) : base(glassParameter.type)
        {
            OwnID = glassParameter.OwnID;
            OwnFrame = glassParameter.OwnFrame;
            MousePos = glassParameter.MousePos;
            WorldPos = glassParameter.WorldPos;
        }
    }

    /// <summary>
    /// 这是一个纱窗类的传参类
    /// </summary>
    [Serializable]
    public class FlyScreenParameter : BaseParameter
    {
        /// <summary>
        /// Unlike the bar and glass parameters, this record has no copy constructor. The wall,
        /// leaf, double-leaf, sash and fold-leaf records below share the same four-field layout and
        /// constructor pattern.
        /// </summary>
        [SerializeField] public int OwnID;
        public Frame OwnFrame;
        [SerializeField] public Vector3 MousePos;
        [SerializeField] public Vector3 WorldPos;

        public FlyScreenParameter()
        {

        }
        public FlyScreenParameter(CommandType _type, int _ownID, Frame _ownFram, Vector3 _mousePos, Vector3 _worldPos) : base(_type)
        {
            OwnID = _ownID;
            OwnFrame = _ownFram;
            MousePos = _mousePos;
            WorldPos = _worldPos;
        }
    }

    /// <summary>
    /// 这是一个墙类的传参类
    /// </summary>
    [Serializable]
    public class WallParameter : BaseParameter
    {
        [SerializeField] public int OwnID;
        public Frame OwnFrame;
        [SerializeField] public Vector3 MousePos;
        [SerializeField] public Vector3 WorldPos;

        public WallParameter()
        {

        }
        /// <summary>
        /// Chains to base for the command kind, then stores the owner ID, the frame and both
        /// positions unchanged.
        /// </summary>
        public WallParameter(CommandType _type, int _ownID, Frame _ownFram, Vector3 _mousePos, Vector3 _worldPos) : base(_type)
        {
            OwnID = _ownID;
            OwnFrame = _ownFram;
            MousePos = _mousePos;
            WorldPos = _worldPos;
        }
    }

    /// <summary>
    /// 这是一个门扇类的传参类
    /// </summary>
    [Serializable]
    public class LeafParameter : BaseParameter
    {
        [SerializeField] public int OwnID;
        public Frame OwnFrame;
        [SerializeField] public Vector3 MousePos;
        [SerializeField] public Vector3 WorldPos;

        public LeafParameter()
        {

        }
        public LeafParameter(CommandType _type, int _ownID, Frame _ownFram, Vector3 _mousePos, Vector3 _worldPos) : base(_type)
        {
            OwnID = _ownID;
            OwnFrame = _ownFram;
            MousePos = _mousePos;
            WorldPos = _worldPos;
        }
    }

    /// <summary>
    /// 这是一个防盗铁框类的传参类
    /// </summary>
    [Serializable]
    public class SecurityParameter : BaseParameter
    {
        [SerializeField] public int OwnID;
        public Frame OwnFrame;
        [SerializeField] public Vector3 MousePos;
        [SerializeField] public Vector3 WorldPos;
        /// <summary>
        /// Count extends the common four-field layout.
        /// </summary>
        [SerializeField] public int Count;

        /// <summary>
        /// This is the only constructor, so every field, including type, starts at its default and
        /// must be assigned after construction.
        /// </summary>
        public SecurityParameter()
        {

        }
    }

    /// <summary>
    /// 这是一个子母门扇类的传参类
    /// </summary>
    [Serializable]
    public class DoubleLeafParameter : BaseParameter
    {
        [SerializeField] public int OwnID;
        public Frame OwnFrame;
        [SerializeField] public Vector3 MousePos;
        [SerializeField] public Vector3 WorldPos;

        public DoubleLeafParameter()
        {

        }
        /// <summary>
        /// Same pattern: the command kind goes through the base constructor and the other four
        /// arguments are stored as given.
        /// </summary>
        public DoubleLeafParameter(CommandType _type, int _ownID, Frame _ownFram, Vector3 _mousePos, Vector3 _worldPos) : base(_type)
        {
            OwnID = _ownID;
            OwnFrame = _ownFram;
            MousePos = _mousePos;
            WorldPos = _worldPos;
        }
    }

    /// <summary>
    /// 这是一个固定扇类的传参类
    /// </summary>
    [Serializable]
    public class SashParameter : BaseParameter
    {
        [SerializeField] public int OwnID;
        public Frame OwnFrame;
        [SerializeField] public Vector3 MousePos;
        [SerializeField] public Vector3 WorldPos;

        public SashParameter()
        {

        }
        /// <summary>
        /// Same four-argument pattern as the other click-driven records.
        /// </summary>
        public SashParameter(CommandType _type, int _ownID, Frame _ownFram, Vector3 _mousePos, Vector3 _worldPos) : base(_type)
        {
            OwnID = _ownID;
            OwnFrame = _ownFram;
            MousePos = _mousePos;
            WorldPos = _worldPos;
        }
    }

    /// <summary>
    /// 这是一个折叠扇类的传参类
    /// </summary>
    [Serializable]
    public class FoldLeafParameter : BaseParameter
    {
        [SerializeField] public int OwnID;
        public Frame OwnFrame;
        [SerializeField] public Vector3 MousePos;
        [SerializeField] public Vector3 WorldPos;

        public FoldLeafParameter()
        {

        }
        /// <summary>
        /// Same four-argument pattern. The command kind is passed in rather than fixed, unlike the
        /// creation parameters.
        /// </summary>
        public FoldLeafParameter(CommandType _type, int _ownID, Frame _ownFram, Vector3 _mousePos, Vector3 _worldPos) : base(_type)
        {
            OwnID = _ownID;
            OwnFrame = _ownFram;
            MousePos = _mousePos;
            WorldPos = _worldPos;
        }
    }

    /// <summary>
    /// 这是一个拼接框组件类的传参类
    /// </summary>
    [Serializable]
    public class JoinBarParameter : BaseParameter
    {
        /// <summary>
        /// Two endpoints define this part, unlike FrameParameter, which stores one point plus a
        /// width and height.
        /// </summary>
        [SerializeField] public Vector2 P1MM;
        [SerializeField] public Vector2 P2MM;
        [SerializeField] public JoinBarPosition JoinBarPosition;
        [SerializeField] public FrameJoinType FrameJoinType;
        [SerializeField] public int DependOnID;

        /// <summary>
        /// There is no parameterless form, so type is always Create_JoinBar. The argument order
        /// puts dependOnID before frameJoinType, which differs from the field order, so callers
        /// must follow the signature.
        /// </summary>
        public JoinBarParameter(Vector2 p1MM, Vector2 p2MM, JoinBarPosition joinBarPosition, int dependOnID, FrameJoinType frameJoinType)
        {
            type = CommandType.Create_JoinBar;
            P1MM = p1MM;
            P2MM = p2MM;
            JoinBarPosition = joinBarPosition;
            FrameJoinType = frameJoinType;
            DependOnID = dependOnID;
        }
    }

    /// <summary>
    /// 这是一个角码类的传参类
    /// </summary>
    [Serializable]
    public class CornerBarParameter : BaseParameter
    {
        /// <summary>
        /// Adds a join position and CornerAngle to the join-bar layout.
        /// </summary>
        [SerializeField] public Vector2 P1MM;
        [SerializeField] public Vector2 P2MM;
        [SerializeField] public CornerBarPosition CornerBarPosition;
        [SerializeField] public FrameJoinType FrameJoinType;
        [SerializeField] public FrameJoinPos FrameJoinPos;
        [SerializeField] public int DependOnID;
        [SerializeField] public float CornerAngle;

        /// <summary>
        /// Fixes type to Create_CornerBar. The seven arguments come in a different order from the
        /// fields: frameJoinPos comes before dependOnID, and frameJoinType comes before
        /// cornerAngle.
        /// </summary>
        public CornerBarParameter(Vector2 p1MM, Vector2 p2MM, CornerBarPosition cornerBarPosition, FrameJoinPos frameJoinPos, int dependOnID, FrameJoinType frameJoinType, float cornerAngle)
        {
            type = CommandType.Create_CornerBar;
            P1MM = p1MM;
            P2MM = p2MM;
            CornerBarPosition = cornerBarPosition;
            FrameJoinType = frameJoinType;
            FrameJoinPos = frameJoinPos;
            DependOnID = dependOnID;
            CornerAngle = cornerAngle;
        }
    }
    #endregion


    /// <summary>
    /// CCbase属性修改公用类的传参类
    /// </summary>
    [Serializable]
    public class UICCBaseOffsetParameter : BaseParameter
    {
        /// <summary>
        /// Holds two snapshots of the same detail type plus the CCBase they describe and a numeric
        /// TargetID. The object and the ID are stored independently, and nothing here checks that
        /// they refer to the same part.
        /// </summary>
        [SerializeField] public UICCBaseOffsetParaDetile PreData;
        [SerializeField] public UICCBaseOffsetParaDetile CurrentData;
        [SerializeField] public int TargetID;
        public CCBase ccBase;

        public UICCBaseOffsetParameter()
        {

        }
    }

    /// <summary>
    /// 框体类的传参类
    /// </summary>
    [Serializable]
    public class UIFrameParameter : BaseParameter
    {
        /// <summary>
        /// Same PreData, CurrentData, target and TargetID layout, typed to a frame and to
        /// UIFrameParaDetile.
        /// </summary>
        [SerializeField] public UIFrameParaDetile PreData;
        [SerializeField] public UIFrameParaDetile CurrentData;
        public Frame Frame;
        [SerializeField] public int TargetID;

        public UIFrameParameter()
        {

        }
    }

    /// <summary>
    /// A struct, so assigning one snapshot to another (for example, PreData = CurrentData) copies
    /// all six fields. Later edits to one snapshot do not change the other.
    /// </summary>
    [Serializable]
    public struct UIFrameParaDetile
    {
        public float WallHeightMM;
        public Vector2 P1MM;
        public Vector2 P2MM;
        public BarJoinType BarJonType;
        public HBarInfoModeEnum hBarInfoModeEnum;
        public VBarInfoModeEnum vBarInfoModeEnum;

        /// <summary>
        /// Stores the six arguments unchanged. The millimetre values are kept as given, with no
        /// conversion to metres.
        /// </summary>
        public UIFrameParaDetile(float wallHeightMM, Vector2 p1MM, Vector2 p2MM, BarJoinType barJonType, HBarInfoModeEnum hBarInfoModeEnum, VBarInfoModeEnum vBarInfoModeEnum)
        {
            this.WallHeightMM = wallHeightMM;
            this.P1MM = p1MM;
            this.P2MM = p2MM;
            this.BarJonType = barJonType;
            this.hBarInfoModeEnum = hBarInfoModeEnum;
            this.vBarInfoModeEnum = vBarInfoModeEnum;
        }
    }

    /// <summary>
    /// FrameBEW类的传参类
    /// </summary>
    [Serializable]
    public class UIFrameBEWParameter : BaseParameter
    {
        /// <summary>
        /// Same before-and-after layout as UIFrameParameter, typed to FrameBEW. The TR, SA, CA and
        /// CAS records that follow differ only in their detail and target types.
        /// </summary>
        [SerializeField] public UIFrameBEWParaDetile PreData;
        [SerializeField] public UIFrameBEWParaDetile CurrentData;
        public FrameBEW FrameBEW;
        [SerializeField] public int TargetID;

        public UIFrameBEWParameter()
        {

        }
    }

    /// <summary>
    /// FrmaeTR类的传参类
    /// </summary>
    [Serializable]
    public class UIFrameTRParameter : BaseParameter
    {
        [SerializeField] public UIFrameTRParaDetile PreData;
        [SerializeField] public UIFrameTRParaDetile CurrentData;
        public FrameTR FrameTR;
        [SerializeField] public int TargetID;

        public UIFrameTRParameter()
        {

        }
    }

    /// <summary>
    /// FrmaeSA类的传参类
    /// </summary>
    [Serializable]
    public class UIFrameSAParameter : BaseParameter
    {
        [SerializeField] public UIFrameSAParaDetile PreData;
        [SerializeField] public UIFrameSAParaDetile CurrentData;
        public FrameSA FrameSA;
        [SerializeField] public int TargetID;

        public UIFrameSAParameter()
        {

        }
    }

    /// <summary>
    /// FrmaeCA类的传参类
    /// </summary>
    [Serializable]
    public class UIFrameCAParameter : BaseParameter
    {
        [SerializeField] public UIFrameCAParaDetile PreData;
        [SerializeField] public UIFrameCAParaDetile CurrentData;
        public FrameCA FrameCA;
        [SerializeField] public int TargetID;

        public UIFrameCAParameter()
        {

        }
    }

    /// <summary>
    /// FrmaeCAS类的传参类
    /// </summary>
    [Serializable]
    public class UIFrameCASParameter : BaseParameter
    {
        [SerializeField] public UIFrameCASParaDetile PreData;
        [SerializeField] public UIFrameCASParaDetile CurrentData;
        public FrameCAS FrameCAS;
        [SerializeField] public int TargetID;

        public UIFrameCASParameter()
        {

        }
    }

    /// <summary>
    /// 这是Arch类的传参类
    /// </summary>
    [Serializable]
    public class UIFrameAParameter : BaseParameter
    {
        [SerializeField] public UIFrameAParaDetile PreData;
        [SerializeField] public UIFrameAParaDetile CurrentData;
        /// <summary>
        /// The target field is named Frame but typed FrameA. The TF and UC records below use the
        /// same field name with their own frame types.
        /// </summary>
        public FrameA Frame;
        [SerializeField] public int TargetID;

        public UIFrameAParameter()
        {

        }
    }

    /// <summary>
    /// 这是FrameTF类的传参类
    /// </summary>
    [Serializable]
    public class UIFrameTFParameter : BaseParameter
    {
        [SerializeField] public UIFrameTFParaDetile PreData;
        [SerializeField] public UIFrameTFParaDetile CurrentData;
        public FrameTF Frame;
        [SerializeField] public int TargetID;

        public UIFrameTFParameter()
        {

        }
    }

    /// <summary>
    /// 这是FrameUC类的传参类
    /// </summary>
    [Serializable]
    public class UIFrameUCParameter : BaseParameter
    {
        [SerializeField] public UIFrameUCParaDetile PreData;
        [SerializeField] public UIFrameUCParaDetile CurrentData;
        public FrameUC Frame;
        [SerializeField] public int TargetID;

        public UIFrameUCParameter()
        {

        }
    }

    /// <summary>
    /// 玻璃类的传参类
    /// </summary>
    [Serializable]
    public class UIGlassParameter : BaseParameter
    {
        /// <summary>
        /// Unlike the other UI records, this one has no before-and-after snapshots. The two hole
        /// lists are not created by the constructor and stay null until something assigns them.
        /// </summary>
        public Glass Glass;
        public List<CircleHole> CircleHoleList;
        public List<RectangleHole> RectHoleList;
        [SerializeField] public int TargetID;

        public UIGlassParameter()
        {

        }
    }

    /// <summary>
    /// JoinBar类的传参类
    /// </summary>
    [Serializable]
    public class UIJoinBarParameter : BaseParameter
    {
        [SerializeField] public UIJoinBarParaDetile PreData;
        [SerializeField] public UIJoinBarParaDetile CurrentData;
        /// <summary>
        /// The target field is named for the join bar, rather than the plain Frame naming used by
        /// the frame records.
        /// </summary>
        public JoinBar TargetJoinBar;
        [SerializeField] public int TargetID;

        public UIJoinBarParameter()
        {

        }
    }

    /// <summary>
    /// CornerBarGroup类的传参类
    /// </summary>
    [Serializable]
    public class UICornerBarGroupParameter : BaseParameter
    {
        [SerializeField] public UICornerBarGroupParaDetile PreData;
        [SerializeField] public UICornerBarGroupParaDetile CurrentData;
        /// <summary>
        /// Same layout, with the target typed to CornerBarGroup.
        /// </summary>
        public CornerBarGroup TargetCornerBarGroup;
        [SerializeField] public int TargetID;

        public UICornerBarGroupParameter()
        {

        }
    }

    /// <summary>
    /// Bar类的传参类
    /// </summary>
    [Serializable]
    public class UIBarParameter : BaseParameter
    {
        [SerializeField] public UIBarParaDetile PreData;
        [SerializeField] public UIBarParaDetile CurrentData;
        public Bar Bar;
        [SerializeField] public int TargetID;

        public UIBarParameter()
        {

        }
    }

    /// <summary>
    /// 玻璃门扇类的传参类
    /// </summary>
    [Serializable]
    public class UIGlassLeafParameter : BaseParameter
    {
        [SerializeField] public UIGlassLeafParaDetile PreData;
        [SerializeField] public UIGlassLeafParaDetile CurrentData;
        /// <summary>
        /// The target is typed Leaf, while the snapshots use the glass-leaf detail type.
        /// </summary>
        public Leaf GlassLeaf;
        [SerializeField] public int TargetID;

        public UIGlassLeafParameter()
        {

        }
    }

    /// <summary>
    /// 垂直花格框类的传参类
    /// </summary>
    [Serializable]
    public class UISecurityFrameParameter : BaseParameter
    {
        [SerializeField] public UISecurityFrameParaDetile PreData;
        [SerializeField] public UISecurityFrameParaDetile CurrentData;
        /// <summary>
        /// Same layout, with the target typed to SecurityFrame.
        /// </summary>
        public SecurityFrame SecurityFrame;
        [SerializeField] public int TargetID;

        public UISecurityFrameParameter()
        {

        }
    }

    /// <summary>
    /// Wall类的传参类
    /// </summary>
    [Serializable]
    public class UIWallParameter : BaseParameter
    {
        [SerializeField] public UIWallParaDetile PreData;
        [SerializeField] public UIWallParaDetile CurrentData;
        public Wall Wall;
        [SerializeField] public int TargetID;

        public UIWallParameter()
        {

        }
    }

    /// <summary>
    /// 顶吊门扇类的传参类
    /// </summary>
    [Serializable]
    public class UILeafInLeafParameter : BaseParameter
    {
        [SerializeField] public UILeafInLeafParaDetile PreData;
        [SerializeField] public UILeafInLeafParaDetile CurrentData;
        /// <summary>
        /// Same layout, with the target typed to LeafInLeaf.
        /// </summary>
        public LeafInLeaf LeafInLeaf;
        [SerializeField] public int TargetID;

        public UILeafInLeafParameter()
        {

        }
    }

    /// <summary>
    /// 子母框类的传参类
    /// </summary>
    [Serializable]
    public class UIDoubleLeafParameter : BaseParameter
    {
        [SerializeField] public UIDoubleLeafParaDetile PreData;
        [SerializeField] public UIDoubleLeafParaDetile CurrentData;
        public DoubleLeaf DoubleLeaf;
        [SerializeField] public int TargetID;

        public UIDoubleLeafParameter()
        {

        }
    }

    /// <summary>
    /// 固定扇类的传参类
    /// </summary>
    [Serializable]
    public class UIBaseSashParameter : BaseParameter
    {
        [SerializeField] public UIBaseSashParaDetile PreData;
        [SerializeField] public UIBaseSashParaDetile CurrentData;
        /// <summary>
        /// Same layout, with the target typed to BaseSash.
        /// </summary>
        public BaseSash BaseSash;
        [SerializeField] public int TargetID;

        public UIBaseSashParameter()
        {

        }
    }

    /// <summary>
    /// 折叠扇类的传参类
    /// </summary>
    [Serializable]
    public class UIFoldLeafParameter : BaseParameter
    {
        [SerializeField] public UIFoldLeafParaDetile PreData;
        [SerializeField] public UIFoldLeafParaDetile CurrentData;
        /// <summary>
        /// The last UI record, with the same layout and the target typed to FoldLeaf.
        /// </summary>
        public FoldLeaf FoldLeaf;
        [SerializeField] public int TargetID;

        public UIFoldLeafParameter()
        {

        }

    }

}
