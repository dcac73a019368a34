namespace Assets.Scripts.Views
{
    /// <summary>
    /// Relays CCUIFrameTRView: its edit as a command, background click and return.
    /// </summary>
    public class CCUIFrameTRMediator : CCUIPanelMediator
    {
        [Inject]
        public CCUIFrameTRView ccUIFrameTRView { get; set; }

        public override void OnRegister()
        {
            Relay(ccUIFrameTRView);
            ccUIFrameTRView.ClickSignal.AddListener(DoClick);
        }
    }
}
