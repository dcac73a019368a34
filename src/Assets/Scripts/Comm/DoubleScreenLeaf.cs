/*
 * A DoubleLeaf whose NewLeaf override makes both halves ScreenLeaf instances instead of GlassLeaf.
 */
using Assets.Scripts.Interface;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    public class DoubleScreenLeaf : DoubleLeaf
    {
        public DoubleScreenLeaf()
        {
            TypeName = "DoubleScreenLeaf";
        }

        protected override Leaf NewLeaf()
        {
            return new ScreenLeaf();
        }
    }
}
