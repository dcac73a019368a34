using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Sends the edit of CCUIDoubleLeafView as a command.
    /// </summary>
    public class CCUIDoubleLeafMediator : Mediator
    {
        [Inject]
        public CCUIDoubleLeafView ccUIDoubleLeafView { get; set; }

        [Inject]
        public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            ccUIDoubleLeafView.ClickSignal.AddListener(DoClick);
        }

        void DoClick(BaseParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
