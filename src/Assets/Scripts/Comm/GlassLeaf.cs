/*
 * Declares a leaf type that differs from Leaf only in its TypeName.
 */
using Assets.Scripts.Interface;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    public class GlassLeaf : Leaf
    {
        public GlassLeaf()
        {
            TypeName = "GlassLeaf";
        }
    }
}
