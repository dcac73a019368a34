using Assets.Scripts.Signals;
using Assets.Scripts.Comm;

namespace Assets.Scripts.Views
{
    public class CCUIBaseSashMediator : strange.extensions.mediation.impl.Mediator
    {

        [Inject]
        public CCUIBaseSashView ccUIBaseSashView { get; set; }

        [Inject]
        public MS_CommandCtr ms_Create { get; set; }

        [Inject]
        public MS_BackgroundClicked ms_BackgroundClicked { get; set; }

        [Inject]
        public MS_Return ms_Return { get; set; }

        /// <summary>
        /// Init runs before the listeners are added, so the view is set up before any click,
        /// background or return signal can reach it.
        /// </summary>
        public override void OnRegister()
        {
            this.ccUIBaseSashView.Init();
            this.ccUIBaseSashView.ClickSignal.AddListener(DoClick);
            ms_BackgroundClicked.AddListener(DoClickBackground);
            ms_Return.AddListener(DoReturn);
        }

        void DoReturn()
        {
            this.ccUIBaseSashView.OnSubmitButtonClick();
        }
        /// <summary>
        /// A background click cancels the panel rather than submitting it.
        /// </summary>
        void DoClickBackground()
        {
            this.ccUIBaseSashView.OnCancelButtonClick();
        }

        /// <summary>
        /// Forwards only the sash parameter the view confirmed, as a command.
        /// </summary>
        void DoClick(UIBaseSashParameter parameter)
        {
            ms_Create.Dispatch(parameter);
        }

    }
}
