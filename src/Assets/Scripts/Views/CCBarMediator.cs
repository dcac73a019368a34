using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Mediator of CCBarView.
    /// </summary>
    public class CCBarMediator : Mediator
    {
        [Inject]
        public CCBarView cCBarView { get; set; }

        public override void OnRegister()
        {
        }
    }
}
