using System;
using Assets.Scripts.Comm;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Customer info dialog of a project: name, telephone, address and other info, passed to the
    /// onOkButton subscribers.
    /// </summary>
    public class CCMainProjectInfoView : View
    {
        public delegate void okButtonEventHandler(MCCProjectCategoryInfo projectCategoryInfo, bool isEdit);
        public event okButtonEventHandler onOkButton;

        internal void Init()
        {
        }

        public void removeAllDelegate()
        {
            onOkButton = null;
        }

        public void showDialog(string title, MCCProjectCategoryInfo projectCategoryInfo, bool isEdit)
        {
            throw new NotImplementedException();
        }
    }
}
