namespace Assets.Scripts.Views
{
    /// <summary>
    /// Relays CCUIFrameCAAncillaryView: its edit as a command, background click and return.
    /// </summary>
    public class CCUIFrameCAAncillaryMediator : CCUIPanelMediator
    {
        [Inject]
        public CCUIFrameCAAncillaryView ccUIFrameCAAncillaryView { get; set; }

        public override void OnRegister()
        {
            Relay(ccUIFrameCAAncillaryView);
            ccUIFrameCAAncillaryView.ClickSignal.AddListener(DoClick);
        }
    }
}
