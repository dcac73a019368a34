using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Sends the edit of CCUIFoldLeafView as a command.
    /// </summary>
    public class CCUIFoldLeafMediator : Mediator
    {
        [Inject]
        public CCUIFoldLeafView ccUIFoldLeafView { get; set; }

        [Inject]
        public MS_CommandCtr ms_Create { get; set; }

        public override void OnRegister()
        {
            ccUIFoldLeafView.ClickSignal.AddListener(DoClick);
        }

        void DoClick(BaseParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
