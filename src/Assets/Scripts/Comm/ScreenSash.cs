/*
 * A sash reporting SashType.ScreenSash; SashLeaf checks for this class to give its leaves fly
 * screen fill.
 */
using Assets.Scripts.Interface;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    public class ScreenSash : BaseSash
    {
        public ScreenSash()
        {
            TypeName = "ScreenSash";
        }

        protected override SashType SashType
        {
            get { return SashType.ScreenSash; }
        }
    }
}
