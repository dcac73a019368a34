namespace Assets.Scripts.Views
{
    /// <summary>
    /// Relays CCUIBarAncillaryView: its edit as a command, background click and return.
    /// </summary>
    public class CCUIBarAncillaryMediator : CCUIPanelMediator
    {
        [Inject]
        public CCUIBarAncillaryView ccUIBarAncillaryView { get; set; }

        public override void OnRegister()
        {
            Relay(ccUIBarAncillaryView);
            ccUIBarAncillaryView.ClickSignal.AddListener(DoClick);
        }
    }
}
