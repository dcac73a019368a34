/*
 * Strange mediator that receives the injected version update view but registers no handlers on it.
 */
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Mediator of CCVersionUpdateView.
    /// </summary>
    public class CCVersionUpdateMediator : Mediator
    {
        [Inject]
        public CCVersionUpdateView ccVersionUpdateView { get; set; }

        public override void OnRegister()
        {
        }
    }
}
