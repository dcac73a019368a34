/*
 * Keeps the design canvas's command history and turns UI parameter objects into create, update and
 * delete command objects, executing each one and pushing it onto undoList, which Init binds to the
 * same ArrayList that VirtualCCHelper holds. After a frame's size changes, UpdateFrame shifts the
 * frames and bars joined to it through join and corner bars and records each shift on the frame's
 * offset stacks, so Undo and Redo can reverse or reapply it; UpdateBar then recomputes every
 * object and rebuilds the dimension labels. SaveCC writes a command log, a structural JSON file, a
 * size file and two screenshots, and Load rebuilds the design by replaying that log. LoadKJLData
 * imports a parametric model export by issuing the same commands from a coroutine, one at a time.
 * Init has to run before anything else, since it creates the signals and binds the history lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Linq;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UniRx;
using UniRx.Triggers;
using UnityEngine.SceneManagement;
using NCalc;
using System.Threading;
using Assets.Scripts.Views;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// 画布视图对象
    /// </summary>
    public class CCCenterView : View
    {
        #region 各属性
        /// <summary>
        /// Camera GameObject taken from VirtualCCHelper in Init; SetCamera moves it over the
        /// design's bounding box before SaveCapture renders through it.
        /// </summary>
        private GameObject captureCameraObject;
        /// <summary>
        /// Camera component of captureCameraObject, read in Init and used for both screenshot
        /// renders and for the aspect ratio in SetCamera.
        /// </summary>
        private Camera captureCamera;
        /// <summary>
        /// Shared bar material; SaveCapture and CaptureTexture clear its mainTexture while
        /// rendering unless ParaConfig.LoadGenTex is set, and put the saved texture back
        /// afterwards.
        /// </summary>
        private Material barMaterial;
        /// <summary>
        /// Upload client used by UpFile to send the zipped design.
        /// </summary>
        private OssApi ossApi;
        /// <summary>
        /// Receives the scene report in Init and the save report at the start of SaveCC.
        /// </summary>
        private MtaManager mtaManager;

        /// <summary>
        /// 当前命令下标
        /// </summary>
        private int current;

        /// <summary>
        /// Read-only view of current. Every command constructor here receives current as its index
        /// and current is incremented right after the push, so an entry's index equals its slot in
        /// undoList; Undo depends on current equalling undoList.Count when it reads
        /// undoList[current] after decrementing.
        /// </summary>
        public int Current
        {
            get { return current; }
        }

        /// <summary>
        /// After Init this is the same ArrayList object as VirtualCCHelper.redoList. Undo appends
        /// to it, Redo takes its last entry, and every new command, every Delete and each replayed
        /// line of Load clears it.
        /// </summary>
        private ArrayList redoList;

        /// <summary>
        /// The setter only replaces this view's reference; VirtualCCHelper.redoList keeps pointing
        /// at the list Init bound, so after an assignment the two no longer share entries.
        /// </summary>
        public ArrayList RedoList
        {
            get { return redoList; }
            set { redoList = value; }
        }

        /// <summary>
        /// After Init this is the same ArrayList object as VirtualCCHelper.undoList. Entries are
        /// ICmd objects in execution order, and OnDel, OnDelUndo, GetCmdList and ReExecuteCmd index
        /// into it by position.
        /// </summary>
        private ArrayList undoList;

        /// <summary>
        /// As with RedoList, assigning here swaps only this view's reference and leaves
        /// VirtualCCHelper.undoList on the list Init bound.
        /// </summary>
        public ArrayList UndoList
        {
            get { return undoList; }
            set { undoList = value; }
        }

        /// <summary>
        /// The "LoadMain" object found in Init; Jump looks it up again while this is null and falls
        /// back to SceneManager.LoadScene when it cannot be found.
        /// </summary>
        private GameObject loadAsync;

        public Signal<string> SignalMessage;
        /// <summary>
        /// Carries user-facing messages; UpFile dispatches the upload failure text on it.
        /// </summary>
        public Signal<string> InfoSignal;
        /// <summary>
        /// Carries CmdType requests; DoRender dispatches RenderSolraTro on it.
        /// </summary>
        public Signal<CmdType> CmdSignal;

        #endregion

        #region Prefab
        /// <summary>
        /// Label prefabs loaded from Resources in Init. CreateBarInfo instantiates
        /// _hUpInfoLabelPrefab for every horizontal label and _vRightInfoLabelPrefab for every
        /// vertical one, whichever side the label is drawn on.
        /// </summary>
        private UnityEngine.Object _hInfoLabelPrefab;
        private UnityEngine.Object _vInfoLabelPrefab;
        private UnityEngine.Object _hUpInfoLabelPrefab;
        private UnityEngine.Object _hDownInfoLabelPrefab;
        private UnityEngine.Object _vRightInfoLabelPrefab;
        private UnityEngine.Object _vLeftInfoLabelPrefab;
        private UnityEngine.Object _archUpInfoLabelPrefab;

        #endregion
        /// <summary>
        /// Prepares the view and must be called before any other member. The signals are created
        /// first so handlers can be attached, the capture camera and label prefabs are resolved,
        /// and the history lists are bound to VirtualCCHelper's lists by reference, so commands
        /// pushed here are visible there too. The view then registers itself as
        /// VirtualCCHelper.ccCenterView.
        /// </summary>
        internal void Init()
        {
            SignalMessage = new Signal<string>();
            InfoSignal = new Signal<string>();
            CmdSignal = new Signal<CmdType>();
            // captureCameraObject has to be assigned before the GetComponent call further down
            // reads it.
            captureCameraObject = VirtualCCHelper.CaptureCameraObject;
            mtaManager = MtaManager.GetInstance();
            mtaManager.SendSceneMsg(CCSceneEnum.DrawScene);
            ossApi = OssApi.GetInstance();
            loadAsync = GameObject.Find("LoadMain");
            captureCamera = captureCameraObject.GetComponent<Camera>();
            barMaterial = Resources.Load("Materials/Bar") as Material;
            _hInfoLabelPrefab = Resources.Load("Prefab/HInfo", typeof(GameObject));
            _vInfoLabelPrefab = Resources.Load("Prefab/VInfo", typeof(GameObject));
            _hUpInfoLabelPrefab = Resources.Load("Prefab/HUpInfo", typeof(GameObject));
            _hDownInfoLabelPrefab = Resources.Load("Prefab/HDownInfo", typeof(GameObject));
            _vRightInfoLabelPrefab = Resources.Load("Prefab/VRightInfo", typeof(GameObject));
            _vLeftInfoLabelPrefab = Resources.Load("Prefab/VLeftInfo", typeof(GameObject));
            _archUpInfoLabelPrefab = Resources.Load("Prefab/ArcHUpInfo", typeof(GameObject));
            // Plain reference assignment with no copy: adding to or clearing undoList and redoList
            // here changes the lists VirtualCCHelper sees.
            undoList = VirtualCCHelper.undoList;
            redoList = VirtualCCHelper.redoList;
            VirtualCCHelper.AutoAdsorptive = true;
            VirtualCCHelper.ccCenterView = this;
        }

        /// <summary>
        /// 执行命令控制器
        /// </summary>
        /// <param name="_paramterObj"></param>
        internal void DoCommandCtr(BaseParameter _paramterObj)
        {
            // Routes one parameter object to Redo, Undo, Delete, UpdateCC or Create. A null
            // parameter is dropped without touching the history: nothing is executed, recorded or
            // counted.
            if (_paramterObj == null)
                return;
            // While VirtualCCHelper.LoadCorner is set every command is dropped the same way,
            // including Undo and Redo.
            if (VirtualCCHelper.LoadCorner) return;
            // Redo, Undo and Delete are tested first; then the update types, which get neighbour
            // propagation and a full recompute; every other non-Null type is handed to Create.
            if(_paramterObj.type == CommandType.Redo)
            {
                Redo();
            }
            else if(_paramterObj.type == CommandType.Undo)
            {
                Undo();
            }
            else if(_paramterObj.type == CommandType.Delete)
            {
                Delete();
            }
            else if(_paramterObj.type == CommandType.Update_Frame ||
                _paramterObj.type == CommandType.Update_Bar ||
                _paramterObj.type == CommandType.Update_Glass ||
                _paramterObj.type == CommandType.Update_Leaf ||
                _paramterObj.type == CommandType.Update_GlassLeaf ||
                _paramterObj.type == CommandType.Update_DoubleLeaf ||
                _paramterObj.type == CommandType.Update_Sash ||
                _paramterObj.type == CommandType.Update_FoldLeaf ||
                _paramterObj.type == CommandType.Update_FrameBEW ||
                _paramterObj.type == CommandType.Update_FrameTR ||
                _paramterObj.type == CommandType.Update_FrameSA ||
                _paramterObj.type == CommandType.Update_FrameCA ||
                _paramterObj.type == CommandType.Update_FrameCAS ||
                _paramterObj.type == CommandType.Update_GlassLeafInLeaf ||
                _paramterObj.type == CommandType.Update_JoinBar ||
                _paramterObj.type == CommandType.Update_CornerBarGroup ||
                _paramterObj.type == CommandType.Update_FrameA ||
                _paramterObj.type == CommandType.Update_FrameUC ||
                _paramterObj.type == CommandType.Update_Glass ||
                _paramterObj.type == CommandType.Update_FrameTF ||
                _paramterObj.type == CommandType.Update_Offset ||
                _paramterObj.type == CommandType.Update_Wall ||
                _paramterObj.type == CommandType.Update_SecurityFrame)
            {
                // Only the types in this list reach UpdateCC. A type that is neither listed here,
                // nor Null, nor Redo, Undo or Delete goes to Create, which returns without effect
                // when it has no branch for that type.
                UpdateCC(_paramterObj);
            }
            else if(_paramterObj.type != CommandType.Null)
            {
                // Null is the one type ignored outright.
                Create(_paramterObj);
            }
        }

        /// <summary>
        /// 修改型命令
        /// </summary>
        /// <param name="paramterObj"></param>
        private void UpdateCC(BaseParameter paramterObj)
        {
            // Picks the update command class by parameter type; each command is built with current
            // as its index, the undoList slot it is about to take. Update_HBar, Update_VBar and
            // Update_Bar share UpdateCmd_Bar.
            ICmd cmd = null;
            if (paramterObj.type == CommandType.Update_Frame)
            {
                cmd = new UpdateCmd_Frame(current, paramterObj);

            }
            else if (paramterObj.type == CommandType.Update_FrameA)
            {
                cmd = new UpdateCmd_FrameA(current, paramterObj);
            }
            else if (paramterObj.type == CommandType.Update_FrameTF)
            {
                cmd = new UpdateCmd_FrameTF(current, paramterObj);
            }
            else if (paramterObj.type == CommandType.Update_FrameUC)
            {
                cmd = new UpdateCmd_FrameUC(current, paramterObj);
            }
            else if (paramterObj.type == CommandType.Update_FrameBEW)
            {
                cmd = new UpdateCmd_FrameBEW(current, paramterObj);
            }
            else if (paramterObj.type == CommandType.Update_FrameTR)
            {
                cmd = new UpdateCmd_FrameTR(current, paramterObj);
            }
            else if (paramterObj.type == CommandType.Update_FrameSA)
            {
                cmd = new UpdateCmd_FrameSA(current, paramterObj);
            }
            else if (paramterObj.type == CommandType.Update_FrameCA)
            {
                cmd = new UpdateCmd_FrameCA(current, paramterObj);
            }
            else if (paramterObj.type == CommandType.Update_FrameCAS)
            {
                cmd = new UpdateCmd_FrameCAS(current, paramterObj);
            }
            else if (paramterObj.type == CommandType.Update_HBar || paramterObj.type == CommandType.Update_VBar || paramterObj.type == CommandType.Update_Bar)
            {
                cmd = new UpdateCmd_Bar(current, paramterObj);
            }
            else if (paramterObj.type == CommandType.Update_Glass)
            {
                cmd = new UpdateCmd_Glass(current, paramterObj);
            }
            else if (paramterObj.type == CommandType.Update_Wall)
            {
                cmd = new UpdateCmd_Wall(current, paramterObj);
            }
            else if (paramterObj.type == CommandType.Update_GlassLeaf)
            {
                cmd = new UpdateCmd_GlassLeaf(current, paramterObj);
            }
            else if (paramterObj.type == CommandType.Update_GlassLeafInLeaf)
            {
                cmd = new UpdateCmd_LeafInLeaf(current, paramterObj);
            }
            else if (paramterObj.type == CommandType.Update_DoubleLeaf)
            {
                cmd = new UpdateCmd_DoubleLeaf(current, paramterObj);
            }
            else if (paramterObj.type == CommandType.Update_Sash)
            {
                cmd = new UpdateCmd_Sash(current, paramterObj);
            }
            else if (paramterObj.type == CommandType.Update_FoldLeaf)
            {
                cmd = new UpdateCmd_FoldLeaf(current, paramterObj);
            }
            else if(paramterObj.type == CommandType.Update_JoinBar)
            {
                cmd = new UpdateCmd_JoinBar(current, paramterObj);
            }
            else if (paramterObj.type == CommandType.Update_CornerBarGroup)
            {
                cmd = new UpdateCmd_CornerBarGroup(current, paramterObj);
            }
            else if (paramterObj.type == CommandType.Update_Offset)
            {
                cmd = new UpdateCmd_Offset(current, paramterObj);
            }
            else if (paramterObj.type == CommandType.Update_SecurityFrame)
            {
                cmd = new UpdateCmd_SecurityFrame(current, paramterObj);
            }

            // An unmatched type leaves cmd null: no execution, no history entry, and current and
            // redoList stay as they were.
            if (cmd == null) return;

            // The command changes the model before it is recorded, so undoList only holds commands
            // that have run.
            cmd.Execute();

            undoList.Add(cmd);

            // Keeps current equal to undoList.Count, which the next command's index and Undo both
            // rely on.
            current++;

            // Moves neighbouring frames when the frame's size changed and pushes the shift on its
            // offset stacks; for non-frame update types UpdateFrame returns at once. It has to
            // come after Execute, since it compares the frame's new corners with its Pre corners.
            UpdateFrame(paramterObj);
            // Recomputes every object in ReleationMap and rebuilds the dimension labels once the
            // neighbours have moved.
            UpdateBar();

            // A new action discards the redo branch: commands undone earlier can no longer be
            // redone on top of it.
            redoList.Clear();
        }

        /// <summary>
        /// Propagates a frame resize to everything joined to it. Width change is new width minus
        /// old width: P1MPre.x 0 and P2MPre.x 1.2 becoming P1M.x 0 and P2M.x 1.5 gives XMMOffset
        /// 0.3. Every call that gets past the type and null checks pushes exactly one value on
        /// XOffsetStack and one on YOffsetStack, zero when nothing moved, so UndoUpdateFrame can
        /// pop one of each.
        /// </summary>
        internal void UpdateFrame(BaseParameter _basePara)
        {
            CCBase frm = null;
            if (_basePara.type == CommandType.Update_Frame)
            {
                UIFrameParameter _para = _basePara as UIFrameParameter;
                frm = _para.Frame;
            }
            else if (_basePara.type == CommandType.Update_FrameBEW)
            {
                UIFrameBEWParameter _para = _basePara as UIFrameBEWParameter;
                frm = _para.FrameBEW;
            }
            else if (_basePara.type == CommandType.Update_FrameTR)
            {
                UIFrameTRParameter _para = _basePara as UIFrameTRParameter;
                frm = _para.FrameTR;
            }
            else if (_basePara.type == CommandType.Update_FrameSA)
            {
                UIFrameSAParameter _para = _basePara as UIFrameSAParameter;
                frm = _para.FrameSA;
            }
            else if (_basePara.type == CommandType.Update_FrameCA)
            {
                UIFrameCAParameter _para = _basePara as UIFrameCAParameter;
                frm = _para.FrameCA;
            }
            else if (_basePara.type == CommandType.Update_FrameCAS)
            {
                UIFrameCASParameter _para = _basePara as UIFrameCASParameter;
                frm = _para.FrameCAS;
            }
            else
            {
                return;
            }
            // A null frame returns before anything is pushed.
            if (frm == null) return;
            // The frame parameter types listed above are all handled through the Frame base from
            // here on.
            Frame tempFrame = frm as Frame;
            // The object with ID 0 is treated as the root; which side of its left edge the frame
            // lies on picks the direction of the shift.
            Frame root = VirtualCCHelper.GetCCBaseByID(0) as Frame;
            float XMMOffset = tempFrame.P2M.x - tempFrame.P1M.x - (tempFrame.P2MPre.x - tempFrame.P1MPre.x);
            // A change within FloatEpsilon counts as none and pushes 0.
            if (Math.Abs(XMMOffset) > VirtualCCHelper.FloatEpsilon)
            {
                // Frame at or to the right of the root's left edge: the frame stays where it is
                // and the frames and bars on its right are pushed by the growth. With the 0.3
                // example they move +0.3 and 0.3 is pushed.
                if (tempFrame.P1M.x - root.P1M.x >= -VirtualCCHelper.FloatEpsilon)
                {
                    tempFrame.XOffsetStack.Push(XMMOffset);
                    UpdateChildRight(tempFrame, XMMOffset);
                }
                else
                {
                    // Frame to the left of the root: the frame itself is moved left by the growth,
                    // so the width change extends to the left, and everything joined on its left
                    // and above it moves with it. With the 0.3 example -0.3 is pushed and
                    // everything moves by -0.3.
                    tempFrame.XOffsetStack.Push(-XMMOffset);
                    UpdateChildLeft(tempFrame, -XMMOffset);
                    // Same move sequence used for every frame shifted in this file: put
                    // AttachObject back at the origin, keep the current corners in P1MPre and
                    // P2MPre, shift both corners, then call ReCalHorizontalOffset.
                    tempFrame.AttachObject.transform.position = Vector3.zero;
                    Vector2 tempP1MPre = tempFrame.P1MPre;
                    Vector2 tempP2MPre = tempFrame.P2MPre;
                    // The Pre corners are overwritten with the resized, unshifted corners, so from
                    // here on Pre and current differ by the shift alone.
                    tempFrame.P1MPre = tempFrame.P1M;
                    tempFrame.P2MPre = tempFrame.P2M;
                    tempFrame.P1M += new Vector2(-XMMOffset, 0.0f);
                    tempFrame.P2M += new Vector2(-XMMOffset, 0.0f);
                    tempFrame.ReCalHorizontalOffset();
                }
            }
            else
            {
                // A zero entry keeps XOffsetStack at one entry per handled call, so an unchanged
                // width still pairs with a later pop.
                tempFrame.XOffsetStack.Push(0.0f);
            }
            // Compared on the top edge only: with P2MPre.y 1.0 and P2M.y 1.25 the offset is 0.25
            // and everything joined above moves up 0.25. The left-hand branch above has already
            // copied P2M into P2MPre, so this reads the corners as they stand after that branch.
            float YMMOffset = tempFrame.P2M.y - tempFrame.P2MPre.y;

            if (Math.Abs(YMMOffset) > VirtualCCHelper.FloatEpsilon)
            {
                // Pushed before the move, in the same call as the X value, so both stacks grow
                // together.
                tempFrame.YOffsetStack.Push(YMMOffset);
                UpdateChildTop(tempFrame, YMMOffset);
            }
            else
            {
                tempFrame.YOffsetStack.Push(0.0f);
            }
        }

        /// <summary>
        /// Moves everything attached above a frame up or down by offset: corner bars in
        /// CornerBarUpList and join bars in JoinBarUpList shift at both ends, and each frame on
        /// those bars is moved and then carries its own attached bars through UpdateChild.
        /// </summary>
        private void UpdateChildTop(Frame _baseFrame, float offset)
        {
            _baseFrame.CornerBarUpList.ForEach(x =>
            {
                if (x != null)
                {
                    x.P1M += new Vector2(0.0f, offset);
                    x.P2M += new Vector2(0.0f, offset);
                    x.ReCalHorizontalOffset();
                }
                // Frames hanging on the bar; entries that are not a Frame are passed over by the
                // cast below.
                x.FrameList.ForEach(frame =>
                {
                    Frame temp = frame as Frame;
                    if (temp != null)
                    {
                        temp.AttachObject.transform.position = Vector3.zero;
                        temp.P1MPre = temp.P1M;
                        temp.P2MPre = temp.P2M;
                        temp.P1M += new Vector2(0.0f, offset);
                        temp.P2M += new Vector2(0.0f, offset);
                        temp.ReCalHorizontalOffset();
                        UpdateChild(temp, new Vector2(0.0f, offset));
                    }
                    // A further pass keyed on TypeName "FrameA", moving the entry through the
                    // FrameA cast with the same sequence; this pass does not call UpdateChild.
                    if (frame.TypeName == "FrameA")
                    {
                        FrameA tempFrameA = frame as FrameA;
                        if (tempFrameA != null)
                        {
                            tempFrameA.AttachObject.transform.position = Vector3.zero;
                            tempFrameA.P1MPre = tempFrameA.P1M;
                            tempFrameA.P2MPre = tempFrameA.P2M;
                            tempFrameA.P1M += new Vector2(0.0f, offset);
                            tempFrameA.P2M += new Vector2(0.0f, offset);
                            tempFrameA.ReCalHorizontalOffset();
                        }
                    }
                });
            });

            // Same walk for the join bars above the frame.
            _baseFrame.JoinBarUpList.ForEach(x =>
            {
                if (x != null)
                {
                    x.P1M += new Vector2(0.0f, offset);
                    x.P2M += new Vector2(0.0f, offset);
                    x.ReCalHorizontalOffset();
                }
                x.FrameList.ForEach(frame =>
                {
                    Frame temp = frame as Frame;
                    if (temp != null)
                    {
                        temp.AttachObject.transform.position = Vector3.zero;
                        temp.P1MPre = temp.P1M;
                        temp.P2MPre = temp.P2M;
                        temp.P1M += new Vector2(0.0f, offset);
                        temp.P2M += new Vector2(0.0f, offset);
                        temp.ReCalHorizontalOffset();
                        UpdateChild(temp, new Vector2(0.0f, offset));
                    }
                    if (frame.TypeName == "FrameA")
                    {
                        FrameA tempFrameA = frame as FrameA;
                        if (tempFrameA != null)
                        {
                            tempFrameA.AttachObject.transform.position = Vector3.zero;
                            tempFrameA.P1MPre = tempFrameA.P1M;
                            tempFrameA.P2MPre = tempFrameA.P2M;
                            tempFrameA.P1M += new Vector2(0.0f, offset);
                            tempFrameA.P2M += new Vector2(0.0f, offset);
                            tempFrameA.ReCalHorizontalOffset();
                        }
                    }
                });
            });
        }

        /// <summary>
        /// Used in the branch where the frame itself is moved sideways by the same offset, so
        /// besides the bars and frames on its left, the corner and join bars above it and their
        /// frames move too: they sit on a frame that is itself shifting.
        /// </summary>
        private void UpdateChildLeft(Frame _baseFrame, float offset)
        {
            _baseFrame.CornerBarLeftList.ForEach(x =>
            {
                if (x != null)
                {
                    x.P1M += new Vector2(offset, 0.0f);
                    x.P2M += new Vector2(offset, 0.0f);
                    x.ReCalHorizontalOffset();
                }
                x.FrameList.ForEach(frame =>
                {
                    Frame temp = frame as Frame;
                    if (temp != null)
                    {
                        temp.AttachObject.transform.position = Vector3.zero;
                        temp.P1MPre = temp.P1M;
                        temp.P2MPre = temp.P2M;
                        temp.P1M += new Vector2(offset, 0.0f);
                        temp.P2M += new Vector2(offset, 0.0f);
                        temp.ReCalHorizontalOffset();
                        UpdateChild(temp, new Vector2(offset, 0.0f));
                    }
                });
            });
            // Join bars on the left, handled the same way as the corner bars above.
            _baseFrame.JoinBarLeftList.ForEach(x =>
            {
                if (x != null)
                {
                    x.P1M += new Vector2(offset, 0.0f);
                    x.P2M += new Vector2(offset, 0.0f);
                    x.ReCalHorizontalOffset();
                }
                x.FrameList.ForEach(frame =>
                {
                    Frame temp = frame as Frame;
                    if (temp != null)
                    {
                        temp.AttachObject.transform.position = Vector3.zero;
                        temp.P1MPre = temp.P1M;
                        temp.P2MPre = temp.P2M;
                        temp.P1M += new Vector2(offset, 0.0f);
                        temp.P2M += new Vector2(offset, 0.0f);
                        temp.ReCalHorizontalOffset();
                        UpdateChild(temp, new Vector2(offset, 0.0f));
                    }
                });
            });

            // Bars above the frame follow its horizontal shift, with their frames and everything
            // under those frames.
            _baseFrame.CornerBarUpList.ForEach(x =>
            {
                if (x != null)
                {
                    x.P1M += new Vector2(offset, 0.0f);
                    x.P2M += new Vector2(offset, 0.0f);
                    x.ReCalHorizontalOffset();
                }
                x.FrameList.ForEach(frame =>
                {
                    Frame temp = frame as Frame;
                    if (temp != null)
                    {
                        temp.AttachObject.transform.position = Vector3.zero;
                        temp.P1MPre = temp.P1M;
                        temp.P2MPre = temp.P2M;
                        temp.P1M += new Vector2(offset, 0.0f);
                        temp.P2M += new Vector2(offset, 0.0f);
                        temp.ReCalHorizontalOffset();
                        UpdateChild(temp, new Vector2(offset, 0.0f));
                    }
                });
            });

            _baseFrame.JoinBarUpList.ForEach(x =>
            {
                if (x != null)
                {
                    x.P1M += new Vector2(offset, 0.0f);
                    x.P2M += new Vector2(offset, 0.0f);
                    x.ReCalHorizontalOffset();
                }
                x.FrameList.ForEach(frame =>
                {
                    Frame temp = frame as Frame;
                    if (temp != null)
                    {
                        temp.AttachObject.transform.position = Vector3.zero;
                        temp.P1MPre = temp.P1M;
                        temp.P2MPre = temp.P2M;
                        temp.P1M += new Vector2(offset, 0.0f);
                        temp.P2M += new Vector2(offset, 0.0f);
                        temp.ReCalHorizontalOffset();
                        UpdateChild(temp, new Vector2(offset, 0.0f));
                    }
                });
            });
        }

        /// <summary>
        /// Used when the frame keeps its position and only grows or shrinks on the right: bars and
        /// frames on its right move by offset, while those above it stay put.
        /// </summary>
        private void UpdateChildRight(Frame _baseFrame, float offset)
        {
            _baseFrame.CornerBarRightList.ForEach(x =>
            {
                if (x != null)
                {
                    x.P1M += new Vector2(offset, 0.0f);
                    x.P2M += new Vector2(offset, 0.0f);
                    x.ReCalHorizontalOffset();
                }
                x.FrameList.ForEach(frame =>
                {
                    Frame temp = frame as Frame;
                    if (temp != null)
                    {
                        temp.AttachObject.transform.position = Vector3.zero;
                        temp.P1MPre = temp.P1M;
                        temp.P2MPre = temp.P2M;
                        temp.P1M += new Vector2(offset, 0.0f);
                        temp.P2M += new Vector2(offset, 0.0f);
                        temp.ReCalHorizontalOffset();
                        UpdateChild(temp, new Vector2(offset, 0.0f));
                    }
                });
            });
            _baseFrame.JoinBarRightList.ForEach(x =>
            {
                if (x != null)
                {
                    x.P1M += new Vector2(offset, 0.0f);
                    x.P2M += new Vector2(offset, 0.0f);
                    x.ReCalHorizontalOffset();
                }
                x.FrameList.ForEach(frame =>
                {
                    Frame temp = frame as Frame;
                    if (temp != null)
                    {
                        temp.AttachObject.transform.position = Vector3.zero;
                        temp.P1MPre = temp.P1M;
                        temp.P2MPre = temp.P2M;
                        temp.P1M += new Vector2(offset, 0.0f);
                        temp.P2M += new Vector2(offset, 0.0f);
                        temp.ReCalHorizontalOffset();
                        UpdateChild(temp, new Vector2(offset, 0.0f));
                    }
                });
            });
        }

        /// <summary>
        /// Recursive move of a whole subtree: every bar in CornerBarTotalList and JoinBarTotalList
        /// shifts by offset, and each frame on those bars shifts and repeats this for its own bars.
        /// For offset (0.3, 0) a frame with P1M (1.2, 0) ends at (1.5, 0), and so does every frame
        /// reached through its bars.
        /// </summary>
        private void UpdateChild(Frame _baseFrame,Vector2 offset)
        {
            _baseFrame.CornerBarTotalList.ForEach(x =>
            {
                if (x != null)
                {
                    x.P1M += offset;
                    x.P2M += offset;
                    x.ReCalHorizontalOffset();
                }
                x.FrameList.ForEach(frame =>
                {
                    Frame temp = frame as Frame;
                    if (temp != null)
                    {
                        temp.AttachObject.transform.position = Vector3.zero;
                        temp.P1MPre = temp.P1M;
                        temp.P2MPre = temp.P2M;
                        temp.P1M += offset;
                        temp.P2M += offset;
                        temp.ReCalHorizontalOffset();
                        // Recurses with the same offset, so the depth follows how many frames are
                        // chained through bars.
                        UpdateChild(temp, offset);
                    }
                });
            });
            _baseFrame.JoinBarTotalList.ForEach(x =>
            {
                if (x != null)
                {
                    x.P1M += offset;
                    x.P2M += offset;
                    x.ReCalHorizontalOffset();
                }
                x.FrameList.ForEach(frame =>
                {
                    Frame temp = frame as Frame;
                    if (temp != null)
                    {
                        temp.AttachObject.transform.position = Vector3.zero;
                        temp.P1MPre = temp.P1M;
                        temp.P2MPre = temp.P2M;
                        temp.P1M += offset;
                        temp.P2M += offset;
                        temp.ReCalHorizontalOffset();
                        UpdateChild(temp, offset);
                    }
                });
            });
        }

        /// <summary>
        /// Counterpart of UpdateFrame(BaseParameter) for commands that have already run: Redo, Load
        /// and ReExecuteCmd call it with cmd.GetCCBase(). The frame is chosen by TypeName instead
        /// of parameter type; anything other than Frame, FrameBEW, FrameTR, FrameSA, FrameCA or
        /// FrameCAS returns without pushing, as does null.
        /// </summary>
        internal void UpdateFrame(CCBase _ccBase)
        {
            if (_ccBase == null) return;
            Frame currentFrame = null;
            if (_ccBase.TypeName == "Frame")
            {
                currentFrame = _ccBase as Frame;
            }
            else if (_ccBase.TypeName == "FrameBEW")
            {
                currentFrame = _ccBase as FrameBEW;
            }
            else if (_ccBase.TypeName == "FrameTR")
            {
                currentFrame = _ccBase as FrameTR;
            }
            else if (_ccBase.TypeName == "FrameSA")
            {
                currentFrame = _ccBase as FrameSA;
            }
            else if (_ccBase.TypeName == "FrameCA")
            {
                currentFrame = _ccBase as FrameCA;
            }
            else if (_ccBase.TypeName == "FrameCAS")
            {
                currentFrame = _ccBase as FrameCAS;
            }
            else
            {
                return;
            }
            if (currentFrame == null) return;
            Frame root = VirtualCCHelper.GetCCBaseByID(0) as Frame;
            // Written as old width minus new width, the reverse sign of the other overload: 1.2
            // wide becoming 1.5 gives -0.3, and the pushes below negate it so both overloads push
            // the same values.
            float XMMOffset = currentFrame.P2MPre.x - currentFrame.P1MPre.x - (currentFrame.P2M.x - currentFrame.P1M.x);
            if (Math.Abs(XMMOffset) > VirtualCCHelper.FloatEpsilon)
            {
                // Right-hand case: pushes 0.3 for the example and moves the right-hand neighbours
                // by +0.3.
                if (currentFrame.P1M.x - root.P1M.x >= -VirtualCCHelper.FloatEpsilon)
                {
                    currentFrame.XOffsetStack.Push(-XMMOffset);
                    UpdateChildRight(currentFrame, -XMMOffset);
                }
                else
                {
                    // Left-hand case: pushes -0.3 and moves the frame and its left and upper
                    // neighbours by -0.3, matching the other overload.
                    currentFrame.XOffsetStack.Push(XMMOffset);
                    UpdateChildLeft(currentFrame, XMMOffset);
                    currentFrame.AttachObject.transform.position = Vector3.zero;
                    currentFrame.P1MPre = currentFrame.P1M;
                    currentFrame.P2MPre = currentFrame.P2M;
                    currentFrame.P1M += new Vector2(XMMOffset, 0.0f);
                    currentFrame.P2M += new Vector2(XMMOffset, 0.0f);
                    currentFrame.ReCalHorizontalOffset();
                }
            }
            else
            {
                currentFrame.XOffsetStack.Push(0.0f);
            }

            // Same top-edge comparison as the other overload.
            float YMMOffset = currentFrame.P2M.y - currentFrame.P2MPre.y;
            if (Math.Abs(YMMOffset) > VirtualCCHelper.FloatEpsilon)
            {
                currentFrame.YOffsetStack.Push(YMMOffset);
                UpdateChildTop(currentFrame, YMMOffset);
            }
            else
            {
                currentFrame.YOffsetStack.Push(0.0f);
            }
        }

        /// <summary>
        /// Reverses the moves UpdateFrame recorded: one X and one Y value are popped, the same
        /// number UpdateFrame pushes for the same types, and the opposite shift is applied. Undo
        /// calls it before cmd.Undo, while the frame still has its updated corners, so the side
        /// test against the root falls the same way as when the value was pushed.
        /// </summary>
        internal void UndoUpdateFrame(CCBase _ccBase)
        {
            if (_ccBase == null) return;
            Frame currentFrame = null;
            if (_ccBase.TypeName == "Frame")
            {
                currentFrame = _ccBase as Frame;
            }
            else if (_ccBase.TypeName == "FrameBEW")
            {
                currentFrame = _ccBase as FrameBEW;
            }
            else if (_ccBase.TypeName == "FrameTR")
            {
                currentFrame = _ccBase as FrameTR;
            }
            else if (_ccBase.TypeName == "FrameSA")
            {
                currentFrame = _ccBase as FrameSA;
            }
            else if (_ccBase.TypeName == "FrameCA")
            {
                currentFrame = _ccBase as FrameCA;
            }
            else if (_ccBase.TypeName == "FrameCAS")
            {
                currentFrame = _ccBase as FrameCAS;
            }
            else
            {
                return;
            }
            if (currentFrame == null) return;
            Frame root = VirtualCCHelper.GetCCBaseByID(0) as Frame;
            // A pushed 0.3 (right-hand case) becomes UpdateChildRight with -0.3; a pushed -0.3
            // (left-hand case) becomes UpdateChildLeft with 0.3, and the frame moves back right by
            // 0.3.
            float XMMOffset = currentFrame.XOffsetStack.Pop();
            if (Math.Abs(XMMOffset) > VirtualCCHelper.FloatEpsilon)
            {
                if (currentFrame.P1M.x - root.P1M.x >= -VirtualCCHelper.FloatEpsilon)
                {
                    UpdateChildRight(currentFrame, -XMMOffset);
                }
                else
                {
                    UpdateChildLeft(currentFrame, -XMMOffset);
                    currentFrame.AttachObject.transform.position = Vector3.zero;
                    currentFrame.P1MPre = currentFrame.P1M;
                    currentFrame.P2MPre = currentFrame.P2M;
                    currentFrame.P1M += new Vector2(-XMMOffset, 0.0f);
                    currentFrame.P2M += new Vector2(-XMMOffset, 0.0f);
                    currentFrame.ReCalHorizontalOffset();
                }
            }

            // The two stacks are separate, so this order only mirrors UpdateFrame; what matters is
            // one pop for each push.
            float YMMOffset = currentFrame.YOffsetStack.Pop();
            if (Math.Abs(YMMOffset) > VirtualCCHelper.FloatEpsilon)
            {
                // A pushed 0.25 moves everything above back down by 0.25.
                UpdateChildTop(currentFrame, -YMMOffset);
            }
        }

        /// <summary>
        /// Recomputes every object in ReleationMap: for each frame kind the Pre fields are set to
        /// the current values and ReCal runs, and for FrameCAS, FrameA, FrameTF and FrameUC the
        /// DesignCanvas entries are removed before ReCal and added after. JoinBar entries get
        /// ReCal, and Frame, FrameUC, FrameBEW, FrameTR, FrameCA and FrameCAS then have their
        /// dimension labels rebuilt. Called after every history change.
        /// </summary>
        internal void UpdateBar()
        {
            // The checks are separate ifs, so an entry may match both its own TypeName block and
            // the label block at the end.
            foreach (KeyValuePair<int, CCBase> item in VirtualCCHelper.ReleationMap)
            {
                if (item.Value.TypeName == "FrameBEW")
                {
                    FrameBEW tempFrameBEW = item.Value as FrameBEW;
                    // Copying current values into the Pre fields before ReCal means the next
                    // update's Pre values start from the present state.
                    tempFrameBEW.BEWWidthMPre = tempFrameBEW.BEWWidthM;
                    tempFrameBEW.LeftHeightMPre = tempFrameBEW.LeftHeightM;
                    tempFrameBEW.RightHeightMPre = tempFrameBEW.RightHeightM;
                    tempFrameBEW.WallHeightMPre = tempFrameBEW.WallHeightM;
                    tempFrameBEW.P1MMPre = tempFrameBEW.P1MM;
                    tempFrameBEW.P2MMPre = tempFrameBEW.P2MM;
                    tempFrameBEW.ReCal();
                }
                if (item.Value.TypeName == "FrameTR")
                {
                    FrameTR tempFrameTR = item.Value as FrameTR;
                    tempFrameTR.WallHeightMMPre = tempFrameTR.WallHeightMM;
                    tempFrameTR.P1MMPre = tempFrameTR.P1MM;
                    tempFrameTR.P2MMPre = tempFrameTR.P2MM;
                    tempFrameTR.TriagnelHeightMMPre = tempFrameTR.TriagnelHeightMM;
                    tempFrameTR.ReCal();
                }
                if (item.Value.TypeName == "FrameSA")
                {
                    FrameSA tempFrameSA = item.Value as FrameSA;
                    tempFrameSA.WallHeightMMPre = tempFrameSA.WallHeightMM;
                    tempFrameSA.P1MMPre = tempFrameSA.P1MM;
                    tempFrameSA.P2MMPre = tempFrameSA.P2MM;
                    tempFrameSA.ArcHeightMMPre = tempFrameSA.ArcHeightMM;
                    tempFrameSA.ReCal();
                }
                if (item.Value.TypeName == "FrameCA")
                {
                    FrameCA tempFrameCA = item.Value as FrameCA;
                    tempFrameCA.WallHeightMMPre = tempFrameCA.WallHeightMM;
                    tempFrameCA.P1MMPre = tempFrameCA.P1MM;
                    tempFrameCA.P2MMPre = tempFrameCA.P2MM;
                    tempFrameCA.ArcHeightMMPre = tempFrameCA.ArcHeightMM;
                    tempFrameCA.ReCal();
                }
                if (item.Value.TypeName == "FrameCAS")
                {
                    FrameCAS tempFrameCAS = item.Value as FrameCAS;
                    tempFrameCAS.WallHeightMMPre = tempFrameCAS.WallHeightMM;
                    tempFrameCAS.P1MMPre = tempFrameCAS.P1MM;
                    tempFrameCAS.P2MMPre = tempFrameCAS.P2MM;
                    tempFrameCAS.ArcHeightMMPre = tempFrameCAS.ArcHeightMM;
                    tempFrameCAS.UniformCountPre = tempFrameCAS.UniformCount;
                    tempFrameCAS.ArcInSDisMMPre = tempFrameCAS.ArcInSDisMM;
                    tempFrameCAS.ArcInSFrameDisMMPre = tempFrameCAS.ArcInSFrameDisMM;
                    // Clean before ReCal and Add after, so the entries DesignCanvas holds for this
                    // frame come from the geometry ReCal has just produced; ReCalArcOutIn runs
                    // last, after the re-registration.
                    VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().CleanFrameCASVariable(tempFrameCAS);
                    tempFrameCAS.ReCal();
                    VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().AddFrameCASVariable(tempFrameCAS);
                    tempFrameCAS.ReCalArcOutIn();
                }
                if (item.Value.TypeName == "FrameA")
                {
                    FrameA tempFrameA = item.Value as FrameA;
                    tempFrameA.P1MMPre = tempFrameA.P1MM;
                    tempFrameA.P2MMPre = tempFrameA.P2MM;
                    VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().CleanFrameAVariable(tempFrameA);
                    tempFrameA.ReCal();
                    VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().AddFrameAVariable(tempFrameA);
                    tempFrameA.ReCalArcOutIn();
                }
                if (item.Value.TypeName == "FrameTF")
                {
                    FrameTF tempFrameTF = item.Value as FrameTF;
                    tempFrameTF.P1MMPre = tempFrameTF.P1MM;
                    tempFrameTF.P2MMPre = tempFrameTF.P2MM;
                    VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().CleanFrameTFVariable(tempFrameTF);
                    tempFrameTF.ReCal();
                    VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().AddFrameTFVariable(tempFrameTF);
                }
                if (item.Value.TypeName == "FrameUC")
                {
                    FrameUC tempFrameUC = item.Value as FrameUC;
                    tempFrameUC.WallHeightMMPre = tempFrameUC.WallHeightMM;
                    tempFrameUC.P1MMPre = tempFrameUC.P1MM;
                    tempFrameUC.P2MMPre = tempFrameUC.P2MM;
                    VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().CleanFrameUCVariable(tempFrameUC);
                    tempFrameUC.ReCal();
                    VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().AddFrameUCVariable(tempFrameUC);
                    // FrameUC gets ReUC after re-registration, in the same place as ReCalArcOutIn
                    // for FrameCAS and FrameA.
                    tempFrameUC.ReUC();
                }
                if (item.Value.TypeName == "Frame")
                {
                    Frame tempFrame = item.Value as Frame;
                    tempFrame.WallHeightMMPre = tempFrame.WallHeightMM;
                    tempFrame.P1MMPre = tempFrame.P1MM;
                    tempFrame.P2MMPre = tempFrame.P2MM;
                    tempFrame.ReCal();
                }
                // Join bars have no Pre fields here; they are only recalculated.
                if (item.Value.TypeName == "JoinBar")
                {
                    JoinBar tempJoinBar = item.Value as JoinBar;
                    tempJoinBar.ReCal();
                }
                // FrameSA, FrameA and FrameTF are not in this list, so they get no labels from
                // here.
                if (item.Value.TypeName == "Frame" ||
                    item.Value.TypeName == "FrameUC" ||
                    item.Value.TypeName == "FrameBEW" ||
                    item.Value.TypeName == "FrameTR" ||
                    item.Value.TypeName == "FrameCA" ||
                    item.Value.TypeName == "FrameCAS")
                {
                    Frame tempFrame = item.Value as Frame;
                    CreateBarInfo(tempFrame);
                }
            }
        }

        /// <summary>
        /// Rebuilds the dimension labels of one frame. Horizontal labels measure the gaps between
        /// neighbouring vertical bars, counting the frame's left and right bars; vertical labels
        /// measure the gaps between neighbouring horizontal bars, counting its bottom and top bars.
        /// With one vertical bar at x 0.6 in a frame from 0 to 1.2, the sorted list is left,
        /// middle, right and two labels are made, 0 to 0.6 and 0.6 to 1.2. UpdateInfo runs at the
        /// end.
        /// </summary>
        private void CreateBarInfo(Frame frm)
        {
            if (frm == null) return;
            // Destroying the GameObjects before clearing the list keeps labels from earlier calls
            // from staying in the scene.
            frm.VBarInfoList.ForEach(x => { Destroy(x.AttachObject); });
            frm.VBarInfoList.Clear();
            // Labels are built only when the frame has at least one vertical bar and its mode is
            // Up or Down; otherwise the list stays empty after the clear.
            if (frm.VBarList != null && frm.VBarList.Count > 0 && (frm.VBarInfoMode == VBarInfoModeEnum.Up || frm.VBarInfoMode == VBarInfoModeEnum.Down))
            {
                List<Bar> VList = new List<Bar>();
                VList.Add(frm.leftBar);
                frm.VBarList.ForEach(x => { VList.Add(x); });
                VList.Add(frm.rightBar);
                //进行左到右排序
                VList = VList.OrderBy(x => x.P1M.x).ToList();
                // One label per adjacent pair: n sorted bars give n - 1 labels.
                for (int i = 0; i < VList.Count - 1; i++)
                {
                    if (VList.Count == 2) break;
                    // Up labels sit on the frame's top edge (P2M.y) between the two bars'
                    // AlignPM.x; Down mode replaces this with the bottom edge (P1M.y).
                    InfoLabel v_label = new InfoLabel(new Vector2(VList[i].AlignPM.x, frm.P2M.y),
                        new Vector2(VList[i + 1].AlignPM.x, frm.P2M.y),
                        InfoLabelType.Level1, InfoLabelDirection.HorizentalUp);
                    if (frm.VBarInfoMode == VBarInfoModeEnum.Down)
                    {
                        v_label = new InfoLabel(new Vector2(VList[i].AlignPM.x, frm.P1M.y),
                            new Vector2(VList[i + 1].AlignPM.x, frm.P1M.y),
                            InfoLabelType.Level1, InfoLabelDirection.HorizentalDown);
                    }
                    // The same prefab is used for Up and Down; only the positions taken from the
                    // InfoLabel differ.
                    GameObject vLabel_obj = Instantiate(_hUpInfoLabelPrefab) as GameObject;
                    // Records which bars bound this label: left and right for a horizontal label,
                    // with top and down left null.
                    BarAncillaryData vLabelData = vLabel_obj.AddComponent<BarAncillaryData>();
                    vLabelData.TopBar = null;
                    vLabelData.DownBar = null;
                    vLabelData.LeftBar = VList[i];
                    vLabelData.RightBar = VList[i + 1];
                    // Names run HInfo0, HInfo1 and so on in sorted order.
                    vLabel_obj.name = "HInfo" + i.ToString();
                    // Parented to the frame's object, so the label moves with it and is found
                    // under it.
                    vLabel_obj.transform.SetParent(frm.AttachObject.transform);
                    // Children are matched by name; LLine, RLine and CValue get positions and
                    // text, and any other child is left as it is.
                    for (int j = 0; j < vLabel_obj.transform.childCount; j++)
                    {
                        if (vLabel_obj.transform.GetChild(j).name == "LLine")
                        {
                            LineRenderer line = vLabel_obj.transform.GetChild(j).GetComponent<LineRenderer>();
                            if (line != null)
                            {
                                line.SetPositions(v_label.LLineArray);
                            }
                        }
                        else if (vLabel_obj.transform.GetChild(j).name == "RLine")
                        {
                            LineRenderer line = vLabel_obj.transform.GetChild(j).GetComponent<LineRenderer>();
                            if (line != null)
                            {
                                line.SetPositions(v_label.RLineArray);
                            }
                        }
                        else if (vLabel_obj.transform.GetChild(j).name == "CValue")
                        {
                            vLabel_obj.transform.GetChild(j).transform.position = v_label.CenterPos;
                            // The shown value is the span along the label's axis in MM units:
                            // P2MM.x minus P1MM.x for horizontal labels, the y difference for
                            // vertical ones, and x for any other direction.
                            float result = 0.0f;
                            if (v_label._infoDir == InfoLabelDirection.HorizentalDown ||
                                v_label._infoDir == InfoLabelDirection.HorizentalUp)
                            {
                                result = v_label.P2MM.x - v_label.P1MM.x;
                            }
                            else if (v_label._infoDir == InfoLabelDirection.VerticalLeft ||
                                v_label._infoDir == InfoLabelDirection.VerticalRight)
                            {
                                result = v_label.P2MM.y - v_label.P1MM.y;
                            }
                            else
                            {
                                result = v_label.P2MM.x - v_label.P1MM.x;
                            }
                            TextMesh text = vLabel_obj.transform.GetChild(j).GetComponent<TextMesh>();
                            if (text != null)
                            {
                                // Formatted with VirtualCCHelper.MMAccuracy and sized for the
                                // label's type.
                                text.text = result.ToString(VirtualCCHelper.MMAccuracy);
                                VirtualCCHelper.UpdateTextSize(text, v_label._infoType);
                                // Short spans hide the label: a value of 45 hides it, 50 or more
                                // shows it.
                                vLabel_obj.SetActive(result >= 50 ? true : false);
                            }
                        }
                    }
                    // The InfoLabel keeps its GameObject so the next rebuild can destroy it.
                    v_label.AttachObject = vLabel_obj;
                    frm.VBarInfoList.Add(v_label);
                }
            }

            // Same rebuild for vertical labels, driven by HBarList and HBarInfoMode Left or Right.
            frm.HBarInfoList.ForEach(x => { Destroy(x.AttachObject); });
            frm.HBarInfoList.Clear();
            if (frm.HBarList != null && frm.HBarList.Count > 0 && (frm.HBarInfoMode == HBarInfoModeEnum.Left || frm.HBarInfoMode == HBarInfoModeEnum.Right))
            {
                List<Bar> HList = new List<Bar>();
                HList.Add(frm.bottomBar);
                foreach (var item in frm.HBarList)
                {
                    HList.Add(item);
                }

                HList.Add(frm.topBar);
                // Sorted bottom to top, so HList[i + 1] is the upper bar of each pair.
                HList = HList.OrderBy(x => x.P1M.y).ToList();
                for (int i = 0; i < HList.Count - 1; i++)
                {
                    if (HList.Count == 2) break;
                    // Left labels sit on the frame's left edge (P1M.x); Right mode uses P2M.x.
                    InfoLabel h_label = new InfoLabel(new Vector2(frm.P1M.x, HList[i].AlignPM.y),
                        new Vector2(frm.P1M.x, HList[i + 1].AlignPM.y), InfoLabelType.Level1,
                        InfoLabelDirection.VerticalLeft);
                    if (frm.HBarInfoMode == HBarInfoModeEnum.Right)
                    {
                        h_label = new InfoLabel(new Vector2(frm.P2M.x, HList[i].AlignPM.y),
                            new Vector2(frm.P2M.x, HList[i + 1].AlignPM.y), InfoLabelType.Level1,
                            InfoLabelDirection.VerticalRight);
                    }
                    // The same prefab serves Left and Right.
                    GameObject hLabel_obj = Instantiate(_vRightInfoLabelPrefab) as GameObject;
                    BarAncillaryData hLabelData = hLabel_obj.AddComponent<BarAncillaryData>();
                    // The upper bar of the pair is TopBar and the lower DownBar; left and right
                    // stay null.
                    hLabelData.TopBar = HList[i + 1];
                    hLabelData.DownBar = HList[i];
                    hLabelData.LeftBar = null;
                    hLabelData.RightBar = null;
                    hLabel_obj.name = "VInfo" + i.ToString();
                    hLabel_obj.transform.SetParent(frm.AttachObject.transform);
                    for (int j = 0; j < hLabel_obj.transform.childCount; j++)
                    {
                        if (hLabel_obj.transform.GetChild(j).name == "TLine")
                        {
                            LineRenderer line = hLabel_obj.transform.GetChild(j).GetComponent<LineRenderer>();
                            if (line != null)
                            {
                                line.SetPositions(h_label.TLineArray);
                            }
                        }
                        else if (hLabel_obj.transform.GetChild(j).name == "BLine")
                        {
                            LineRenderer line = hLabel_obj.transform.GetChild(j).GetComponent<LineRenderer>();
                            if (line != null)
                            {
                                line.SetPositions(h_label.BLineArray);
                            }
                        }
                        else if (hLabel_obj.transform.GetChild(j).name == "CValue")
                        {
                            hLabel_obj.transform.GetChild(j).transform.position = h_label.CenterPos;
                            float result = 0.0f;
                            if (h_label._infoDir == InfoLabelDirection.HorizentalDown ||
                                h_label._infoDir == InfoLabelDirection.HorizentalUp)
                            {
                                result = h_label.P2MM.x - h_label.P1MM.x;
                            }
                            else if (h_label._infoDir == InfoLabelDirection.VerticalLeft ||
                                h_label._infoDir == InfoLabelDirection.VerticalRight)
                            {
                                result = h_label.P2MM.y - h_label.P1MM.y;
                            }
                            else
                            {
                                result = h_label.P2MM.x - h_label.P1MM.x;
                            }
                            TextMesh text = hLabel_obj.transform.GetChild(j).GetComponent<TextMesh>();
                            if (text != null)
                            {
                                text.text = result.ToString(VirtualCCHelper.MMAccuracy);
                                VirtualCCHelper.UpdateTextSize(text, h_label._infoType);
                                hLabel_obj.SetActive(result >= 50 ? true : false);
                            }
                        }
                    }
                    h_label.AttachObject = hLabel_obj;
                    frm.HBarInfoList.Add(h_label);
                }
            }

            // Called once both lists are rebuilt.
            frm.UpdateInfo();
        }

        /// <summary>
        /// Deletes whatever VirtualCCHelper.CurrentGameObject maps to. A negative ID means the
        /// object is not registered and nothing happens.
        /// </summary>
        public void Delete()
        {
            int id = VirtualCCHelper.GetIDByCCGameObject(VirtualCCHelper.CurrentGameObject);
            if (id >= 0)
            {
                // Built with current as its index like every other command, and given this view's
                // GameObject, as Load sets it when replaying ID 800.
                ICmd cmd = new DeleteCommand(current, id, this.gameObject);
                cmd.Execute();
                undoList.Add(cmd);
                Debug.Log("总命令数为：" + undoList.Count);
                current++;
                redoList.Clear();
                // Delete does not go through UpdateFrame, so nothing is pushed on offset stacks
                // here; the recompute still rebuilds geometry and labels.
                UpdateBar();
            }
        }

        /// <summary>
        /// Removes the effects tied to a deletion. beforeCmdIdList holds the commands tied to the
        /// IDs in _boTreeList and afterCmdIdList those targeting IDs in _boTree. Their union is
        /// undone newest first, so later commands are reversed before the earlier ones they build
        /// on; then the update commands of afterCmdIdList alone are executed again, oldest first.
        /// For a union {3, 7, 12} with afterCmdIdList {7, 12}, entries 12, 7 and 3 are undone, then
        /// 7 and 12 are executed if they are updates.
        /// </summary>
        public void OnDel(List<int> _boTreeList, List<int> _boTree)
        {
            List<int> beforeCmdIdList = GetCmdList(_boTreeList, true);
            List<int> afterCmdIdList = GetCurrentReleationCmdList(_boTree, true);

            // Union drops duplicates, so a command found by both lists is undone once.
            List<int> allCmdIdList = beforeCmdIdList.Union(afterCmdIdList).ToList().OrderByDescending(x => x).ToList();
            allCmdIdList.ForEach(x =>
            {
                // x is an undoList position, not an object ID.
                ICmd cmd = undoList[x] as ICmd;
                int id = cmd.GetCmdID();
                // IDs 500 to 599 are updates and 100 to 199 creates, as Load reads them; other
                // IDs, such as 800 for a delete, are passed over here.
                if (id >= 500 && id < 600) //updateCmds  
                {
                    cmd.Undo();
                }
                else if (id >= 100 && id < 200)//CreateCmds 
                {
                    cmd.Undo();
                }
            });

            // Ascending, so updates are reapplied in the order they first ran.
            List<int> downCmdIdList = afterCmdIdList.OrderBy(x => x).ToList();
            downCmdIdList.ForEach(x =>
            {
                ICmd cmd = undoList[x] as ICmd;
                int id = cmd.GetCmdID();
                if (id >= 500 && id < 600) //updateCmds  
                {
                    cmd.Execute();
                }
            });
        }

        /// <summary>
        /// Restores what OnDel removed. Updates targeting the IDs in _contionRelIDList are undone
        /// newest first, with their neighbour moves reversed; then every command in the union is
        /// replayed oldest first through ReExecuteCmd, which recreates only objects that are absent
        /// and whose dependencies exist, and reruns updates.
        /// </summary>
        public void OnDelUndo(List<int> _boTreeList, List<int> _contionRelIDList)
        {
            List<int> beforeCmdIdList = GetCmdList(_boTreeList, false);
            List<int> afterCmdIdList = GetCurrentReleationCmdList(_contionRelIDList, true);

            // Ascending order replays creates before the updates that target them, and a parent's
            // create before its children's.
            List<int> allCmdIdList = beforeCmdIdList.Union(afterCmdIdList).ToList().OrderBy(x => x).ToList();

            List<int> eraseUpdateCmdList = afterCmdIdList.OrderByDescending(x => x).ToList();
            eraseUpdateCmdList.ForEach(x =>
            {
                ICmd cmd = undoList[x] as ICmd;
                int id = cmd.GetCmdID();
                if (id >= 500 && id < 600) //updateCmds  
                {
                    // As Undo does: the neighbours the update moved go back first, ReExecuteCmd moves them again
                    if (id != 522)
                        UndoUpdateFrame(cmd.GetCCBase());
                    // The command's own Undo runs after its neighbour moves have been reversed,
                    // the same order Undo uses.
                    cmd.Undo();
                }
            });

            // Method group: each undoList position in the union goes through ReExecuteCmd.
            allCmdIdList.ForEach(ReExecuteCmd);
        }

        /// <summary>
        /// Collects undoList positions for a set of objects. Every ID in idList is added first,
        /// since this scan and ReExecuteCmd treat an object's ID as the position of the command
        /// that created it; then every later command whose target is in idList is added. For idList
        /// [5, 9] where undoList[11] targets 9, the result is [5, 9, 11], or [11, 9, 5] when
        /// descending. idList must not be empty: Min on an empty list throws
        /// InvalidOperationException.
        /// </summary>
        private List<int> GetCmdList(List<int> idList, bool descending = false)
        {
            List<int> cmdList = new List<int>();
            // Duplicates in idList are added once.
            idList.ForEach(x => { if (!cmdList.Contains(x)) { cmdList.Add(x); } });

            //从下标Min开始迭代，目标id被list包含则该命令归属
            for (int i = idList.Min(); i < undoList.Count; i++)
            {
                // The scan starts at the smallest ID because, under that numbering, earlier
                // entries ran before any of these objects existed.
                ICmd cmd = undoList[i] as ICmd;
                // Negative target IDs mark commands with no target and are passed over.
                if (cmd.GetTargetID() >= 0 && idList.Contains(cmd.GetTargetID()) && !cmdList.Contains(i))
                {
                    cmdList.Add(i);
                }
            }

            if (descending)
            {
                cmdList = cmdList.OrderByDescending(x => x).ToList();
            }
            else
            {
                cmdList = cmdList.OrderBy(x => x).ToList();
            }
            return cmdList;
        }

        /// <summary>
        /// Like GetCmdList, but scans the whole of undoList and does not add the IDs themselves:
        /// only commands whose target is in _conRelList are returned. For targets [9] with
        /// undoList[11] targeting 9, the result is [11]; an empty list gives an empty result.
        /// </summary>
        private List<int> GetCurrentReleationCmdList(List<int> _conRelList, bool descending = false)
        {
            List<int> cmdList = new List<int>();
            // An alias of the caller's list; nothing here changes it.
            List<int> targetIDList = _conRelList;
            for (int i = 0; i < undoList.Count; i++)
            {
                ICmd cmd = undoList[i] as ICmd;
                if (cmd.GetTargetID() >= 0 && targetIDList.Contains(cmd.GetTargetID()) && !cmdList.Contains(i))
                {
                    cmdList.Add(i);
                }
            }
            if (descending)
            {
                cmdList = cmdList.OrderByDescending(x => x).ToList();
            }
            else
            {
                cmdList = cmdList.OrderBy(x => x).ToList();
            }

            return cmdList;
        }

        /// <summary>
        /// Builds, executes and records a create command, the same way UpdateCC does except that no
        /// neighbour propagation or recompute follows. A type with no branch leaves cmd null and
        /// the call does nothing.
        /// </summary>
        public void Create(BaseParameter _paramterObj)
        {
            ICmd cmd = null;
            if (_paramterObj.type == CommandType.Create_Frame)
            {
                cmd = new CreateCmd_Frame(current, _paramterObj);

            }
            else if (_paramterObj.type == CommandType.Create_HBar)
            {
                // Horizontal and vertical bars share CreateCmd_Bar; the parameter's type travels
                // with it.
                cmd = new CreateCmd_Bar(current, _paramterObj);
            }
            else if (_paramterObj.type == CommandType.Create_VBar)
            {
                cmd = new CreateCmd_Bar(current, _paramterObj);
            }
            else if (_paramterObj.type == CommandType.Create_FlyScreen)
            {
                cmd = new CreateCmd_FlyScreen(current, _paramterObj);
            }
            else if (_paramterObj.type == CommandType.Create_Glass)
            {
                cmd = new CreateCmd_Glass(current, _paramterObj);
            }
            else if (_paramterObj.type == CommandType.Create_GlassLeaf)
            {
                cmd = new CreateCmd_GlassLeaf(current, _paramterObj);
            }
            else if (_paramterObj.type == CommandType.Create_LeafInLeaf)
            {
                cmd = new CreateCmd_LeafInLeaf(current, _paramterObj);
            }
            else if (_paramterObj.type == CommandType.Create_ScreenLeaf)
            {
                // Screen leaves use the glass leaf command class too, with the Create_ScreenLeaf
                // parameter.
                cmd = new CreateCmd_GlassLeaf(current, _paramterObj);
            }
            else if (_paramterObj.type == CommandType.Create_DoubleGlassLeaf)
            {
                cmd = new CreateCmd_DoubleGlassLeaf(current, _paramterObj);
            }
            else if(_paramterObj.type == CommandType.Create_DoubleScreenLeaf)
            {
                cmd = new CreateCmd_DoubleScreenLeaf(current, _paramterObj);
            }
            else if (_paramterObj.type == CommandType.Create_GlassSashs)
            {
                // Glass and screen sashes share CreateCmd_Sashs.
                cmd = new CreateCmd_Sashs(current, _paramterObj);
            }
            else if (_paramterObj.type == CommandType.Create_ScreenSashs)
            {
                cmd = new CreateCmd_Sashs(current, _paramterObj);
            }
            else if (_paramterObj.type == CommandType.Create_FoldLeaf)
            {
                cmd = new CreateCmd_FoldLeaf(current, _paramterObj);
            }
            else if (_paramterObj.type == CommandType.Create_JoinBar)
            {
                cmd = new CreateCmd_JoinBar(current, _paramterObj);
            }
            else if (_paramterObj.type == CommandType.Create_CornerBar)
            {
                cmd = new CreateCmd_CornerBar(current, _paramterObj);
            }
            else if(_paramterObj.type == CommandType.Create_Wall)
            {
                cmd = new CreateCmd_Wall(current, _paramterObj);
            }
            else if (_paramterObj.type == CommandType.Create_SecurityFrame)
            {
                cmd = new CreateCmd_SecurityFrame(current, _paramterObj);
            }


            // No command, no side effects.
            if (cmd == null) return;
            cmd.Execute();

            undoList.Add(cmd);

            current++;

            // Any redo branch is discarded once a new object is created.
            redoList.Clear();
        }

        /// <summary>
        /// 重做
        /// </summary>
        public void Redo()
        {
            // Redoes the most recently undone command. The last redoList entry is taken because
            // Undo appends, so redoList runs from the oldest undo to the newest. The command is
            // executed again and moved back onto undoList, its neighbour moves are recomputed
            // through UpdateFrame(CCBase), and everything is recomputed. With an empty redoList
            // only a log line is written.
            ICmd cmd = null;
            // Kept only for the log line.
            int tempUndo = current;
            if (redoList.Count > 0)
            {
                // Incremented before the push, so afterwards current again equals undoList.Count.
                current++;
                cmd = (ICmd)redoList[redoList.Count - 1];
                Debug.Log("上一步的下标:" + tempUndo + ",当前下标：" + current);
                cmd.Execute();
                // Taken off redoList before it goes back onto undoList, so the command sits in one
                // list at a time.
                redoList.Remove(cmd);
                undoList.Add(cmd);
                // ID 522, which Load maps to UpdateCmd_Offset, skips neighbour propagation; Undo
                // skips UndoUpdateFrame for the same ID, so for these commands nothing is pushed
                // or popped.
                if(cmd.GetCmdID() != 522)
                    UpdateFrame(cmd.GetCCBase());
                // Derived geometry and labels follow the redone state.
                UpdateBar();
            }
            else
            {
                Debug.Log("Redo 当前没有前置行为");
            }
        }
        /// <summary>
        /// 撤销
        /// </summary>
        public void Undo()
        {
            // Undoes the newest command: it moves to redoList, its neighbour moves are reversed
            // through UndoUpdateFrame, its own Undo runs, and it leaves undoList before a full
            // recompute. With an empty undoList only a log line is written.
            ICmd cmd = null;
            int tempUndo = current;
            if (undoList.Count > 0)
            {
                // With 4 commands current goes from 4 to 3, and undoList[3] is the newest entry.
                current--;
                cmd = (ICmd)undoList[current];
                Debug.Log("上一步的下标:" + tempUndo + ",当前下标：" + current);
                // Appended, so Redo's last-entry pick gets this command back first.
                redoList.Add(cmd);
                // Neighbours go back before the command's own Undo, while the frame still has its
                // updated corners; ID 522 is skipped, matching Redo.
                if(cmd.GetCmdID() != 522)
                    UndoUpdateFrame(cmd.GetCCBase());
                cmd.Undo();
                // Removed by reference once its Undo has run.
                undoList.Remove(cmd);
                UpdateBar();
            }
            else
            {
                Debug.Log("Undo 当前没有前置行为");
            }
        }

        /// <summary>
        /// Saves the current design. Factory users get a name from FactoryMapsName and the current
        /// time when no JsonFileName is set, and the new entry goes into FactoryMaps.productList;
        /// the files are written, local stores synced, and the design zipped and uploaded, with the
        /// scene jump left to the upload's callback. Other users save into a project category
        /// subfolder when type is 1, or into JsonFolderPath for a product category, then sync and
        /// jump to the previous scene at once.
        /// </summary>
        public void SaveCC()
        {
            mtaManager.MtaSendSaveInfo();
            // The factory path is the only one that uploads.
            if (VirtualCCHelper.IsFactoryUser)
            {
                String fileName = VirtualCCHelper.JsonFileName;
                // A null JsonFileName means the design has not been saved before; otherwise the
                // existing name is reused and its files are overwritten.
                if (VirtualCCHelper.JsonFileName == null)
                {
                    // For example, a save at 14:05:09 on 17 Nov gives
                    // "FactoryMaps-yyyy-1117-140509".
                    fileName = VirtualCCHelper.FactoryMapsName + "-" + String.Format("{0:yyyy-MMdd-HHmmss}", DateTime.Now);
                    //factory product 保存到本地记录
                    MCCMapInfo newMapInfo = new MCCMapInfo();
                    // MapName and location both carry the generated base name, which is also the
                    // prefix of every file written below.
                    newMapInfo.MapName = fileName;
                    newMapInfo.location = fileName;
                    newMapInfo.MapID = 100;
                    newMapInfo.dateTime = DateTime.Now.ToString("yyyy年MM月dd日 HH:mm:ss");
                    newMapInfo.isProject = false;
                    // With a null productList the files are still written but the entry is not
                    // recorded.
                    if (VirtualCCHelper.FactoryMaps.productList != null)
                    {
                        VirtualCCHelper.FactoryMaps.productList.Add(newMapInfo);
                    }
                }

                // All three writers share one base name: with base name A1 they write A1WHData,
                // A1CCData, the command log A1, and the screenshots A1.png and A1L.png. The size
                // file, the log and the screenshots are left out when SaveToLocalDB is off.
                SavePhotographWidthHeight(VirtualCCHelper.JsonFolderPath, fileName);
                SaveCCData(VirtualCCHelper.JsonFolderPath, fileName);
                SavePhotograph(VirtualCCHelper.JsonFolderPath, fileName);
                // Runs before the upload, so the productList entry added above has already been
                // passed to SyncFactoryMaps when the network work starts.
                SyncLocalData();
                // Zips the files for this base name and uploads them; on success the callback
                // jumps to scene index 3.
                UpFile(VirtualCCHelper.JsonFolderPath, fileName);
            }
            else
            {
                // type 1 saves into the current project category; with no category set nothing is
                // written, though sync and the jump still happen.
                if(VirtualCCHelper.type == 1)
                {
                    
                    if (VirtualCCHelper.currentProjectCategory != null)
                    {
                        //保存到项目分类对应的子目录
                        String dataFilePath = VirtualCCHelper.JsonFolderPath + VirtualCCHelper.currentProjectCategory.getSubDirName() + "/";
                        // The subfolder path ends with "/" so the writers can append the base name
                        // directly; the folder is created when absent.
                        if (!Directory.Exists(dataFilePath))
                        {
                            Directory.CreateDirectory(dataFilePath);
                        }
                        if (VirtualCCHelper.JsonFileName == null)
                        {
                            // A new project design is named after the category: its Name, a
                            // hyphen, and the timestamp in the same format as the factory path.
                            String filenameString = VirtualCCHelper.currentProjectCategory.Name + "-" + String.Format("{0:yyyy-MMdd-HHmmss}", DateTime.Now);
                            SavePhotographWidthHeight(dataFilePath, filenameString);
                            SaveCCData(dataFilePath, filenameString);
                            SavePhotograph(dataFilePath, filenameString);
                            //更新
                            MCCMapInfo newMapInfo = new MCCMapInfo();
                            newMapInfo.MapName = filenameString;
                            newMapInfo.MapID = 100;
                            newMapInfo.location = filenameString;
                            newMapInfo.dateTime = DateTime.Now.ToString("yyyy年MM月dd日 HH:mm:ss");
                            // isProject is true here and false in the factory and product paths.
                            newMapInfo.isProject = true;
                            if (VirtualCCHelper.currentProjectCategory.productList != null)
                            {
                                VirtualCCHelper.currentProjectCategory.productList.Add(newMapInfo);
                            }
                        }
                        else
                        {
                            string filenameString = VirtualCCHelper.JsonFileName;
                            SavePhotographWidthHeight(dataFilePath, filenameString);
                            SaveCCData(dataFilePath, filenameString);
                            SavePhotograph(dataFilePath, filenameString);
                        }
                    }
                }
                else
                {
                    // Product categories save straight into JsonFolderPath with no subfolder,
                    // which matches where Load reads them when type is not 1.
                    if(VirtualCCHelper.currentProductCategory != null)
                    {
                        if (VirtualCCHelper.JsonFileName == null)
                        {
                            String filenameString = VirtualCCHelper.currentProductCategory.Name + "-" + String.Format("{0:yyyy-MMdd-HHmmss}", DateTime.Now);
                            SavePhotographWidthHeight(VirtualCCHelper.JsonFolderPath, filenameString);
                            SaveCCData(VirtualCCHelper.JsonFolderPath, filenameString);
                            SavePhotograph(VirtualCCHelper.JsonFolderPath, filenameString);
                            //更新
                            MCCMapInfo newMapInfo = new MCCMapInfo();
                            newMapInfo.MapName = filenameString;
                            newMapInfo.MapID = 100;
                            newMapInfo.location = filenameString;
                            newMapInfo.dateTime = DateTime.Now.ToString("yyyy年MM月dd日 HH:mm:ss");
                            newMapInfo.isProject = false;
                            if (VirtualCCHelper.currentProductCategory.productList != null)
                            {
                                VirtualCCHelper.currentProductCategory.productList.Add(newMapInfo);
                            }
                        }
                        else
                        {
                            string dataFilePath = VirtualCCHelper.JsonFolderPath;
                            string filenameString = VirtualCCHelper.JsonFileName;
                            SavePhotographWidthHeight(dataFilePath, filenameString);
                            SaveCCData(dataFilePath, filenameString);
                            SavePhotograph(dataFilePath, filenameString);

                        }
                    }
                }
                // Runs for both the project and the product path.
                SyncLocalData();
                // Goes back one build index: from scene 2 the jump loads scene 1.
                int currentSceneLevel = SceneManager.GetActiveScene().buildIndex;
                StartCoroutine(Jump(currentSceneLevel - 1));
            }
        }

        #region 保存
        /// <summary>
        /// 保存CC数据
        /// </summary>
        private void SaveCCData(string _path, string _fileName)
        {
            // Writes the structural JSON file, base name + "CCData". An empty undoList returns
            // before any file is written. Four passes over ReleationMap follow: one JSON object
            // per frame, neighbour GUIDs between frames, join and corner bar records, and finally
            // each part attached to its owning frame's JSON object. The frames are then serialized
            // one by one and wrapped together with the bar list in one outer object.
            if (undoList.Count == 0)
            {
                Debug.Log("UndoList is null");
                return;
            }
            string jsonStr = null;

            //普通的框
            List<JsonJoinBar> joinBarList = new List<JsonJoinBar>();
            // Keeps the frame objects in ReleationMap order, the order they are written in.
            List<BaseJsonFrame> bsonFrameList = new List<BaseJsonFrame>();

            // Maps each frame to its JSON object so later passes can find it by CCBase reference.
            Dictionary<CCBase, BaseJsonFrame> CCBaseList = new Dictionary<CCBase, BaseJsonFrame>();

            foreach (KeyValuePair<int, CCBase> item in VirtualCCHelper.ReleationMap)
            {
                // Plain frames. Each frame kind builds its own set of empty part lists and passes
                // them to its JSON constructor; parts are added later through the JSON object's
                // lists.
                if (item.Value.TypeName == "Frame")
                {
                    Frame temp = item.Value as Frame;
                    if (temp != null)
                    {
                        List<JsonLeaves> jsonLeaveList = new List<JsonLeaves>();
                        List<JsonBar> jsonBarList = new List<JsonBar>();
                        List<JsonGlass> jsonGlassList = new List<JsonGlass>();
                        List<JsonFlyScreen> jsonFlyScreenList = new List<JsonFlyScreen>();
                        List<JsonScreenLeave> jsonScreenLeaveList = new List<JsonScreenLeave>();
                        List<JsonDoubleLeaves> jsonDoubleLeavesList = new List<JsonDoubleLeaves>();
                        List<JsonDoubleScreenLeaves> jsonDoubleScreenLeavesList = new List<JsonDoubleScreenLeaves>();
                        List<JsonGlassSashs> jsonGlassSashsList = new List<JsonGlassSashs>();
                        List<JsonScreenSashs> jsonScreenSashsList = new List<JsonScreenSashs>();
                        List<JsonFoldLeaf> jsonFoldLeafList = new List<JsonFoldLeaf>();
                        List<JsonSecurityFrame> jsonSecurityFramesList = new List<JsonSecurityFrame>();
                        BaseJsonFrame bsonFrame = new JsonFrame(
                            temp.Guid.ToString(),
                            temp.P1MM,
                            temp.P2MM,
                            temp.FrameType,
                            temp.ProductID,
                            temp.FrameBarJoinType,
                            jsonLeaveList,
                            jsonBarList,
                            jsonGlassList,
                            jsonFlyScreenList,
                            jsonScreenLeaveList,
                            jsonDoubleLeavesList,
                            jsonDoubleScreenLeavesList,
                            jsonGlassSashsList,
                            jsonScreenSashsList,
                            jsonFoldLeafList,
                            jsonSecurityFramesList);

                        bsonFrameList.Add(bsonFrame);
                        CCBaseList.Add(item.Value, bsonFrame);
                    }
                }
                else if (item.Value.TypeName == "FrameUC")
                {
                    FrameUC temp = item.Value as FrameUC;
                    if (temp != null)
                    {
                        List<JsonLeaves> jsonLeaveList = new List<JsonLeaves>();
                        List<JsonBar> jsonBarList = new List<JsonBar>();
                        List<JsonGlass> jsonGlassList = new List<JsonGlass>();
                        List<JsonFlyScreen> jsonFlyScreenList = new List<JsonFlyScreen>();
                        List<JsonScreenLeave> jsonScreenLeaveList = new List<JsonScreenLeave>();
                        List<JsonDoubleLeaves> jsonDoubleLeavesList = new List<JsonDoubleLeaves>();
                        List<JsonDoubleScreenLeaves> jsonDoubleScreenLeavesList = new List<JsonDoubleScreenLeaves>();
                        List<JsonGlassSashs> jsonGlassSashsList = new List<JsonGlassSashs>();
                        List<JsonScreenSashs> jsonScreenSashsList = new List<JsonScreenSashs>();
                        List<JsonFoldLeaf> jsonFoldLeafList = new List<JsonFoldLeaf>();
                        List<JsonUnfilledCornerStruct> jsonUnfilledCornerStructList = new List<JsonUnfilledCornerStruct>();
                        List<JsonSecurityFrame> jsonSecurityFramesList = new List<JsonSecurityFrame>();
                        if (temp.uCorner0 != null)
                        {
                            if (temp.uCorner0.unfilledCornerType == UnfilledCornerType.Rectangle)
                            {
                                // The first argument is the corner code written to the file:
                                // uCorner0 is written as 1, uCorner1 as 4, uCorner2 as 2 and
                                // uCorner3 as 3. Only corners of type Rectangle are saved; others
                                // are left out.
                                jsonUnfilledCornerStructList.Add(new JsonUnfilledCornerStruct(1, temp.uCorner0.WidthMM, temp.uCorner0.HeightMM));
                            }
                        }
                        if (temp.uCorner1 != null)
                        {
                            if (temp.uCorner1.unfilledCornerType == UnfilledCornerType.Rectangle)
                            {
                                jsonUnfilledCornerStructList.Add(new JsonUnfilledCornerStruct(4, temp.uCorner1.WidthMM, temp.uCorner1.HeightMM));
                            }
                        }
                        if (temp.uCorner2 != null)
                        {
                            if (temp.uCorner2.unfilledCornerType == UnfilledCornerType.Rectangle)
                            {
                                jsonUnfilledCornerStructList.Add(new JsonUnfilledCornerStruct(2, temp.uCorner2.WidthMM, temp.uCorner2.HeightMM));
                            }
                        }
                        if (temp.uCorner3 != null)
                        {
                            if (temp.uCorner3.unfilledCornerType == UnfilledCornerType.Rectangle)
                            {
                                jsonUnfilledCornerStructList.Add(new JsonUnfilledCornerStruct(3, temp.uCorner3.WidthMM, temp.uCorner3.HeightMM));
                            }
                        }
                        BaseJsonFrame bsonFrame = new JsonFrameUC(
                            temp.Guid.ToString(),
                            temp.P1MM,
                            temp.P2MM,
                            temp.FrameType,
                            temp.ProductID,
                            temp.FrameBarJoinType,
                            jsonLeaveList,
                            jsonBarList,
                            jsonGlassList,
                            jsonFlyScreenList,
                            jsonScreenLeaveList,
                            jsonDoubleLeavesList,
                            jsonDoubleScreenLeavesList,
                            jsonGlassSashsList,
                            jsonScreenSashsList,
                            jsonFoldLeafList,
                            jsonUnfilledCornerStructList,
                            jsonSecurityFramesList);

                        bsonFrameList.Add(bsonFrame);
                        CCBaseList.Add(item.Value, bsonFrame);
                    }
                }
                else if (item.Value.TypeName == "FrameBEW")
                {
                    FrameBEW temp = item.Value as FrameBEW;
                    if (temp != null)
                    {
                        List<JsonLeaves> jsonLeaveList = new List<JsonLeaves>();
                        List<JsonBar> jsonBarList = new List<JsonBar>();
                        List<JsonGlass> jsonGlassList = new List<JsonGlass>();
                        List<JsonFlyScreen> jsonFlyScreenList = new List<JsonFlyScreen>();
                        List<JsonScreenLeave> jsonScreenLeaveList = new List<JsonScreenLeave>();
                        List<JsonDoubleLeaves> jsonDoubleLeavesList = new List<JsonDoubleLeaves>();
                        List<JsonDoubleScreenLeaves> jsonDoubleScreenLeavesList = new List<JsonDoubleScreenLeaves>();
                        List<JsonGlassSashs> jsonGlassSashsList = new List<JsonGlassSashs>();
                        List<JsonScreenSashs> jsonScreenSashsList = new List<JsonScreenSashs>();
                        List<JsonFoldLeaf> jsonFoldLeafList = new List<JsonFoldLeaf>();
                        List<JsonSecurityFrame> jsonSecurityFramesList = new List<JsonSecurityFrame>();
                        // The argument order differs from the other frame kinds: FrameBarJoinType
                        // comes before ProductID here, and FrameType follows the three size
                        // values.
                        BaseJsonFrame bsonFrame = new JsonFrameBEW(
                            temp.Guid.ToString(),
                            temp.P1MM,
                            temp.P2MM,
                            temp.FrameBarJoinType,
                            temp.ProductID,
                            temp.QuaDrangleBarJoinType,
                            temp.BEWWidthMM,
                            temp.LeftHeightMM,
                            temp.RightHeightMM,
                            temp.FrameType,
                            jsonLeaveList,
                            jsonBarList,
                            jsonGlassList,
                            jsonFlyScreenList,
                            jsonScreenLeaveList,
                            jsonDoubleLeavesList,
                            jsonDoubleScreenLeavesList,
                            jsonGlassSashsList,
                            jsonScreenSashsList,
                            jsonFoldLeafList,
                            jsonSecurityFramesList);

                        bsonFrameList.Add(bsonFrame);
                        CCBaseList.Add(item.Value, bsonFrame);
                    }
                }
                else if (item.Value.TypeName == "FrameCA")
                {
                    FrameCA temp = item.Value as FrameCA;
                    if (temp != null)
                    {
                        List<JsonLeaves> jsonLeaveList = new List<JsonLeaves>();
                        List<JsonBar> jsonBarList = new List<JsonBar>();
                        List<JsonGlass> jsonGlassList = new List<JsonGlass>();
                        List<JsonFlyScreen> jsonFlyScreenList = new List<JsonFlyScreen>();
                        List<JsonScreenLeave> jsonScreenLeaveList = new List<JsonScreenLeave>();
                        List<JsonDoubleLeaves> jsonDoubleLeavesList = new List<JsonDoubleLeaves>();
                        List<JsonDoubleScreenLeaves> jsonDoubleScreenLeavesList = new List<JsonDoubleScreenLeaves>();
                        List<JsonGlassSashs> jsonGlassSashsList = new List<JsonGlassSashs>();
                        List<JsonScreenSashs> jsonScreenSashsList = new List<JsonScreenSashs>();
                        List<JsonFoldLeaf> jsonFoldLeafList = new List<JsonFoldLeaf>();
                        List<JsonSecurityFrame> jsonSecurityFramesList = new List<JsonSecurityFrame>();
                        BaseJsonFrame bsonFrame = new JsonFrameCA(
                            temp.Guid.ToString(),
                            temp.P1MM,
                            temp.P2MM,
                            temp.FrameBarJoinType,
                            temp.ProductID,
                            temp.WidthMM,
                            temp.HeightMM,
                            temp.ArcHeightMM,
                            temp.FrameType,
                            jsonLeaveList,
                            jsonBarList,
                            jsonGlassList,
                            jsonFlyScreenList,
                            jsonScreenLeaveList,
                            jsonDoubleLeavesList,
                            jsonDoubleScreenLeavesList,
                            jsonGlassSashsList,
                            jsonScreenSashsList,
                            jsonFoldLeafList,
                            jsonSecurityFramesList);

                        bsonFrameList.Add(bsonFrame);
                        CCBaseList.Add(item.Value, bsonFrame);
                    }
                }
                else if (item.Value.TypeName == "FrameA")
                {
                    FrameA temp = item.Value as FrameA;
                    if (temp != null)
                    {
                        List<JsonLeaves> jsonLeaveList = new List<JsonLeaves>();
                        List<JsonBar> jsonBarList = new List<JsonBar>();
                        List<JsonGlass> jsonGlassList = new List<JsonGlass>();
                        List<JsonFlyScreen> jsonFlyScreenList = new List<JsonFlyScreen>();
                        List<JsonScreenLeave> jsonScreenLeaveList = new List<JsonScreenLeave>();
                        List<JsonDoubleLeaves> jsonDoubleLeavesList = new List<JsonDoubleLeaves>();
                        List<JsonDoubleScreenLeaves> jsonDoubleScreenLeavesList = new List<JsonDoubleScreenLeaves>();
                        List<JsonGlassSashs> jsonGlassSashsList = new List<JsonGlassSashs>();
                        List<JsonScreenSashs> jsonScreenSashsList = new List<JsonScreenSashs>();
                        List<JsonFoldLeaf> jsonFoldLeafList = new List<JsonFoldLeaf>();
                        List<JsonSecurityFrame> jsonSecurityFramesList = new List<JsonSecurityFrame>();
                        // FrameA is written with BarJoinType.Straight45 and FrameType.ArcFrame
                        // whatever its own fields hold.
                        BaseJsonFrame bsonFrame = new JsonFrameA(
                            temp.Guid.ToString(),
                            temp.P1MM,
                            temp.P2MM,
                            BarJoinType.Straight45,
                            temp.ProductID,
                            temp.ArcCount,
                            temp.SecondArc,
                            temp.SArcWidthMM,
                            temp.SArcHeightMM,
                            temp.HasJoinBar,
                            FrameType.ArcFrame,
                            jsonLeaveList,
                            jsonBarList,
                            jsonGlassList,
                            jsonFlyScreenList,
                            jsonScreenLeaveList,
                            jsonDoubleLeavesList,
                            jsonDoubleScreenLeavesList,
                            jsonGlassSashsList,
                            jsonScreenSashsList,
                            jsonFoldLeafList,
                            jsonSecurityFramesList);

                        bsonFrameList.Add(bsonFrame);
                        CCBaseList.Add(item.Value, bsonFrame);
                    }
                }
                else if (item.Value.TypeName == "FrameTF")
                {
                    FrameTF temp = item.Value as FrameTF;
                    if (temp != null)
                    {
                        List<JsonLeaves> jsonLeaveList = new List<JsonLeaves>();
                        List<JsonBar> jsonBarList = new List<JsonBar>();
                        List<JsonGlass> jsonGlassList = new List<JsonGlass>();
                        List<JsonFlyScreen> jsonFlyScreenList = new List<JsonFlyScreen>();
                        List<JsonScreenLeave> jsonScreenLeaveList = new List<JsonScreenLeave>();
                        List<JsonDoubleLeaves> jsonDoubleLeavesList = new List<JsonDoubleLeaves>();
                        List<JsonDoubleScreenLeaves> jsonDoubleScreenLeavesList = new List<JsonDoubleScreenLeaves>();
                        List<JsonGlassSashs> jsonGlassSashsList = new List<JsonGlassSashs>();
                        List<JsonScreenSashs> jsonScreenSashsList = new List<JsonScreenSashs>();
                        List<JsonFoldLeaf> jsonFoldLeafList = new List<JsonFoldLeaf>();
                        List<JsonSecurityFrame> jsonSecurityFramesList = new List<JsonSecurityFrame>();
                        // FrameTF is likewise written with BarJoinType.Straight45 and
                        // FrameType.TriangleFrame.
                        BaseJsonFrame bsonFrame = new JsonFrameTF(
                            temp.Guid.ToString(),
                            temp.P1MM,
                            temp.P2MM,
                            BarJoinType.Straight45,
                            temp.ProductID,
                            temp.DivideCount,
                            temp.Width1MM,
                            FrameType.TriangleFrame,
                            jsonLeaveList,
                            jsonBarList,
                            jsonGlassList,
                            jsonFlyScreenList,
                            jsonScreenLeaveList,
                            jsonDoubleLeavesList,
                            jsonDoubleScreenLeavesList,
                            jsonGlassSashsList,
                            jsonScreenSashsList,
                            jsonFoldLeafList,
                            jsonSecurityFramesList);

                        bsonFrameList.Add(bsonFrame);
                        CCBaseList.Add(item.Value, bsonFrame);
                    }
                }
                else if (item.Value.TypeName == "FrameSA")
                {
                    FrameSA temp = item.Value as FrameSA;
                    if (temp != null)
                    {
                        List<JsonLeaves> jsonLeaveList = new List<JsonLeaves>();
                        List<JsonBar> jsonBarList = new List<JsonBar>();
                        List<JsonGlass> jsonGlassList = new List<JsonGlass>();
                        List<JsonFlyScreen> jsonFlyScreenList = new List<JsonFlyScreen>();
                        List<JsonScreenLeave> jsonScreenLeaveList = new List<JsonScreenLeave>();
                        List<JsonDoubleLeaves> jsonDoubleLeavesList = new List<JsonDoubleLeaves>();
                        List<JsonDoubleScreenLeaves> jsonDoubleScreenLeavesList = new List<JsonDoubleScreenLeaves>();
                        List<JsonGlassSashs> jsonGlassSashsList = new List<JsonGlassSashs>();
                        List<JsonScreenSashs> jsonScreenSashsList = new List<JsonScreenSashs>();
                        List<JsonFoldLeaf> jsonFoldLeafList = new List<JsonFoldLeaf>();
                        List<JsonSecurityFrame> jsonSecurityFramesList = new List<JsonSecurityFrame>();

                        BaseJsonFrame bsonFrame = new JsonFrameSA(
                            temp.Guid.ToString(),
                            temp.P1MM,
                            temp.P2MM,
                            temp.FrameBarJoinType,
                            temp.ProductID,
                            temp.WidthMM,
                            temp.HeightMM,
                            temp.ArcHeightMM,
                            temp.FrameType,
                            jsonLeaveList,
                            jsonBarList,
                            jsonGlassList,
                            jsonFlyScreenList,
                            jsonScreenLeaveList,
                            jsonDoubleLeavesList,
                            jsonDoubleScreenLeavesList,
                            jsonGlassSashsList,
                            jsonScreenSashsList,
                            jsonFoldLeafList,
                            jsonSecurityFramesList);

                        bsonFrameList.Add(bsonFrame);
                        CCBaseList.Add(item.Value, bsonFrame);
                    }
                }
                else if (item.Value.TypeName == "FrameTR")
                {
                    FrameTR temp = item.Value as FrameTR;
                    if (temp != null)
                    {
                        List<JsonLeaves> jsonLeaveList = new List<JsonLeaves>();
                        List<JsonBar> jsonBarList = new List<JsonBar>();
                        List<JsonGlass> jsonGlassList = new List<JsonGlass>();
                        List<JsonFlyScreen> jsonFlyScreenList = new List<JsonFlyScreen>();
                        List<JsonScreenLeave> jsonScreenLeaveList = new List<JsonScreenLeave>();
                        List<JsonDoubleLeaves> jsonDoubleLeavesList = new List<JsonDoubleLeaves>();
                        List<JsonDoubleScreenLeaves> jsonDoubleScreenLeavesList = new List<JsonDoubleScreenLeaves>();
                        List<JsonGlassSashs> jsonGlassSashsList = new List<JsonGlassSashs>();
                        List<JsonScreenSashs> jsonScreenSashsList = new List<JsonScreenSashs>();
                        List<JsonFoldLeaf> jsonFoldLeafList = new List<JsonFoldLeaf>();
                        List<JsonSecurityFrame> jsonSecurityFramesList = new List<JsonSecurityFrame>();

                        BaseJsonFrame bsonFrame = new JsonFrameTR(
                            temp.Guid.ToString(),
                            temp.P1MM,
                            temp.P2MM,
                            temp.FrameBarJoinType,
                            temp.ProductID,
                            temp.WidthMM,
                            temp.HeightMM,
                            temp.TriagnelHeightMM,
                            temp.FrameType,
                            jsonLeaveList,
                            jsonBarList,
                            jsonGlassList,
                            jsonFlyScreenList,
                            jsonScreenLeaveList,
                            jsonDoubleLeavesList,
                            jsonDoubleScreenLeavesList,
                            jsonGlassSashsList,
                            jsonScreenSashsList,
                            jsonFoldLeafList,
                            jsonSecurityFramesList);

                        bsonFrameList.Add(bsonFrame);
                        CCBaseList.Add(item.Value, bsonFrame);
                    }
                }
                else if (item.Value.TypeName == "FrameCAS")
                {
                    FrameCAS temp = item.Value as FrameCAS;
                    if (temp != null)
                    {
                        List<JsonLeaves> jsonLeaveList = new List<JsonLeaves>();
                        List<JsonBar> jsonBarList = new List<JsonBar>();
                        List<JsonGlass> jsonGlassList = new List<JsonGlass>();
                        List<JsonFlyScreen> jsonFlyScreenList = new List<JsonFlyScreen>();
                        List<JsonScreenLeave> jsonScreenLeaveList = new List<JsonScreenLeave>();
                        List<JsonDoubleLeaves> jsonDoubleLeavesList = new List<JsonDoubleLeaves>();
                        List<JsonDoubleScreenLeaves> jsonDoubleScreenLeavesList = new List<JsonDoubleScreenLeaves>();
                        List<JsonGlassSashs> jsonGlassSashsList = new List<JsonGlassSashs>();
                        List<JsonScreenSashs> jsonScreenSashsList = new List<JsonScreenSashs>();
                        List<JsonFoldLeaf> jsonFoldLeafList = new List<JsonFoldLeaf>();
                        List<JsonSecurityFrame> jsonSecurityFramesList = new List<JsonSecurityFrame>();

                        BaseJsonFrame bsonFrame = new JsonFrameCAS(
                            temp.Guid.ToString(),
                            temp.P1MM,
                            temp.P2MM,
                            temp.FrameBarJoinType,
                            temp.ProductID,
                            temp.WidthMM,
                            temp.HeightMM,
                            temp.ArcHeightMM,
                            temp.ArcInSDisMM,
                            temp.ArcInSFrameDisMM,
                            temp.UniformCount,
                            temp.FrameType,
                            jsonLeaveList,
                            jsonBarList,
                            jsonGlassList,
                            jsonFlyScreenList,
                            jsonScreenLeaveList,
                            jsonDoubleLeavesList,
                            jsonDoubleScreenLeavesList,
                            jsonGlassSashsList,
                            jsonScreenSashsList,
                            jsonFoldLeafList,
                            jsonSecurityFramesList);

                        bsonFrameList.Add(bsonFrame);
                        CCBaseList.Add(item.Value, bsonFrame);
                    }
                }
            }

            // Second pass, neighbour links. For each frame, every frame on its left join or corner
            // bars goes into its LeftGuidGroup and the frame itself goes into that frame's
            // RightGuidGroup; right and up bars do the same with Right and Left, Up and Down. Down
            // groups are filled only from the other frame's up bars.
            foreach (KeyValuePair<int, CCBase> entry in VirtualCCHelper.ReleationMap)
            {
                if (entry.Value.TypeName == "Frame" || entry.Value.TypeName == "FrameUC" ||
                    entry.Value.TypeName == "FrameBEW" || entry.Value.TypeName == "FrameCA" ||
                    entry.Value.TypeName == "FrameSA" || entry.Value.TypeName == "FrameTR" ||
                    entry.Value.TypeName == "FrameCAS" || entry.Value.TypeName == "FrameA" ||
                    entry.Value.TypeName == "FrameTF")
                {
                    Frame _frm = entry.Value as Frame;
                    if (_frm != null)
                    {
                        BaseJsonFrame jsonFrame = null;
                        // TryGetValue leaves jsonFrame null when pass one made no JSON object for
                        // this frame, and the frame is then passed over.
                        CCBaseList.TryGetValue(entry.Value, out jsonFrame);
                        if (jsonFrame != null)
                        {
                            _frm.JoinBarLeftList.ForEach(item =>
                            {
                                item.FrameList.ForEach(fram =>
                                {
                                    jsonFrame.LeftGuidGroup.Add(fram.GuidString);
                                    BaseJsonFrame neighbourJsonFrame = null;
                                    // A neighbour without a JSON object gets no back link; only
                                    // this frame's side is recorded.
                                    CCBaseList.TryGetValue(fram, out neighbourJsonFrame);
                                    if (neighbourJsonFrame != null)
                                    {
                                        neighbourJsonFrame.RightGuidGroup.Add(_frm.GuidString);
                                    }
                                });
                            });

                            _frm.CornerBarLeftList.ForEach(item =>
                            {
                                item.FrameList.ForEach(fram =>
                                {
                                    jsonFrame.LeftGuidGroup.Add(fram.GuidString);
                                    BaseJsonFrame neighbourJsonFrame = null;
                                    CCBaseList.TryGetValue(fram, out neighbourJsonFrame);
                                    if (neighbourJsonFrame != null)
                                    {
                                        neighbourJsonFrame.RightGuidGroup.Add(_frm.GuidString);
                                    }
                                });
                            });

                            _frm.JoinBarRightList.ForEach(item =>
                            {
                                item.FrameList.ForEach(fram =>
                                {
                                    jsonFrame.RightGuidGroup.Add(fram.GuidString);
                                    BaseJsonFrame neighbourJsonFrame = null;
                                    CCBaseList.TryGetValue(fram, out neighbourJsonFrame);
                                    if (neighbourJsonFrame != null)
                                    {
                                        neighbourJsonFrame.LeftGuidGroup.Add(_frm.GuidString);
                                    }
                                });
                            });

                            _frm.CornerBarRightList.ForEach(item =>
                            {
                                item.FrameList.ForEach(fram =>
                                {
                                    jsonFrame.RightGuidGroup.Add(fram.GuidString);
                                    BaseJsonFrame neighbourJsonFrame = null;
                                    CCBaseList.TryGetValue(fram, out neighbourJsonFrame);
                                    if (neighbourJsonFrame != null)
                                    {
                                        neighbourJsonFrame.LeftGuidGroup.Add(_frm.GuidString);
                                    }
                                });
                            });

                            _frm.JoinBarUpList.ForEach(item =>
                            {
                                item.FrameList.ForEach(fram =>
                                {
                                    jsonFrame.UpGuidGroup.Add(fram.GuidString);
                                    BaseJsonFrame neighbourJsonFrame = null;
                                    CCBaseList.TryGetValue(fram, out neighbourJsonFrame);
                                    if (neighbourJsonFrame != null)
                                    {
                                        neighbourJsonFrame.DownGuidGroup.Add(_frm.GuidString);
                                    }
                                });
                            });

                            _frm.CornerBarUpList.ForEach(item =>
                            {
                                item.FrameList.ForEach(fram =>
                                {
                                    jsonFrame.UpGuidGroup.Add(fram.GuidString);
                                    BaseJsonFrame neighbourJsonFrame = null;
                                    CCBaseList.TryGetValue(fram, out neighbourJsonFrame);
                                    if (neighbourJsonFrame != null)
                                    {
                                        neighbourJsonFrame.DownGuidGroup.Add(_frm.GuidString);
                                    }
                                });
                            });
                        }
                    }
                }
            }

            // Third pass, bar records. Corner bars are written with their CornerAngle; join bars
            // only when their JoinType is SeparationWithJoin or MiddleInFrame and none of their
            // frames is a FrameA, with angle 0. FrameSA, FrameA and FrameTF entries are not walked
            // here.
            foreach (KeyValuePair<int, CCBase> entry in VirtualCCHelper.ReleationMap)
            {
                if (entry.Value.TypeName == "Frame" || entry.Value.TypeName == "FrameBEW" ||
                    entry.Value.TypeName == "FrameTR" || entry.Value.TypeName == "FrameCA" ||
                    entry.Value.TypeName == "FrameCAS" || entry.Value.TypeName == "FrameUC")
                {
                    Frame _frm = entry.Value as Frame;
                    if (_frm != null)
                    {
                        _frm.CornerBarLeftList.ForEach(item =>
                        {
                            // For a left corner bar, the frame that owns the list goes on the
                            // right side of the record and the bar's frames on the left.
                            JsonJoinBar jsonJoinBar = new JsonJoinBar(item.P1MM, item.P2MM, (int)item.JoinType, item.CornerAngle);
                            jsonJoinBar.RightGuidGroup.Add(_frm.GuidString);
                            item.FrameList.ForEach(x =>
                            {
                                jsonJoinBar.LeftGuidGroup.Add(x.GuidString);
                            });
                            joinBarList.Add(jsonJoinBar);
                        });
                        _frm.CornerBarRightList.ForEach(item =>
                        {
                            JsonJoinBar jsonJoinBar = new JsonJoinBar(item.P1MM, item.P2MM, (int)item.JoinType, item.CornerAngle);
                            jsonJoinBar.LeftGuidGroup.Add(_frm.GuidString);
                            item.FrameList.ForEach(x =>
                            {
                                jsonJoinBar.RightGuidGroup.Add(x.GuidString);
                            });
                            joinBarList.Add(jsonJoinBar);
                        });
                        _frm.JoinBarLeftList.ForEach(item =>
                        {
                            if (item.JoinType == FrameJoinType.SeparationWithJoin || item.JoinType == FrameJoinType.MiddleInFrame)
                            {
                                // Join bars touching a FrameA are left out of the file.
                                bool arcFrame = item.FrameList.Any(frmItem => frmItem.TypeName == "FrameA");
                                if (!arcFrame)
                                {
                                    JsonJoinBar jsonJoinBar = new JsonJoinBar(item.P1MM, item.P2MM, (int)item.JoinType, 0.0f);
                                    jsonJoinBar.RightGuidGroup.Add(_frm.GuidString);
                                    item.FrameList.ForEach(x =>
                                    {
                                        jsonJoinBar.LeftGuidGroup.Add(x.GuidString);
                                    });
                                    joinBarList.Add(jsonJoinBar);
                                }
                            }
                        });
                        _frm.JoinBarRightList.ForEach(item =>
                        {
                            if (item.JoinType == FrameJoinType.SeparationWithJoin || item.JoinType == FrameJoinType.MiddleInFrame)
                            {
                                bool arcFrame = item.FrameList.Any(frmItem => frmItem.TypeName == "FrameA");
                                if (!arcFrame)
                                {
                                    JsonJoinBar jsonJoinBar = new JsonJoinBar(item.P1MM, item.P2MM, (int)item.JoinType, 0.0f);
                                    jsonJoinBar.LeftGuidGroup.Add(_frm.GuidString);
                                    item.FrameList.ForEach(x =>
                                    {
                                        jsonJoinBar.RightGuidGroup.Add(x.GuidString);
                                    });
                                    joinBarList.Add(jsonJoinBar);
                                }
                            }
                        });
                        // Only up join bars are walked; a bar below a frame is recorded from the
                        // frame beneath it.
                        _frm.JoinBarUpList.ForEach(item =>
                        {
                            if (item.JoinType == FrameJoinType.SeparationWithJoin || item.JoinType == FrameJoinType.MiddleInFrame)
                            {
                                bool arcFrame = item.FrameList.Any(frmItem => frmItem.TypeName == "FrameA");
                                if (!arcFrame)
                                {
                                    JsonJoinBar jsonJoinBar = new JsonJoinBar(item.P1MM, item.P2MM, (int)item.JoinType, 0.0f);
                                    jsonJoinBar.DownGuidGroup.Add(_frm.GuidString);
                                    item.FrameList.ForEach(x =>
                                    {
                                        jsonJoinBar.UpGuidGroup.Add(x.GuidString);
                                    });
                                    joinBarList.Add(jsonJoinBar);
                                }
                            }
                        });
                    }
                }
            }

            foreach (KeyValuePair<int, CCBase> item in VirtualCCHelper.ReleationMap)
            {
                // A join bar is saved with the join bars above, not as a mullion of its frame.
                Bar temp = item.Value is JoinBar ? null : item.Value as Bar;
                // Fourth pass, parts. The type checks here are separate ifs, not else-if, so an
                // object whose class matches more than one cast is written into each matching
                // list.
                if (temp != null)
                {
                    // Bars are saved from P1MMCC and P2MMCC, the other parts from P1MM and P2MM.
                    JsonBar jsonBar = new JsonBar(temp.P1MMCC, temp.P2MMCC);
                    BaseJsonFrame temJsonFram = null;
                    // The owner is found by reference comparison with OwnFrame; a part whose owner
                    // has no JSON object is not saved.
                    foreach (KeyValuePair<CCBase, BaseJsonFrame> jsonItem in CCBaseList)
                    {
                        if (jsonItem.Key == item.Value.OwnFrame)
                        {
                            temJsonFram = jsonItem.Value;
                        }
                    }
                    if (temJsonFram != null)
                    {
                        temJsonFram.Mullions.Add(jsonBar);
                    }
                }
                // Holes travel with the glass as lists of rectangle and circle records.
                Glass glass = item.Value as Glass;
                if (glass != null)
                {
                    List<JsonRectHoleStruct> rectHoleList = new List<JsonRectHoleStruct>();
                    List<JsonCircleHoleStruct> circleHoleList = new List<JsonCircleHoleStruct>();
                    glass.RectHoleList.ForEach(x =>
                    {
                        rectHoleList.Add(new JsonRectHoleStruct(x.AttachPt, x.OffsetMM, x.WidthMM, x.HeightMM));
                    });
                    glass.CircleHoleList.ForEach(x =>
                    {
                        circleHoleList.Add(new JsonCircleHoleStruct(x.AttachPt, x.OffsetMM, x.RadiusMM));
                    });
                    JsonGlass jsonGlass = new JsonGlass(glass.P1MM, glass.P2MM, rectHoleList, circleHoleList);
                    BaseJsonFrame temJsonFram = null;
                    foreach (KeyValuePair<CCBase, BaseJsonFrame> jsonItem in CCBaseList)
                    {
                        if (jsonItem.Key == item.Value.OwnFrame)
                        {
                            temJsonFram = jsonItem.Value;
                        }
                    }
                    if (temJsonFram != null)
                    {
                        temJsonFram.Glasses.Add(jsonGlass);
                    }
                }
                GlassLeaf glassLeaf = item.Value as GlassLeaf;
                if (glassLeaf != null)
                {
                    // The open way is converted with MCCToCCLeafOpenWay before saving;
                    // TransCCDataToCmd turns it back with CCToMCCLeafOpenWay.
                    JsonLeaves jsonLeaves = new JsonLeaves(glassLeaf.P1MM, glassLeaf.P2MM, VirtualCCHelper.MCCToCCLeafOpenWay((int)glassLeaf.LeafOpenWay), glassLeaf.BarJoinType);
                    BaseJsonFrame temJsonFram = null;
                    foreach (KeyValuePair<CCBase, BaseJsonFrame> jsonItem in CCBaseList)
                    {
                        if (jsonItem.Key == item.Value.OwnFrame)
                        {
                            temJsonFram = jsonItem.Value;
                        }
                    }
                    if (temJsonFram != null)
                    {
                        temJsonFram.Leaves.Add(jsonLeaves);
                    }
                }
                SecurityFrame securityFrame = item.Value as SecurityFrame;
                if (securityFrame != null)
                {
                    JsonSecurityFrame jsonSecurityFrame = new JsonSecurityFrame(securityFrame.P1MM, securityFrame.P2MM, securityFrame.SecurityFrameCount);
                    BaseJsonFrame temJsonFram = null;
                    foreach (KeyValuePair<CCBase, BaseJsonFrame> jsonItem in CCBaseList)
                    {
                        if (jsonItem.Key == item.Value.OwnFrame)
                        {
                            temJsonFram = jsonItem.Value;
                        }
                    }
                    if (temJsonFram != null)
                    {
                        temJsonFram.SecurityFrames.Add(jsonSecurityFrame);
                    }
                }
                FlyScreen flyScreen = item.Value as FlyScreen;
                if(flyScreen != null)
                {
                    JsonFlyScreen jsonFlyScreen = new JsonFlyScreen(flyScreen.P1MM,flyScreen.P2MM);
                    BaseJsonFrame temJsonFram = null;
                    foreach (KeyValuePair<CCBase, BaseJsonFrame> jsonItem in CCBaseList)
                    {
                        if (jsonItem.Key == item.Value.OwnFrame)
                        {
                            temJsonFram = jsonItem.Value;
                        }
                    }
                    if (temJsonFram != null)
                    {
                        temJsonFram.FlyScreens.Add(jsonFlyScreen);
                    }
                }
                ScreenLeaf screenLeaf = item.Value as ScreenLeaf;
                if (screenLeaf != null)
                {
                    JsonScreenLeave jsonLeaves = new JsonScreenLeave(screenLeaf.P1MM, screenLeaf.P2MM, VirtualCCHelper.MCCToCCLeafOpenWay((int)screenLeaf.LeafOpenWay), screenLeaf.BarJoinType);
                    BaseJsonFrame temJsonFram = null;
                    foreach (KeyValuePair<CCBase, BaseJsonFrame> jsonItem in CCBaseList)
                    {
                        if (jsonItem.Key == item.Value.OwnFrame)
                        {
                            temJsonFram = jsonItem.Value;
                        }
                    }
                    if (temJsonFram != null)
                    {
                        temJsonFram.ScreenLeaves.Add(jsonLeaves);
                    }
                }
                DoubleGlassLeaf doubleGlassLeaf = item.Value as DoubleGlassLeaf;
                if (doubleGlassLeaf != null)
                {
                    // Double leaves store _OpenMethod as a plain int, with no conversion.
                    JsonDoubleLeaves jsonLeaves = new JsonDoubleLeaves(doubleGlassLeaf.P1MM, doubleGlassLeaf.P2MM,
                        (int)doubleGlassLeaf._OpenMethod, doubleGlassLeaf.BarJoinType);
                    BaseJsonFrame temJsonFram = null;
                    foreach (KeyValuePair<CCBase, BaseJsonFrame> jsonItem in CCBaseList)
                    {
                        if (jsonItem.Key == item.Value.OwnFrame)
                        {
                            temJsonFram = jsonItem.Value;
                        }
                    }
                    if (temJsonFram != null)
                    {
                        temJsonFram.DoubleLeaves.Add(jsonLeaves);
                    }
                }
                DoubleScreenLeaf doubleScreenLeaf = item.Value as DoubleScreenLeaf;
                if (doubleScreenLeaf != null)
                {
                    JsonDoubleScreenLeaves jsonLeaves = new JsonDoubleScreenLeaves(doubleScreenLeaf.P1MM, doubleScreenLeaf.P2MM,
                        (int)doubleScreenLeaf._OpenMethod, doubleScreenLeaf.BarJoinType);
                    BaseJsonFrame temJsonFram = null;
                    foreach (KeyValuePair<CCBase, BaseJsonFrame> jsonItem in CCBaseList)
                    {
                        if (jsonItem.Key == item.Value.OwnFrame)
                        {
                            temJsonFram = jsonItem.Value;
                        }
                    }
                    if (temJsonFram != null)
                    {
                        temJsonFram.DoubleScreenLeaves.Add(jsonLeaves);
                    }
                }
                GlassSash glassSash = item.Value as GlassSash;
                if (glassSash != null)
                {
                    // The sash path way goes through MCCToCCSashPathWay; the count is stored as it
                    // is.
                    JsonGlassSashs jsonLeaves = new JsonGlassSashs(glassSash.P1MM, glassSash.P2MM,
                        glassSash.Count, VirtualCCHelper.MCCToCCSashPathWay(glassSash._pathWayType),
                        glassSash.BarJoinType);
                    BaseJsonFrame temJsonFram = null;
                    foreach (KeyValuePair<CCBase, BaseJsonFrame> jsonItem in CCBaseList)
                    {
                        if (jsonItem.Key == item.Value.OwnFrame)
                        {
                            temJsonFram = jsonItem.Value;
                        }
                    }
                    if (temJsonFram != null)
                    {
                        temJsonFram.Sashs.Add(jsonLeaves);
                    }
                }
                ScreenSash screenSash = item.Value as ScreenSash;
                if (screenSash != null)
                {
                    JsonScreenSashs jsonLeaves = new JsonScreenSashs(screenSash.P1MM, screenSash.P2MM,
                        screenSash.Count, VirtualCCHelper.MCCToCCSashPathWay(screenSash._pathWayType),
                        screenSash.BarJoinType);
                    BaseJsonFrame temJsonFram = null;
                    foreach (KeyValuePair<CCBase, BaseJsonFrame> jsonItem in CCBaseList)
                    {
                        if (jsonItem.Key == item.Value.OwnFrame)
                        {
                            temJsonFram = jsonItem.Value;
                        }
                    }
                    if (temJsonFram != null)
                    {
                        temJsonFram.ScreenSashs.Add(jsonLeaves);
                    }
                }
                FoldLeaf foldLeaf = item.Value as FoldLeaf;
                if (foldLeaf != null)
                {
                    // Fold leaves store both counts and the open method as an int.
                    JsonFoldLeaf jsonLeaves = new JsonFoldLeaf(foldLeaf.P1MM, foldLeaf.P2MM,
                        foldLeaf.LeftCount, foldLeaf.RightCount, (int)foldLeaf.LeafOpenMethod,
                        foldLeaf.BarJoinType);
                    BaseJsonFrame temJsonFram = null;
                    foreach (KeyValuePair<CCBase, BaseJsonFrame> jsonItem in CCBaseList)
                    {
                        if (jsonItem.Key == item.Value.OwnFrame)
                        {
                            temJsonFram = jsonItem.Value;
                        }
                    }
                    if (temJsonFram != null)
                    {
                        temJsonFram.FoldLeafs.Add(jsonLeaves);
                    }
                }
            }

            List<JsonFrameStruct> frameStructList = new List<JsonFrameStruct>();
            bsonFrameList.ForEach(baseJsonFrame =>
            {
                // Each frame becomes its own JSON string, tagged with FrameType.ToString(); the
                // tag lets a reader tell frame kinds apart before parsing, and TransCCDataToCmd
                // compares it with "Normal".
                JsonFrameStruct frameStruct = new JsonFrameStruct(baseJsonFrame.FrameType.ToString(), JsonUtility.ToJson(baseJsonFrame));
                frameStructList.Add(frameStruct);
            });
            JsonMobileCCData mobileData = new JsonMobileCCData(frameStructList, joinBarList);
            // The frames end up as escaped JSON strings inside the outer JSON, so reading takes
            // two steps.
            jsonStr = JsonUtility.ToJson(mobileData);
            Debug.Log("Json Data: " + jsonStr);

            byte[] bytesJson = Encoding.UTF8.GetBytes(jsonStr);
            // No separator is added, so _path must end with one: "/data/" with "A1" gives
            // "/data/A1CCData".
            string fileName = _path + _fileName + "CCData";
            // FileMode.Create replaces any existing file of that name.
            FileStream fsJson = new FileStream(fileName, FileMode.Create);
            fsJson.Write(bytesJson, 0, bytesJson.Length);
            if (fsJson != null)
            {
                fsJson.Close();
            }
        }

        /// <summary>
        /// 保存图样
        /// </summary>
        private void SavePhotograph(string _path, string _fileName)
        {
            // Writes the screenshots and the command log that Load replays; with SaveToLocalDB off
            // neither is written. Each line is the command ID, "---", and SaveToString(), joined
            // by "\n", as in "100---{…}\n101---{…}". Load splits on exactly these two markers and
            // stops at any line that does not give two parts, so SaveToString output has to
            // contain neither.
            if (!VirtualCCHelper.SaveToLocalDB) return;
            SaveCapture(_path, _fileName);
            // The log file is the bare base name, with no suffix.
            string logFilePath = _path + _fileName;
            FileStream fs = new FileStream(logFilePath, FileMode.Create);
            string str = string.Empty;
            for (int i = 0; i < undoList.Count; i++)
            {
                str += (undoList[i] as ICmd).GetCmdID() + "---" + (undoList[i] as ICmd).SaveToString();
                // No newline after the last line, so Load's split yields no empty final line.
                if (i < undoList.Count - 1)
                {
                    str += "\n";
                }
            }
            // An empty undoList writes an empty log.
            byte[] bytes = Encoding.UTF8.GetBytes(str);
            fs.Write(bytes, 0, bytes.Length);
            if (fs != null)
            {
                fs.Close();
            }
        }
        /// <summary>
        /// 保存长宽信息
        /// </summary>
        /// <param name="_path"></param>
        /// <param name="_fileName"></param>
        private void SavePhotographWidthHeight(string _path, string _fileName)
        {
            // Writes base name + "WHData", holding the product ID and overall size from
            // GetDrawWidthHeight as JSON. Left out when SaveToLocalDB is off.
            if (!VirtualCCHelper.SaveToLocalDB) return;
            if (captureCamera != null)
            {
                captureCamera = captureCameraObject.GetComponent<Camera>();
            }
            //框框宽高位置信息
            DrawPictureParameter _drawPara = GetDrawWidthHeight();
            string whInfo = JsonUtility.ToJson(_drawPara);
            byte[] bytes = Encoding.UTF8.GetBytes(whInfo);
            string fileName = _path + _fileName + "WHData";
            FileStream fs = new FileStream(fileName, FileMode.Create);
            fs.Write(bytes, 0, bytes.Length);
            if (fs != null)
            {
                fs.Close();
            }
        }

        /// <summary>
        /// 截取大小两张图样
        /// </summary>
        private void SaveCapture(string _path, string _fileName)
        {
            // Renders the capture camera twice, once at full screen size and once at 0.3 of it,
            // and writes them as base name + "L.png" and base name + ".png". On a 1920×1080 screen
            // that gives 1920×1080 and 576×324.
            string smallFileName = _path + _fileName + ".png";
            string largeFileName = _path + _fileName + "L.png";
            // Frames the design first, so both renders show the whole drawing.
            SetCamera();
            Camera mCamera = captureCamera;
            Texture barOriTexture = barMaterial.mainTexture;
            // Bars render without their texture unless ParaConfig.LoadGenTex is set; the texture
            // is put back after both files are written.
            if (!VirtualCCHelper.ParaConfig.LoadGenTex)
            {
                barMaterial.mainTexture = null;
            }

            Rect mRect = new Rect(0, 0, Screen.width, Screen.height);
            // The third argument is the depth buffer size in bits.
            RenderTexture mRender = new RenderTexture((int)mRect.width, (int)mRect.height, 32);
            mCamera.targetTexture = mRender;
            mCamera.Render();
            // ReadPixels copies from RenderTexture.active, so the target is made active after
            // Render and before ReadPixels, and reset to null afterwards.
            RenderTexture.active = mRender;
            Texture2D mTexture = new Texture2D((int)mRect.width, (int)mRect.height, TextureFormat.RGBA32, false);
            mTexture.ReadPixels(mRect, 0, 0);
            mTexture.Apply();
            // The camera goes back to rendering to the screen before the second pass.
            mCamera.targetTexture = null;
            RenderTexture.active = null;
            Destroy(mRender);

            // A smaller target, so the same view is rendered at lower resolution; the rect starts
            // at the origin and covers the whole small texture.
            Rect mSmallRect = new Rect(0, 0, 0.3f * Screen.width, 0.3f * Screen.height);
            RenderTexture mSmallRender = new RenderTexture((int)mSmallRect.width, (int)mSmallRect.height, 32);
            mCamera.targetTexture = mSmallRender;
            mCamera.Render();
            RenderTexture.active = mSmallRender;
            Texture2D mSmallTexture = new Texture2D((int)mSmallRect.width, (int)mSmallRect.height, TextureFormat.RGBA32, false);
            mSmallTexture.ReadPixels(mSmallRect, 0, 0);
            mSmallTexture.Apply();
            mCamera.targetTexture = null;
            RenderTexture.active = null;
            Destroy(mSmallRender);

            byte[] smallBytes = mSmallTexture.EncodeToPNG();
            File.WriteAllBytes(smallFileName, smallBytes);
            byte[] largeBytes = mTexture.EncodeToPNG();
            File.WriteAllBytes(largeFileName, largeBytes);
            // Restored before the unload and collection.
            barMaterial.mainTexture = barOriTexture;
            mTexture = null;
            largeBytes = null;
            // Releases assets nothing references any more and then runs a garbage collection.
            Resources.UnloadUnusedAssets();
            GC.Collect();
        }

        /// <summary>
        /// 压缩CC数据
        /// </summary>
        private void ZipCCData(string _path, string _fileName)
        {
            // Gathers the files for the base path through LoadFileList and zips them into base
            // path + ".zip", the file UpFile uploads.
            List<string> fileList = new List<string>();
            VirtualCCHelper.LoadFileList(ref fileList, _path + _fileName);
            ZipUtility.Zip(fileList.ToArray(), _path + _fileName + ".zip", null, null);
        }

        /// <summary>
        /// 调整截图相机位置与视角
        /// </summary>
        private void SetCamera()
        {
            // Centres the capture camera on the design's bounding box at z -10 and sets its
            // vertical field of view so the box plus 0.8 of margin fits. For a box 2.0 wide and
            // 1.2 high at aspect 16:9: height 1.2 + 0.8 = 2.0, width (2.0 + 0.8) / 1.778 = 1.575,
            // the larger is 2.0, half view 2.0 × 0.5 / 10 = 0.1, atan 0.1 ≈ 5.71°, field of view ≈
            // 11.42°.
            if (captureCamera != null)
            {
                captureCamera = captureCameraObject.GetComponent<Camera>();
            }
            float minX = 0.0f;
            float maxX = 0.0f;
            float minY = 0.0f;
            float maxY = 0.0f;
            // Fills the four bounds by ref.
            VirtualCCHelper.GetMinMaxXY(ref minX, ref maxX, ref minY, ref maxY);
            Vector2 center = new Vector2(minX + (maxX - minX) * 0.5f, minY + (maxY - minY) * 0.5f);
            captureCameraObject.transform.localPosition = new Vector3(center.x, center.y, -10.0f);
            // The width is divided by the aspect to turn it into the vertical extent it needs; the
            // division by 10.0 matches the -10.0 z the camera is placed at.
            float halfView = Math.Max(maxY - minY + 0.8f, (maxX - minX + 0.8f) / captureCamera.aspect) * 0.5f / 10.0f;
            // The half angle from atan is in radians; it is converted to degrees and doubled.
            captureCamera.fieldOfView = VirtualCCHelper.ConvertRadiansToDegrees((float)Math.Atan(halfView)) * 2.0f;
        }

        /// <summary>
        /// 获取整体宽高信息
        /// </summary>
        private DrawPictureParameter GetDrawWidthHeight()
        {
            // Overall product ID and size in millimetres for the WHData file. The bounds start at
            // 1000 and -1000, so any frame inside that range replaces them. The product ID is that
            // of the last frame visited, or 666666 when no frame entry is found; with no frame
            // entries both sizes come out as 1000 × (-1000 - 1000) = -2000000.
            float minX = 1000.0f;
            float maxX = -1000.0f;
            float minY = 1000.0f;
            float maxY = -1000.0f;
            int productID = 666666;
            // Only frame kinds widen the box; parts inside frames do not.
            foreach (KeyValuePair<int, CCBase> item in VirtualCCHelper.ReleationMap)
            {
                if (item.Value.TypeName == "Frame")
                {
                    Frame tempFrame = item.Value as Frame;
                    if (tempFrame != null)
                    {
                        productID = tempFrame.ProductID;
                    }
                    minX = Math.Min(minX, item.Value.P1M.x);
                    minY = Math.Min(minY, item.Value.P1M.y);
                    maxX = Math.Max(maxX, item.Value.P1M.x + item.Value.WidthM);
                    maxY = Math.Max(maxY, item.Value.P1M.y + item.Value.HeightM);
                }
                if (item.Value.TypeName == "FrameBEW")
                {
                    FrameBEW tempFrameBEW = item.Value as FrameBEW;
                    if (tempFrameBEW != null)
                    {
                        productID = tempFrameBEW.ProductID;
                    }
                    minX = Math.Min(minX, tempFrameBEW.P1M.x);
                    minY = Math.Min(minY, tempFrameBEW.P1M.y);
                    maxX = Math.Max(maxX, tempFrameBEW.P1M.x + tempFrameBEW.BEWWidthM);
                    // FrameBEW uses BEWWidthM and MaxHeight instead of WidthM and HeightM.
                    maxY = Math.Max(maxY, tempFrameBEW.P1M.y + tempFrameBEW.MaxHeight);
                }
                if (item.Value.TypeName == "FrameTR")
                {
                    FrameTR tempFrameTR = item.Value as FrameTR;
                    if (tempFrameTR != null)
                    {
                        productID = tempFrameTR.ProductID;
                    }
                    minX = Math.Min(minX, tempFrameTR.P1M.x);
                    minY = Math.Min(minY, tempFrameTR.P1M.y);
                    maxX = Math.Max(maxX, tempFrameTR.P1M.x + tempFrameTR.WidthM);
                    // FrameTR adds TriagnelHeightM on top of HeightM; FrameSA, FrameCA and
                    // FrameCAS add ArcHeightM the same way.
                    maxY = Math.Max(maxY, tempFrameTR.P1M.y + tempFrameTR.HeightM + tempFrameTR.TriagnelHeightM);
                }
                if (item.Value.TypeName == "FrameSA")
                {
                    FrameSA tempFrameSA = item.Value as FrameSA;
                    if (tempFrameSA != null)
                    {
                        productID = tempFrameSA.ProductID;
                    }
                    minX = Math.Min(minX, tempFrameSA.P1M.x);
                    minY = Math.Min(minY, tempFrameSA.P1M.y);
                    maxX = Math.Max(maxX, tempFrameSA.P1M.x + tempFrameSA.WidthM);
                    maxY = Math.Max(maxY, tempFrameSA.P1M.y + tempFrameSA.HeightM + tempFrameSA.ArcHeightM);
                }
                if (item.Value.TypeName == "FrameCA")
                {
                    FrameCA tempFrameCA = item.Value as FrameCA;
                    if (tempFrameCA != null)
                    {
                        productID = tempFrameCA.ProductID;
                    }
                    minX = Math.Min(minX, tempFrameCA.P1M.x);
                    minY = Math.Min(minY, tempFrameCA.P1M.y);
                    maxX = Math.Max(maxX, tempFrameCA.P1M.x + tempFrameCA.WidthM);
                    maxY = Math.Max(maxY, tempFrameCA.P1M.y + tempFrameCA.HeightM + tempFrameCA.ArcHeightM);
                }
                if (item.Value.TypeName == "FrameCAS")
                {
                    FrameCAS tempFrameCAS = item.Value as FrameCAS;
                    if (tempFrameCAS != null)
                    {
                        productID = tempFrameCAS.ProductID;
                    }
                    minX = Math.Min(minX, tempFrameCAS.P1M.x);
                    minY = Math.Min(minY, tempFrameCAS.P1M.y);
                    maxX = Math.Max(maxX, tempFrameCAS.P1M.x + tempFrameCAS.WidthM);
                    maxY = Math.Max(maxY, tempFrameCAS.P1M.y + tempFrameCAS.HeightM + tempFrameCAS.ArcHeightM);
                }
                if (item.Value.TypeName == "FrameA")
                {
                    FrameA tempFrameA = item.Value as FrameA;
                    if (tempFrameA != null)
                    {
                        productID = tempFrameA.ProductID;
                    }
                    minX = Math.Min(minX, tempFrameA.P1M.x);
                    minY = Math.Min(minY, tempFrameA.P1M.y);
                    maxX = Math.Max(maxX, tempFrameA.P1M.x + tempFrameA.WidthM);
                    maxY = Math.Max(maxY, tempFrameA.P1M.y + tempFrameA.HeightM);
                }
                if (item.Value.TypeName == "FrameUC")
                {
                    FrameUC tempFrameUC = item.Value as FrameUC;
                    if (tempFrameUC != null)
                    {
                        productID = tempFrameUC.ProductID;
                    }
                    minX = Math.Min(minX, tempFrameUC.P1M.x);
                    minY = Math.Min(minY, tempFrameUC.P1M.y);
                    maxX = Math.Max(maxX, tempFrameUC.P1M.x + tempFrameUC.WidthM);
                    maxY = Math.Max(maxY, tempFrameUC.P1M.y + tempFrameUC.HeightM);
                }
            }
            DrawPictureParameter drawPara = new DrawPictureParameter();
            drawPara.produceID = productID;
            // Metres to millimetres: a box from 0.0 to 1.5 gives 1500.
            drawPara.totalWidthMM = 1000.0f * (maxX - minX);
            drawPara.totalHeightMM = 1000.0f * (maxY - minY);
            return drawPara;
        }
        #endregion

        /// <summary>
        /// Coroutine form of SaveCapture that takes the camera and file names from the caller. It
        /// waits for the end of the frame before rendering, yields once after each texture, and
        /// encodes and writes both files inside a try, logging any exception.
        /// </summary>
        IEnumerator CaptureTexture(Camera mCamera, string mSmallFileName, string mLargeFileName)
        {

            Texture barOriTexture = barMaterial.mainTexture;

            if (!VirtualCCHelper.ParaConfig.LoadGenTex)
            {
                barMaterial.mainTexture = null;
            }
            //延迟渲染
            yield return new WaitForEndOfFrame();
            // Same full-size render and read-back as SaveCapture.
            Rect mRect = new Rect(0, 0, Screen.width, Screen.height);//截取范围
            RenderTexture mRender = new RenderTexture((int)mRect.width, (int)mRect.height, 32);//渲染模板
            mCamera.targetTexture = mRender;
            mCamera.Render();//摄影渲染
            RenderTexture.active = mRender;
            Texture2D mTexture = new Texture2D((int)mRect.width, (int)mRect.height, TextureFormat.RGBA32, false);
            mTexture.ReadPixels(mRect, 0, 0);
            mTexture.Apply();
            mCamera.targetTexture = null;
            RenderTexture.active = null;
            Destroy(mRender);
            // Yielding a texture only makes the coroutine resume on a later frame.
            yield return mTexture;

            Rect mSmallRect = new Rect(0, 0, 0.3f * Screen.width, 0.3f * Screen.height);
            RenderTexture mSmallRender = new RenderTexture((int)mSmallRect.width, (int)mSmallRect.height, 32);
            mCamera.targetTexture = mSmallRender;
            mCamera.Render();
            RenderTexture.active = mSmallRender;
            Texture2D mSmallTexture = new Texture2D((int)mSmallRect.width, (int)mSmallRect.height, TextureFormat.RGBA32, false);
            mSmallTexture.ReadPixels(mSmallRect, 0, 0);
            mSmallTexture.Apply();
            mCamera.targetTexture = null;
            RenderTexture.active = null;
            Destroy(mSmallRender);
            yield return mSmallTexture;
            try
            {
                byte[] _mSmallByte = mSmallTexture.EncodeToPNG();
                File.WriteAllBytes(mSmallFileName, _mSmallByte);
                byte[] _mByte = mTexture.EncodeToPNG();
                File.WriteAllBytes(mLargeFileName, _mByte);
                barMaterial.mainTexture = barOriTexture;
                mTexture = null;
                _mByte = null;
                Resources.UnloadUnusedAssets();
                GC.Collect();
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }

        #region CC数据压缩上传流程

        /// <summary>
        /// Zips the design, uploads the zip off the main thread, and back on the main thread posts
        /// the design record; a failed post shows a message and a successful one jumps to scene 3.
        /// For base name A1 and remote folder maps the remote key is "maps/A1.zip".
        /// </summary>
        private void UpFile(string _folderPath, string _fileName)
        {
            ZipCCData(_folderPath, _fileName);
            // Observable.Start runs UploadFile on another thread, so the main thread keeps running
            // during the upload.
            Observable.Start<string>(() =>
                    ossApi.UploadFile(_folderPath + _fileName + ".zip", string.Format("{0}/{1}.zip", VirtualCCHelper.FactorRemoteFolder, _fileName)))
                .ObserveOnMainThread()
                .Subscribe(_ =>
                {
                    // StartCoroutine is a Unity call and has to run on the main thread, which
                    // ObserveOnMainThread above provides.
                    StartCoroutine(CallRemote(_fileName, response =>
                    {
                        // Null means no response at all, for example after the 3-second timeout.
                        if (response == null || !response.IsSuccess)
                        {
                            InfoSignal.Dispatch("网络异常：上传图库失败");
                            return;
                        }

                        StartCoroutine(Jump(3));
                    }));
                });
        }

        /// <summary>
        /// Posts the design record as JSON with a 3-second timeout, waits for the request to
        /// finish, and passes its Response, possibly null, to the callback. The record goes out
        /// with id -1.
        /// </summary>
        private IEnumerator CallRemote(string _fileName, Action<BestHTTP.HTTPResponse> _action)
        {
            cc_design_mobile data = new cc_design_mobile()
            {
                id = -1,
                user_id = VirtualCCHelper.AgencyId,
                user_name = VirtualCCHelper.FactoryName,
                design_name = _fileName
            };
            BestHTTP.HTTPRequest request = new BestHTTP.HTTPRequest(new Uri(VirtualCCHelper.PostCCDesignMobileURL), BestHTTP.HTTPMethods.Post);
            string sendData = Newtonsoft.Json.JsonConvert.SerializeObject(data);
            request.RawData = Encoding.UTF8.GetBytes(sendData);
            request.Timeout = TimeSpan.FromSeconds(3);
            request.Send();
            // HTTPRequest is yielded as a coroutine, so this line waits until the request
            // completes or times out.
            yield return StartCoroutine(request);
            // On a timeout or connection failure, Response is null, and the caller takes it as a failure.
            _action(request.Response);
            yield break;
        }
        #endregion

        /// <summary>
        /// 加载CC数据
        /// </summary>
        internal void Load()
        {
            // Clears the canvas and rebuilds the design by replaying the command log
            // SavePhotograph wrote. Each line is split into an ID and JSON, the JSON is read into
            // the command class that ID stands for, and the command is executed and recorded the
            // way a live command is. Frame-shape updates also propagate neighbour moves, and
            // UpdateBar runs once after the last line.
            if (!VirtualCCHelper.ParaConfig.LoadSkyBox)
            {
                RenderSettings.skybox = null;
            }
            // History is emptied first so the replayed commands are the only entries.
            undoList.Clear();
            redoList.Clear();

            // Runs from the last child to the first; every object under this view is destroyed
            // before the replay builds new ones.
            for (int i = this.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(this.transform.GetChild(i).gameObject);
            }

            string path = null;
            string folderPath = null;

            // The same folder choice as SaveCC: a project category subfolder when type is 1,
            // JsonFolderPath otherwise. With type 1 and no project category, path stays null.
            if (VirtualCCHelper.type == 1)
            {
                if (VirtualCCHelper.currentProjectCategory != null)
                {
                    folderPath =
                        VirtualCCHelper.JsonFolderPath + VirtualCCHelper.currentProjectCategory.getSubDirName() + "/";
                    path = folderPath + VirtualCCHelper.JsonFileName;
                }
            }
            else
            {
                path = VirtualCCHelper.JsonFolderPath + VirtualCCHelper.JsonFileName;
            }

            // The log file is the bare base name, not the "CCData" file.
            string str = VirtualCCHelper.LoadFile(path);

            string[] strArray = str.Split('\n');
            foreach (var item in strArray)
            {
                // "101---{…}" splits into "101" and "{…}". Any other part count stops the whole
                // load at that line: lines before it stay replayed and UpdateBar is not called. An
                // empty file gives one empty line with no parts and stops at once.
                string[] cmdStrArray = item.Split(new string[] { "---" }, StringSplitOptions.RemoveEmptyEntries);
                if (cmdStrArray.Length != 2)
                {
                    Debug.LogError("From Load Json, Data Error");
                    return;
                }
                if (cmdStrArray[0] == "100")
                {
                    // The ID string picks the class; the same ID came from the command's GetCmdID
                    // when it was saved.
                    CreateCmd_Frame cmd = (CreateCmd_Frame)JsonUtility.FromJson(cmdStrArray[1], typeof(CreateCmd_Frame));
                    cmd.Execute();
                    undoList.Add(cmd);
                    current++;
                    redoList.Clear();
                }
                else if (cmdStrArray[0] == "101")
                {
                    CreateCmd_Bar cmd = (CreateCmd_Bar)JsonUtility.FromJson(cmdStrArray[1], typeof(CreateCmd_Bar));
                    cmd.Execute();
                    undoList.Add(cmd);
                    current++;
                    redoList.Clear();
                }
                else if (cmdStrArray[0] == "102")
                {
                    CreateCmd_Glass cmd = (CreateCmd_Glass)JsonUtility.FromJson(cmdStrArray[1], typeof(CreateCmd_Glass));
                    cmd.Execute();
                    undoList.Add(cmd);
                    current++;
                    redoList.Clear();
                }
                else if (cmdStrArray[0] == "103")
                {
                    CreateCmd_FlyScreen cmd = (CreateCmd_FlyScreen)JsonUtility.FromJson(cmdStrArray[1], typeof(CreateCmd_FlyScreen));
                    cmd.Execute();
                    undoList.Add(cmd);
                    current++;
                    redoList.Clear();
                }
                else if (cmdStrArray[0] == "104")
                {
                    CreateCmd_GlassLeaf cmd = (CreateCmd_GlassLeaf)JsonUtility.FromJson(cmdStrArray[1], typeof(CreateCmd_GlassLeaf));
                    cmd.Execute();
                    undoList.Add(cmd);
                    current++;
                    redoList.Clear();
                }
                else if (cmdStrArray[0] == "105")
                {
                }
                else if (cmdStrArray[0] == "106")
                {
                    CreateCmd_DoubleGlassLeaf cmd = (CreateCmd_DoubleGlassLeaf)JsonUtility.FromJson(cmdStrArray[1], typeof(CreateCmd_DoubleGlassLeaf));
                    cmd.Execute();
                    undoList.Add(cmd);
                    current++;
                    redoList.Clear();
                }
                else if (cmdStrArray[0] == "107")
                {
                    CreateCmd_DoubleScreenLeaf cmd = (CreateCmd_DoubleScreenLeaf)JsonUtility.FromJson(cmdStrArray[1], typeof(CreateCmd_DoubleScreenLeaf));
                    cmd.Execute();
                    undoList.Add(cmd);
                    current++;
                    redoList.Clear();
                }
                else if (cmdStrArray[0] == "108")
                {
                    CreateCmd_Sashs cmd = (CreateCmd_Sashs)JsonUtility.FromJson(cmdStrArray[1], typeof(CreateCmd_Sashs));
                    cmd.Execute();
                    undoList.Add(cmd);
                    current++;
                    redoList.Clear();
                }
                else if (cmdStrArray[0] == "109")
                {
                    CreateCmd_FoldLeaf cmd = (CreateCmd_FoldLeaf)JsonUtility.FromJson(cmdStrArray[1], typeof(CreateCmd_FoldLeaf));
                    cmd.Execute();
                    undoList.Add(cmd);
                    current++;
                    redoList.Clear();
                }
                else if(cmdStrArray[0] == "110")
                {
                    CreateCmd_LeafInLeaf cmd = (CreateCmd_LeafInLeaf)JsonUtility.FromJson(cmdStrArray[1], typeof(CreateCmd_LeafInLeaf));
                    cmd.Execute();
                    undoList.Add(cmd);
                    current++;
                    redoList.Clear();
                }
                else if(cmdStrArray[0] == "111")
                {
                    CreateCmd_JoinBar cmd = (CreateCmd_JoinBar)JsonUtility.FromJson(cmdStrArray[1], typeof(CreateCmd_JoinBar));
                    cmd.Execute();
                    undoList.Add(cmd);
                    current++;
                    redoList.Clear();
                }
                else if (cmdStrArray[0] == "112")
                {
                    CreateCmd_CornerBar cmd = (CreateCmd_CornerBar)JsonUtility.FromJson(cmdStrArray[1], typeof(CreateCmd_CornerBar));
                    cmd.Execute();
                    undoList.Add(cmd);
                    current++;
                    redoList.Clear();
                }
                else if(cmdStrArray[0] == "113")
                {
                    CreateCmd_Wall cmd = (CreateCmd_Wall)JsonUtility.FromJson(cmdStrArray[1], typeof(CreateCmd_Wall));
                    cmd.Execute();
                    undoList.Add(cmd);
                    current++;
                    redoList.Clear();
                }
                else if(cmdStrArray[0] == "114")
                {
                    CreateCmd_SecurityFrame cmd = (CreateCmd_SecurityFrame)JsonUtility.FromJson(cmdStrArray[1], typeof(CreateCmd_SecurityFrame));
                    cmd.Execute();
                    undoList.Add(cmd);
                    current++;
                    redoList.Clear();
                }

                else if (cmdStrArray[0] == "500")
                {
                    UpdateCmd_Frame cmd = (UpdateCmd_Frame)JsonUtility.FromJson(cmdStrArray[1], typeof(UpdateCmd_Frame));
                    cmd.Execute();
                    undoList.Add(cmd);
                    current++;
                    redoList.Clear();
                    // Frame-shape updates push and apply neighbour offsets after the command has
                    // run, as Redo does. IDs 501 to 505 and 522 do not.
                    UpdateFrame(cmd.GetCCBase());
                }
                else if (cmdStrArray[0] == "501")
                {
                    UpdateCmd_Bar cmd = (UpdateCmd_Bar)JsonUtility.FromJson(cmdStrArray[1], typeof(UpdateCmd_Bar));
                    cmd.Execute();
                    undoList.Add(cmd);
                    current++;
                    redoList.Clear();
                }
                else if (cmdStrArray[0] == "502")
                {
                    UpdateCmd_GlassLeaf cmd = (UpdateCmd_GlassLeaf)JsonUtility.FromJson(cmdStrArray[1], typeof(UpdateCmd_GlassLeaf));
                    cmd.Execute();
                    undoList.Add(cmd);
                    current++;
                    redoList.Clear();
                }
                else if (cmdStrArray[0] == "503")
                {
                    UpdateCmd_DoubleLeaf cmd = (UpdateCmd_DoubleLeaf)JsonUtility.FromJson(cmdStrArray[1], typeof(UpdateCmd_DoubleLeaf));
                    cmd.Execute();
                    undoList.Add(cmd);
                    current++;
                    redoList.Clear();
                }
                else if (cmdStrArray[0] == "504")
                {
                    UpdateCmd_Sash cmd = (UpdateCmd_Sash)JsonUtility.FromJson(cmdStrArray[1], typeof(UpdateCmd_Sash));
                    cmd.Execute();
                    undoList.Add(cmd);
                    current++;
                    redoList.Clear();
                }
                else if (cmdStrArray[0] == "505")
                {
                    UpdateCmd_FoldLeaf cmd = (UpdateCmd_FoldLeaf)JsonUtility.FromJson(cmdStrArray[1], typeof(UpdateCmd_FoldLeaf));
                    cmd.Execute();
                    undoList.Add(cmd);
                    current++;
                    redoList.Clear();
                }

                else if (cmdStrArray[0] == "510")
                {
                    UpdateCmd_FrameBEW cmd = (UpdateCmd_FrameBEW)JsonUtility.FromJson(cmdStrArray[1], typeof(UpdateCmd_FrameBEW));
                    cmd.Execute();
                    undoList.Add(cmd);
                    current++;
                    redoList.Clear();
                    UpdateFrame(cmd.GetCCBase());
                }
                else if (cmdStrArray[0] == "511")
                {
                    UpdateCmd_FrameTR cmd = (UpdateCmd_FrameTR)JsonUtility.FromJson(cmdStrArray[1], typeof(UpdateCmd_FrameTR));
                    cmd.Execute();
                    undoList.Add(cmd);
                    current++;
                    redoList.Clear();
                    UpdateFrame(cmd.GetCCBase());
                }
                else if (cmdStrArray[0] == "512")
                {
                    UpdateCmd_FrameSA cmd = (UpdateCmd_FrameSA)JsonUtility.FromJson(cmdStrArray[1], typeof(UpdateCmd_FrameSA));
                    cmd.Execute();
                    undoList.Add(cmd);
                    current++;
                    redoList.Clear();
                    UpdateFrame(cmd.GetCCBase());
                }
                else if (cmdStrArray[0] == "513")
                {
                    UpdateCmd_FrameCA cmd = (UpdateCmd_FrameCA)JsonUtility.FromJson(cmdStrArray[1], typeof(UpdateCmd_FrameCA));
                    cmd.Execute();
                    undoList.Add(cmd);
                    current++;
                    redoList.Clear();
                    UpdateFrame(cmd.GetCCBase());
                }
                else if (cmdStrArray[0] == "514")
                {
                    UpdateCmd_FrameCAS cmd = (UpdateCmd_FrameCAS)JsonUtility.FromJson(cmdStrArray[1], typeof(UpdateCmd_FrameCAS));
                    cmd.Execute();
                    undoList.Add(cmd);
                    current++;
                    redoList.Clear();
                    UpdateFrame(cmd.GetCCBase());
                }
                else if(cmdStrArray[0] == "515")
                {
                    UpdateCmd_LeafInLeaf cmd = (UpdateCmd_LeafInLeaf)JsonUtility.FromJson(cmdStrArray[1], typeof(UpdateCmd_LeafInLeaf));
                    cmd.Execute();
                    undoList.Add(cmd);
                    current++;
                    redoList.Clear();
                    UpdateFrame(cmd.GetCCBase());
                }
                else if(cmdStrArray[0] == "516")
                {
                    UpdateCmd_JoinBar cmd = (UpdateCmd_JoinBar)JsonUtility.FromJson(cmdStrArray[1], typeof(UpdateCmd_JoinBar));
                    cmd.Execute();
                    undoList.Add(cmd);
                    current++;
                    redoList.Clear();
                    UpdateFrame(cmd.GetCCBase());
                }
                else if(cmdStrArray[0] == "517")
                {
                    UpdateCmd_CornerBarGroup cmd = (UpdateCmd_CornerBarGroup)JsonUtility.FromJson(cmdStrArray[1], typeof(UpdateCmd_CornerBarGroup));
                    cmd.Execute();
                    undoList.Add(cmd);
                    current++;
                    redoList.Clear();
                    UpdateFrame(cmd.GetCCBase());
                }
                else if (cmdStrArray[0] == "518")
                {
                    UpdateCmd_FrameA cmd = (UpdateCmd_FrameA)JsonUtility.FromJson(cmdStrArray[1], typeof(UpdateCmd_FrameA));
                    cmd.Execute();
                    undoList.Add(cmd);
                    current++;
                    redoList.Clear();
                    UpdateFrame(cmd.GetCCBase());
                }
                else if (cmdStrArray[0] == "519")
                {
                    UpdateCmd_FrameUC cmd = (UpdateCmd_FrameUC)JsonUtility.FromJson(cmdStrArray[1], typeof(UpdateCmd_FrameUC));
                    cmd.Execute();
                    undoList.Add(cmd);
                    current++;
                    redoList.Clear();
                    UpdateFrame(cmd.GetCCBase());
                }
                else if (cmdStrArray[0] == "520")
                {
                    UpdateCmd_Glass cmd = (UpdateCmd_Glass)JsonUtility.FromJson(cmdStrArray[1], typeof(UpdateCmd_Glass));
                    cmd.Execute();
                    undoList.Add(cmd);
                    current++;
                    redoList.Clear();
                    UpdateFrame(cmd.GetCCBase());
                }
                else if (cmdStrArray[0] == "521")
                {
                    UpdateCmd_FrameTF cmd = (UpdateCmd_FrameTF)JsonUtility.FromJson(cmdStrArray[1], typeof(UpdateCmd_FrameTF));
                    cmd.Execute();
                    undoList.Add(cmd);
                    current++;
                    redoList.Clear();
                    UpdateFrame(cmd.GetCCBase());
                }
                else if(cmdStrArray[0] == "522")
                {
                    UpdateCmd_Offset cmd = (UpdateCmd_Offset)JsonUtility.FromJson(cmdStrArray[1], typeof(UpdateCmd_Offset));
                    cmd.Execute();
                    undoList.Add(cmd);
                    current++;
                    redoList.Clear();
                }
                else if(cmdStrArray[0] == "523")
                {
                    UpdateCmd_Wall cmd = (UpdateCmd_Wall)JsonUtility.FromJson(cmdStrArray[1], typeof(UpdateCmd_Wall));
                    cmd.Execute();
                    undoList.Add(cmd);
                    current++;
                    redoList.Clear();
                    UpdateFrame(cmd.GetCCBase());
                }
                else if(cmdStrArray[0] == "524")
                {
                    UpdateCmd_SecurityFrame cmd = (UpdateCmd_SecurityFrame)JsonUtility.FromJson(cmdStrArray[1], typeof(UpdateCmd_SecurityFrame));
                    cmd.Execute();
                    undoList.Add(cmd);
                    current++;
                    redoList.Clear();
                    UpdateFrame(cmd.GetCCBase());
                }


                else if (cmdStrArray[0] == "800")
                {
                    DeleteCommand cmd = (DeleteCommand)JsonUtility.FromJson(cmdStrArray[1], typeof(DeleteCommand));
                    // Set by hand to this view's GameObject, the same one Delete passes to the
                    // constructor.
                    cmd.gameObject = this.gameObject;
                    cmd.Execute();
                    undoList.Add(cmd);
                    current++;
                    redoList.Clear();
                    UpdateFrame(cmd.GetCCBase());
                }
            }
            // One full recompute and label rebuild for the whole replay.
            UpdateBar();
        }
        /// <summary>
        /// Converts the structural "CCData" file into a command log written as base name +
        /// "CCData1", in the same line format as SavePhotograph. Only frames tagged "Normal" are
        /// converted; each becomes a frame create and a frame update, followed by a create for each
        /// part and an update for each leaf, double leaf, sash and fold leaf.
        /// </summary>
        private void TransCCDataToCmd()
        {
            string path = null;
            if (VirtualCCHelper.type == 1)
            {
                if (VirtualCCHelper.currentProjectCategory != null)
                {
                    path = VirtualCCHelper.JsonFolderPath +
                        VirtualCCHelper.currentProjectCategory.getSubDirName() + "/" +
                        VirtualCCHelper.JsonFileName;
                }
            }
            else
            {
                path = VirtualCCHelper.JsonFolderPath + VirtualCCHelper.JsonFileName;
            }
            // The same folder choice as Load; this reads the structural file rather than the log.
            string oriPath = path + "CCData";
            string str = VirtualCCHelper.LoadFile(oriPath);
            Debug.Log("TransCCDataToCmd Value:" + str);

            // First step of the two-step read: the outer object, whose frames are still JSON
            // strings.
            JsonMobileCCData mobileCCData = (JsonMobileCCData)JsonUtility.FromJson(str, typeof(JsonMobileCCData));

            ArrayList createCmdArray = new ArrayList();
            // Counter for command indices, matching the numbering of live commands: the first
            // command gets 0.
            int index = 0;

            for (int i = 0; i < mobileCCData.FrameList.Count; i++)
            {
                // The tag compared here is the FrameType name SaveCCData wrote; case is ignored.
                if (mobileCCData.FrameList[i].typeName.ToLower() == ("Normal".ToLower()))
                {

                    BaseJsonFrame bsonFrame = (BaseJsonFrame)JsonUtility.FromJson(mobileCCData.FrameList[i].jsonData, typeof(BaseJsonFrame));

                    //创建命令
                    FrameParameter createFramePara = new FrameParameter(bsonFrame.p1, bsonFrame.p2.x - bsonFrame.p1.x, bsonFrame.p2.y - bsonFrame.p1.y,
                                    FrameJoinType.Null, FrameJoinPos.Null, FrameType.Normal, DoorWindowType.Null, -1, -1);
                    // Post-increment: the create gets index n, and the update below, built with
                    // TargetID index - 1, points back at it. For the first frame the create is 0
                    // and the update is 1 with TargetID 0.
                    ICmd createCmd_Frame = new CreateCmd_Frame(index++, createFramePara);
                    createCmdArray.Add(createCmd_Frame);


                    // Pre and current data are identical, so the update records the saved join
                    // type and corners with Right and Down label modes.
                    UIFrameParameter param = new UIFrameParameter();
                    param.type = CommandType.Update_Frame;
                    param.Frame = null;
                    param.PreData.BarJonType = bsonFrame.BarJoinType;
                    param.PreData.WallHeightMM = 0.0f;
                    param.PreData.P1MM = bsonFrame.p1;//默认参数
                    param.PreData.P2MM = bsonFrame.p2;
                    param.PreData.hBarInfoModeEnum = HBarInfoModeEnum.Right;
                    param.PreData.vBarInfoModeEnum = VBarInfoModeEnum.Down;
                    param.CurrentData.BarJonType = bsonFrame.BarJoinType;
                    param.CurrentData.WallHeightMM = 0.0f;
                    param.CurrentData.P1MM = bsonFrame.p1;//默认参数
                    param.CurrentData.P2MM = bsonFrame.p2;
                    param.CurrentData.hBarInfoModeEnum = HBarInfoModeEnum.Right;
                    param.CurrentData.vBarInfoModeEnum = VBarInfoModeEnum.Down;
                    param.TargetID = index - 1;
                    ICmd transCmd_Frame = new UpdateCmd_Frame(index++, param);
                    createCmdArray.Add(transCmd_Frame);

                    for (int j = 0; j < bsonFrame.Mullions.Count; j++)
                    {
                        // Millimetres to metres: p1 (600, 0) and p2 (600, 1500) give (0.6, 0) and
                        // (0.6, 1.5), midpoint (0.6, 0.75), and the equal x makes it a vertical
                        // bar.
                        Vector2 p1M = bsonFrame.Mullions[j].p1 * 0.001f;
                        Vector2 p2M = bsonFrame.Mullions[j].p2 * 0.001f;
                        Vector2 cV2 = 0.5f * (p1M + p2M);
                        if (Math.Abs(p1M.x - p2M.x) < VirtualCCHelper.FloatEpsilon)
                        {
                            // The midpoint is passed as both positions, and i, the frame's
                            // position in FrameList, as the owner.
                            BarParameter barPara = new BarParameter(CommandType.Create_VBar, i, null, cV2, cV2, BarPosition.Vertical);
                            ICmd createVCmd_Bar = new CreateCmd_Bar(index++, barPara);
                            createCmdArray.Add(createVCmd_Bar);
                        }
                        else
                        {
                            BarParameter barPara = new BarParameter(CommandType.Create_HBar, i, null, cV2, cV2, BarPosition.Horizental);
                            ICmd createHCmd_Bar = new CreateCmd_Bar(index++, barPara);
                            createCmdArray.Add(createHCmd_Bar);
                        }
                    }

                    for (int j = 0; j < bsonFrame.Glasses.Count; j++)
                    {
                        Vector2 cV2 = 0.5f * (bsonFrame.Glasses[j].p1 * 0.001f + bsonFrame.Glasses[j].p2 * 0.001f);
                        GlassParameter glassParameter = new GlassParameter(CommandType.Create_Glass, i, null, cV2, cV2);
                        ICmd glassCmd = new CreateCmd_Glass(index++, glassParameter);
                        createCmdArray.Add(glassCmd);
                    }
                    for (int j = 0; j < bsonFrame.FlyScreens.Count; j++)
                    {
                        Vector2 cV2 = 0.5f * (bsonFrame.FlyScreens[j].p1 * 0.001f + bsonFrame.FlyScreens[j].p2 * 0.001f);
                        FlyScreenParameter screenPara = new FlyScreenParameter(CommandType.Create_FlyScreen, i, null, cV2, cV2);
                        ICmd createCmdFlyScreen = new CreateCmd_FlyScreen(index++, screenPara);
                        createCmdArray.Add(createCmdFlyScreen);
                    }
                    for (int j = 0; j < bsonFrame.Leaves.Count; j++)
                    {
                        Vector2 cV2 = 0.5f * (bsonFrame.Leaves[j].p1 * 0.001f + bsonFrame.Leaves[j].p2 * 0.001f);
                        LeafParameter leafPara = new LeafParameter(CommandType.Create_GlassLeaf, i, null, cV2, cV2);
                        ICmd createLeafCmd = new CreateCmd_GlassLeaf(index++, leafPara);
                        createCmdArray.Add(createLeafCmd);

                        // Each leaf create is followed by an update with TargetID pointing at it,
                        // carrying the saved open way turned back with CCToMCCLeafOpenWay and
                        // angle 0.
                        UIGlassLeafParameter partParam = new UIGlassLeafParameter();
                        partParam.type = CommandType.Update_GlassLeaf;
                        partParam.GlassLeaf = null;
                        partParam.PreData._angle = 0;
                        partParam.PreData._leafOpenWay = (LeafOpenWay)VirtualCCHelper.CCToMCCLeafOpenWay(bsonFrame.Leaves[j].openWay);
                        partParam.PreData._frameJoinType = bsonFrame.Leaves[j].barJoinType;
                        partParam.CurrentData._angle = 0;
                        partParam.CurrentData._leafOpenWay = (LeafOpenWay)VirtualCCHelper.CCToMCCLeafOpenWay(bsonFrame.Leaves[j].openWay);
                        partParam.CurrentData._frameJoinType = bsonFrame.Leaves[j].barJoinType;
                        partParam.TargetID = index - 1;
                        ICmd transLeafCmd = new UpdateCmd_GlassLeaf(index++, partParam);
                        createCmdArray.Add(transLeafCmd);
                    }

                    for (int j = 0; j < bsonFrame.ScreenLeaves.Count; j++)
                    {
                        Vector2 cV2 = 0.5f * (bsonFrame.ScreenLeaves[j].p1 * 0.001f + bsonFrame.ScreenLeaves[j].p2 * 0.001f);
                        // Screen leaves use CreateCmd_GlassLeaf with the Create_ScreenLeaf type,
                        // as Create does.
                        LeafParameter leafPara = new LeafParameter(CommandType.Create_ScreenLeaf, i, null, cV2, cV2);
                        ICmd createLeafCmd = new CreateCmd_GlassLeaf(index++, leafPara);
                        createCmdArray.Add(createLeafCmd);

                        UIGlassLeafParameter partParam = new UIGlassLeafParameter();
                        partParam.type = CommandType.Update_GlassLeaf;
                        partParam.GlassLeaf = null;
                        partParam.PreData._angle = 0;
                        partParam.PreData._leafOpenWay = (LeafOpenWay)VirtualCCHelper.CCToMCCLeafOpenWay(bsonFrame.ScreenLeaves[j].openWay);
                        partParam.PreData._frameJoinType = bsonFrame.ScreenLeaves[j].barJoinType;
                        partParam.CurrentData._angle = 0;
                        partParam.CurrentData._leafOpenWay = (LeafOpenWay)VirtualCCHelper.CCToMCCLeafOpenWay(bsonFrame.ScreenLeaves[j].openWay);
                        partParam.CurrentData._frameJoinType = bsonFrame.ScreenLeaves[j].barJoinType;
                        partParam.TargetID = index - 1;

                        ICmd transLeafCmd = new UpdateCmd_GlassLeaf(index++, partParam);
                        createCmdArray.Add(transLeafCmd);
                    }

                    for (int j = 0; j < bsonFrame.DoubleLeaves.Count; j++)
                    {
                        Vector2 cV2 = 0.5f * (bsonFrame.DoubleLeaves[j].p1 * 0.001f + bsonFrame.DoubleLeaves[j].p2 * 0.001f);
                        DoubleLeafParameter leafPara = new DoubleLeafParameter(CommandType.Create_DoubleGlassLeaf, i, null, cV2, cV2);
                        ICmd createLeafCmd = new CreateCmd_DoubleGlassLeaf(index++, leafPara);
                        createCmdArray.Add(createLeafCmd);

                        UIDoubleLeafParameter partParam = new UIDoubleLeafParameter();
                        partParam.type = CommandType.Update_DoubleLeaf;
                        partParam.DoubleLeaf = null;
                        partParam.PreData._angle = 0;
                        // The open method is cast back from the int SaveCCData stored.
                        partParam.PreData._leafOpenMethod = (LeafOpenMethod)bsonFrame.DoubleLeaves[j].openMethod;
                        partParam.PreData._frameJoinType = bsonFrame.DoubleLeaves[j].barJoinType;
                        partParam.CurrentData._angle = 0;
                        partParam.CurrentData._leafOpenMethod = (LeafOpenMethod)bsonFrame.DoubleLeaves[j].openMethod;
                        partParam.CurrentData._frameJoinType = bsonFrame.DoubleLeaves[j].barJoinType;
                        partParam.TargetID = index - 1;
                        ICmd transLeafCmd = new UpdateCmd_DoubleLeaf(index++, partParam);
                        createCmdArray.Add(transLeafCmd);
                    }
                    for (int j = 0; j < bsonFrame.DoubleScreenLeaves.Count; j++)
                    {
                        Vector2 cV2 = 0.5f * (bsonFrame.DoubleScreenLeaves[j].p1 * 0.001f + bsonFrame.DoubleScreenLeaves[j].p2 * 0.001f);
                        DoubleLeafParameter leafPara = new DoubleLeafParameter(CommandType.Create_DoubleScreenLeaf, i, null, cV2, cV2);
                        ICmd createLeafCmd = new CreateCmd_DoubleScreenLeaf(index++, leafPara);
                        createCmdArray.Add(createLeafCmd);

                        UIDoubleLeafParameter partParam = new UIDoubleLeafParameter();
                        partParam.type = CommandType.Update_DoubleLeaf;
                        partParam.DoubleLeaf = null;
                        partParam.PreData._angle = 0;
                        partParam.PreData._leafOpenMethod = (LeafOpenMethod)bsonFrame.DoubleScreenLeaves[j].openMethod;
                        partParam.PreData._frameJoinType = bsonFrame.DoubleScreenLeaves[j].barJoinType;
                        partParam.CurrentData._angle = 0;
                        partParam.CurrentData._leafOpenMethod = (LeafOpenMethod)bsonFrame.DoubleScreenLeaves[j].openMethod;
                        partParam.CurrentData._frameJoinType = bsonFrame.DoubleScreenLeaves[j].barJoinType;
                        partParam.TargetID = index - 1;

                        ICmd transLeafCmd = new UpdateCmd_DoubleLeaf(index++, partParam);
                        createCmdArray.Add(transLeafCmd);
                    }
                    for (int j = 0; j < bsonFrame.Sashs.Count; j++)
                    {
                        Vector2 cV2 = 0.5f * (bsonFrame.Sashs[j].p1 * 0.001f + bsonFrame.Sashs[j].p2 * 0.001f);
                        SashParameter leafPara = new SashParameter(CommandType.Create_GlassSashs, i, null, cV2, cV2);
                        ICmd createLeafCmd = new CreateCmd_Sashs(index++, leafPara);
                        createCmdArray.Add(createLeafCmd);

                        UIBaseSashParameter partParam = new UIBaseSashParameter();
                        partParam.type = CommandType.Update_Sash;
                        partParam.BaseSash = null;
                        partParam.PreData.count = bsonFrame.Sashs[j].count;
                        partParam.PreData.pathWayType = VirtualCCHelper.CCToMCCSashPathWay(bsonFrame.Sashs[j].openPath);
                        partParam.PreData.frameJoinType = bsonFrame.Sashs[j].barJoinType;
                        // Sash updates get LeafOpenWay.InwardLeft in both Pre and current data;
                        // count, path way and join type come from the file.
                        partParam.PreData.leafOpenWay = LeafOpenWay.InwardLeft;
                        partParam.CurrentData.count = bsonFrame.Sashs[j].count;
                        partParam.CurrentData.pathWayType = VirtualCCHelper.CCToMCCSashPathWay(bsonFrame.Sashs[j].openPath);
                        partParam.CurrentData.frameJoinType = bsonFrame.Sashs[j].barJoinType;
                        partParam.CurrentData.leafOpenWay = LeafOpenWay.InwardLeft;
                        partParam.TargetID = index - 1;
                        ICmd transLeafCmd = new UpdateCmd_Sash(index++, partParam);
                        createCmdArray.Add(transLeafCmd);
                    }
                    for (int j = 0; j < bsonFrame.ScreenSashs.Count; j++)
                    {
                        Vector2 cV2 = 0.5f * (bsonFrame.ScreenSashs[j].p1 * 0.001f + bsonFrame.ScreenSashs[j].p2 * 0.001f);
                        SashParameter leafPara = new SashParameter(CommandType.Create_ScreenSashs, i, null, cV2, cV2);
                        ICmd createLeafCmd = new CreateCmd_Sashs(index++, leafPara);
                        createCmdArray.Add(createLeafCmd);

                        UIBaseSashParameter partParam = new UIBaseSashParameter();
                        partParam.type = CommandType.Update_Sash;
                        partParam.BaseSash = null;
                        partParam.PreData.count = bsonFrame.ScreenSashs[j].count;
                        partParam.PreData.pathWayType = VirtualCCHelper.CCToMCCSashPathWay(bsonFrame.ScreenSashs[j].openPath);
                        partParam.PreData.frameJoinType = bsonFrame.ScreenSashs[j].barJoinType;
                        partParam.PreData.leafOpenWay = LeafOpenWay.InwardLeft;
                        partParam.CurrentData.count = bsonFrame.ScreenSashs[j].count;
                        partParam.CurrentData.pathWayType = VirtualCCHelper.CCToMCCSashPathWay(bsonFrame.ScreenSashs[j].openPath);
                        partParam.CurrentData.frameJoinType = bsonFrame.ScreenSashs[j].barJoinType;
                        partParam.CurrentData.leafOpenWay = LeafOpenWay.InwardLeft;
                        partParam.TargetID = index - 1;
                        ICmd transLeafCmd = new UpdateCmd_Sash(index++, partParam);
                        createCmdArray.Add(transLeafCmd);
                    }
                    for (int j = 0; j < bsonFrame.FoldLeafs.Count; j++)
                    {
                        Vector2 cV2 = 0.5f * (bsonFrame.FoldLeafs[j].p1 * 0.001f + bsonFrame.FoldLeafs[j].p2 * 0.001f);
                        FoldLeafParameter foldLeafPara = new FoldLeafParameter(CommandType.Create_FoldLeaf, i, null, cV2, cV2);
                        ICmd createFoldLeafCmd = new CreateCmd_FoldLeaf(index++, foldLeafPara);
                        createCmdArray.Add(createFoldLeafCmd);

                        UIFoldLeafParameter partParam = new UIFoldLeafParameter();
                        partParam.type = CommandType.Update_FoldLeaf;
                        partParam.FoldLeaf = null;
                        partParam.PreData.leftCount = bsonFrame.FoldLeafs[j].leftCount;
                        partParam.PreData.rightCount = bsonFrame.FoldLeafs[j].rightCount;
                        // Fold leaf updates set existJointBar false in both Pre and current data.
                        partParam.PreData.existJointBar = false;
                        partParam.PreData.barJoinType = bsonFrame.FoldLeafs[j].barJoinType;
                        partParam.PreData.leafOpenMethod = (LeafOpenMethod)bsonFrame.FoldLeafs[j].openMethod;
                        partParam.CurrentData.leftCount = bsonFrame.FoldLeafs[j].leftCount;
                        partParam.CurrentData.rightCount = bsonFrame.FoldLeafs[j].rightCount;
                        partParam.CurrentData.existJointBar = false;
                        partParam.CurrentData.barJoinType = bsonFrame.FoldLeafs[j].barJoinType;
                        partParam.CurrentData.leafOpenMethod = (LeafOpenMethod)bsonFrame.FoldLeafs[j].openMethod;
                        partParam.TargetID = index - 1;
                        ICmd transFoldLeafCmd = new UpdateCmd_FoldLeaf(index++, partParam);
                        createCmdArray.Add(transFoldLeafCmd);

                    }
                }

            }
            // Written next to the source file, replacing any earlier one.
            string logFilePath = path + "CCData1";
            FileStream fs = new FileStream(logFilePath, FileMode.Create);
            string strObj = string.Empty;
            // No newline after the last line, as in SavePhotograph.
            for (int i = 0; i < createCmdArray.Count; i++)
            {
                strObj += (createCmdArray[i] as ICmd).GetCmdID() + "---" + (createCmdArray[i] as ICmd).SaveToString();
                if (i < createCmdArray.Count - 1)
                {
                    strObj += "\n";
                }
            }
            byte[] bytes = Encoding.UTF8.GetBytes(strObj);
            fs.Write(bytes, 0, bytes.Length);
            if (fs != null)
            {
                fs.Close();
            }
            Debug.Log("Save Trans");
        }

        #region KJLData

        /// <summary>
        /// 外部接口
        /// </summary>
        public void LoadKJLData()
        {
            // Imports a parametric model export once per flag: KJLData is cleared before reading,
            // so later calls do nothing until it is set again. The first ParamModel must have a
            // sub-model whose modelName contains "窗框"; otherwise an error is logged and nothing is
            // created. The import itself runs as a coroutine.
            if (VirtualCCHelper.KJLData)
            {
                VirtualCCHelper.KJLData = false;
                StreamReader reader = new StreamReader(VirtualCCHelper.KJLDataPath, Encoding.UTF8);
                string content = reader.ReadToEnd();
                Root rootObj = Newtonsoft.Json.JsonConvert.DeserializeObject<Root>(content,
                    new Newtonsoft.Json.JsonSerializerSettings
                    {
                        StringEscapeHandling = Newtonsoft.Json.StringEscapeHandling.EscapeNonAscii
                    });
                // Only the first ParamModel is imported.
                ParamModelItem _model = rootObj.ParamModel.FirstOrDefault();
                ParamModelItem _frameSubModel = _model.subModels.Find(item => item.modelName.Contains("窗框"));
                if (_frameSubModel == null)
                {
                    Debug.LogError("当前Json不含边框数据");
                    return;
                }
                StartCoroutine(LoadKJLData(_model));
            }
        }
        private IEnumerator LoadKJLData(ParamModelItem _model)
        {
            // Runs the import. Parts are sorted by their DJFL parameter, made relative to the
            // first frame and rotated, and mullions are ordered by RecursiveMullion. The frame and
            // each part are then created through DoCommandCtr one at a time, with a 0.2 s wait
            // after each, so each command has run before the next one reads ReleationMap. Each
            // leaf gets a second command that sets its open way.
            KJLFrameParamData kjlFrameParamData = new KJLFrameParamData
            {
                frameData = new List<ParamModelItem>(),
                mullionData = new List<ParamModelItem>(),
                glassData = new List<ParamModelItem>(),
                flyscreenData = new List<ParamModelItem>(),
                glassleafData = new List<ParamModelItem>(),
                screenleafData = new List<ParamModelItem>()
            };
            // Fills the six lists from the whole model tree.
            AnalysisKJLJson(_model, kjlFrameParamData);

            Debug.Log("frame count;" + kjlFrameParamData.frameData.Count);
            Debug.Log("mullion count;" + kjlFrameParamData.mullionData.Count);
            Debug.Log("glass count;" + kjlFrameParamData.glassData.Count);
            Debug.Log("flyscreen count;" + kjlFrameParamData.flyscreenData.Count);
            Debug.Log("glassleaf count;" + kjlFrameParamData.glassleafData.Count);
            Debug.Log("screenleaf count;" + kjlFrameParamData.screenleafData.Count);

            ParamVector3 rotTop = _model.absRotation;

            // The first frame found is the reference: its position becomes the origin for every
            // part.
            ParamModelItem frameBase = kjlFrameParamData.frameData.FirstOrDefault();
            ParamVector3 frameabspos = frameBase.absposition;

            //现获取相对位置 xz平面坐标系
            kjlFrameParamData.mullionData.ForEach(item =>
            {
                // The subtraction makes positions relative to the frame; sizes are not changed.
                item.absposition = item.absposition - frameabspos;
            });
            kjlFrameParamData.glassData.ForEach(item =>
            {
                item.absposition = item.absposition - frameabspos;
            });
            kjlFrameParamData.flyscreenData.ForEach(item =>
            {
                item.absposition = item.absposition - frameabspos;
            });
            kjlFrameParamData.glassleafData.ForEach(item =>
            {
                item.absposition = item.absposition - frameabspos;
            });
            kjlFrameParamData.screenleafData.ForEach(item =>
            {
                item.absposition = item.absposition - frameabspos;
            });

            // The angles come in radians; z and y are passed in swapped order because RotateToXZ
            // swaps those axes before rotating.
            Quaternion rotQuation = Quaternion.Euler(VirtualCCHelper.ConvertRadiansToDegrees(rotTop.x),
                    VirtualCCHelper.ConvertRadiansToDegrees(rotTop.z), VirtualCCHelper.ConvertRadiansToDegrees(rotTop.y));

            //再将相对位置进行旋转  完成后切换到xz坐标系
            kjlFrameParamData.mullionData.ForEach(item => { RotateToXZ(item, rotQuation); });

            kjlFrameParamData.glassData.ForEach(item => { RotateToXZ(item, rotQuation); });

            kjlFrameParamData.flyscreenData.ForEach(item => { RotateToXZ(item, rotQuation); });

            kjlFrameParamData.glassleafData.ForEach(item => { RotateToXZ(item, rotQuation); });

            kjlFrameParamData.screenleafData.ForEach(item => { RotateToXZ(item, rotQuation); });
             

            //排序竖梃 划分兄弟层级
            SortMullion(kjlFrameParamData);

            //延时
            float delayTime = 0.2f;
            // The frame is placed at the origin with the export's x and z sizes as width and
            // height.
            Vector2 pos = new Vector2();
            Vector2 size = GetSize(frameBase);

            // DependOnID -1: the frame depends on no other object.
            FrameParameter _frameParameter = new FrameParameter(pos, size.x, size.y,
                FrameJoinType.Null, FrameJoinPos.Null, FrameType.Normal, DoorWindowType.Null) {DependOnID = -1};
            DoCommandCtr(_frameParameter);

            // Gives the create time to finish before ReleationMap is read.
            yield return new WaitForSeconds(delayTime);

            // The first ReleationMap entry is taken as the frame just created, so the import
            // expects an empty canvas.
            Frame targetFrame  = VirtualCCHelper.ReleationMap.FirstOrDefault().Value as Frame;

            //横竖梃处理
            List<ParamModelItem> mullions = kjlFrameParamData.mullionData;
            // Mullions go in the order SortMullion produced.
            for (int i = 0; i < mullions.Count; i++)
            {
                ParamModelItem target = mullions[i];
                // The centre in millimetres is scaled to metres: (600, 750) becomes (0.6, 0.75).
                Vector2 posMM = GetCenterPos(target);
                Vector2 posM = 0.001f * posMM;
                // The value "横" selects a horizontal bar and any other value a vertical one; a
                // mullion with no type parameter counts as "横".
                string mullionType = GetMullionType(target);
                //生成横竖梃
                BarParameter barParameter = new BarParameter();
                CommandType _cmd = CommandType.Create_VBar;
                if (mullionType == "横")
                {
                    _cmd = CommandType.Create_HBar;
                }
                barParameter.type = _cmd;
                // OwnID 0 and the first ReleationMap frame, matching the frame created above.
                barParameter.OwnID = 0;
                barParameter.OwnFrame = VirtualCCHelper.ReleationMap.FirstOrDefault().Value as Frame;
                // MousePos is filled from the current pointer; the computed position goes into
                // WorldPos below.
                barParameter.MousePos = Input.mousePosition;
                barParameter.BarPosition = BarPosition.Horizental;
                if (_cmd == CommandType.Create_HBar)
                {
                    barParameter.BarPosition = BarPosition.Horizental;
                }
                else if (_cmd == CommandType.Create_VBar)
                {
                    barParameter.BarPosition = BarPosition.Vertical;
                }

                barParameter.WorldPos = posM;
                DoCommandCtr(barParameter);
                // Waits after each bar so its command has run before the next one is issued.
                yield return new WaitForSeconds(delayTime);
            }
            //玻璃处理
            yield return new WaitForSeconds(delayTime);
            // Glass, fly screens, glass leaves and screen leaves follow the same pattern against
            // targetFrame.
            List<ParamModelItem> glassList = kjlFrameParamData.glassData;
            for (int i = 0; i < glassList.Count; i++)
            {
                ParamModelItem target = glassList[i];
                Vector2 posMM = GetCenterPos(target);
                Vector2 posM = 0.001f * posMM;

                GlassParameter glassParameter = new GlassParameter();
                glassParameter.type = CommandType.Create_Glass;
                glassParameter.OwnID = 0;
                glassParameter.OwnFrame = targetFrame;
                glassParameter.MousePos = Input.mousePosition;
                glassParameter.WorldPos = posM;
                DoCommandCtr(glassParameter);
                yield return new WaitForSeconds(delayTime);
            }


        
            //纱窗处理
            yield return new WaitForSeconds(delayTime);
            List<ParamModelItem> flyscreenList = kjlFrameParamData.flyscreenData;
            for (int i = 0; i < flyscreenList.Count; i++)
            {
                ParamModelItem target = flyscreenList[i];
                Vector2 posMM = GetCenterPos(target);
                Vector2 posM = 0.001f * posMM;

                FlyScreenParameter flyScreenParameter = new FlyScreenParameter();
                flyScreenParameter.type = CommandType.Create_FlyScreen;
                flyScreenParameter.OwnID = 0;
                flyScreenParameter.OwnFrame = targetFrame;
                flyScreenParameter.MousePos = Input.mousePosition;
                flyScreenParameter.WorldPos = posM;
                DoCommandCtr(flyScreenParameter);
                yield return new WaitForSeconds(delayTime);
            }
            //扇处理
            yield return new WaitForSeconds(delayTime);
            List<ParamModelItem> glassLeafList = kjlFrameParamData.glassleafData;
            for (int i = 0; i < glassLeafList.Count; i++)
            {
                ParamModelItem target = glassLeafList[i];
                Vector2 posMM = GetCenterPos(target);
                Vector2 posM = 0.001f * posMM;
                // The open way is read now but applied only after the leaf exists.
                LeafOpenWay leafOpenWay = GetLeafOpenWay(target);


                LeafParameter glassLeafParameter = new LeafParameter();
                glassLeafParameter.type = CommandType.Create_GlassLeaf;
                glassLeafParameter.OwnID = 0;
                glassLeafParameter.OwnFrame = targetFrame;
                glassLeafParameter.MousePos = Input.mousePosition;
                glassLeafParameter.WorldPos = posM;
                DoCommandCtr(glassLeafParameter);

                //Leaf目标
                yield return new WaitForSeconds(delayTime);
                // The last ReleationMap entry is taken as the leaf just created.
                Leaf targetLeaf = VirtualCCHelper.ReleationMap.LastOrDefault().Value as Leaf;
                UIGlassLeafParameter uiGlassLeafParameter = new UIGlassLeafParameter();
                uiGlassLeafParameter.type = CommandType.Update_GlassLeaf;
                uiGlassLeafParameter.GlassLeaf = targetLeaf;
                uiGlassLeafParameter.PreData._angle = targetLeaf.Angle;
                uiGlassLeafParameter.PreData._leafOpenWay = targetLeaf.LeafOpenWay;
                uiGlassLeafParameter.PreData._frameJoinType = targetLeaf.BarJoinType;

                // Set directly on the leaf between filling PreData and CurrentData, so the update
                // command holds the old open way as Pre and the new one as current, and can undo
                // the change.
                targetLeaf.LeafOpenWay = leafOpenWay;
                Debug.Log("开启方式:"+targetLeaf.LeafOpenWay);

                uiGlassLeafParameter.CurrentData._angle = targetLeaf.Angle;
                uiGlassLeafParameter.CurrentData._leafOpenWay = targetLeaf.LeafOpenWay;
                uiGlassLeafParameter.CurrentData._frameJoinType = targetLeaf.BarJoinType;
                // TargetID is the leaf's key, the last one in ReleationMap.
                uiGlassLeafParameter.TargetID = VirtualCCHelper.ReleationMap.LastOrDefault().Key;
                DoCommandCtr(uiGlassLeafParameter);
                yield return new WaitForSeconds(delayTime);
            }

            //纱扇处理
            yield return new WaitForSeconds(delayTime);

            List<ParamModelItem> leafScreenList = kjlFrameParamData.screenleafData;
            for (int i = 0; i < leafScreenList.Count; i++)
            {
                ParamModelItem target = leafScreenList[i];
                Vector2 posMM = GetCenterPos(target);
                Vector2 posM = 0.001f * posMM;
                LeafOpenWay leafOpenWay = GetLeafOpenWay(target);


                LeafParameter glassLeafParameter = new LeafParameter();
                glassLeafParameter.type = CommandType.Create_ScreenLeaf;
                glassLeafParameter.OwnID = 0;
                glassLeafParameter.OwnFrame = targetFrame;
                glassLeafParameter.MousePos = Input.mousePosition;
                glassLeafParameter.WorldPos = posM;
                DoCommandCtr(glassLeafParameter);

                //Leaf目标
                yield return new WaitForSeconds(delayTime);
                // Values.LastOrDefault and Keys.LastOrDefault pick the same last entry as the pair
                // form used for glass leaves.
                Leaf targetLeaf = VirtualCCHelper.ReleationMap.Values.LastOrDefault() as Leaf;
                UIGlassLeafParameter uiGlassLeafParameter = new UIGlassLeafParameter();
                uiGlassLeafParameter.type = CommandType.Update_GlassLeaf;
                uiGlassLeafParameter.GlassLeaf = targetLeaf;
                uiGlassLeafParameter.PreData._angle = targetLeaf.Angle;
                uiGlassLeafParameter.PreData._leafOpenWay = targetLeaf.LeafOpenWay;
                uiGlassLeafParameter.PreData._frameJoinType = targetLeaf.BarJoinType;

                targetLeaf.LeafOpenWay = leafOpenWay;
                Debug.Log("开启方式:" + targetLeaf.LeafOpenWay);

                uiGlassLeafParameter.CurrentData._angle = targetLeaf.Angle;
                uiGlassLeafParameter.CurrentData._leafOpenWay = targetLeaf.LeafOpenWay;
                uiGlassLeafParameter.CurrentData._frameJoinType = targetLeaf.BarJoinType;
                uiGlassLeafParameter.TargetID = VirtualCCHelper.ReleationMap.Keys.LastOrDefault();
                DoCommandCtr(uiGlassLeafParameter);
                yield return new WaitForSeconds(delayTime);
            }
        }

        /// <summary>
        /// Maps the export's direction parameter (KCFX) and inward/outward parameter (NW) to a
        /// LeafOpenWay. Both are looked for in parameters first and then in ignoreParameters, when
        /// the export has them. InwardLeft is used when KCFX is missing.
        /// </summary>
        private LeafOpenWay GetLeafOpenWay(ParamModelItem target)
        {
            // The value returned when no KCFX parameter is found.
            LeafOpenWay leafOpenWay = LeafOpenWay.InwardLeft;



            // simpleName must match exactly.
            ParametersItem kcfxItem = target.parameters.Find(tempItem => tempItem.simpleName == "KCFX");
            if (kcfxItem == null && target.ignoreParameters != null)
            {
                kcfxItem = target.ignoreParameters.Find(tempItem => tempItem.simpleName == "KCFX");
            }

            ParametersItem nwItem = target.parameters.Find(tempItem => tempItem.simpleName == "NW");
            if (nwItem == null && target.ignoreParameters != null)
            {
                nwItem = target.ignoreParameters.Find(tempItem => tempItem.simpleName == "NW");
            }

            if (kcfxItem != null)
            {
                // value holds an index into optionValues as a string: value "1" picks
                // optionValues[1]. It has to parse as an int within range, or int.Parse or the
                // indexer throws.
                var kcfxValue = kcfxItem.optionValues[int.Parse(kcfxItem.value)];
                var nwValue = nwItem != null ? nwItem.optionValues[int.Parse(nwItem.value)] : null;
                // "内开" is the inward value, and any other NW value, or none, is treated as outward.
                if (nwValue != null && nwValue.name == "内开")
                {
                    // Inward table: "左开" gives InwardLeft, "右开" InwardRight, "上开" InwardLeft, "下开"
                    // InwardDown, "内开内倒" InwardDown, and any other name InwardLeft.
                    if (kcfxValue.name == "左开")
                    {
                        leafOpenWay = LeafOpenWay.InwardLeft;
                    }
                    else if (kcfxValue.name == "右开")
                    {
                        leafOpenWay = LeafOpenWay.InwardRight;
                    }
                    else if (kcfxValue.name == "上开")
                    {
                        leafOpenWay = LeafOpenWay.InwardLeft;
                    }
                    else if (kcfxValue.name == "下开")
                    {
                        leafOpenWay = LeafOpenWay.InwardDown;
                    }
                    else if (kcfxValue.name == "内开内倒")
                    {
                        leafOpenWay = LeafOpenWay.InwardDown;
                    }
                    else
                    {
                        leafOpenWay = LeafOpenWay.InwardLeft;
                    }
                }
                else
                {
                    // Outward table: "左开" gives OutwardLeft, "右开" OutwardRight, "上开" OutwardUp,
                    // "下开" OutwardLeft, "内开内倒" OutwardUp, and any other name OutwardUp.
                    if (kcfxValue.name == "左开")
                    {
                        leafOpenWay = LeafOpenWay.OutwardLeft;
                    }
                    else if (kcfxValue.name == "右开")
                    {
                        leafOpenWay = LeafOpenWay.OutwardRight;
                    }
                    else if (kcfxValue.name == "上开")
                    {
                        leafOpenWay = LeafOpenWay.OutwardUp;
                    }
                    else if (kcfxValue.name == "下开")
                    {
                        leafOpenWay = LeafOpenWay.OutwardLeft;
                    }
                    else if (kcfxValue.name == "内开内倒")
                    {
                        leafOpenWay = LeafOpenWay.OutwardUp;
                    }
                    else
                    {
                        leafOpenWay = LeafOpenWay.OutwardUp;
                    }
                }
            }
            return leafOpenWay;
        }
        /// <summary>
        /// Walks the model tree depth first, parent before children, and sorts models into the
        /// lists of _paramData. A model named "边框" or "窗框" with any DJFL parameter is a frame; any
        /// model whose DJFL value is Mullion, Glass, flyscreen, leafglass or leafscreen, compared
        /// without case, goes into that list. parameters and ignoreParameters are checked
        /// separately, so a model that matches in both is added twice.
        /// </summary>
        private void AnalysisKJLJson(ParamModelItem _model, KJLFrameParamData _paramData)
        {
            List<ParametersItem> _paramItemList = _model.parameters;
            if (_paramItemList != null)
            {
                if (_model.modelName == "边框" || _model.modelName == "窗框")
                {
                    // For frames any DJFL value will do.
                    if (_paramItemList.Find(item => item.name.ToLower() == "DJFL".ToLower()) != null)
                    {
                        _paramData.frameData.Add(_model);
                    }
                }
                if (_paramItemList.Find(item => item.name.ToLower() == "DJFL".ToLower() && item.value.ToLower() == "Mullion".ToLower()) != null)
                {
                    _paramData.mullionData.Add(_model);
                }
                if (_paramItemList.Find(item => item.name.ToLower() == "DJFL".ToLower() && item.value.ToLower() == "Glass".ToLower()) != null)
                {
                    _paramData.glassData.Add(_model);
                }
                if (_paramItemList.Find(item => item.name.ToLower() == "DJFL".ToLower() && item.value.ToLower() == "flyscreen".ToLower()) != null)
                {
                    _paramData.flyscreenData.Add(_model);
                }
                if (_paramItemList.Find(item => item.name.ToLower() == "DJFL".ToLower() && item.value.ToLower() == "leafglass".ToLower()) != null)
                {
                    _paramData.glassleafData.Add(_model);
                }
                if (_paramItemList.Find(item => item.name.ToLower() == "DJFL".ToLower() && item.value.ToLower() == "leafscreen".ToLower()) != null)
                {
                    _paramData.screenleafData.Add(_model);
                }
            }
            // The same tests on ignoreParameters.
            _paramItemList = _model.ignoreParameters;
            if (_paramItemList != null)
            {
                if (_model.modelName == "边框" || _model.modelName == "窗框")
                {
                    if (_paramItemList.Find(item => item.name.ToLower() == "DJFL".ToLower()) != null)
                    {
                        _paramData.frameData.Add(_model);
                    }
                }
                if (_paramItemList.Find(item => item.name.ToLower() == "DJFL".ToLower() && item.value.ToLower() == "Mullion".ToLower()) != null)
                {
                    _paramData.mullionData.Add(_model);
                }
                if (_paramItemList.Find(item => item.name.ToLower() == "DJFL".ToLower() && item.value.ToLower() == "Glass".ToLower()) != null)
                {
                    _paramData.glassData.Add(_model);
                }
                if (_paramItemList.Find(item => item.name.ToLower() == "DJFL".ToLower() && item.value.ToLower() == "flyscreen".ToLower()) != null)
                {
                    _paramData.flyscreenData.Add(_model);
                }
                if (_paramItemList.Find(item => item.name.ToLower() == "DJFL".ToLower() && item.value.ToLower() == "leafglass".ToLower()) != null)
                {
                    _paramData.glassleafData.Add(_model);
                }
                if (_paramItemList.Find(item => item.name.ToLower() == "DJFL".ToLower() && item.value.ToLower() == "leafscreen".ToLower()) != null)
                {
                    _paramData.screenleafData.Add(_model);
                }
            }
            // Children are visited after their parent, in list order.
            if (_model.subModels != null)
            {
                _model.subModels.ForEach(item => { AnalysisKJLJson(item, _paramData); });
            }
        }
        /// <summary>
        /// Replaces mullionData with the order RecursiveMullion builds; the old list is emptied in
        /// the process.
        /// </summary>
        private void SortMullion(KJLFrameParamData _paramData)
        {
            List<ParamModelItem> resultMullionList = new List<ParamModelItem>();
            RecursiveMullion(_paramData.mullionData, resultMullionList);
            _paramData.mullionData = resultMullionList;
        }
        /// <summary>
        /// The value of the parameter named exactly "type", looked for in parameters first and then
        /// in ignoreParameters; "横" when neither has one.
        /// </summary>
        private string GetMullionType(ParamModelItem target)
        {
            if (target.parameters != null)
            {
                ParametersItem _targetItem =
                    target.parameters.Find(mullionItem => mullionItem.name == "type");
                if (_targetItem != null)
                {
                    return _targetItem.value;
                }
            }
            if (target.ignoreParameters != null)
            {
                ParametersItem _targetItem = target.ignoreParameters.Find(mullionItem => mullionItem.name == "type");
                if (_targetItem != null)
                {
                    return _targetItem.value;
                }
            }
            return "横";
        }
        /// <summary>
        /// The smaller footprint side: size.x 60 and size.z 1500 give 60. RecursiveMullion uses
        /// half of it as the touch distance.
        /// </summary>
        private double GetWidth(ParamModelItem target)
        {
            return Math.Min(target.size.x, target.size.z);
        }
        /// <summary>
        /// absposition is a corner; the centre adds half the size on x and z: position (570, 0)
        /// with size (60, 1500) gives (600, 750).
        /// </summary>
        private Vector2 GetCenterPos(ParamModelItem target)
        {
            return new Vector2((float)(target.absposition.x + 0.5f * target.size.x),
                (float)(target.absposition.z + 0.5f * target.size.z));
        }
        /// <summary>
        /// Footprint on x and z, used as the frame's width and height.
        /// </summary>
        private Vector2 GetSize(ParamModelItem target)
        {
            return new Vector2((float)target.size.x, (float)target.size.z);
        }

        /// <summary>
        /// y and z are swapped before the rotation and swapped back after it, so the rotation built
        /// in LoadKJLData, which swaps its z and y angles the same way, acts in that swapped frame.
        /// With an identity rotation (1, 2, 3) becomes (1, 3, 2) and then (1, 2, 3) again.
        /// </summary>
        private void RotateToXZ(ParamModelItem item, Quaternion rotQuation)
        {
            Vector3 swappedPos = new Vector3((float)item.absposition.x,
                (float)item.absposition.z, (float)item.absposition.y);
            Vector3 rotatedPos = rotQuation * swappedPos;
            item.absposition = new ParamVector3()
            {
                x = rotatedPos.x,
                y = rotatedPos.z,
                z = rotatedPos.y
            };
        }

        /// <summary>
        /// Each round removes the mullions that no other remaining mullion touches at either end,
        /// and then repeats with the rest. Mullions removed in a round are added from the highest
        /// index down. Mullions that touch each other are never removed by a round, so a round that
        /// removes none adds the rest as they are and ends.
        /// </summary>
        private void RecursiveMullion(List<ParamModelItem> src, List<ParamModelItem> des)
        {
            if (src.Count > 0)
            {
                // Size before the round, to tell whether the round removed anything.
                int count = src.Count;
                // Backwards, so RemoveAt(i) only shifts entries already visited. Mullions removed
                // earlier in the round are no longer in src and are not compared against.
                for (int i = src.Count - 1; i >= 0; i--)
                {
                    ParamModelItem targetItem = src[i];
                    double targetWidth = GetWidth(targetItem);
                    double targetX1, targetX2, targetY1, targetY2;
                    GetSidePoint(targetItem, out targetX1, out targetX2, out targetY1, out targetY2);
                    bool touchesNone = true;
                    for (int j = src.Count - 1; j >= 0; j--)
                    {
                        if (i != j)
                        {
                            ParamModelItem Item = src[j];
                            double X1, X2, Y1, Y2;
                            //获取点与边的相对位置关系
                            GetSidePoint(Item, out X1, out X2, out Y1, out Y2);

                            // Distance from each end of the target's centre line to the other
                            // mullion's centre line; the target touches it when the nearer end is
                            // within half the target's width plus 0.00001. A vertical mullion 60
                            // wide ending at (600, 1500) and a horizontal one along y = 1500 from
                            // 0 to 1200 give distance 0, within 30.00001, so they touch.
                            double dis1 = PointToLine(X1, Y1, X2, Y2, targetX1, targetY1);
                            double dis2 = PointToLine(X1, Y1, X2, Y2, targetX2, targetY2);
                            double minDis = Math.Min(dis1, dis2);
                            if (minDis <= 0.5 * targetWidth + 0.00001)
                            {
                                touchesNone = false;
                            }
                        }
                    }
                    if (touchesNone)
                    {
                        des.Add(targetItem);
                        src.RemoveAt(i);
                    }
                }
                // No removal this round: the rest are appended in their current order and src is
                // emptied, which ends the recursion.
                if (src.Count == count)
                {
                    des.AddRange(src);
                    src.Clear();
                }
                // Each round either removes at least one item or empties src, so the recursion
                // ends.
                RecursiveMullion(src, des);
            }
        }

        /// <summary>
        /// End points of a mullion's centre line in the x-z plane. By default the mullion is
        /// vertical: x at its centre and y from z to z + size.z. A "type" value of "横" in
        /// parameters or ignoreParameters makes it horizontal: y at its centre and x across its
        /// width. Position (570, 0) and size (60, 1500) with no type give x1 = x2 = 600, y1 0, y2
        /// 1500.
        /// </summary>
        private void GetSidePoint(ParamModelItem target, out double x1, out double x2, out double y1, out double y2)
        {
            x1 = x2 = target.absposition.x + 0.5f * target.size.x;
            y1 = target.absposition.z;
            y2 = target.absposition.z + target.size.z;
            if (target.parameters != null)
            {
                ParametersItem _targetItem =
                    target.parameters.Find(mullionItem => mullionItem.name == "type");
                if (_targetItem != null && _targetItem.value == "横")
                {
                    y1 = y2 = target.absposition.z + 0.5f * target.size.z;
                    x1 = target.absposition.x;
                    x2 = target.absposition.x + target.size.x;
                }
            }
            if (target.ignoreParameters != null)
            {
                ParametersItem _targetItem = target.ignoreParameters.Find(mullionItem => mullionItem.name == "type");
                if (_targetItem != null && _targetItem.value == "横")
                {
                    y1 = y2 = target.absposition.z + 0.5f * target.size.z;
                    x1 = target.absposition.x;
                    x2 = target.absposition.x + target.size.x;
                }
            }
        }

        /// <summary>
        /// 计算两点位置的距离，返回两点的距离
        /// </summary>
        private double LineSpace(double x1, double y1, double x2, double y2)
        {
            // Euclidean distance: (0, 0) to (3, 4) is 5.
            return Math.Sqrt((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2));
        }
        /// <summary>
        /// 计算点到线段的三种情况距离
        /// </summary>
        /// <param name="x1">线段一端点x坐标值</param>
        /// <param name="y1"> 线段一端点y坐标值</param>
        /// <param name="x2"> 线段另一端点x坐标值</param>
        /// <param name="y2"> 线段另一端点y坐标值</param>
        /// <param name="x0"> 线段外端点x坐标值</param>
        /// <param name="y0"> 线段外端点y坐标值</param>
        /// <returns>返回点到线段最近距离</returns>
        private double PointToLine(double x1, double y1, double x2, double y2, double x0, double y0)
        {
            // Distance from (x0, y0) to the segment. A point within 0.000001 of either end gives
            // 0; a segment shorter than that gives the distance to its first end; if the angle at
            // one end is right or obtuse, tested by comparing squared lengths, that end is
            // nearest; otherwise it is the height over the segment from Heron's area. Segment
            // (0,0)–(4,0) with point (7,4): b² = 65 ≥ 16 + 25, so the result is c = 5. With point
            // (2,3): a 4, b and c ≈ 3.606, area 6, height 2 × 6 / 4 = 3.
            double space = 0;
            double a, b, c;
            a = LineSpace(x1, y1, x2, y2);// 线段的长度 
            b = LineSpace(x1, y1, x0, y0);// (x1,y1)到点的距离 
            c = LineSpace(x2, y2, x0, y0);// (x2,y2)到点的距离 

            if (c <= 0.000001 || b <= 0.000001)
            {
                space = 0;
                return space;
            }

            if (a <= 0.000001)
            {
                space = b;
                return space;
            }

            if (c * c >= a * a + b * b)
            {
                space = b;
                return space;
            }

            if (b * b >= a * a + c * c)
            {
                space = c;
                return space;
            }

            double p, l;
            p = (a + b + c) / 2;// 半周长 
            l = Math.Sqrt(p * (p - a) * (p - b) * (p - c));//海伦公式求面积
            space = 2 * l / a;// 返回点到线的距离（利用三角形面积公式求高） 
            return space;
        }

        /// <summary>
        /// Keeps x and z and drops y.
        /// </summary>
        private Vector2 ParamVector3ToVector2(ParamVector3 src)
        {
            return new Vector2((float)src.x, (float)src.z);
        }

        /// <summary>
        /// Asks for a render through CmdSignal with RenderSolraTro.
        /// </summary>
        public void DoRender()
        {

            CmdSignal.Dispatch(CmdType.RenderSolraTro);

        }
        #endregion
        #region 本地数据同步

        /// <summary>
        /// Calls each local store's sync method; stores that are null are passed over.
        /// </summary>
        private void SyncLocalData()
        {
            if (VirtualCCHelper.UserDB != null)
                VirtualCCHelper.UserDB.SyncUserDB();
            if (VirtualCCHelper.OrderDB != null)
                VirtualCCHelper.OrderDB.SyncMCCOrderDB();
            if (VirtualCCHelper.MapDB != null)
                VirtualCCHelper.MapDB.SyncMCCMapDB();
            if (VirtualCCHelper.ProductInfoData != null)
                VirtualCCHelper.ProductInfoData.SyncProductInfoData();
            if (VirtualCCHelper.FactoryMaps != null)
            {
                VirtualCCHelper.FactoryMaps.SyncFactoryMaps();
            }
            if (VirtualCCHelper.ProductCategoryInfoData != null)
            {
                VirtualCCHelper.ProductCategoryInfoData.SyncProductCategory();
            }
            if (VirtualCCHelper.ProjectCategoryInfoData != null)
            {
                VirtualCCHelper.ProjectCategoryInfoData.SyncProjectCategory();
            }
        }

        #endregion
        /// <summary>
        /// Waits 0.2 s, then loads build index currentLevel through the LoadingScene on "LoadMain"
        /// after enabling its Canvas; without that object it logs an error and loads the scene
        /// directly.
        /// </summary>
        private IEnumerator Jump(int currentLevel)
        {
            yield return new WaitForSeconds(0.2f);
            if (loadAsync == null)
            {
                loadAsync = GameObject.Find("LoadMain");
            }
            if (loadAsync == null)
            {
                Debug.LogError("Not Find LoadMain");
                SceneManager.LoadScene(currentLevel);
            }
            else
            {
                Canvas canvas = loadAsync.GetComponent<Canvas>();
                canvas.enabled = true;
                LoadingScene loadingScene = loadAsync.GetComponent<LoadingScene>();
                loadingScene.LoaderScene(currentLevel);
            }
        }

        /// <summary>
        /// Replays one history entry while a delete is being undone. A create runs only if its
        /// object is not already in ReleationMap and every object it depends on is there again, so
        /// nothing is created twice or without its parent. Updates always run and move neighbours
        /// again, from where OnDelUndo has moved them back.
        /// </summary>
        private void ReExecuteCmd(int x)
        {
            // x is an undoList position; under the numbering used in this class it is also the ID
            // of the object a create command makes.
            ICmd cmd = undoList[x] as ICmd;

            int cmdId = cmd.GetCmdID();

            if (cmdId >= 100 && cmdId < 200) //creatCmds
            {
                // The IDs this command's object depends on, read through its bo tree; null means
                // it depends on nothing.
                List<int> conReIDList = VirtualCCHelper.GetContionReleationID(VirtualCCHelper.GetBoTree(x));
                // IDs present in ReleationMap right now.
                List<int> liveIDList = VirtualCCHelper.ReleationMap.Select(item => item.Key).ToList();
                // No dependencies and not present: create it.
                if (conReIDList == null && !liveIDList.Contains(x))
                {
                    cmd.Execute();
                }
                else if (conReIDList != null && conReIDList.All(liveIDList.Contains) && !liveIDList.Contains(x))
                {
                    // All dependencies present again and the object absent: create it. A create
                    // whose object exists, or whose dependency is still absent, does nothing.
                    cmd.Execute();
                }
            }
            else if (cmdId >= 500 && cmdId < 600) //updateCmds  
            {
                // Updates run regardless and push their neighbour offsets again, which OnDelUndo
                // popped before undoing them.
                cmd.Execute();
                UpdateFrame(cmd.GetCCBase());
            }
        }
        /// <summary>
        /// Unity calls this every frame. Pressing T reads a fixed local export file and starts the
        /// import coroutine directly, without the KJLData flag or the "窗框" sub-model check made by
        /// LoadKJLData().
        /// </summary>
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.T))
            {
                //debug mode
                StreamReader reader = new StreamReader(
                    @"C:\对接测试_2020-11-17-1405-定制门窗 (3).json",
                    Encoding.UTF8);
                string content = reader.ReadToEnd();
                Root rootObj = Newtonsoft.Json.JsonConvert.DeserializeObject<Root>(content,
                    new Newtonsoft.Json.JsonSerializerSettings
                    {
                        StringEscapeHandling = Newtonsoft.Json.StringEscapeHandling.EscapeNonAscii
                    });
                ParamModelItem _model = rootObj.ParamModel.FirstOrDefault();
                StartCoroutine(LoadKJLData(_model));
            }
        }
    }
}
