namespace Assets.Scripts.Views
{
    /// <summary>
    /// Relays CCUIWallView: its edit as a command, background click and return.
    /// </summary>
    public class CCUIWallMediator : CCUIPanelMediator
    {
        [Inject]
        public CCUIWallView ccUIWallView { get; set; }

        public override void OnRegister()
        {
            Relay(ccUIWallView);
            ccUIWallView.ClickSignal.AddListener(DoClick);
        }
    }
}
