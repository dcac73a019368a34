/*
 * Models a dimension label between two points. The dimension line is pushed out from the measured
 * edge by a distance that depends on the level, and extension lines join each end to it. The value
 * is placed just beyond the line's middle.
 */
using Assets.Scripts.Interface;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 尺寸标注：两点之间的尺寸线，两端的界线，数值放在中点外侧
    /// </summary>
    public class InfoLabel : CCBase
    {
        public InfoLabelType _infoType;
        public InfoLabelDirection _infoDir;

        // 各级标注离被标注边的距离（米）
        private const float LevelStepM = 0.15f;
        private const float TextOffsetM = 0.05f;

        public InfoLabel(Vector2 _p1, Vector2 _p2, InfoLabelType infoType, InfoLabelDirection infoDir)
        {
            TypeName = "InfoLabel";
            P1M = _p1;
            P2M = _p2;
            _infoType = infoType;
            _infoDir = infoDir;
        }

        /// <summary>
        /// 标注线相对被标注边的外移方向
        /// </summary>
        public Vector3 Direction
        {
            get
            {
                switch (_infoDir)
                {
                    case InfoLabelDirection.HorizentalUp: return Vector3.up;
                    case InfoLabelDirection.HorizentalDown: return Vector3.down;
                    case InfoLabelDirection.VerticalLeft: return Vector3.left;
                    // VerticalRight, and any other value, falls through to the right.
                    default: return Vector3.right;
                }
            }
        }

        public float DistanceM
        {
            // Level1 sits 0.15 m out, Level2 0.30 m, and so on up to 0.75 m for Level5.
            get { return LevelStepM * ((int)_infoType + 1); }
        }

        private Vector3 Line1
        {
            get { return P1M3 + Direction * DistanceM; }
        }

        private Vector3 Line2
        {
            get { return P2M3 + Direction * DistanceM; }
        }

        /// <summary>
        /// 界线：竖直标注取上(T)下(B)，水平标注取左(L)右(R)
        /// </summary>
        public Vector3[] TLineArray
        {
            // T and R return the same P2 extension line, and B and L the same P1 line. Callers
            // pick the pair that matches the label's direction.
            get { return new Vector3[] { P2M3, Line2 }; }
        }

        public Vector3[] BLineArray
        {
            get { return new Vector3[] { P1M3, Line1 }; }
        }

        public Vector3[] LLineArray
        {
            get { return new Vector3[] { P1M3, Line1 }; }
        }

        public Vector3[] RLineArray
        {
            get { return new Vector3[] { P2M3, Line2 }; }
        }

        /// <summary>
        /// 数值位置：尺寸线中点再外移一点
        /// </summary>
        public Vector3 CenterPos
        {
            // For example, a HorizentalUp Level1 label from (0,0) to (1,0) has its line at y 0.15
            // and its value at (0.5, 0.2).
            get { return (Line1 + Line2) * 0.5f + Direction * TextOffsetM; }
        }

        /// <summary>
        /// 标注的数值（毫米）：两点间的长度
        /// </summary>
        public float ValueMM
        {
            get { return Vector2.Distance(P1MM, P2MM); }
        }
    }
}
