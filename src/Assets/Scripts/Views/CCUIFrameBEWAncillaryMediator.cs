using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Sends the edit of CCUIFrameBEWAncillaryView as a command.
    /// </summary>
    public class CCUIFrameBEWAncillaryMediator : Mediator
    {
        [Inject]
        public CCUIFrameBEWAncillaryView ccUIFrameBEWAncillaryView { get; set; }

        [Inject]
        public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            ccUIFrameBEWAncillaryView.ClickSignal.AddListener(DoClick);
        }

        void DoClick(BaseParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
