/*
 * Describes a rectangular hole in glass and turns it into a closed outline of five points in
 * metres, where the last point repeats the first, drawn just in front of the glass plane.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 玻璃上的矩形孔：从玻璃的一个角点（AttachPt）偏移 OffsetMM 处为孔的左下角
    /// </summary>
    [Serializable]
    public class RectangleHole
    {
        public int AttachPt;
        public Vector2 OffsetMM;
        public float WidthMM;
        public float HeightMM;

        public Vector3[] GetOutline(Glass glass)
        {
            // Millimetre offset and size are scaled by 0.001, so OffsetMM (100, 50) adds (0.1,
            // 0.05) to the glass corner point.
            Vector2 p = CircleHole.GetAttachPtM(AttachPt, glass) + OffsetMM * 0.001f;
            float w = WidthMM * 0.001f;
            float h = HeightMM * 0.001f;
            return new Vector3[]
            {
                new Vector3(p.x, p.y, -0.002f), new Vector3(p.x, p.y + h, -0.002f), new Vector3(p.x + w, p.y + h, -0.002f),
                new Vector3(p.x + w, p.y, -0.002f), new Vector3(p.x, p.y, -0.002f)
            };
        }
    }
}
