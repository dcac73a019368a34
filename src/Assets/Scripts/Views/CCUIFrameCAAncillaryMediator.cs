using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Sends the edit of CCUIFrameCAAncillaryView as a command.
    /// </summary>
    public class CCUIFrameCAAncillaryMediator : Mediator
    {
        [Inject]
        public CCUIFrameCAAncillaryView ccUIFrameCAAncillaryView { get; set; }

        [Inject]
        public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            ccUIFrameCAAncillaryView.ClickSignal.AddListener(DoClick);
        }

        void DoClick(BaseParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
