/*
 * Mediator that receives the injected CCArcBarView; registration adds no listeners or signal
 * wiring at all.
 */
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Mediator of CCArcBarView.
    /// </summary>
    public class CCArcBarMediator : Mediator
    {
        [Inject]
        public CCArcBarView ccArcBarView { get; set; }

        public override void OnRegister()
        {
        }
    }
}
