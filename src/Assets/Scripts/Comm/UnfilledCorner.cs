using Assets.Scripts.Interface;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 缺角：矩形或斜切的角部缺口
    /// </summary>
    public class UnfilledCorner : CCBase
    {
        public UnfilledCornerType unfilledCornerType;
        public Bar rectangleHBar;
        public Bar rectangleVBar;
        public Bar bevelEdgeBar;

        public UnfilledCorner()
        {
            TypeName = "UnfilledCorner";
        }
    }
}
