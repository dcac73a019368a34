using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Sends the edit of CCUICornerBarGroupView as a command.
    /// </summary>
    public class CCUICornerBarGroupMediator : Mediator
    {
        [Inject]
        public CCUICornerBarGroupView ccUICornerBarGroupView { get; set; }

        [Inject]
        public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            ccUICornerBarGroupView.ClickSignal.AddListener(DoClick);
        }

        void DoClick(BaseParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
