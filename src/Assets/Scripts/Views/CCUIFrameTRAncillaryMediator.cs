namespace Assets.Scripts.Views
{
    /// <summary>
    /// Relays CCUIFrameTRAncillaryView: its edit as a command, background click and return.
    /// </summary>
    public class CCUIFrameTRAncillaryMediator : CCUIPanelMediator
    {
        [Inject]
        public CCUIFrameTRAncillaryView ccUIFrameTRAncillaryView { get; set; }

        public override void OnRegister()
        {
            Relay(ccUIFrameTRAncillaryView);
            ccUIFrameTRAncillaryView.ClickSignal.AddListener(DoClick);
        }
    }
}
