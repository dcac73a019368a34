using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Sends the edit of CCUIFrameCASAncillaryView as a command.
    /// </summary>
    public class CCUIFrameCASAncillaryMediator : Mediator
    {
        [Inject]
        public CCUIFrameCASAncillaryView ccUIFrameCASAncillaryView { get; set; }

        [Inject]
        public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            ccUIFrameCASAncillaryView.ClickSignal.AddListener(DoClick);
        }

        void DoClick(BaseParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
