using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Sends the edit of CCUIBarAncillaryView as a command.
    /// </summary>
    public class CCUIBarAncillaryMediator : Mediator
    {
        [Inject]
        public CCUIBarAncillaryView ccUIBarAncillaryView { get; set; }

        [Inject]
        public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            ccUIBarAncillaryView.ClickSignal.AddListener(DoClick);
        }

        void DoClick(BaseParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
