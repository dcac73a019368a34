namespace Assets.Scripts.Views
{
    /// <summary>
    /// Relays CCUIFrameCAView: its edit as a command, background click and return.
    /// </summary>
    public class CCUIFrameCAMediator : CCUIPanelMediator
    {
        [Inject]
        public CCUIFrameCAView ccUIFrameCAView { get; set; }

        public override void OnRegister()
        {
            Relay(ccUIFrameCAView);
            ccUIFrameCAView.ClickSignal.AddListener(DoClick);
        }
    }
}
