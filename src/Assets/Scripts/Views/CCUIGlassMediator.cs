namespace Assets.Scripts.Views
{
    /// <summary>
    /// Relays CCUIGlassView: its edit as a command, background click and return.
    /// </summary>
    public class CCUIGlassMediator : CCUIPanelMediator
    {
        [Inject]
        public CCUIGlassView ccUIGlassView { get; set; }

        public override void OnRegister()
        {
            Relay(ccUIGlassView);
            ccUIGlassView.ClickSignal.AddListener(DoClick);
        }
    }
}
