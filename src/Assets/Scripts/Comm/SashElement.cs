/*
 * Pairs one sliding-sash part with its SashType so a sash group can hold mixed kinds; the
 * constructor only stores both values.
 */
using Assets.Scripts.Interface;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 推拉扇组里的一个扇及其种类
    /// </summary>
    public class SashElement
    {
        public SashType _sashType;
        public CCBase _sashLeaf;

        public SashElement(SashType sashType, CCBase sashLeaf)
        {
            _sashType = sashType;
            _sashLeaf = sashLeaf;
        }
    }
}
