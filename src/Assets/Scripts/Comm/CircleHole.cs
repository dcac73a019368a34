/*
 * Describes a round hole in a glass pane and turns it into a closed outline of points in metres.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 玻璃上的圆孔：从玻璃的一个角点（AttachPt）偏移 OffsetMM 处为圆心
    /// </summary>
    [Serializable]
    public class CircleHole
    {
        public int AttachPt;
        public Vector2 OffsetMM;
        public float RadiusMM;

        /// <summary>
        /// 角点：0 左下，1 左上，2 右上，3 右下，其它为中心
        /// </summary>
        public static Vector2 GetAttachPtM(int attachPt, Glass glass)
        {
            switch (attachPt)
            {
                case 0: return glass.P1M;
                case 1: return new Vector2(glass.P1M.x, glass.P2M.y);
                case 2: return glass.P2M;
                case 3: return new Vector2(glass.P2M.x, glass.P1M.y);
                default: return glass.CenterPtM;
            }
        }

        public Vector3[] GetOutline(Glass glass)
        {
            // Offset and radius are in millimetres and are scaled by 0.001 to the glass's metre
            // coordinates; e.g. an offset of (100, 50) from corner 0 at (0,0) puts the centre at
            // (0.1, 0.05).
            Vector2 c = GetAttachPtM(AttachPt, glass) + OffsetMM * 0.001f;
            int segments = 36;
            // There are segments + 1 points because i runs up to 36, where the angle is a full
            // turn and the last point repeats the first.
            Vector3[] pts = new Vector3[segments + 1];
            for (int i = 0; i <= segments; i++)
            {
                float a = Mathf.PI * 2 * i / segments;
                pts[i] = new Vector3(c.x + RadiusMM * 0.001f * Mathf.Cos(a), c.y + RadiusMM * 0.001f * Mathf.Sin(a), -0.002f);
            }
            return pts;
        }
    }
}
