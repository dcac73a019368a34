/*
 * A leaf that always fills with the fly screen material, whatever element owns it.
 */
using Assets.Scripts.Interface;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    public class ScreenLeaf : Leaf
    {
        public ScreenLeaf()
        {
            TypeName = "ScreenLeaf";
        }

        protected override string FillMaterial
        {
            get { return "Materials/FlyScreen"; }
        }
    }
}
