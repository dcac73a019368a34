using System;
using UnityEngine;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Design grid of the selected project.
    /// </summary>
    public class CCProjectDBView : View
    {
        public GameObject TargetGroup;

        public void Refresh()
        {
            throw new NotImplementedException();
        }
    }
}
