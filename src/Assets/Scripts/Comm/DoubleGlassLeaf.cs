/*
 * A DoubleLeaf that only sets its own TypeName and still builds GlassLeaf halves through the
 * inherited NewLeaf.
 */
using Assets.Scripts.Interface;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    public class DoubleGlassLeaf : DoubleLeaf
    {
        public DoubleGlassLeaf()
        {
            TypeName = "DoubleGlassLeaf";
        }
    }
}
