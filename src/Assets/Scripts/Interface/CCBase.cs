/*
 * Base display component for parts. It stores two control points in metres, left and right X
 * offsets with a separate previous pair, vertex and line arrays, and links to an owning frame, an
 * owning element and a Unity GameObject. The millimetre properties convert on each access,
 * multiplying by 1000 on read and by 0.001 on write, so the metre fields are the only stored
 * values. The virtual geometry members and the methods ReCal, CheckIn and UpdateSize can be
 * overridden by subclasses. In this class the methods do nothing, CheckIn returns false, and the
 * drawing sizes return 0.
 */
using Assets.Scripts.Comm;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Interface
{
    /// <summary>
    /// 基础显示组件
    /// </summary>
    public class CCBase : ICCBase
    {
        #region 核心属性
        //包含会话的标识相关属性
        private Guid guid;                              // 主键 
        /// <summary>
        /// The Pre fields are a second stored pair beside the current offsets. Nothing in this
        /// class copies one pair into the other.
        /// </summary>
        protected float leftXOffsetM;                        // XY轴做大偏移量
        protected float rightXOffsetM;                       // XY轴做大偏移量
        protected float leftXOffsetMPre;                        // XY轴做大偏移量
        protected float rightXOffsetMPre;                       // XY轴做大偏移量

        // 核心控制属性
        private Vector2 p1M;                            // 第一感知控制点
        private Vector2 p2M;                            // 第二感知控制点

        // 组成各部件的顶点集
        private List<Vector2> _vertexArray;             // 自身顶点集
        private Vector3[] lineVertices;                 //  自身线段顶点
        public GameObject AttachObject;                 // 此部件可能依附在的GameObject  比如Frame依附在一个GameObject球上
        public int OwnID;                               // 仅用于当前Profile下的各构建的id标识
        public string TypeName;                         // 名称
        public CCBase OwnFrame;                         //  参照物
        public CCBase OwnElement;                       // 这个组件的附属（如门扇把手 就是依附在 门扇上的）
        public int DependOnID = -1;                     // 框（含拱形框、三角形框）所靠的拼接梁或转角梁的id，-1 为不靠梁
        #endregion
        /// <summary>
        /// 获取部件唯一会话标识
        /// </summary>
        public Guid Guid
        {
            get { return guid; }
            set { guid = value; }
        }
        /// <summary>
        /// 获取部件唯一会话标识
        /// </summary>
        public string GuidString
        {
            get { return guid.ToString(); }
        }

        /// <summary>
        /// XY轴偏移量(单位为M）
        /// </summary>
        public float LeftXOffsetM
        {
            get { return leftXOffsetM; }
            set { leftXOffsetM = value; }
        }
        /// <summary>
        /// XY轴偏移量(单位为M）
        /// </summary>
        public float RightXOffsetM
        {
            get { return rightXOffsetM; }
            set { rightXOffsetM = value; }
        }
        /// <summary>
        /// XY轴偏移量(单位为MM）
        /// </summary>
        public float LeftXOffsetMM
        {
            // Example: setting LeftXOffsetMM to 25 stores 0.025. Reading it back returns 0.025 *
            // 1000, which can differ slightly from 25 because of float rounding.
            get { return leftXOffsetM * 1000; }
            set { leftXOffsetM = value * 0.001f; }
        }
        /// <summary>
        /// XY轴偏移量(单位为MM）
        /// </summary>
        public float RightXOffsetMM
        {
            get { return rightXOffsetM * 1000; }
            set { rightXOffsetM = value * 0.001f; }
        }
        /// <summary>
        /// XY轴偏移量(单位为M）
        /// </summary>
        public float LeftXOffsetMPre
        {
            get { return leftXOffsetMPre; }
            set { leftXOffsetMPre = value; }
        }
        /// <summary>
        /// XY轴偏移量(单位为M）
        /// </summary>
        public float RightXOffsetMPre
        {
            get { return rightXOffsetMPre; }
            set { rightXOffsetMPre = value; }
        }
        /// <summary>
        /// XY轴偏移量(单位为MM）
        /// </summary>
        public float LeftXOffsetMMPre
        {
            get { return leftXOffsetMPre * 1000; }
            set { leftXOffsetMPre = value * 0.001f; }
        }
        /// <summary>
        /// XY轴偏移量(单位为MM）
        /// </summary>
        public float RightXOffsetMMPre
        {
            get { return rightXOffsetMPre * 1000; }
            set { rightXOffsetMPre = value * 0.001f; }
        }

        /// <summary>
        /// 左下角的节点（单位为M）
        /// </summary>
        public Vector2 P1M
        {
            get { return p1M; }
            set { p1M = value; }
        }
        /// <summary>
        /// 节点一(单位为M)
        /// </summary>
        public virtual Vector3 P1M3
        {
            // Lifts p1M into 3D with z = 0.
            get { return new Vector3(p1M.x, p1M.y); }
        }
        /// <summary>
        /// 右上角的节点（单位为M）
        /// </summary>
        public virtual Vector2 P2M
        {
            // P2M is virtual, but P2M3, P2MM and the CenterPt members read the p2M field directly,
            // so an override of P2M does not reach them.
            get { return p2M; }
            set { p2M = value; }
        }
        /// <summary>
        /// 节点二(单位为M)
        /// </summary>
        public Vector3 P2M3
        {
            get { return new Vector3(p2M.x, p2M.y); }
        }
        /// <summary>
        /// 左下角的节点（单位为MM）
        /// </summary>
        public Vector2 P1MM
        {
            // Example: setting P1MM to (1200, 800) stores p1M as (1.2, 0.8).
            get { return p1M * 1000; }
            set { p1M = value * 0.001f; }
        }
        /// <summary>
        /// 右上角的节点（单位为MM）
        /// </summary>
        public virtual Vector2 P2MM
        {
            get { return p2M * 1000; }
            set { p2M = value * 0.001f; }
        }
        /// <summary>
        /// 获取部件中心位置点(单位为M)
        /// </summary>
        public virtual Vector2 CenterPtM
        {
            // For p1M = (0, 0) and p2M = (2, 1), this returns (1, 0.5).
            get { return (p1M + p2M) * 0.5f; }
        }
        /// <summary>
        /// 获取部件中心位置点(单位为M)
        /// </summary>
        public virtual Vector3 CenterPtM3
        {
            get { return new Vector3(CenterPtM.x, CenterPtM.y); }
        }
        /// <summary>
        /// 获取部件中心位置点(单位为MM)
        /// </summary>
        public virtual Vector2 CenterPtMM
        {
            // Computed from the fields rather than from CenterPtM, so an override of CenterPtM
            // does not change it. For p1M = (0, 0) and p2M = (2, 1), it returns (1000, 500).
            get { return (p1M + p2M) * 0.5f * 1000; }
        }
        /// <summary>
        /// 宽（单位为M）
        /// </summary>
        public virtual float WidthM
        {
            // Width passes through VirtualCCHelper.RoundM, while HeightM is the raw difference.
            // Neither takes an absolute value, so a p2M that lies left of or below p1M gives a
            // negative size.
            get { return VirtualCCHelper.RoundM(p2M.x - p1M.x); }
        }
        /// <summary>
        /// 高（单位为M）
        /// </summary>
        public virtual float HeightM
        {
            get { return p2M.y - p1M.y; }
        }

        /// <summary>
        /// 宽（单位为MM）
        /// </summary>
        public virtual float WidthMM
        {
            // Built on the virtual WidthM, so a subclass override of WidthM also changes this
            // value, and likewise HeightMM follows HeightM.
            get { return this.WidthM * 1000; }
        }
        /// <summary>
        /// 高（单位为MM）
        /// </summary>
        public virtual float HeightMM
        {
            get { return this.HeightM * 1000; }
        }


        /// <summary>
        /// 用于绘制的宽（单位为M）
        /// </summary>
        public virtual float GaldeVexWidth
        {
            get
            {
                // Returns 0 in the base class. The MM versions below read the virtual property, so
                // they follow any override.
                return 0;
            }
        }
        /// <summary>
        /// 用于绘制的高（单位为M）
        /// </summary>
        public virtual float GaldeVexHeight
        {
            get
            {
                return 0;
            }
        }
        /// <summary>
        /// 用于绘制的宽（单位为MM）
        /// </summary>
        public float GaldeVexWidthMM
        {
            get { return GaldeVexWidth * 1000; }
        }
        /// <summary>
        /// 用于绘制的高（单位为MM）
        /// </summary>
        public float GaldeVexHeightMM
        {
            get { return this.GaldeVexHeight * 1000; }
        }
        public List<Vector2> VertexArray
        {
            // _vertexArray is never assigned in this class, so this returns null until the setter
            // is used.
            get { return _vertexArray; }
            set { _vertexArray = value; }
        }
        public Vector3[] LineVertices
        {
            get { return lineVertices; }
            set { lineVertices = value; }
        }

        #region 核心方法
        /// <summary>
        /// Does nothing in the base class. Subclasses can override it.
        /// </summary>
        public virtual void ReCal()
        {
        }
        /// <summary>
        /// 用于判断某点是否在本框的区域内
        /// </summary>
        public virtual bool CheckIn(Vector3 touchPt)
        {
            // A base part never reports a hit. Only an override can return true.
            return false;
        }
        /// <summary>
        /// 内部SketchLayer图元移动接口
        /// </summary>
        public virtual void UpdateSize(Vector2 _p1, Vector2 _p2)
        {
        }
        /// <summary>
        /// All four UpdateSize overloads are empty here. A call runs whichever overload matches its
        /// arguments, so overriding one overload leaves the others doing nothing.
        /// </summary>
        public virtual void UpdateSize(Vector2 _p1, Vector2 _p2, float topslope)
        {
        }
        public virtual void UpdateSize(List<Vector2> ptList)
        {
        }
        public virtual void UpdateSize(Vector2 _p1, Vector2 _p2, Vector2 _endPt)
        {
        }
        #endregion
    }
}
