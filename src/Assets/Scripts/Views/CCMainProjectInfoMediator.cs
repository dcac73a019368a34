/*
 * Runs the project info view's Init once this mediator is registered with that view.
 */
using UnityEngine;

namespace Assets.Scripts.Views
{
    public class CCMainProjectInfoMediator : strange.extensions.mediation.impl.Mediator
    {
        [Inject]
        public CCMainProjectInfoView ccMainProjectInfoView { get; set; }

        public override void OnRegister()
        {
            ccMainProjectInfoView.Init();
        }
    }
}
