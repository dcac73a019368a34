using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Sends the edit of CCUIBarView as a command.
    /// </summary>
    public class CCUIBarMediator : Mediator
    {
        [Inject]
        public CCUIBarView ccUIBarView { get; set; }

        [Inject]
        public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            ccUIBarView.ClickSignal.AddListener(DoClick);
        }

        void DoClick(BaseParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
