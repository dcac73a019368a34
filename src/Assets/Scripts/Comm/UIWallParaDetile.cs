/*
 * One attach flag per side, matching the four attach fields of Wall.
 */
using System;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 墙体四边是否依附
    /// </summary>
    [Serializable]
    public struct UIWallParaDetile
    {
        public bool _upAttach;
        public bool _downAttach;
        public bool _leftAttach;
        public bool _rightAttach;
    }
}
