using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Relays an edit panel: its edit as a command, background click as cancel, return as submit.
    /// A background click cancels the panel rather than submitting it.
    /// </summary>
    public abstract class CCUIPanelMediator : Mediator
    {
        [Inject]
        public MS_CommandCtr ms_Create { get; set; }

        [Inject]
        public MS_BackgroundClicked ms_BackgroundClicked { get; set; }

        [Inject]
        public MS_Return ms_Return { get; set; }

        protected void Relay(CCUIPanelView view)
        {
            view.Init();
            ms_BackgroundClicked.AddListener(view.OnCancelButtonClick);
            ms_Return.AddListener(view.OnSubmitButtonClick);
        }

        protected void DoClick(BaseParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }
    }
}
