using Assets.Scripts.Interface;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 折梁：两段斜梁，八个顶点（FrameTR 的顶梁）
    /// </summary>
    public class FoldingBar : Bar
    {
        public FoldingBar()
        {
            TypeName = "FoldingBar";
        }

        public override void CalVertices2D()
        {
            throw new NotImplementedException();
        }
    }
}
