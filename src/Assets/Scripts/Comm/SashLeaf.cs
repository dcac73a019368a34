/*
 * A leaf that fills with fly screen when its owner is a ScreenSash and with glass otherwise,
 * checked each time FillMaterial is read.
 */
using Assets.Scripts.Interface;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    public class SashLeaf : Leaf
    {
        public SashLeaf()
        {
            TypeName = "SashLeaf";
        }

        protected override string FillMaterial
        {
            get { return OwnElement is ScreenSash ? "Materials/FlyScreen" : "Materials/Glass"; }
        }
    }
}
