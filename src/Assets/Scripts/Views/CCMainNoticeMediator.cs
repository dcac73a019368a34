/*
 * Runs the notice view's Init once this mediator is registered with that view.
 */
using UnityEngine;

namespace Assets.Scripts.Views
{
    public class CCMainNoticeMediator : strange.extensions.mediation.impl.Mediator
    {
        [Inject]
        public CCMainNoticeView ccMainNoticeView { get; set; }

        public override void OnRegister()
        {
            ccMainNoticeView.Init();
        }
    }
}
